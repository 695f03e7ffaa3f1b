/*
 * Runs parameterised MySQL statements through static helpers. Each execute method first rebuilds
 * MySqlconnStr from the static host, database, user and password fields. It then opens its own
 * connection, adds the parameters, runs the command and disposes the connection before returning.
 * Those fields are read from app settings and decoded with Encrypt.JieMi once, when the class is
 * first used. Because the connection string is rewritten on every call, a value assigned to it
 * from outside does not last.
 */
using System.Collections.Generic;
using MySql.Data;
using System.Data;
using MySql.Data.MySqlClient;

namespace Update
{
    /// 
    /// MySql数据库处理操作
    /// 
    public class MySql_DbHelper
    {
        /// 
        /// 数据库连接字符
        /// 
        public static string MySqlconnStr;
        /// 
        /// 数据库操作，INSERT，UPDATE，DELETE，返回影响的行数
        /// 
        /// 指定的sql语句（占位符为：@参数）
        /// 指定的占位符参数对象。各个参数之间用“，”分割
        /// 影响的行数，以整数表示
        public static int ExecuteNonQuery(string sql, params MySqlParameter[] parameters)
        {
            // Rebuilding here means a host name is looked up again on each call, through a cmd
            // process.
            AutoMySqlconnStr();
            using (MySqlConnection conn = new MySqlConnection(MySqlconnStr))
            {
                conn.Open();

                using (MySqlCommand cmd = new MySqlCommand(sql, conn))
                {
                    cmd.Parameters.AddRange(parameters);
                    return cmd.ExecuteNonQuery();
                }
            }
        }



        /// 
        /// 读取数据首行首列
        /// 
        /// 
        /// 
        /// 
        public static object ExecuteScalar(string sql, params MySqlParameter[] parameters)
        {
            AutoMySqlconnStr();
            using (MySqlConnection conn = new MySqlConnection(MySqlconnStr))
            {
                conn.Open();

                using (MySqlCommand cmd = new MySqlCommand(sql, conn))
                {
                    cmd.Parameters.AddRange(parameters);
                    // Returns the first column of the first row, null when there are no rows, or
                    // DBNull for a NULL value, which Tool.FromDbValue turns into null.
                    return cmd.ExecuteScalar();
                }
            }
        }


        /// 
        /// 读取数据表
        /// 
        /// 
        /// 
        /// 
        public static DataTable ExecuteDataTable(string sql, params MySqlParameter[] parameters)
        {
            AutoMySqlconnStr();
            using (MySqlConnection conn = new MySqlConnection(MySqlconnStr))
            {
                conn.Open();

                using (MySqlCommand cmd = new MySqlCommand(sql, conn))
                {
                    cmd.Parameters.AddRange(parameters);
                    MySqlDataAdapter adapter = new MySqlDataAdapter(cmd);
                    DataSet set = new DataSet();
                    adapter.Fill(set);
                    // Only the first result set is returned; later ones from multi-statement SQL
                    // are dropped.
                    return set.Tables[0];
                }
            }
        }

        /// 
        /// 生成数据库连接字符
        /// 
        private static void AutoMySqlconnStr()
        {
            // The host is resolved by DDNS before use; an unresolvable name is used as given.
            // Pooling is turned off, so every helper call opens a new physical connection on port
            // 1188.
            MySqlconnStr = "server=" + autoCmd.DDNS(DataSource) + ";user id=" + User + ";password=" + pwd + ";database=" + dbName + ";pooling = false; CharSet=utf8;port=1188";
        }



        /// <summary>
        /// A missing key makes GetAppSettings return null, which JieMi cannot process, so the class
        /// then fails to initialise.
        /// </summary>
        private static string DataSource = Encrypt.JieMi(appconfig.GetAppSettings("ENCODED_DB_HOST"));

        private static string dbName = Encrypt.JieMi(appconfig.GetAppSettings("ENCODED_DB_NAME"));

        private static string User = Encrypt.JieMi(appconfig.GetAppSettings("ENCODED_DB_USER"));

        private static string pwd = Encrypt.JieMi(appconfig.GetAppSettings("ENCODED_DB_PASSWORD"));

        public static string programID = Encrypt.JieMi(appconfig.GetAppSettings("A37B85DD0BADBE616AEF54AB8AF00D74"));
    }
}
