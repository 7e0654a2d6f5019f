/*
 * Manages reply text templates in sms_tpl, each with an is_used flag. add and edit write the text,
 * and editUse flips the flag. The readers split by that flag: list shows every template with a
 * status caption, while listMsgAll and get1 return only templates whose is_used is 1.
 */
using System;
using System.Data;

namespace 来电宝固话版
{
    class entitySmsTpl
    {
        /// <summary>
        /// 添加到 sms_tpl 表
        /// </summary>
        public static int add(string msg)
        {
            string sql = "";
            sql = "INSERT INTO [sms_tpl] (msg) VALUES('" + SqlText.Escape(msg) + "') ";
            return DB.ExecuteInsert(sql);
        }

        public static int edit(int id, string msg)
        {
            string sql = "UPDATE [sms_tpl] SET msg='" + SqlText.Escape(msg) + "' WHERE id= " + id;
            return DB.ExecuteInsert(sql);
        }

        public static int editUse(int id )
        {
            // iif turns 1 into 0 and any other value into 1, so calling twice restores the
            // original state of a 0/1 flag.
            string sql = "UPDATE [sms_tpl] SET is_used= iif(is_used=1,0,1) WHERE id=" + id;
            return DB.ExecuteInsert(sql);
        }


        /// <summary>
        /// 查询 sms_tpl 表
        /// </summary>
        public static DataSet list(string where)
        {
            DataSet mydata = new DataSet();
            // The status column is derived: is_used 1 shows 使用中, anything else 停用.
            string sql = "SELECT id AS 编号,msg AS 内容, iif(is_used=1,'使用中','停用') AS 状态 FROM [sms_tpl] WHERE 1=1 ";
            if (!where.Equals(""))
                sql += " AND " + where;
            sql += "  ORDER BY ID ASC";

            mydata = DB.ExecuteQuery(sql);
            return mydata;
        }


        /// <summary>
        /// 查询 sms_tpl 表 MSG内容
        /// </summary>
        public static DataSet listMsgAll()
        {
            DataSet mydata = new DataSet();
            // Only active templates, oldest id first, with just the msg column.
            string sql = "SELECT [msg] FROM [sms_tpl] WHERE is_used=1 ";
            sql += "  ORDER BY ID ASC";

            mydata = DB.ExecuteQuery(sql);
            return mydata;
        }

        /// <summary>
        /// 删除 sms_tpl 表记录
        /// </summary>
        public static void delete(int id )
        {
            // Removes the row outright rather than marking it, so a deleted template cannot be
            // brought back by editUse.
            string sql = "DELETE FROM [sms_tpl] WHERE id=" + id;
             DB.ExecuteNonQuery(sql);
        }



        /// <summary>
        /// 查询单条 sms_tpl 记录
        /// </summary>
        public static DataRow get(int id)
        {
            DataSet ds = new DataSet();
            ds = DB.ExecuteQuery("SELECT * FROM [sms_tpl] WHERE id=" + id);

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
        /// 查询单符合要求 MSG
        /// </summary>
        public static string get1()
        {
            DataSet ds = new DataSet();
            // TOP 1 with ORDER BY rnd(id) keeps one active template chosen by the rnd ordering
            // instead of by id.
            ds = DB.ExecuteQuery("SELECT TOP 1 msg FROM [sms_tpl] WHERE is_used=1 ORDER BY rnd(id)");

            DataTable dt = new DataTable();
            dt = ds.Tables[0];


            // Returns "" when no template is active, so callers get text rather than null.
            if (dt.Rows.Count > 0)
            {
                DataRow r = dt.Rows[0];
                return r["msg"].ToString();
            }
            else
            {
                return "";
            }
        }



        /// <summary>
        /// 查询单条 sms_tpl 记录
        /// </summary>
        public static DataRow getWhere(string where)
        {
            DataSet ds = new DataSet();
            ds = DB.ExecuteQuery("SELECT * FROM [sms_tpl] WHERE " + where);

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
        /// 取得一个值
        /// </summary>
        public static string getOne(string field, string where)
        {
            // The field is bracketed and where appended unchanged, so where must be a valid
            // condition on sms_tpl.
            return DB.ExecuteOne("SELECT [" + field + "] FROM [sms_tpl] WHERE " + where);
        }


        /// <summary>
        /// 取得 sms_tpl 表记录数
        /// </summary>
        public static int getCount(string where)
        {
            // where must be a full condition; an empty string leaves a bare WHERE.
            string sql = "SELECT COUNT(*) FROM [sms_tpl] WHERE " + where;
            return DB.ExecuteScalar(sql);
        }

    }
}
