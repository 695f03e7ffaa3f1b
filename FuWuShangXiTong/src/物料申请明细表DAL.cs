/*
 * Data access for material request detail rows. GetWuLiaoShenQingID builds the next request number
 * from the database server's date and the day's highest existing number, and Insert saves a new
 * request under such a number. ToModel maps a query row back to the model.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using Update;

namespace FuWuShangXiTong
{
    public class 物料申请明细表DAL
    {
        #region 私有函数加载
        private 物料申请明细表 ToModel(DataRow row)
        {
            物料申请明细表 model = new 物料申请明细表();
            
            model.物料申请单号 = (string)Tool.FromDbValue(row["物料申请单号"]);
            model.办事处编码 = (string)Tool.FromDbValue(row["办事处编码"]);
            model.客户代码 = (string)Tool.FromDbValue(row["客户代码"]);
            model.BX单号 = (string)Tool.FromDbValue(row["BX单号"]);
            // 商品内码 is read as a double, so the column must hold a floating value for this cast to
            // succeed.
            model.商品内码 = (double)Tool.FromDbValue(row["商品内码"]);
            model.申请备注 = (string)Tool.FromDbValue(row["申请备注"]);
            model.申请人 = (string)Tool.FromDbValue(row["申请人"]);
            model.申请时间 = (DateTime)Tool.FromDbValue(row["申请时间"]);
            model.发货物流 = (string)Tool.FromDbValue(row["发货物流"]);
            model.物流单号 = (string)Tool.FromDbValue(row["物流单号"]);
            model.发货备注 = (string)Tool.FromDbValue(row["发货备注"]);
            model.发货仓管员 = (string)Tool.FromDbValue(row["发货仓管员"]);
            // The shipping, exception, return and supply-chain times are read as nullable because
            // those stages may not have happened yet. 申请时间 is always set by Insert.
            model.发货时间 = (DateTime?)Tool.FromDbValue(row["发货时间"]);
            model.异常原因 = (string)Tool.FromDbValue(row["异常原因"]);
            model.异常登记人 = (string)Tool.FromDbValue(row["异常登记人"]);
            model.异常登记时间 = (DateTime?)Tool.FromDbValue(row["异常登记时间"]);
            model.归还标记 = (string)Tool.FromDbValue(row["归还标记"]);
            model.归还物流单号 = (string)Tool.FromDbValue(row["归还物流单号"]);
            model.归还录入人员 = (string)Tool.FromDbValue(row["归还录入人员"]);
            model.归还时间 = (DateTime?)Tool.FromDbValue(row["归还时间"]);
            model.供应链制单方式 = (string)Tool.FromDbValue(row["供应链制单方式"]);
            model.供应链单号 = (string)Tool.FromDbValue(row["供应链单号"]);
            model.供应链制单人员 = (string)Tool.FromDbValue(row["供应链制单人员"]);
            model.供应链制单时间 = (DateTime?)Tool.FromDbValue(row["供应链制单时间"]);
            
            return model;
        }
        #endregion
        #region  取物料申请单号
        /// <summary>
        /// 取物料申请单号
        /// </summary>
        /// <returns></returns>
        public static string GetWuLiaoShenQingID()
        {
            string WuLiaoShenQingID;
            //取出当天最大的物料申请单号
            string sql = "select 物料申请单号 from 物料申请明细表 WHERE 物料申请单号 LIKE 'SQ'+CONVERT(varchar(12),getdate(),112)+'0%'";
            sql += " order by 物料申请单号 desc";
            object lastID = SQL_DbHelper.ExecuteScalar(sql);
            // The date comes from the server, not the client, so the prefix matches the one the
            // query above filtered on.
            string serverDate = (string)SQL_DbHelper.ExecuteScalar("select CONVERT(varchar(12),getdate(),112)");   //数据库服务器日期
            if (lastID == null)
            {
                //当天没有申请单
                WuLiaoShenQingID = "SQ" + serverDate + "0001";
            }
            else
            {
                // Substring(10) skips the two-letter prefix and eight date digits. For example, a
                // last number ending in "0007" gives a sequence of 8, formatted as "0008".
                WuLiaoShenQingID = "SQ" + serverDate + (int.Parse(lastID.ToString().Substring(10)) + 1).ToString("0000");
            }
            return WuLiaoShenQingID;
        }
        #endregion
        #region 保存物料申请单
        public static void Insert(物料申请明细表 model)
        {
            string sql = "insert into 物料申请明细表(物料申请单号,办事处编码,客户代码,BX单号,商品内码,申请备注,申请人,申请时间)";
            // 申请时间 comes from the server's getdate() rather than the model. Shipping, exception,
            // return and supply-chain columns are left unset here.
            sql += "values(@物料申请单号,@办事处编码,@客户代码,@BX单号,@商品内码,@申请备注,@申请人,getdate())";
            SqlParameter[] pms ={
                                  new SqlParameter("@物料申请单号",model.物料申请单号),
                                  new SqlParameter("@办事处编码",model.办事处编码),
                                  new SqlParameter("@客户代码",model.客户代码),
                                  new SqlParameter("@BX单号",model.BX单号),
                                  new SqlParameter("@商品内码",model.商品内码),
                                  new SqlParameter("@申请备注",model.申请备注),
                                  new SqlParameter("@申请人",model.申请人)
                              };
            SQL_DbHelper.ExecuteNonQuery(sql, pms);
        }
        #endregion
    }
}
