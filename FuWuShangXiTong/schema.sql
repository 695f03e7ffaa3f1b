-- 服务商系统数据库（SQL Server）：各DAL与查询类所用的表和列
CREATE TABLE 部门 (
    办事处编码 nvarchar(20) NOT NULL,
    办事处 nvarchar(50)
);

CREATE TABLE 客户档案 (
    客户代码 nvarchar(20) NOT NULL,
    客户名称 nvarchar(100),
    客户姓名 nvarchar(50),
    客户收货电话 nvarchar(50),
    客户收货地址 nvarchar(200),
    是否打印发货单 nvarchar(10),
    物流公司 nvarchar(50),
    大头笔 nvarchar(50),
    包编号 nvarchar(50),
    CW_客户代码 nvarchar(20),
    属性 nvarchar(20),
    办事处名称 nvarchar(50),
    主体有效性 nvarchar(10),
    微信ID nvarchar(50),
    登陆ID nvarchar(50),
    登陆密码 nvarchar(100),
    重置信息 bit NOT NULL DEFAULT 0,
    密码输入超次数 int NOT NULL DEFAULT 0,
    身份证号码 nvarchar(20)
);

CREATE TABLE 登陆记录 (
    ID int IDENTITY(1,1) PRIMARY KEY,
    登录ID nvarchar(50),
    姓名 nvarchar(50),
    登陆时间 datetime NOT NULL,
    程序名称 nvarchar(50),
    程序版本 nvarchar(50),
    外网IP nvarchar(50),
    内网IP nvarchar(50),
    MAC nvarchar(50),
    登录地址 nvarchar(100),
    网络运营商 nvarchar(50),
    计算机名 nvarchar(100),
    登录名 nvarchar(100)
);

CREATE TABLE 程序操作日志 (
    ID int IDENTITY(1,1) PRIMARY KEY,
    程序名称 nvarchar(50),
    程序版本 nvarchar(50),
    操作者姓名 nvarchar(50),
    操作内容 nvarchar(500),
    操作时间 datetime NOT NULL
);

CREATE TABLE 城市地址表 (
    ID int NOT NULL,
    省 nvarchar(50),
    市 nvarchar(50),
    县区 nvarchar(50),
    乡_镇_街道 nvarchar(50),
    录入人员 nvarchar(50),
    录入时间 datetime
);

CREATE TABLE 物料信息表 (
    商品内码 float NOT NULL,
    商品代码 nvarchar(50),
    型号 nvarchar(50),
    商品名称 nvarchar(100),
    商品类型 nvarchar(50),
    上级分类 nvarchar(50),
    分类名称 nvarchar(50),
    物料状态 nvarchar(20),
    总部专用 nvarchar(10),
    三包件 nvarchar(10),
    品牌名称 nvarchar(50),
    商品有效性 nvarchar(10),
    登记人 nvarchar(50),
    登记日期 datetime,
    内核价 decimal(18,2)
);

CREATE TABLE 物料申请明细表 (
    物料申请单号 nvarchar(20) NOT NULL,
    办事处编码 nvarchar(20),
    客户代码 nvarchar(20),
    BX单号 nvarchar(50),
    商品内码 float NOT NULL,
    申请备注 nvarchar(200),
    申请人 nvarchar(50),
    申请时间 datetime NOT NULL,
    发货物流 nvarchar(50),
    物流单号 nvarchar(50),
    发货备注 nvarchar(200),
    发货仓管员 nvarchar(50),
    发货时间 datetime,
    异常原因 nvarchar(200),
    异常登记人 nvarchar(50),
    异常登记时间 datetime,
    归还标记 nvarchar(20),
    归还物流单号 nvarchar(50),
    归还录入人员 nvarchar(50),
    归还时间 datetime,
    供应链制单方式 nvarchar(20),
    供应链单号 nvarchar(50),
    供应链制单人员 nvarchar(50),
    供应链制单时间 datetime
);

