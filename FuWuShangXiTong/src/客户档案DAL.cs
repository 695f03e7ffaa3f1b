/*
 * Reads and updates customer records, finding one by login ID or by customer code and mapping its
 * row through ToModel. A lookup returns null when nothing matches and throws when more than one
 * row matches, so a caller gets exactly one record or none. Each update method changes a single
 * column. The password, delivery address and reset flag are keyed by customer code, while the
 * password attempt counter is keyed by login ID.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using Update;

namespace FuWuShangXiTong
{
    public class 客户档案DAL
    {
        #region  基本方法 
        /// <summary>
        /// 重置信息 and 密码输入超次数 are unboxed to non-nullable bool and int, so those columns must hold a
        /// value in every mapped row. Every other field is read as a string.
        /// </summary>
        private static 客户档案 ToModel(DataRow row)
        {
            return new 客户档案
            {
                客户代码 = (string)Tool.FromDbValue(row["客户代码"]),
                客户名称 = (string)Tool.FromDbValue(row["客户名称"]),
                客户姓名 = (string)Tool.FromDbValue(row["客户姓名"]),
                客户收货电话 = (string)Tool.FromDbValue(row["客户收货电话"]),
                客户收货地址 = (string)Tool.FromDbValue(row["客户收货地址"]),
                是否打印发货单 = (string)Tool.FromDbValue(row["是否打印发货单"]),
                物流公司 = (string)Tool.FromDbValue(row["物流公司"]),
                大头笔 = (string)Tool.FromDbValue(row["大头笔"]),
                包编号 = (string)Tool.FromDbValue(row["包编号"]),
                CW_客户代码 = (string)Tool.FromDbValue(row["CW_客户代码"]),
                属性 = (string)Tool.FromDbValue(row["属性"]),
                办事处名称 = (string)Tool.FromDbValue(row["办事处名称"]),
                主体有效性 = (string)Tool.FromDbValue(row["主体有效性"]),
                微信ID = (string)Tool.FromDbValue(row["微信ID"]),
                登陆ID = (string)Tool.FromDbValue(row["登陆ID"]),
                登陆密码 = (string)Tool.FromDbValue(row["登陆密码"]),
                重置信息 = (bool)Tool.FromDbValue(row["重置信息"]),
                密码输入超次数 = (int)Tool.FromDbValue(row["密码输入超次数"]),
                身份证号码 = (string)Tool.FromDbValue(row["身份证号码"])
            };
        }
        #endregion  基本方法 

        public static 客户档案 GetByUserId(string UserId)
        {
            string sql = "select * from 客户档案 where 登陆ID=@UserId";

            DataTable da = SQL_DbHelper.ExecuteDataTable(sql, new SqlParameter("@UserId", UserId));
            if (da.Rows.Count <= 0)
            {
                return null;
            }
            // A second match is treated as an error rather than quietly taking the first row.
            if (da.Rows.Count > 1)
            {
                throw new Exception("用户名重复，查出多条数据！");
            }
            return ToModel(da.Rows[0]);
        }

        public static 客户档案 GetBy客户代码(string sysId)
        {
            string sql = "select * from 客户档案 where 客户代码=@sysId";

            DataTable da = SQL_DbHelper.ExecuteDataTable(sql, new SqlParameter("@sysId", sysId));
            if (da.Rows.Count <= 0)
            {
                return null;
            }
            // Same rule as GetByUserId: a customer code that matches two rows throws.
            if (da.Rows.Count > 1)
            {
                throw new Exception("用户名重复，查出多条数据！");
            }
            return ToModel(da.Rows[0]);
        }

        public static void Update密码(string sysId,string MiMa)
        {
            string sql = "Update 客户档案 SET 登陆密码=@MiMa where 客户代码=@sysId";

            SQL_DbHelper.ExecuteNonQuery(sql,new SqlParameter("@MiMa",MiMa),new SqlParameter("@sysId",sysId));
        }

        public static void Update收货地址(string sysId, string DiZhi)
        {
            string sql = "Update 客户档案 SET 客户收货地址=@DiZhi where 客户代码=@sysId";

            SQL_DbHelper.ExecuteNonQuery(sql, new SqlParameter("@DiZhi", DiZhi), new SqlParameter("@sysId", sysId));
        }

        public static void Update重置信息(string sysId)
        {
            // Writes the literal 0 and takes no parameter for the new value.
            string sql = "Update 客户档案 SET 重置信息=0 where 客户代码=@sysId";

            SQL_DbHelper.ExecuteNonQuery(sql, new SqlParameter("@sysId", sysId));
        }

        public static void Update密码输入超次数(string  UserId, int a)
        {
            // The caller passes the full new count in a; the statement overwrites the column and
            // does not add to it.
            string sql = "Update 客户档案 SET 密码输入超次数=@a where 登陆ID=@UserId";

            // The parameters are listed in a different order from the SQL text, but they bind by
            // name, so the order makes no difference.
            SQL_DbHelper.ExecuteNonQuery(sql, new SqlParameter("@UserId", UserId), new SqlParameter("@a", a));
        }

        /// <summary>
        /// Unlike the table-returning methods, this gives an empty array, not null, when the table
        /// has no rows.
        /// </summary>
        public static 客户档案[] GetALL()
        {
            string sql = "select * from 客户档案";
            DataTable da = SQL_DbHelper.ExecuteDataTable(sql);

            客户档案[] all = new 客户档案[da.Rows.Count];

            for (int i = 0; i < da.Rows.Count; i++)
            {
                all[i] = ToModel(da.Rows[i]);
            }
            return all;
        }
    }
}
