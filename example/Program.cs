/*
 * Handles one incoming call given on the command line. It reports whether the number is
 * blacklisted, looks up the matching customer and records the call. It then prints the whole call
 * log as tab-separated rows under a header of column names.
 */
using System;
using System.Data;

namespace 来电宝固话版
{
    class Program
    {
        /// <summary>
        /// 来电时：查黑名单、查客户、记录来电、列出来电记录
        /// </summary>
        static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("用法: mono Example.exe <来电号码>");
                // A non-zero exit code marks a run with no number given.
                return 1;
            }
            string phone = args[0];
            Console.WriteLine("来电: " + phone + (entityBad.inBad(phone) ? "（黑名单号码）" : ""));

            DataRow user = entityUser.getFromPhone(phone);
            // Unknown callers keep empty name and user_id, so their calls are still logged.
            string name = "", user_id = "";
            if (user == null)
            {
                Console.WriteLine("未知客户");
            }
            else
            {
                name = user["username"].ToString();
                user_id = user["id"].ToString();
                Console.WriteLine("姓名: {0}  分组: {1}  公司: {2}  备注: {3}", name, user["name"], user["companyname"], user["bz"]);
            }
            // The call is added before the log is read, so the printed listing already includes
            // it.
            entityPhone.add("", phone, name, JY.addTime(), user_id);

            Console.WriteLine("来电记录:");
            DataTable dt = entityPhone.list("").Tables[0];
            foreach (DataColumn c in dt.Columns)
                Console.Write(c.ColumnName + "\t");
            Console.WriteLine();
            foreach (DataRow r in dt.Rows)
                Console.WriteLine(string.Join("\t", r.ItemArray));
            return 0;
        }
    }
}
