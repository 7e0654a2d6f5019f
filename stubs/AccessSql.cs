// 替身：代替 Access 数据库引擎，给 SQLite 补上 Access SQL 中它没有的两处：
// rnd() 函数，以及 SELECT TOP n（改写为 LIMIT n）。
using System;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace 来电宝固话版
{
    class AccessSql
    {
        /// <summary>
        /// 把 SELECT TOP n … 改写为 SELECT … LIMIT n
        /// </summary>
        public static string ToSqlite(string sql)
        {
            return Regex.Replace(sql, @"^\s*SELECT\s+TOP\s+(\d+)\s+(.*)$", "SELECT $2 LIMIT $1", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        }
    }

    /// <summary>
    /// rnd(x)：返回 0 到 1 之间的随机数
    /// </summary>
    [SqliteFunction(Name = "rnd", Arguments = 1, FuncType = FunctionType.Scalar)]
    class AccessRnd : SqliteFunction
    {
        static Random random = new Random();

        public override object Invoke(object[] args)
        {
            return random.NextDouble();
        }
    }
}
