/*
 * Doubles each single quote so a value fits inside a quoted SQL literal; null stays null.
 */
using System;

namespace 来电宝固话版
{
    internal static class SqlText
    {
        /// <summary>
        /// 转义 SQL 字符串中的单引号
        /// </summary>
        public static string Escape(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
