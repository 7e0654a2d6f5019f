using System;

namespace 来电宝固话版
{
    class JY
    {
        /// <summary>
        /// 当前时间 yyyy-MM-dd HH:mm:ss
        /// </summary>
        public static string addTime()
        {
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>
        /// 取得 sys 表中的设置值
        /// </summary>
        public static string sysValue(string name)
        {
            return DB.ExecuteOne("SELECT [value] FROM [sys] WHERE name=@p0", name);
        }
    }
}
