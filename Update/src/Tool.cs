/*
 * Converts between null and DBNull for ADO.NET values and extracts fields from a connection string
 * by token position.
 */
using System;



namespace Update
{
    /// 
    /// 工具类
    /// 
    public class Tool
    {
        /// 
        /// 将数据库值转为数据
        /// 
        /// 数据对象
        /// 
        public static object FromDbValue(object value)
        {
            // Turns DBNull from a reader or ExecuteScalar into null; every other value passes
            // through unchanged.
            if (value == DBNull.Value)
            {
                return null;
            }
            return value;
        }

        /// 
        /// 将对象转化为数据库接受的类型
        /// 
        /// 对象object
        public static object ToDbValue(object value)
        {
            // This is the reverse of FromDbValue, for parameter values, since ADO.NET sends NULL
            // only as DBNull.
            if (value == null)
            {
                return DBNull.Value;
            }
            return value;
        }

        /// 
        /// 将数据连接字符串的ser id去除
        /// 
        /// user id
        /// 
        public static string GetSqlUserid(string strA)
        {
            // Splitting on ';' and '=' yields alternating keys and values, so these getters read
            // values by index. For "server=h;database=d;user id=u;password=p", indexes 1, 3, 5 and
            // 7 give h, d, u and p. The fields must come in that order, and a value holding ';' or
            // '=' shifts every later index.
            return strA.Split(new string[] { ";", "=" }, StringSplitOptions.RemoveEmptyEntries)[5];
        }
        /// 
        /// 将数据连接字符串的password去除
        /// 
        /// password
        /// 
        public static string GetSqlPassword(string strA)
        {
            return strA.Split(new string[] { ";", "=" }, StringSplitOptions.RemoveEmptyEntries)[7];
        }
        /// 
        /// 将数据连接字符串的Data Source(SQL服务器)去除
        /// 
        /// sql服务器
        /// 
        public static string GetSqlHost(string strA)
        {
            return strA.Split(new string[] { ";", "=" }, StringSplitOptions.RemoveEmptyEntries)[1];
        }

        /// 
        /// 将数据连接字符串的Initial Catalog(数据库名称)去除
        /// 
        /// 数据库名称
        /// 
        public static string GetSqlDbName(string strA)
        {
            return strA.Split(new string[] { ";", "=" }, StringSplitOptions.RemoveEmptyEntries)[3];
        }
    }
}
