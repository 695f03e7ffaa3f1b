/*
 * Looks up one office (部门) by its code. GetByDepartmentID runs a parameterized query and passes
 * the single matching row to ToModel, which copies the code and name into a 部门 model.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using Update;

namespace FuWuShangXiTong
{
    public class 部门DAL
    {
        #region 私有函数加载
        /// <summary>
        /// Static so the static lookup can call it; both fields are cast to string, so a null
        /// column becomes a null property.
        /// </summary>
        private static 部门 ToModel(DataRow row)
        {
            部门 model = new 部门();
            model.办事处编码 = (string)Tool.FromDbValue(row["办事处编码"]);
            model.办事处 = (string)Tool.FromDbValue(row["办事处"]);
            return model;
        }
        #endregion
        #region  根据编码调出申请部门
        /// <summary>
        /// 根据编码调出申请部门
        /// </summary>
        /// <param name="DepartmentID">办事处编码</param>
        /// <returns></returns>
        public static 部门 GetByDepartmentID(string DepartmentID)
        {
            // The code is sent as a parameter value rather than joined into the SQL text.
            DataTable dt = SQL_DbHelper.ExecuteDataTable("select * from 部门 where 办事处编码=@DepartmentID",
                 new SqlParameter("@DepartmentID", DepartmentID));
            // Returns null when no office has this code, so callers must check before use.
            if (dt.Rows.Count <= 0)
            {
                //没有记录
                return null;
            }
            else if (dt.Rows.Count > 1)
            {
                //若多于1条，则抛出异常
                throw new Exception("用户名重复，查出多条数据！");
            }
            // Reached only when exactly one row matched.
            return ToModel(dt.Rows[0]);
        }
        #endregion
    }
}
