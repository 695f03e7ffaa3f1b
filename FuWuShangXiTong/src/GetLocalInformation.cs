/*
 * Local values are read again on every access from the first interface that is up and not
 * loopback. The three remote values share one download, made on first use and kept in a static
 * field for the rest of the process, so they never refresh.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using Update;

namespace FuWuShangXiTong
{
    /// <summary>
    /// 本机信息：内网IP、MAC、计算机名、登录名取自本机；外网IP、登录地址、网络运营商取自配置项IPChaXunURL的IP查询服务，
    /// 其回复为三行：外网IP、地址、运营商。
    /// </summary>
    public class GetLocalInformation
    {
        private static string[] waiWang;

        private static NetworkInterface WangKa
        {
            get
            {
                return NetworkInterface.GetAllNetworkInterfaces().First(n => n.OperationalStatus == OperationalStatus.Up
                    && n.NetworkInterfaceType != NetworkInterfaceType.Loopback);
            }
        }

        /// <summary>
        /// Trim drops the '\r' that a CRLF reply leaves on each line. A reply with fewer than i+1
        /// lines throws IndexOutOfRangeException, and a failed download leaves the cache null, so
        /// the next read tries again.
        /// </summary>
        private static string WaiWang(int i)
        {
            if (waiWang == null)
            {
                WebClient web = new WebClient();
                web.Encoding = Encoding.UTF8;
                waiWang = web.DownloadString(appconfig.GetAppSettings("IPChaXunURL")).Split('\n');
            }
            return waiWang[i].Trim();
        }

        public static string NeiWangIP
        {
            // Throws InvalidOperationException when the chosen interface has no IPv4 address.
            get { return WangKa.GetIPProperties().UnicastAddresses.First(a => a.Address.AddressFamily == AddressFamily.InterNetwork).Address.ToString(); }
        }

        public static string MAC
        {
            get { return BitConverter.ToString(WangKa.GetPhysicalAddress().GetAddressBytes()); }
        }

        public static string ComputerName
        {
            get { return Environment.MachineName; }
        }

        public static string DlName
        {
            get { return Environment.UserName; }
        }

        public static string WaiWangIP
        {
            get { return WaiWang(0); }
        }

        public static string DiZhi
        {
            get { return WaiWang(1); }
        }

        public static string Isp
        {
            get { return WaiWang(2); }
        }
    }
}
