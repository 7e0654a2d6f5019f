/*
 * Keeps the blacklist in the bad table: callers add or delete numbers, list them, and ask inBad
 * before acting on a number. Every statement is built as SQL text and handed to DB. Phone values
 * go through SqlText.Escape, while where fragments are spliced in exactly as the caller gives
 * them.
 */
using System;
using System.Data;

namespace 来电宝固话版
{
    class entityBad
    {
        /// <summary>
        /// 添加到 bad 表
        /// </summary>
        public static int add(string phone)
        {
            string sql = "";
            sql = "INSERT INTO [bad] (phone) VALUES('" + SqlText.Escape(phone) + "') ";
            return DB.ExecuteInsert(sql);
        }


        /// <summary>
        /// 查询 bad 表
        /// </summary>
        public static DataSet list(string where)
        {
            DataSet mydata = new DataSet();
            string sql = "SELECT id AS 编号,phone AS 黑名单号码 FROM [bad] WHERE 1=1 ";
            // The fixed WHERE 1=1 lets an optional condition be joined with AND; where must be
            // non-null, since Equals is called on it, and "" means no filter.
            if (!where.Equals(""))
                sql += " AND " + where ;
            sql += "  ORDER BY ID ASC";

            mydata = DB.ExecuteQuery(sql);
            return mydata;
        }

        /// <summary>
        /// 删除 bad 表记录
        /// </summary>
        public static void delete(string phone)
        {
            // Deletes every row with this phone, so duplicate entries all go at once.
            string sql = "DELETE FROM [bad] WHERE phone='" + SqlText.Escape(phone) + "'";
            DB.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 查询单条 bad 记录
        /// </summary>
        public static DataRow get(int id)
        {
            DataSet ds = new DataSet();
            ds = DB.ExecuteQuery("SELECT * FROM [bad] WHERE id=" + id);

            DataTable dt = new DataTable();
            dt = ds.Tables[0];


            DataRow r = null;
            // Returns the first matching row, or null when none; ds.Tables[0] is read without a
            // check, so the query result must hold a table.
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
        /// 查询单条 bad 记录
        /// </summary>
        public static DataRow getWhere(string where)
        {
            DataSet ds = new DataSet();
            ds = DB.ExecuteQuery("SELECT * FROM [bad] WHERE " + where);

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
        /// 是否在黑名单里
        /// </summary>
        public static bool inBad(string phone)
        {
            // Matching is exact text after escaping, e.g. O'Neil becomes phone='O''Neil', so a
            // number stored with spaces or a prefix will not match.
            if (entityBad.getCount ("phone='"+SqlText.Escape(phone)+"'")>0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// 取得 bad 表记录数
        /// </summary>
        public static int getCount(string where)
        {
            // Unlike list there is no 1=1 here, so where must be a full non-empty condition.
            string sql = "SELECT COUNT(*) FROM [bad] WHERE " + where;
            return DB.ExecuteScalar(sql);
        }

    }
}
