/*
 * Plain property classes with no behaviour that carry rows between the DAL classes and tables
 * whose columns have the same names, as the tests' queries of 登陆记录, 程序操作日志 and 物料申请明细表 show. The
 * DateTime? and decimal? properties can hold a missing value.
 */
using System;

namespace FuWuShangXiTong
{
    /// <summary>
    /// Found by 登陆ID or by 客户代码. Update重置信息 clears 重置信息, and 密码输入超次数 is updated by login ID rather
    /// than by customer code, as the tests do.
    /// </summary>
    public class 客户档案
    {
        public string 客户代码 { get; set; }
        public string 客户名称 { get; set; }
        public string 客户姓名 { get; set; }
        public string 客户收货电话 { get; set; }
        public string 客户收货地址 { get; set; }
        public string 是否打印发货单 { get; set; }
        public string 物流公司 { get; set; }
        public string 大头笔 { get; set; }
        public string 包编号 { get; set; }
        public string CW_客户代码 { get; set; }
        public string 属性 { get; set; }
        public string 办事处名称 { get; set; }
        public string 主体有效性 { get; set; }
        public string 微信ID { get; set; }
        public string 登陆ID { get; set; }
        public string 登陆密码 { get; set; }
        public bool 重置信息 { get; set; }
        public int 密码输入超次数 { get; set; }
        public string 身份证号码 { get; set; }
    }

    public class 部门
    {
        public string 办事处编码 { get; set; }
        public string 办事处 { get; set; }
    }

    /// <summary>
    /// Filled by 登陆记录DAL.Insert, as the test reads it back: 姓名 from SysValue.FullName, 程序版本 from
    /// SysValue.version, and 外网IP, 登录地址 and 网络运营商 from the three-line IP lookup reply. 内网IP and MAC
    /// come from GetLocalInformation, and 计算机名 and 登录名 from Environment.
    /// </summary>
    public class 登陆记录
    {
        public int ID { get; set; }
        public string 登录ID { get; set; }
        public string 姓名 { get; set; }
        public DateTime 登陆时间 { get; set; }
        public string 程序名称 { get; set; }
        public string 程序版本 { get; set; }
        public string 外网IP { get; set; }
        public string 内网IP { get; set; }
        public string MAC { get; set; }
        public string 登录地址 { get; set; }
        public string 网络运营商 { get; set; }
        public string 计算机名 { get; set; }
        public string 登录名 { get; set; }
    }

    public class 程序操作日志
    {
        public int ID { get; set; }
        public string 程序名称 { get; set; }
        public string 程序版本 { get; set; }
        public string 操作者姓名 { get; set; }
        public string 操作内容 { get; set; }
        public DateTime 操作时间 { get; set; }
    }

    /// <summary>
    /// 物料申请单号 is SQ, then the day as yyyyMMdd, then a four-digit counter: the first request of a
    /// day ends in 0001, and after one insert the next number ends in 0002. Shipping fields such as
    /// 物流单号 stay NULL after Insert.
    /// </summary>
    public class 物料申请明细表
    {
        public string 物料申请单号 { get; set; }
        public string 办事处编码 { get; set; }
        public string 客户代码 { get; set; }
        public string BX单号 { get; set; }
        /// <summary>
        /// Same double type as 物料信息表.商品内码, so a value such as 1003 reads back as 1003.0.
        /// </summary>
        public double 商品内码 { get; set; }
        public string 申请备注 { get; set; }
        public string 申请人 { get; set; }
        public DateTime 申请时间 { get; set; }
        public string 发货物流 { get; set; }
        public string 物流单号 { get; set; }
        public string 发货备注 { get; set; }
        public string 发货仓管员 { get; set; }
        public DateTime? 发货时间 { get; set; }
        public string 异常原因 { get; set; }
        public string 异常登记人 { get; set; }
        public DateTime? 异常登记时间 { get; set; }
        public string 归还标记 { get; set; }
        public string 归还物流单号 { get; set; }
        public string 归还录入人员 { get; set; }
        public DateTime? 归还时间 { get; set; }
        public string 供应链制单方式 { get; set; }
        public string 供应链单号 { get; set; }
        public string 供应链制单人员 { get; set; }
        public DateTime? 供应链制单时间 { get; set; }
    }

    /// <summary>
    /// The pickers walk 省, then 市, then 县区, then 乡_镇_街道, each level filtered by the name above it.
    /// 录入时间 can be null, as for row 3 in the tests' data.
    /// </summary>
    public class 城市地址表
    {
        public int ID { get; set; }
        public string 省 { get; set; }
        public string 市 { get; set; }
        public string 县区 { get; set; }
        public string 乡_镇_街道 { get; set; }
        public string 录入人员 { get; set; }
        public DateTime? 录入时间 { get; set; }
    }

    /// <summary>
    /// The catalogue drills down 商品类型, then 上级分类, then 分类名称, then 商品名称. 内核价 is null where the price
    /// column is NULL, as for the 电源板 item.
    /// </summary>
    public class 物料信息表
    {
        public double 商品内码 { get; set; }
        public string 商品代码 { get; set; }
        public string 型号 { get; set; }
        public string 商品名称 { get; set; }
        public string 商品类型 { get; set; }
        public string 上级分类 { get; set; }
        public string 分类名称 { get; set; }
        public string 物料状态 { get; set; }
        public string 总部专用 { get; set; }
        public string 三包件 { get; set; }
        public string 品牌名称 { get; set; }
        public string 商品有效性 { get; set; }
        public string 登记人 { get; set; }
        public DateTime? 登记日期 { get; set; }
        public decimal? 内核价 { get; set; }
    }
}
