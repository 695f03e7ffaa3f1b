/*
 * Order matters: SysValue.ChengXu1 runs before the name, version and update list are used. LandID
 * and FullName are set from the found customer before 登陆记录DAL.Insert, which takes no arguments.
 * The program exits with 1 when no customer has the ID and 0 otherwise; run without an argument,
 * args[0] throws IndexOutOfRangeException.
 */
using System;
using System.Data;
using System.Linq;
using FuWuShangXiTong;
using Update;

namespace Example
{
    /// <summary>
    /// 示例：按登录ID载入程序信息和更新地址，找到客户，记录登录，列出该客户的报表。
    /// 用法：example.exe 登录ID
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            SysValue.ChengXu1();
            Console.WriteLine("程序：" + SysValue.programName + "（" + SysValue.version + "）");
            Console.WriteLine("帮助：" + SysValue.url);
            DataTable luJing = ChengXuDAL.GetChengXuLuJing();
            // A null table is treated as empty, so nothing is printed for it.
            foreach (DataRow row in luJing == null ? new DataRow[0] : luJing.Select())
            {
                Console.WriteLine("更新：" + row["程序文件更新地址"] + row["文件名称"]);
            }

            客户档案 customer = 客户档案DAL.GetByUserId(args[0]);
            if (customer == null)
            {
                Console.WriteLine("没有登录ID为 " + args[0] + " 的客户。");
                return 1;
            }
            SysValue.LandID = customer.登陆ID;
            SysValue.FullName = customer.客户姓名;
            登陆记录DAL.Insert();
            Console.WriteLine("客户：" + customer.客户代码 + " " + customer.客户名称 + " " + customer.客户姓名 + "，已记录登录");
            Console.WriteLine("办事处：" + customer.办事处名称);

            Print("车间在库整机", 查询类.get车间在库整机(customer.客户代码));
            Print("全部车间整机", 查询类.getALL车间整机(customer.客户代码));
            Print("车间在库板", 查询类.get车间在库板(customer.客户代码));
            Print("全部车间板", 查询类.getALL车间板(customer.客户代码));
            Print("未发货物料", 查询类.get未发货物料(customer.客户代码));
            Print("全部物料", 查询类.getALL物料(customer.客户代码));
            Print("未归还物料", 查询类.get未归还物料(customer.客户代码));
            return 0;
        }

        static void Print(string title, DataTable table)
        {
            // The report queries give null rather than an empty table for a customer with no rows,
            // as the tests show; that case prints as 无.
            Console.WriteLine(title + "：" + (table == null ? "无" : table.Rows.Count + " 条"));
            foreach (DataRow row in table == null ? new DataRow[0] : table.Select())
            {
                // Only the first six cells are shown, and DBNull cells print as empty text.
                Console.WriteLine("  " + string.Join(" | ", row.ItemArray.Take(6)));
            }
        }
    }
}
