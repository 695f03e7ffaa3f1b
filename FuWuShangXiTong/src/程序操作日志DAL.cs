/*
 * Records one audit row per call in the 程序操作日志 table. Insert sends the caller's operator name and
 * content together with the program name and version held in SysValue, while the database supplies
 * the timestamp. ToModel maps a row from that table back into a 程序操作日志 model.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Update;

namespace FuWuShangXiTong
{
    public class 程序操作日志DAL
    {
        #region 私有函数加载
        /// <summary>
        /// ID and 操作时间 use non-nullable casts, so a null in either column throws here; the three
        /// text columns accept null.
        /// </summary>
        private 程序操作日志 ToModel(DataRow row)
        {
            程序操作日志 model = new 程序操作日志();
            
            model.ID = (int)Tool.FromDbValue(row["ID"]);
            model.程序名称 = (string)Tool.FromDbValue(row["程序名称"]);
            model.程序版本 = (string)Tool.FromDbValue(row["程序版本"]);
            model.操作者姓名 = (string)Tool.FromDbValue(row["操作者姓名"]);
            model.操作内容 = (string)Tool.FromDbValue(row["操作内容"]);
            model.操作时间 = (DateTime)Tool.FromDbValue(row["操作时间"]);
            
            return model;
        }
        #endregion
        #region  操作日志
        /// <summary>
        /// 操作记录保存
        /// </summary>
        /// <param name="FullName">操作人</param>
        /// <param name="content">具体内容</param>
        public static void Insert(string FullName,string content)
        {
            // The operation time is the server's getdate(), so it lines up with the other
            // server-stamped tables.
            string sql = @"insert into 程序操作日志(程序名称,程序版本,操作者姓名,操作内容,操作时间)
                                        values(@程序名称,@程序版本,@操作者姓名,@操作内容,getdate())";
            // Program name and version are read from SysValue at the moment of the call, so each
            // row records whatever those fields hold then.
            SqlParameter[] pms = {
                                 new SqlParameter("@程序名称",SysValue.programName),
                                 new SqlParameter("@程序版本",SysValue.version),
                                 new SqlParameter("@操作者姓名",FullName),
                                 new SqlParameter("@操作内容",content)
                             };
            // Each call runs one standalone insert statement.
            SQL_DbHelper.ExecuteNonQuery(sql, pms);
        }
        #endregion
    }
}