CREATE TABLE 待修机出入库表 (
    自编条码 nvarchar(50) NOT NULL,
    入库日期 datetime,
    入库人员 nvarchar(50),
    办事处 nvarchar(20),
    客户名称 nvarchar(20),
    姓名_电话 nvarchar(100),
    机器类型 nvarchar(50),
    机型 nvarchar(50),
    机号 nvarchar(50),
    机芯 nvarchar(50),
    生产日期 datetime,
    附件 nvarchar(200),
    故障 nvarchar(200),
    维修员 nvarchar(50),
    修复标准 nvarchar(50),
    鉴定人员 nvarchar(50),
    是否返修 nvarchar(10),
    返修人员 nvarchar(50),
    返修次数 int,
    返修天数 int,
    是否派单 nvarchar(10),
    标签上BX单号 nvarchar(50),
    系统BX单号 nvarchar(50),
    内修工单号 nvarchar(50),
    内修单录入人员 nvarchar(50),
    内修单录入时间 datetime,
    出库类型 nvarchar(20),
    转库日期 datetime,
    转库人员 nvarchar(50),
    转库回来入库日期 datetime,
    回来入库人员 nvarchar(50),
    修理标记 nvarchar(20),
    修理备注 nvarchar(200),
    登记日期 datetime,
    登记人员 nvarchar(50),
    出库标记 nvarchar(20),
    出库日期 datetime,
    出库人员 nvarchar(50),
    出库物流 nvarchar(50),
    物流单号 nvarchar(50),
    物流单号录入人员 nvarchar(50),
    物流单号录入时间 datetime,
    FW系统出库 nvarchar(20),
    FW系统出库人员 nvarchar(50),
    FW系统出库时间 datetime
);

CREATE TABLE 屏碎机入库登记表 (
    自编条码 nvarchar(50) NOT NULL,
    OA报告流水号 nvarchar(50)
);

CREATE TABLE 转库维修明细 (
    自编条码 nvarchar(50) NOT NULL,
    发货公司 nvarchar(50),
    发货单号 nvarchar(50),
    修复情况 nvarchar(100)
);

CREATE TABLE 屏耗用登记表 (
    自编条码 nvarchar(50) NOT NULL,
    耗用屏型号 nvarchar(50),
    耗用屏条码 nvarchar(50),
    坏屏型号 nvarchar(50),
    坏屏条码 nvarchar(50),
    坏屏故障现象 nvarchar(200),
    维修日期 datetime,
    登记人员 nvarchar(50)
);

CREATE TABLE 缺物料明细 (
    自编条码 nvarchar(50) NOT NULL,
    物料内码 float,
    物料类型 nvarchar(50),
    物料说明 nvarchar(200),
    仓管跟踪结果 nvarchar(200),
    跟踪时间 datetime,
    仓管员 nvarchar(50)
);

CREATE TABLE 板维修出入库表 (
    板维修编号 nvarchar(50) NOT NULL,
    入库人员 nvarchar(50),
    入库时间 datetime,
    办事处编码 nvarchar(20),
    客户代码 nvarchar(20),
    BX单号 nvarchar(50),
    是否保内 nvarchar(10),
    板材类型 nvarchar(50),
    商品内码 float,
    电视条码 nvarchar(50),
    机型 nvarchar(50),
    机芯 nvarchar(50),
    故障现象 nvarchar(200),
    配屏信息 nvarchar(100),
    屏线接口 nvarchar(50),
    接收快递单号 nvarchar(50),
    维修员 nvarchar(50),
    是否返修 nvarchar(10),
    返修次数 int,
    是否派单 nvarchar(10),
    检修故障 nvarchar(200),
    元件位号 nvarchar(50),
    更换器件 nvarchar(100),
    修理标记 nvarchar(20),
    修理登记人 nvarchar(50),
    修理登记时间 datetime,
    发总部快递单号 nvarchar(50),
    发总部人员 nvarchar(50),
    发总部维修时间 datetime,
    总部返回接收人 nvarchar(50),
    总部返回日期 datetime,
    出库标记 nvarchar(20),
    出库日期 datetime,
    出库人员 nvarchar(50),
    出库物流 nvarchar(50),
    物流单号 nvarchar(50)
);
