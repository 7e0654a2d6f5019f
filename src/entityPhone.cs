/*
 * Records each call in the phone table and later fills in its length and a note. add stores the
 * row, and editPhoneTime either computes the length from the stored add_time or writes a given
 * number of seconds. editMsg sets the note, and list, get, getWhere and getCount read rows back.
 * Text values are escaped with SqlText.Escape; where fragments from callers are used as given.
 */
using System;
using System.Data;

namespace 来电宝固话版
{
    class entityPhone
    {
        /// <summary>
        /// 添加到 phone 表
        /// </summary>
        public static int add(string t, string phone, string name, string add_time, string user_id)
        {
            string sql = "";
            string insert_sql = "INSERT INTO [phone] (t,phone,name,add_time,user_id) VALUES('{0}','{1}','{2}','{3}','{4}') ";
            // add_time and user_id are stored as quoted text like the other values, so the caller
            // decides their format.
            sql = string.Format(insert_sql, SqlText.Escape(t), SqlText.Escape(phone), SqlText.Escape(name), SqlText.Escape(add_time), SqlText.Escape(user_id));
            return DB.ExecuteInsert(sql);
        }

        /// <summary>
        /// 计算电话持续时间
        /// </summary>
        public static int editPhoneTime(int id)
        {
            // Returns 0 without any update when no row has this id.
            DataRow r = get(id);
            if (r == null)
            {
                return 0;
            }
            else
            {
                // Throws if either text is not a date Convert.ToDateTime can parse.
                DateTime add_time = System.Convert.ToDateTime(r["add_time"].ToString());
                DateTime end_time = System.Convert.ToDateTime(JY.addTime());//当前时间

                // Math.Abs makes the order of the two times irrelevant and the int cast drops
                // fractions: add_time 10:00:00 and 10:02:30.8 give 150.
                int sec = (int)Math.Abs((add_time - end_time).TotalSeconds);
                // phone_time is written as a quoted literal even though sec is a number.
                string sql = "UPDATE [phone] SET phone_time='"+sec+"' WHERE id= " + id;
                return DB.ExecuteInsert(sql);
            }
        }

        /// <summary>
        /// 设置电话持续时间
        /// </summary>
        public static int editPhoneTime(int id,int sec )
        {
            DataRow r = get(id);
            if (r == null)
            {
                return 0;
            }
            else
            {
                // Same existence check as the overload above, but sec is stored unchanged,
                // including zero or negative values.
                string sql = "UPDATE [phone] SET phone_time='" + sec + "' WHERE id= " + id;
                return DB.ExecuteInsert(sql);
            }
        }


        /// <summary>
        /// 填写备注
        /// </summary>
        public static int editMsg(int id,string msg )
        {
            string sql = "UPDATE [phone] SET msg='" + SqlText.Escape(msg) + "' WHERE id= " + id;
            return DB.ExecuteInsert(sql);
        }


        /// <summary>
        /// 查询 phone 表
        /// </summary>
        public static DataSet list(string where)
        {
            DataSet mydata = new DataSet();
            string sql = "SELECT phone AS 电话号码, name AS 客户名称, add_time AS 来电时间, phone_time AS 通话时长, msg AS 备注 FROM [phone] WHERE 1=1 ";
            if (!where.Equals(""))
                sql += " AND " + where;
            // Newest calls come first because rows are ordered by id descending.
            sql += "  ORDER BY ID DESC";

            mydata = DB.ExecuteQuery(sql);
            return mydata;
        }



        /// <summary>
        /// 查询单条 phone 记录
        /// </summary>
        public static DataRow get(int id)
        {
            DataSet ds = new DataSet();
            ds = DB.ExecuteQuery("SELECT * FROM [phone] WHERE id=" + id);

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
        /// 查询单条 phone 记录
        /// </summary>
        public static DataRow getWhere(string where)
        {
            DataSet ds = new DataSet();
            ds = DB.ExecuteQuery("SELECT * FROM [phone] WHERE " + where);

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
        /// 取得 phone 表记录数
        /// </summary>
        public static int getCount(string where)
        {
            string sql = "SELECT COUNT(*) FROM [phone] WHERE " + where;
            return DB.ExecuteScalar(sql);
        }




    }
}
