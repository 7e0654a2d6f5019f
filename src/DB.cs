/*
 * Gives the entity classes a small SQLite access layer. Every call opens a fresh connection to
 * data.db beside the program, runs one statement passed through AccessSql.ToSqlite, and disposes
 * the connection. The first connection, when the file is missing, builds the schema from the
 * embedded schema.sql. Scalar is the shared path for every non-query method, and ExecuteQuery
 * fills a DataSet instead.
 */
using System;
using System.Data;
using System.IO;
using Mono.Data.Sqlite;

namespace 来电宝固话版
{
    class DB
    {
        /// <summary>
        /// 数据库文件，在程序目录下
        /// </summary>
        static string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data.db");

        /// <summary>
        /// 打开连接，数据库不存在时按 schema.sql 建立
        /// </summary>
        static SqliteConnection Open()
        {
            // Checked before Open, because opening creates an empty file, after which the missing
            // schema could no longer be detected.
            bool isNew = !File.Exists(path);
            SqliteConnection conn = new SqliteConnection("Data Source=" + path);
            conn.Open();
            if (isNew)
            {
                // The resource must be embedded under the exact name schema.sql, and its whole
                // text runs as one command.
                using (StreamReader reader = new StreamReader(typeof(DB).Assembly.GetManifestResourceStream("schema.sql")))
                using (SqliteCommand cmd = new SqliteCommand(reader.ReadToEnd(), conn))
                {
                    cmd.ExecuteNonQuery();
                }
            }
            return conn;
        }

        /// <summary>
        /// 执行一条语句，返回第一行第一列；lastId 时返回新插入记录的编号
        /// </summary>
        static object Scalar(string sql, bool lastId, params object[] values)
        {
            using (SqliteConnection conn = Open())
            using (SqliteCommand cmd = new SqliteCommand(AccessSql.ToSqlite(sql), conn))
            {
                // Binding is positional: values[0] goes to @p0, values[1] to @p1, so the
                // placeholders in sql must follow that numbering.
                for (int i = 0; i < values.Length; i++)
                    cmd.Parameters.AddWithValue("@p" + i, values[i]);
                object value = cmd.ExecuteScalar();
                if (!lastId)
                    return value;
                // Reuses the same connection because last_insert_rowid is per connection; a fresh
                // connection would report 0.
                cmd.CommandText = "SELECT last_insert_rowid()";
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>
        /// 查询，结果在 Tables[0]
        /// </summary>
        public static DataSet ExecuteQuery(string sql)
        {
            DataSet ds = new DataSet();
            using (SqliteConnection conn = Open())
            using (SqliteDataAdapter da = new SqliteDataAdapter(AccessSql.ToSqlite(sql), conn))
            {
                da.Fill(ds);
            }
            return ds;
        }

        /// <summary>
        /// 执行语句
        /// </summary>
        public static void ExecuteNonQuery(string sql)
        {
            Scalar(sql, false);
        }

        /// <summary>
        /// 执行语句，返回新插入记录的编号
        /// </summary>
        public static int ExecuteInsert(string sql)
        {
            // The rowid comes back as a long; Convert.ToInt32 throws OverflowException for ids
            // beyond int range.
            return Convert.ToInt32(Scalar(sql, true));
        }

        /// <summary>
        /// 取得第一个值（整数）
        /// </summary>
        public static int ExecuteScalar(string sql)
        {
            // With no row, the null result converts to 0, while a SQL NULL arrives as DBNull and
            // throws InvalidCastException.
            return Convert.ToInt32(Scalar(sql, false));
        }

        /// <summary>
        /// 取得第一个值（文本），没有记录时为 ""；values 依次代入 @p0、@p1…
        /// </summary>
        public static string ExecuteOne(string sql, params object[] values)
        {
            object value = Scalar(sql, false, values);
            // DBNull.ToString also yields an empty string, so a NULL value and a missing row read
            // the same.
            return value == null ? "" : value.ToString();
        }
    }
}
