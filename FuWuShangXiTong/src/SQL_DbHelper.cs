/*
 * Each call rebuilds the connection string from configuration, opens a new connection, binds the
 * parameters and runs one command. Command and connection are disposed before returning, so
 * nothing stays open between calls. SQLconnStr is public but is overwritten at the start of every
 * call, so a value set from outside lasts only until the next query.
 */
using System.Data;
using System.Data.SqlClient;
using Update;

namespace FuWuShangXiTong
{
    /// 
    /// SQL Server数据库处理操作
    /// 
    public class SQL_DbHelper
    {
        /// 
        /// 数据库连接字符
        /// 
        public static string SQLconnStr;

        /// 
        /// 数据库操作，INSERT，UPDATE，DELETE，返回影响的行数
        /// 
        public static int ExecuteNonQuery(string sql, params SqlParameter[] parameters)
        {
            AutoSQLconnStr();
            using (SqlConnection conn = new SqlConnection(SQLconnStr))
            {
                conn.Open();

                using (SqlCommand cmd = new SqlCommand(sql, conn))
                {
                    // AddRange adds the caller's SqlParameter objects themselves. A parameter
                    // already held by another command's collection makes it throw
                    // ArgumentException, so every call needs new parameter objects.
                    cmd.Parameters.AddRange(parameters);
                    return cmd.ExecuteNonQuery();
                }
            }
        }

        /// 
        /// 读取数据首行首列
        /// 
        public static object ExecuteScalar(string sql, params SqlParameter[] parameters)
        {
            AutoSQLconnStr();
            using (SqlConnection conn = new SqlConnection(SQLconnStr))
            {
                conn.Open();

                using (SqlCommand cmd = new SqlCommand(sql, conn))
                {
                    cmd.Parameters.AddRange(parameters);
                    // Gives null when the query returns no rows and DBNull.Value when the first
                    // cell is NULL.
                    return cmd.ExecuteScalar();
                }
            }
        }

        /// 
        /// 读取数据表
        /// 
        public static DataTable ExecuteDataTable(string sql, params SqlParameter[] parameters)
        {
            AutoSQLconnStr();
            using (SqlConnection conn = new SqlConnection(SQLconnStr))
            {
                conn.Open();

                using (SqlCommand cmd = new SqlCommand(sql, conn))
                {
                    cmd.Parameters.AddRange(parameters);
                    SqlDataAdapter adapter = new SqlDataAdapter(cmd);
                    DataSet set = new DataSet();
                    adapter.Fill(set);
                    // Only the first result set is returned. A statement that returns none leaves
                    // Tables empty, and Tables[0] then throws.
                    return set.Tables[0];
                }
            }
        }

        /// 
        /// 生成数据库连接字符：取出配置项SQLconnStr的各部分，服务器经DDNS解析并加端口
        /// 
        private static void AutoSQLconnStr()
        {
            string conn = appconfig.GetAppSettings("SQLconnStr");
            SQLconnStr = "Data Source=" + autoCmd.DDNS_port(Tool.GetSqlHost(conn)) + ";Initial Catalog=" + Tool.GetSqlDbName(conn)
                + ";User ID=" + Tool.GetSqlUserid(conn) + ";Password=" + Tool.GetSqlPassword(conn);
        }
    }
}
