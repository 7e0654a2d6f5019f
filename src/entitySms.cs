/*
 * Logs text messages sent to callers in the sms table and decides whether a number has already had
 * one within the configured period. add stamps each row with JY.addTime(), and editResult updates
 * the outcome afterwards. hadSend reads the latest add_time for a phone through getOne and
 * compares it with the sms_p system value.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace 来电宝固话版
{
    class entitySms
    {

        /// <summary>
        /// 添加到 sms 表
        /// </summary>
        public static int add(string phone, string msg, string result)
        {
            string sql = "";
            string insert_sql = "INSERT INTO [sms] (phone,msg,add_time,result) VALUES('{0}','{1}','{2}','{3}') ";
            // The time comes from JY.addTime() and is not escaped, unlike the caller's values.
            sql = string.Format(insert_sql, SqlText.Escape(phone), SqlText.Escape(msg), JY.addTime(), SqlText.Escape(result));
            return DB.ExecuteInsert(sql);
        }

        public static int editResult(int id,string result)
        {
            // Returns 0 and changes nothing when the id does not exist.
            DataRow r = get(id);
            if (r == null)
            {
                return 0;
            }
            else
            {
                string sql = "UPDATE [sms] SET result='" + SqlText.Escape(result) + "' WHERE id= " + id;
                return DB.ExecuteInsert(sql);
            }
        }


        /// <summary>
        /// 查询 sms 表
        /// </summary>
        public static DataSet list(string where)
        {
            DataSet mydata = new DataSet();
            string sql = "SELECT phone AS 电话号码, msg AS 信息内容, add_time AS 发送时间, result AS 状态 FROM [sms] WHERE 1=1 ";
            if (!where.Equals(""))
                sql += " AND " + where;
            sql += "  ORDER BY ID DESC";

            mydata = DB.ExecuteQuery(sql);
            return mydata;
        }



        /// <summary>
        /// 查询单条 sms 记录
        /// </summary>
        public static DataRow get(int id)
        {
            DataSet ds = new DataSet();
            ds = DB.ExecuteQuery("SELECT * FROM [sms] WHERE id=" + id);

            DataTable dt = new DataTable();
            dt = ds.Tables[0];


            DataRow r = null;
            if (dt.Rows.Count > 0)
            {
                r = dt.Rows[0];
            }
            else
            {
                r = null;
            }
            return r;
        }

        /// <summary>
        /// 查询单条 sms 记录
        /// </summary>
        public static DataRow getWhere(string where)
        {
            DataSet ds = new DataSet();
            ds = DB.ExecuteQuery("SELECT * FROM [sms] WHERE " + where);

            DataTable dt = new DataTable();
            dt = ds.Tables[0];


            DataRow r = null;
            if (dt.Rows.Count > 0)
            {
                r = dt.Rows[0];
            }
            else
            {
                r = null;
            }
            return r;
        }


        /// <summary>
        /// 取得 sms 表记录数
        /// </summary>
        public static int getCount(string where)
        {
            string sql = "SELECT COUNT(*) FROM [sms] WHERE " + where;
            return DB.ExecuteScalar(sql);
        }



        /// <summary>
        /// 取得一个值
        /// </summary>
        public static string getOne(string field, string where)
        {
            // The field name is wrapped in brackets and where is appended raw, so where may carry
            // a trailing ORDER BY, as hadSend does.
            return DB.ExecuteOne("SELECT [" + field + "] FROM [sms] WHERE " + where);
        }



        /// <summary>
        /// 是否在发送周期内已发送过短信
        /// </summary>
        public static bool hadSend(string phone)
        {
            string last_time = "";
            try
            {
                // Any exception from the lookup counts as not sent, so the method returns false
                // rather than throwing.
                last_time = entitySms.getOne("add_time", "phone='" + SqlText.Escape(phone) + "' ORDER BY add_time DESC");
            }
            catch (Exception)
            {
                return false;
            }

            // An empty value, with no earlier message found, also counts as not sent.
            if (!last_time.Equals(""))
            {
                DateTime addTime = Convert.ToDateTime(last_time);
                DateTime nowTime = DateTime.Now;
                TimeSpan span = nowTime - addTime; // span为相差的时间数

                // Days counts only whole days, so a gap of 3 days 23 hours gives 3.
                int days = span.Days; // 相差的天数
                // sms_p is parsed outside the try, so a non-numeric setting makes int.Parse throw
                // here.
                int sms_period = int.Parse(JY.sysValue("sms_p"));

                // With sms_p 3, a gap of 3 whole days still counts as sent and only 4 or more
                // returns false; a future add_time gives negative Days and also counts as sent.
                if (days > sms_period)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return false;
            }
 
        }

    }
}
