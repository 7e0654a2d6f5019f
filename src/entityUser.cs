/*
 * Stores contacts with up to five phone numbers each and a group, and finds the contact behind a
 * given number. Deletion is soft: delete sets is_delete to 1, and list and getFromPhone hide such
 * rows. get, getWhere and getCount still see deleted rows unless the caller's where filters
 * is_delete. list and getFromPhone also join user_group, so they return only contacts whose
 * group_id matches an existing group id.
 */
using System;
using System.Data;

namespace 来电宝固话版
{
    public class entityUser
    {
        /// <summary>
        /// 添加到 user 表
        /// </summary>
        public static int add(
            string username,
            string phone,
            string phone2,
            string phone3,
            string phone4,
            string phone5,
            string companyname,
            string qq,
            string email,
            string bz,
            string group_id
            )
        {
            string sql = "";
            // Every column, group_id included, is written as a quoted escaped string, and add_time
            // comes from JY.addTime() at insert time.
            sql = "INSERT INTO [user] (username,phone,phone2,phone3,phone4,phone5,companyname,qq,email,bz,group_id,add_time) VALUES('" + SqlText.Escape(username) + "','" + SqlText.Escape(phone) + "','" + SqlText.Escape(phone2) + "','" + SqlText.Escape(phone3) + "','" + SqlText.Escape(phone4) + "','" + SqlText.Escape(phone5) + "','" + SqlText.Escape(companyname) + "','" + SqlText.Escape(qq) + "','" + SqlText.Escape(email) + "','" + SqlText.Escape(bz) + "','" + SqlText.Escape(group_id) + "','" + JY.addTime() + "') ";
            return DB.ExecuteInsert(sql);
        }

        /// <summary>
        /// 编辑 user 表
        /// </summary>
        public static int edit(
            int id,
            string username,
            string phone,
            string phone2,
            string phone3,
            string phone4,
            string phone5,
            string companyname,
            string qq,
            string email,
            string bz,
            string group_id
            )
        {
            string sql = "";
            string update_sql = "UPDATE [user] SET username='{0}',phone='{1}',phone2='{2}',phone3='{3}',phone4='{4}',phone5='{5}',companyname='{6}',qq='{7}',email='{8}',bz='{9}',group_id='{10}' WHERE id= {11}";
            // The {11} placeholder is the numeric id, left unquoted and unescaped because it is an
            // int; add_time and is_delete are not touched.
            sql = string.Format(update_sql, SqlText.Escape(username), SqlText.Escape(phone), SqlText.Escape(phone2), SqlText.Escape(phone3), SqlText.Escape(phone4), SqlText.Escape(phone5), SqlText.Escape(companyname), SqlText.Escape(qq), SqlText.Escape(email), SqlText.Escape(bz), SqlText.Escape(group_id), id);
            return DB.ExecuteInsert(sql);
        }


        /// <summary>
        /// 删除 user 表记录
        /// </summary>
        public static int delete(int id)
        {
            string sql = "";
            // Marks the row instead of removing it, so the phone numbers stay in the table but
            // drop out of getFromPhone.
            string update_sql = "UPDATE [user] SET is_delete=1 WHERE id= {0}";
            sql = string.Format(update_sql, id);
            return DB.ExecuteInsert(sql);
        }


        /// <summary>
        /// 查询 user 表
        /// </summary>
        public static DataSet list(string where)
        {
            DataSet mydata = new DataSet();
            // The implicit join in the FROM list drops contacts whose group was removed from
            // user_group, and there is no ORDER BY, so row order is up to the database.
            string sql = "SELECT A.id AS 编号,B.name AS 客户分组, A.username AS 姓名, A.phone as 个人手机, A.phone2 as 工作手机, A.phone3 as 家庭电话, A.phone4 as 办公电话, A.phone5 as 其他电话  FROM [user] AS A, [user_group] AS B WHERE A.is_delete=0 AND A.group_id = B.id  ";
            if (!where.Equals(""))
                sql += " AND " + where ;  
            mydata = DB.ExecuteQuery(sql);
            return mydata;
        }



        /// <summary>
        /// 查询单条 user 记录
        /// </summary>
        public static DataRow get(int id)
        {
            DataSet ds = new DataSet();
            ds = DB.ExecuteQuery("SELECT * FROM [user] WHERE id=" + id);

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
        /// 查询单条 user 记录
        /// </summary>
        public static DataRow getWhere(string where)
        {
            DataSet ds = new DataSet();
            ds = DB.ExecuteQuery("SELECT * FROM [user] WHERE " + where);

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
        /// 查询单条 按照电话
        /// </summary>
        public static DataRow getFromPhone(string phone)
        {
            DataSet ds = new DataSet();
            // {0} is used five times, so the same escaped number is compared with phone through
            // phone5; a number stored in any slot matches.
            string sql = string.Format("SELECT A.id, A.username,B.name,A.companyname,A.bz FROM [user] AS A,[user_group] AS B WHERE A.group_id = B.id AND ( A.phone='{0}' OR A.phone2='{0}' OR A.phone3='{0}' OR A.phone4='{0}' OR A.phone5='{0}') AND A.is_delete=0", SqlText.Escape(phone));
            ds = DB.ExecuteQuery(sql);

            DataTable dt = new DataTable();
            dt = ds.Tables[0];


            DataRow r = null;
            // If several live contacts share the number, only the first row returned is used; null
            // when no live contact has it.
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
        /// 取得 user 表记录数
        /// </summary>
        public static int getCount(string where)
        {
            // Counts soft-deleted rows too unless where includes is_delete=0.
            string sql = "SELECT COUNT(*) FROM [user] WHERE " + where;
            return DB.ExecuteScalar(sql);
        }
    }
}
