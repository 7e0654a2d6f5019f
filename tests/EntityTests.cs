/*
 * Exercises the entity classes end to end against the real data.db file. The constructor deletes
 * that file before each test, so DB recreates it from schema.sql and every test starts empty.
 * Tests run one at a time because they share the file. Assertions read results through each list
 * call's display column names. Some tests rewrite add_time directly to move messages across the
 * SMS window checked by hadSend.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using Xunit;

// 测试共用一个 data.db，依次运行
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace 来电宝固话版
{
    public class EntityTests
    {
        /// <summary>
        /// 每个测试都从 DB 新建的数据库开始
        /// </summary>
        public EntityTests()
        {
            // File.Delete does nothing when the file is absent, so the first test needs no special
            // case.
            File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data.db"));
        }

        /// <summary>
        /// 结果中一列的全部值
        /// </summary>
        static string[] Column(DataSet ds, string name)
        {
            // Values are compared as text, so a duration stored as 30 reads back as "30".
            return ds.Tables[0].Rows.Cast<DataRow>().Select(r => r[name].ToString()).ToArray();
        }

        static string Time(DateTime t)
        {
            // Zero-padded 24-hour format, so stored timestamps sort as text in date order.
            return t.ToString("yyyy-MM-dd HH:mm:ss");
        }

        [Fact]
        public void UserGroups()
        {
            int id = entityUserGroup.add("供应商");
            int other = entityUserGroup.add("客户");
            entityUserGroup.edit(id, "老客户");
            // The list is expected in insertion order, so the renamed first group stays first.
            Assert.Equal(new[] { "老客户", "客户" }, Column(entityUserGroup.list(""), "分组名称"));
            Assert.Equal(new[] { "老客户", "客户" }, Column(entityUserGroup.listNameAll(), "name"));
            Assert.Equal("客户", entityUserGroup.getOne("name", "id=" + other));
            entityUserGroup.delete(id);
            Assert.Equal(new[] { "客户" }, Column(entityUserGroup.list(""), "分组名称"));
        }

        [Fact]
        public void Users()
        {
            string group = entityUserGroup.add("客户").ToString();
            int id = entityUser.add("张三", "101", "", "", "", "", "", "", "", "", group);
            entityUser.edit(id, "李四", "101", "102", "103", "104", "105", "某公司", "", "", "常客", group);
            Assert.Equal(new[] { "客户" }, Column(entityUser.list(""), "客户分组"));
            Assert.Equal(new[] { "李四" }, Column(entityUser.list(""), "姓名"));
            // Each of the five phone fields must find the customer. The row holds id as a long,
            // SQLite's integer type, then name, group name, company and note.
            foreach (string phone in new[] { "101", "102", "103", "104", "105" })
            {
                DataRow r = entityUser.getFromPhone(phone);
                Assert.Equal(new object[] { (long)id, "李四", "客户", "某公司", "常客" }, r.ItemArray);
            }
            Assert.Null(entityUser.getFromPhone("106"));
            entityUser.delete(id);
            Assert.Empty(entityUser.list("").Tables[0].Rows);
            Assert.Null(entityUser.getFromPhone("101"));
        }

        [Fact]
        public void Blacklist()
        {
            entityBad.add("110");
            Assert.True(entityBad.inBad("110"));
            Assert.False(entityBad.inBad("120"));
            Assert.Equal(new[] { "110" }, Column(entityBad.list(""), "黑名单号码"));
            entityBad.delete("110");
            Assert.False(entityBad.inBad("110"));
            Assert.Empty(entityBad.list("").Tables[0].Rows);
        }

        [Fact]
        public void CallLog()
        {
            // Backdated by 90 seconds, so the measured duration from editPhoneTime(first) should
            // fall between 89 and 92, leaving room for test run time.
            int first = entityPhone.add("", "101", "", Time(DateTime.Now.AddSeconds(-90)), "");
            int id = entityPhone.add("1", "102", "李四", JY.addTime(), "1");
            Assert.Equal("102", entityPhone.get(id)["phone"]);
            entityPhone.editPhoneTime(first);
            Assert.InRange(Convert.ToInt32(entityPhone.get(first)["phone_time"]), 89, 92);
            entityPhone.editPhoneTime(id, 30);
            entityPhone.editMsg(id, "回电");
            DataSet list = entityPhone.list("");
            // The later call, 102, is expected first, so the log lists newest first.
            Assert.Equal(new[] { "102", "101" }, Column(list, "电话号码"));
            Assert.Equal("30", Column(list, "通话时长")[0]);
            Assert.Equal(new[] { "回电", "" }, Column(list, "备注"));
            // id + 1 matches no record, so zero is expected.
            Assert.Equal(0, entityPhone.editPhoneTime(id + 1));
        }

        [Fact]
        public void TextMessageLog()
        {
            Assert.False(entitySms.hadSend("101"));
            int id = entitySms.add("101", "您好", "发送中");
            entitySms.editResult(id, "成功");
            DataSet list = entitySms.list("");
            Assert.Equal(new[] { "101" }, Column(list, "电话号码"));
            Assert.Equal(new[] { "成功" }, Column(list, "状态"));
            Assert.True(entitySms.hadSend("101"));
            // Eight days back pushes the only message out of the window, so hadSend turns false
            // until a fresh add.
            DB.ExecuteNonQuery("UPDATE [sms] SET add_time='" + Time(DateTime.Now.AddDays(-8)) + "'");
            Assert.False(entitySms.hadSend("101"));
            entitySms.add("101", "再见", "成功");
            Assert.True(entitySms.hadSend("101"));
        }

        [Fact]
        public void Templates()
        {
            int a = entitySmsTpl.add("模板一");
            int b = entitySmsTpl.add("模板二");
            entitySmsTpl.edit(a, "模板甲");
            // editUse toggles one template. Traced: both start in use, b stops, then b resumes,
            // then both stop, leaving get1 with nothing and returning "".
            entitySmsTpl.editUse(b);
            Assert.Equal(new[] { "使用中", "停用" }, Column(entitySmsTpl.list(""), "状态"));
            Assert.Equal(new[] { "模板甲" }, Column(entitySmsTpl.listMsgAll(), "msg"));
            Assert.Equal("模板甲", entitySmsTpl.get1());
            entitySmsTpl.editUse(b);
            Assert.Equal(new[] { "使用中", "使用中" }, Column(entitySmsTpl.list(""), "状态"));
            entitySmsTpl.editUse(a);
            entitySmsTpl.editUse(b);
            Assert.Equal("", entitySmsTpl.get1());
            entitySmsTpl.delete(a);
            Assert.Equal(new[] { "模板二" }, Column(entitySmsTpl.list(""), "内容"));
        }

        [Fact]
        public void Get1PicksAtRandomAmongTemplatesInUse()
        {
            entitySmsTpl.add("模板一");
            entitySmsTpl.add("模板二");
            // With two templates in use, 40 draws show only one of them with probability 2 ×
            // 0.5^40, about 1.8e-12.
            string[] picked = Enumerable.Range(0, 40).Select(i => entitySmsTpl.get1()).Distinct().OrderBy(s => s).ToArray();
            Assert.Equal(new[] { "模板一", "模板二" }, picked);
        }

        [Fact]
        public void HadSendKeepsTheSmsPeriodOfSevenDays()
        {
            entitySms.add("101", "您好", "成功");
            // A message seven days and one hour old must still count, while one eight days old
            // must not.
            DB.ExecuteNonQuery("UPDATE [sms] SET add_time='" + Time(DateTime.Now.AddDays(-7).AddHours(-1)) + "'");
            Assert.True(entitySms.hadSend("101"));
        }

        [Fact]
        public void QuotesComeBackUnchanged()
        {
            // Apostrophes in every kind of stored text must round-trip unchanged through each
            // entity's add and lookup.
            string group = entityUserGroup.add("O'Brien's").ToString();
            entityUser.add("O'Brien", "1'1", "", "", "", "", "", "", "", "", group);
            Assert.Equal("O'Brien", entityUser.getFromPhone("1'1")["username"]);
            // The condition 1=1 matches the only group present.
            Assert.Equal("O'Brien's", entityUserGroup.getOne("name", "1=1"));
            entityBad.add("1'1");
            Assert.True(entityBad.inBad("1'1"));
            entitySms.add("1'1", "it's", "ok");
            Assert.True(entitySms.hadSend("1'1"));
            entitySmsTpl.add("it's");
            Assert.Equal("it's", entitySmsTpl.get1());
            entityPhone.editMsg(entityPhone.add("", "1'1", "O'Brien", JY.addTime(), ""), "it's");
            Assert.Equal(new[] { "it's" }, Column(entityPhone.list(""), "备注"));
        }
    }
}
