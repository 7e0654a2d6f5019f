/*
 * Maintains the contact groups in user_group: add and edit set a group's name, while list and
 * listNameAll return groups whose is_delete is 0. get, getWhere, getOne and getCount read rows
 * without that filter. delete removes the row outright, which also hides its members from
 * entityUser.list and getFromPhone because both join on group_id.
 */
using System;
using System.Data;

namespace 来电宝固话版
{
    class entityUserGroup
    {
        /// <summary>
        /// 添加到 user_group 表
        /// </summary>
        public static int add(string name)
        {
            string sql = "";
            sql = "INSERT INTO [user_group] (name) VALUES('" + SqlText.Escape(name) + "') ";
            return DB.ExecuteInsert(sql);
        }

        public static int edit(int id,string name)
        {
            // Only the name changes; the id that contacts reference stays the same.
            string sql = "UPDATE [user_group] SET name='"+SqlText.Escape(name)+"' WHERE id= "+id;
            return DB.ExecuteInsert(sql);
        }


        /// <summary>
        /// 查询 user_group 表
        /// </summary>
        public static DataSet list(string where)
        {
            DataSet mydata = new DataSet();
            // Starts from is_delete=0 rather than 1=1, so the caller's where only narrows live
            // groups.
            string sql = "SELECT id AS 编号,name AS 分组名称 FROM [user_group] WHERE is_delete=0 ";
            if (!where.Equals(""))
                sql += " AND " + where;
            sql += "  ORDER BY ID ASC";

            mydata = DB.ExecuteQuery(sql);
            return mydata;
        }

        /// <summary>
        /// 查询全部名称 user_group 表
        /// </summary>
        public static DataSet listNameAll()
        {
            DataSet mydata = new DataSet();
            // Returns names only with no id column, oldest id first; if two live groups share a
            // name, a later lookup by name cannot tell them apart.
            string sql = "SELECT [name] FROM [user_group] WHERE is_delete=0 ";
            sql += "  ORDER BY ID ASC";

            mydata = DB.ExecuteQuery(sql);
            return mydata;
        }

        /// <summary>
        /// 删除 user_group 表
        /// </summary>
        public static void delete(int id)
        {
            // A hard delete, even though rows carry an is_delete flag; contacts keep the old
            // group_id and no longer match any group.
            string sql = "DELETE FROM [user_group] WHERE id=" + id;
            DB.ExecuteNonQuery(sql);
        }



        /// <summary>
        /// 查询单条 user_group 记录
        /// </summary>
        public static DataRow get(int id)
        {
            DataSet ds = new DataSet();
            ds = DB.ExecuteQuery("SELECT * FROM [user_group] WHERE id=" + id);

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
        /// 查询单条 user_group 记录
        /// </summary>
        public static DataRow getWhere(string where)
        {
            DataSet ds = new DataSet();
            ds = DB.ExecuteQuery("SELECT * FROM [user_group] WHERE " + where);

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
            // The field is bracketed and where appended unchanged, e.g. getOne("name", "id=3")
            // reads a single group name.
            return DB.ExecuteOne("SELECT [" + field + "] FROM [user_group] WHERE " + where);
        }


        /// <summary>
        /// 取得 user_group 表记录数
        /// </summary>
        public static int getCount(string where)
        {
            string sql = "SELECT COUNT(*) FROM [user_group] WHERE " + where;
            // where must be a non-empty condition; deleted groups are counted unless it filters
            // is_delete.
            return DB.ExecuteScalar(sql);
        }



    }
}
