/*
 * Holds two helpers used by the database layer. appconfig reads and rewrites appSettings in the
 * running executable's configuration file. autoCmd starts processes with redirected streams and
 * runs a command through cmd, returning its console output. It builds on that to resolve a host
 * name to an address by running nslookup against a fixed name server and parsing the text.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using MySql.Data.MySqlClient;




namespace Update
{
    /// 
    ///Web.Config文件配置操作类
    /// 

    public class appconfig
    {
        ///
        /// 读取web.Config文件的appSettings节点内容
        ///
        ///要读取项的Key
        ///对应于Key的值，若无此项则返回null
        public static string GetAppSettings(string strKey)
        {
            // Keys are matched with exact, case-sensitive comparison; a key that is not found
            // returns null.
            foreach (string key in ConfigurationManager.AppSettings)
            {
                if (key == strKey)
                {
                    return ConfigurationManager.AppSettings[strKey];
                }
            }
            return null;
        }

        ///
        /// 修改web.Config文件的appSettings节点内容
        ///
        ///要修改项的Key，若无此项则插入
        ///要修改项的Value
        public static void UpdateAppSettings(string newKey, string newValue)
        {
            bool exist = false;
            foreach (string key in ConfigurationManager.AppSettings)
            {
                if (key == newKey)
                {
                    exist = true;
                }
            }
            // Opens the executable's own configuration file, not a per-user one.
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            if (exist)
            {
                // Removing first makes the key hold only the new value after Add.
                config.AppSettings.Settings.Remove(newKey);
            }

            config.AppSettings.Settings.Add(newKey, newValue);
            config.Save(ConfigurationSaveMode.Modified);
            // Without the refresh, later GetAppSettings calls would keep returning the cached
            // value.
            ConfigurationManager.RefreshSection("appSettings");
        }
    }


    /// 
    ///用于自动执行Dos命令
    /// 

    public class autoCmd
    {
        //cmd执行进程
        private System.Diagnostics.Process proc;

        public autoCmd()
        {
            // RunCmd reuses this one Process, so DDNS and DDNS_port create a new autoCmd for each
            // lookup.
            proc = new System.Diagnostics.Process();
        }

        /// 
        ///运行cmd命令
        /// 

        /// 
        public string RunCmd(string cmd)
        {
            proc.StartInfo.CreateNoWindow = true;
            proc.StartInfo.FileName = "cmd.exe";
            proc.StartInfo.UseShellExecute = false;
            proc.StartInfo.RedirectStandardError = true;
            proc.StartInfo.RedirectStandardInput = true;
            proc.StartInfo.RedirectStandardOutput = true;
            proc.Start();
            //输入命令
            proc.StandardInput.WriteLine(cmd);
            // Sending exit ends cmd so that ReadToEnd returns; without it the read would wait
            // forever. The result includes cmd's banner and echoed prompt lines, not just the
            // command's output.
            proc.StandardInput.WriteLine("exit");
            string result = proc.StandardOutput.ReadToEnd();
            proc.Close();
            return result;
        }

        /// 
        ///运行指定程序
        /// 

        /// 指定程序的本地位置
        /// 指定程序的运行时须的参数
        public void RunProgram(string programName, string cmd)
        {
            System.Diagnostics.Process proc = new System.Diagnostics.Process();
            proc.StartInfo.CreateNoWindow = true;
            proc.StartInfo.FileName = programName;
            proc.StartInfo.UseShellExecute = false;
            proc.StartInfo.RedirectStandardError = true;
            proc.StartInfo.RedirectStandardInput = true;
            proc.StartInfo.RedirectStandardOutput = true;
            proc.Start();
            // An empty cmd writes nothing. Close only releases the handle, so the started program
            // keeps running and is not waited for.
            if (cmd.Length != 0)
            {
                proc.StandardInput.WriteLine(cmd);
            }
            proc.Close();
        }

        /// 
        ///运行指定程序
        /// 

        /// 指定程序的本地位置
        public void RunProgram(string programName)
        {
            RunProgram(programName, "");
        }


        /// 
        /// 域名解析IP地址
        ///  
        public static string DDNS(string ServerIP)
        {
            string resolvedIP = null;
            // Only non-empty names made of letters, digits, dots and hyphens reach the lookup,
            // which also keeps other characters out of the command line. Anything else is returned
            // unchanged.
            if (!IsHostName(ServerIP))
            {
                return ServerIP;
            }
            try
            {
                string nslookupOutput = new autoCmd().RunCmd("nslookup " + ServerIP + " ns1.oray.net");
                // Takes the last "Address:" line, skipping the resolver's own address printed
                // first; the 10 skips the label plus two spaces. When the resolver's line is the only
                // one (no answer, or several under "Addresses:"), the name is used as given.
                int ipStart = nslookupOutput.LastIndexOf("Address:") + 10;
                if (ipStart - 10 == nslookupOutput.IndexOf("Address:")) return ServerIP;
                // Fifteen characters fit the longest dotted IPv4 address, and the split cuts off
                // the line break after a shorter one. If fewer than fifteen characters remain,
                // Substring throws and the catch returns the name unchanged.
                resolvedIP = nslookupOutput.Substring(ipStart, 15).Split(new char[] { ' ', '\t', '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries)[0];
            }
            catch
            {
                resolvedIP = ServerIP;
            }
            return resolvedIP;
        }

        /// 
        /// 域名解析IP地址加端口
        ///  
        public static string DDNS_port(string ServerIP)
        {
            string resolvedIP = null;
            if (!IsHostName(ServerIP))
            {
                // This is the same lookup as DDNS, but ",1188" is appended on every path,
                // including failures and non-name input.
                return ServerIP + ",1188";
            }
            try
            {
                string nslookupOutput = new autoCmd().RunCmd("nslookup " + ServerIP + " ns1.oray.net");
                int ipStart = nslookupOutput.LastIndexOf("Address:") + 10;
                if (ipStart - 10 == nslookupOutput.IndexOf("Address:")) return ServerIP + ",1188";
                resolvedIP = nslookupOutput.Substring(ipStart, 15).Split(new char[] { ' ', '\t', '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries)[0] + ",1188";
            }
            catch
            {
                resolvedIP = ServerIP + ",1188";
            }
            return resolvedIP;
        }

        /// 
        /// 判断域名是否只含合法字符
        /// 
        private static bool IsHostName(string host)
        {
            return !string.IsNullOrEmpty(host) && System.Text.RegularExpressions.Regex.IsMatch(host, @"^[A-Za-z0-9.\-]+$");
        }
    }
}
