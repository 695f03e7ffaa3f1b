/*
 * Holds process-wide static values. ChengXu1 loads one record through ChengXuDAL and copies its
 * help URL and program name into url and programName, which stay null until it runs. Callers set
 * LandID and FullName.
 */
using System.Resources;
using System.Windows.Forms;

namespace Update
{
    ///<summary>
    ///系统常量值
    ///</summary>
    public class SysValue
    {
        /// 
        /// 绑定产品信息
        /// 
        /// 
        /// 
        public static string version = "正式 V1 17.03.06";

        public static string url;
        /// 
        /// 系统名称
        /// 
        public static string programName;
        /// 
        /// 登录ID（由调用方设置）
        /// 
        public static string LandID;
        /// 
        /// 登录用户姓名（由调用方设置）
        /// 
        public static string FullName;

        public static void ChengXu1()
        {
            //程序路径
            ChengXu ch = new ChengXuDAL().getAll();
            url = ch.程序帮助URL;
            programName = ch.程序名称;
        }
    }
}
