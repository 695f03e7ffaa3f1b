/*
 * Reads the product table and limits every list and search to active rows (商品有效性='有效'). Four
 * DISTINCT queries form a drill-down, 商品类型 to 上级分类 to 分类名称 to 商品名称, where each filters on the
 * level above and returns null when empty. Three scalar getters read one column for a product
 * identified by its numeric 商品内码. The ListAll overloads return full rows mapped through ToModel as
 * arrays, which are empty rather than null when nothing matches.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using Update;

namespace FuWuShangXiTong
{
    public class 物料信息表DAL
    {
        #region  基本方法 
        /// <summary>
        /// 商品内码 is unboxed to a non-nullable double, so every mapped row needs a value there. 登记日期
        /// and 内核价 are nullable, and the rest are strings.
        /// </summary>
        private static 物料信息表 ToModel(DataRow row)
        {
            return new 物料信息表
            {
                商品内码 = (double)Tool.FromDbValue(row["商品内码"]),
                商品代码 = (string)Tool.FromDbValue(row["商品代码"]),
                型号 = (string)Tool.FromDbValue(row["型号"]),
                商品名称 = (string)Tool.FromDbValue(row["商品名称"]),
                商品类型 = (string)Tool.FromDbValue(row["商品类型"]),
                上级分类 = (string)Tool.FromDbValue(row["上级分类"]),
                分类名称 = (string)Tool.FromDbValue(row["分类名称"]),
                物料状态 = (string)Tool.FromDbValue(row["物料状态"]),
                总部专用 = (string)Tool.FromDbValue(row["总部专用"]),
                三包件 = (string)Tool.FromDbValue(row["三包件"]),
                品牌名称 = (string)Tool.FromDbValue(row["品牌名称"]),
                商品有效性 = (string)Tool.FromDbValue(row["商品有效性"]),
                登记人 = (string)Tool.FromDbValue(row["登记人"]),
                登记日期 = (DateTime?)Tool.FromDbValue(row["登记日期"]),
                内核价 = (decimal?)Tool.FromDbValue(row["内核价"])
            };
        }
        #endregion  基本方法 

        public static DataTable getall商品类型()
        {
            // The 有效 literal sits in the SQL text, so inactive products never show up at any
            // drill-down level.
            string sql = "Select distinct 商品类型 from 物料信息表 where 商品有效性='有效'";

            DataTable da = SQL_DbHelper.ExecuteDataTable(sql);

            if (da.Rows.Count < 1)
            {
                return null;
            }
            else
            {
                return da;
            }
        }

        public static DataTable getAll上级分类(string CommodityType)
        {
            string sql = "Select distinct 上级分类 from 物料信息表 where 商品类型=@CommodityType and 商品有效性='有效'";

            DataTable da = SQL_DbHelper.ExecuteDataTable(sql, new SqlParameter("@CommodityType", CommodityType));

            if (da.Rows.Count < 1)
            {
                return null;
            }
            else
            {
                return da;
            }
        }

        /// <summary>
        /// Filters only on 上级分类, so parent categories with the same name under different product
        /// types are merged.
        /// </summary>
        public static DataTable getAll分类名称(string CategoryParent)
        {
            string sql = "Select distinct 分类名称 from 物料信息表 where 上级分类=@CategoryParent and 商品有效性='有效'";

            DataTable da = SQL_DbHelper.ExecuteDataTable(sql, new SqlParameter("@CategoryParent", CategoryParent));

            if (da.Rows.Count < 1)
            {
                return null;
            }
            else
            {
                return da;
            }
        }

        public static DataTable getAll商品名称(string CategoryName)
        {
            string sql = "Select distinct 商品名称 from 物料信息表 where 分类名称=@CategoryName and 商品有效性='有效'";

            DataTable da = SQL_DbHelper.ExecuteDataTable(sql, new SqlParameter("@CategoryName", CategoryName));

            if (da.Rows.Count < 1)
            {
                return null;
            }
            else
            {
                return da;
            }
        }

        /// <summary>
        /// The scalar result passes through Tool.FromDbValue and is then cast to string. The key is
        /// the double 商品内码, the same type ToModel reads.
        /// </summary>
        public static string Get物料状态(double ID)
        {
            return (string)Tool.FromDbValue(SQL_DbHelper.ExecuteScalar("select 物料状态 from 物料信息表 where 商品内码=@ID", new SqlParameter("@ID", ID)));
        }

        /// <summary>
        /// Same pattern as Get物料状态, reading the 三包件 column instead.
        /// </summary>
        public static string Get三包件(double ID)
        {
            return (string)Tool.FromDbValue(SQL_DbHelper.ExecuteScalar("select 三包件 from 物料信息表 where 商品内码=@ID", new SqlParameter("@ID", ID)));
        }

        /// <summary>
        /// Same pattern again, reading 总部专用. None of the three getters checks 商品有效性.
        /// </summary>
        public static string Get总部专用(double ID)
        {
            return (string)Tool.FromDbValue(SQL_DbHelper.ExecuteScalar("select 总部专用 from 物料信息表 where 商品内码=@ID", new SqlParameter("@ID", ID)));
        }

        /// <summary>
        /// Exact match on 分类名称. An unknown category gives an empty array.
        /// </summary>
        public static 物料信息表[] ListAll(string CategoryName)
        {
            string sql = "Select * from 物料信息表 where 分类名称=@CategoryName and 商品有效性='有效'";


            DataTable da = SQL_DbHelper.ExecuteDataTable(sql, new SqlParameter("@CategoryName", CategoryName));

            物料信息表[] all = new 物料信息表[da.Rows.Count];

            for (int i = 0; i < da.Rows.Count; i++)
            {
                all[i] = ToModel(da.Rows[i]);
            }

            return all;
        }

        /// <summary>
        /// Only an exactly empty CategoryName ("") searches every active product; any other value,
        /// null included, takes the category-filtered query below.
        /// </summary>
        public static 物料信息表[] ListAll(string CategoryName,string SPMC)
        {
            if (CategoryName == "")
            {
                string sql2 = @"Select * from 物料信息表 where(商品名称 like @SPMC or 商品代码 like @SPMC) 
                                                             and 商品有效性='有效'";

                // SPMC is wrapped in %, so "LED" becomes "%LED%" and matches any name or code that
                // contains it. A % or _ inside SPMC also works as a LIKE wildcard.
                DataTable da2 = SQL_DbHelper.ExecuteDataTable(sql2, new SqlParameter("@SPMC", "%" + SPMC + "%"));

                物料信息表[] all2 = new 物料信息表[da2.Rows.Count];

                for (int i = 0; i < da2.Rows.Count; i++)
                {
                    all2[i] = ToModel(da2.Rows[i]);
                }

                return all2;
            }

            string sql = @"Select * from 物料信息表 where(商品名称 like @SPMC or 商品代码 like @SPMC) 
                                                            and 分类名称=@CategoryName and 商品有效性='有效'";

            // Same substring search, restricted to one category; each parameter binds by name.
            DataTable da = SQL_DbHelper.ExecuteDataTable(sql, new SqlParameter("@CategoryName", CategoryName),new SqlParameter("@SPMC","%"+SPMC+"%"));

            物料信息表[] all = new 物料信息表[da.Rows.Count];

            for (int i = 0; i < da.Rows.Count; i++)
            {
                all[i] = ToModel(da.Rows[i]);
            }
            return all;
        }


    }
}
