/*
 * Runs read-only report queries for one customer over three kinds of workshop records: whole
 * machines in for repair, boards in for repair, and material requests. Machines and boards each
 * have a query for items still in the workshop and an "all" query that drops that condition.
 * Materials have a query for unshipped requests, one for all requests, and one for shipped items
 * not yet returned. Every method returns null instead of an empty table when nothing matches.
 * Office and customer details come from inner joins to 部门 and 客户档案, so a record without a matching
 * office or customer is left out.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;

namespace FuWuShangXiTong
{
    public class 查询类
    {
        #region  查询
        #region  屏整机单
        public static DataTable get车间在库整机( string CustomerID)
        {
            // CustomerID is compared with 待修机出入库表.客户名称, which the join matches to 客户档案.客户代码, so
            // callers pass a customer code here. The left joins keep machines that have no screen,
            // transfer or missing-material record and fill those columns with NULL. A machine with
            // several rows in one of those tables, for example two missing materials, appears once
            // for each row. 出库标记 Is Null keeps only machines not yet marked as shipped out, listed
            // oldest intake first.
            string sql = @"SELECT 待修机出入库表.入库日期, 待修机出入库表.入库人员, 部门.办事处, 客户档案.客户名称, 客户档案.属性, 待修机出入库表.姓名_电话, 待修机出入库表.机器类型, 
               待修机出入库表.机型, 待修机出入库表.机号, 待修机出入库表.机芯, 待修机出入库表.生产日期, 待修机出入库表.附件, 待修机出入库表.故障, 待修机出入库表.维修员, 待修机出入库表.修复标准, 待修机出入库表.鉴定人员, 
               待修机出入库表.是否返修, 待修机出入库表.返修人员, 待修机出入库表.返修次数, 待修机出入库表.返修天数, 待修机出入库表.是否派单, 待修机出入库表.标签上BX单号, 待修机出入库表.系统BX单号, 待修机出入库表.内修工单号, 
               待修机出入库表.内修单录入人员, 待修机出入库表.内修单录入时间, 待修机出入库表.自编条码, 待修机出入库表.出库类型, 转库维修明细.发货公司, 转库维修明细.发货单号, 转库维修明细.修复情况,
               待修机出入库表.转库日期, 待修机出入库表.转库人员, 待修机出入库表.转库回来入库日期, 待修机出入库表.回来入库人员, 屏碎机入库登记表.OA报告流水号, 待修机出入库表.修理标记, 待修机出入库表.修理备注,
               待修机出入库表.登记日期, 待修机出入库表.登记人员 AS 修理标记人, 缺物料明细.物料类型, 缺物料明细.物料说明, 物料信息表.商品代码, 物料信息表.型号, 物料信息表.商品名称, 缺物料明细.仓管跟踪结果, 跟踪时间, 缺物料明细.仓管员, 
               屏耗用登记表.耗用屏型号, 屏耗用登记表.耗用屏条码, 屏耗用登记表.坏屏型号, 屏耗用登记表.坏屏条码, 屏耗用登记表.坏屏故障现象, 维修日期, 屏耗用登记表.登记人员, 待修机出入库表.出库标记, 待修机出入库表.出库日期, 
               待修机出入库表.出库人员, 待修机出入库表.出库物流, 待修机出入库表.物流单号, 待修机出入库表.物流单号录入人员, 待修机出入库表.物流单号录入时间, 待修机出入库表.FW系统出库, 待修机出入库表.FW系统出库人员, 待修机出入库表.FW系统出库时间
               FROM 待修机出入库表
               INNER JOIN 部门 ON 待修机出入库表.办事处 = 部门.办事处编码
               INNER JOIN 客户档案 ON 待修机出入库表.客户名称 = 客户档案.客户代码
               LEFT JOIN 屏碎机入库登记表 ON 待修机出入库表.自编条码 = 屏碎机入库登记表.自编条码
               LEFT JOIN 转库维修明细 ON 待修机出入库表.自编条码 = 转库维修明细.自编条码
               LEFT JOIN 屏耗用登记表 ON 待修机出入库表.自编条码 = 屏耗用登记表.自编条码
               LEFT JOIN 缺物料明细 ON 待修机出入库表.自编条码 = 缺物料明细.自编条码
               LEFT JOIN 物料信息表 ON 缺物料明细.物料内码 = 物料信息表.商品内码
               WHERE 待修机出入库表.出库标记 Is Null AND  待修机出入库表.客户名称 =@CustomerID
               ORDER BY 入库日期; ";

            DataTable da = SQL_DbHelper.ExecuteDataTable(sql, new SqlParameter("@CustomerID", CustomerID));

            // A customer with no machines in the workshop gets null here, not an empty table.
            if (da.Rows.Count < 1)
            {
                return null;
            }
            else
            {
                return da;
            }
        }

        public static DataTable getALL车间整机(string CustomerID)
        {
            // Uses the same columns, joins and ordering as get车间在库整机 but has no 出库标记 filter, so
            // machines already shipped out are included. The same one-row-per-match rule applies
            // to the left-joined tables.
            string sql = @"SELECT 待修机出入库表.入库日期, 待修机出入库表.入库人员, 部门.办事处, 客户档案.客户名称, 客户档案.属性, 待修机出入库表.姓名_电话, 待修机出入库表.机器类型, 
               待修机出入库表.机型, 待修机出入库表.机号, 待修机出入库表.机芯, 待修机出入库表.生产日期, 待修机出入库表.附件, 待修机出入库表.故障, 待修机出入库表.维修员, 待修机出入库表.修复标准, 待修机出入库表.鉴定人员, 
               待修机出入库表.是否返修, 待修机出入库表.返修人员, 待修机出入库表.返修次数, 待修机出入库表.返修天数, 待修机出入库表.是否派单, 待修机出入库表.标签上BX单号, 待修机出入库表.系统BX单号, 待修机出入库表.内修工单号, 
               待修机出入库表.内修单录入人员, 待修机出入库表.内修单录入时间, 待修机出入库表.自编条码, 待修机出入库表.出库类型, 转库维修明细.发货公司, 转库维修明细.发货单号, 转库维修明细.修复情况,
               待修机出入库表.转库日期, 待修机出入库表.转库人员, 待修机出入库表.转库回来入库日期, 待修机出入库表.回来入库人员, 屏碎机入库登记表.OA报告流水号, 待修机出入库表.修理标记, 待修机出入库表.修理备注,
               待修机出入库表.登记日期, 待修机出入库表.登记人员 AS 修理标记人, 缺物料明细.物料类型, 缺物料明细.物料说明, 物料信息表.商品代码, 物料信息表.型号, 物料信息表.商品名称, 缺物料明细.仓管跟踪结果, 跟踪时间, 缺物料明细.仓管员, 
               屏耗用登记表.耗用屏型号, 屏耗用登记表.耗用屏条码, 屏耗用登记表.坏屏型号, 屏耗用登记表.坏屏条码, 屏耗用登记表.坏屏故障现象, 维修日期, 屏耗用登记表.登记人员, 待修机出入库表.出库标记, 待修机出入库表.出库日期, 
               待修机出入库表.出库人员, 待修机出入库表.出库物流, 待修机出入库表.物流单号, 待修机出入库表.物流单号录入人员, 待修机出入库表.物流单号录入时间, 待修机出入库表.FW系统出库, 待修机出入库表.FW系统出库人员, 待修机出入库表.FW系统出库时间
               FROM 待修机出入库表
               INNER JOIN 部门 ON 待修机出入库表.办事处 = 部门.办事处编码
               INNER JOIN 客户档案 ON 待修机出入库表.客户名称 = 客户档案.客户代码
               LEFT JOIN 屏碎机入库登记表 ON 待修机出入库表.自编条码 = 屏碎机入库登记表.自编条码
               LEFT JOIN 转库维修明细 ON 待修机出入库表.自编条码 = 转库维修明细.自编条码
               LEFT JOIN 屏耗用登记表 ON 待修机出入库表.自编条码 = 屏耗用登记表.自编条码
               LEFT JOIN 缺物料明细 ON 待修机出入库表.自编条码 = 缺物料明细.自编条码
               LEFT JOIN 物料信息表 ON 缺物料明细.物料内码 = 物料信息表.商品内码
               WHERE  待修机出入库表.客户名称 =@CustomerID
               ORDER BY 入库日期; ";

            DataTable da = SQL_DbHelper.ExecuteDataTable(sql, new SqlParameter("@CustomerID", CustomerID));

            if (da.Rows.Count < 1)
            {
                return null;
            }
            else
            {
                return da;
            }
        }
        #endregion

        #region  板查询
        //未出库板
        public static DataTable get车间在库板(string CustomerID)
        {
            // Selects boards for the customer code that are not yet marked as shipped (出库标记 Is
            // Null). 物料信息表 is left-joined on 商品内码, so a board with no matching product still
            // appears, with its product columns empty. The query has no ORDER BY, so the database
            // decides the row order.
            string sql = @"SELECT 板维修出入库表.板维修编号, 板维修出入库表.入库人员, 板维修出入库表.入库时间, 部门.办事处, 客户档案.客户名称, 客户档案.客户姓名, 板维修出入库表.BX单号, 
                客户档案.属性, 板维修出入库表.是否保内, 板维修出入库表.板材类型, 物料信息表.商品代码, 物料信息表.商品名称, 板维修出入库表.电视条码, 板维修出入库表.机型, 板维修出入库表.机芯, 板维修出入库表.故障现象, 
                板维修出入库表.配屏信息, 板维修出入库表.屏线接口, 板维修出入库表.接收快递单号, 板维修出入库表.维修员, 板维修出入库表.是否返修, 板维修出入库表.返修次数, 板维修出入库表.是否派单, 板维修出入库表.检修故障, 
                板维修出入库表.元件位号, 板维修出入库表.更换器件, 板维修出入库表.修理标记, 板维修出入库表.修理登记人, 板维修出入库表.修理登记时间, 板维修出入库表.发总部快递单号, 板维修出入库表.发总部人员, 板维修出入库表.发总部维修时间, 
                板维修出入库表.总部返回接收人, 板维修出入库表.总部返回日期, 板维修出入库表.出库标记, 板维修出入库表.出库日期, 板维修出入库表.出库人员, 板维修出入库表.出库物流, 板维修出入库表.物流单号
                FROM  板维修出入库表
                INNER JOIN 部门 ON 板维修出入库表.办事处编码 = 部门.办事处编码
                INNER JOIN 客户档案 ON 板维修出入库表.客户代码 = 客户档案.客户代码
                LEFT JOIN 物料信息表 ON 板维修出入库表.商品内码 = 物料信息表.商品内码
                WHERE 板维修出入库表.出库标记 Is Null AND 板维修出入库表.客户代码=@CustomerID";

            DataTable da = SQL_DbHelper.ExecuteDataTable(sql, new SqlParameter("@CustomerID", CustomerID));

            if (da.Rows.Count < 1)
            {
                return null;
            }
            else
            {
                return da;
            }
        }


        public static DataTable getALL车间板(string CustomerID)
        {
            // Same query as get车间在库板 without the 出库标记 filter, so shipped boards are listed as
            // well. The row order is again left to the database.
            string sql = @"SELECT 板维修出入库表.板维修编号, 板维修出入库表.入库人员, 板维修出入库表.入库时间, 部门.办事处, 客户档案.客户名称, 客户档案.客户姓名, 板维修出入库表.BX单号, 
                客户档案.属性, 板维修出入库表.是否保内, 板维修出入库表.板材类型, 物料信息表.商品代码, 物料信息表.商品名称, 板维修出入库表.电视条码, 板维修出入库表.机型, 板维修出入库表.机芯, 板维修出入库表.故障现象, 
                板维修出入库表.配屏信息, 板维修出入库表.屏线接口, 板维修出入库表.接收快递单号, 板维修出入库表.维修员, 板维修出入库表.是否返修, 板维修出入库表.返修次数, 板维修出入库表.是否派单, 板维修出入库表.检修故障, 
                板维修出入库表.元件位号, 板维修出入库表.更换器件, 板维修出入库表.修理标记, 板维修出入库表.修理登记人, 板维修出入库表.修理登记时间, 板维修出入库表.发总部快递单号, 板维修出入库表.发总部人员, 板维修出入库表.发总部维修时间, 
                板维修出入库表.总部返回接收人, 板维修出入库表.总部返回日期, 板维修出入库表.出库标记, 板维修出入库表.出库日期, 板维修出入库表.出库人员, 板维修出入库表.出库物流, 板维修出入库表.物流单号
                FROM  板维修出入库表
                INNER JOIN 部门 ON 板维修出入库表.办事处编码 = 部门.办事处编码
                INNER JOIN 客户档案 ON 板维修出入库表.客户代码 = 客户档案.客户代码
                LEFT JOIN 物料信息表 ON 板维修出入库表.商品内码 = 物料信息表.商品内码
                WHERE 板维修出入库表.客户代码=@CustomerID";

            DataTable da = SQL_DbHelper.ExecuteDataTable(sql, new SqlParameter("@CustomerID", CustomerID));

            if (da.Rows.Count < 1)
            {
                return null;
            }
            else
            {
                return da;
            }
        }
        #endregion

        #region  物料
        public static DataTable get未发货物料(string CustomerID)
        {
            // Uses nested join syntax: the inner ON links 部门 to 物料申请明细表 by office code, then the
            // outer ON links 客户档案 by customer code. A request counts as unshipped while its 物流单号
            // is null. The inner join to 物料信息表 drops any request whose 商品内码 has no product row.
            // Results are listed in order of request time.
            string sql = @"SELECT 物料申请明细表.申请时间, 物料申请明细表.申请人, 物料申请明细表.物料申请单号, 部门.办事处, 客户档案.客户名称, 客户档案.客户姓名, 物料申请明细表.BX单号, 
                物料信息表.商品代码, 物料信息表.商品名称, 物料申请明细表.申请备注, 物料申请明细表.异常原因, 物料申请明细表.发货物流, 物料申请明细表.物流单号, 物料申请明细表.发货备注, 物料申请明细表.发货仓管员, 物料申请明细表.发货时间
                FROM 客户档案 
                INNER JOIN 部门 
                INNER JOIN 物料申请明细表 ON 部门.办事处编码 = 物料申请明细表.办事处编码 ON 客户档案.客户代码 = 物料申请明细表.客户代码 
                INNER JOIN 物料信息表 ON 物料申请明细表.商品内码 = 物料信息表.商品内码
                WHERE 物料申请明细表.物流单号 Is Null and 物料申请明细表.客户代码=@CustomerID
                ORDER BY 物料申请明细表.申请时间";

            DataTable da = SQL_DbHelper.ExecuteDataTable(sql, new SqlParameter("@CustomerID", CustomerID));

            if (da.Rows.Count < 1)
            {
                return null;
            }
            else
            {
                return da;
            }
        }

        public static DataTable getALL物料(string CustomerID)
        {
            // Same joins and ordering as get未发货物料 without the 物流单号 condition, so shipped and
            // unshipped requests both appear.
            string sql = @"SELECT 物料申请明细表.申请时间, 物料申请明细表.申请人, 物料申请明细表.物料申请单号, 部门.办事处, 客户档案.客户名称, 客户档案.客户姓名, 物料申请明细表.BX单号, 
                物料信息表.商品代码, 物料信息表.商品名称, 物料申请明细表.申请备注, 物料申请明细表.异常原因, 物料申请明细表.发货物流, 物料申请明细表.物流单号, 物料申请明细表.发货备注, 物料申请明细表.发货仓管员, 物料申请明细表.发货时间
                FROM 客户档案 
                INNER JOIN 部门 
                INNER JOIN 物料申请明细表 ON 部门.办事处编码 = 物料申请明细表.办事处编码 ON 客户档案.客户代码 = 物料申请明细表.客户代码 
                INNER JOIN 物料信息表 ON 物料申请明细表.商品内码 = 物料信息表.商品内码
                WHERE 物料申请明细表.客户代码=@CustomerID
                ORDER BY 物料申请明细表.申请时间";

            DataTable da = SQL_DbHelper.ExecuteDataTable(sql, new SqlParameter("@CustomerID", CustomerID));

            if (da.Rows.Count < 1)
            {
                return null;
            }
            else
            {
                return da;
            }
        }

        public static DataTable get未归还物料(string CustomerID)
        {

            // Three ON clauses close in the reverse order of the joins, linking 部门, then 客户档案,
            // then 物料信息表 to 物料申请明细表. A request is listed once it has shipped (物流单号 set) while it
            // still has neither a return waybill nor a 供应链单号, so filling in either one removes it
            // from the list. Rows are ordered by 发货时间.
            string sql = @"SELECT 物料申请明细表.申请人, 物料申请明细表.申请时间, 物料申请明细表.物料申请单号, 部门.办事处, 客户档案.客户名称, 客户档案.客户姓名, 物料申请明细表.BX单号, 
                物料信息表.商品代码, 物料信息表.商品名称, 物料申请明细表.申请备注, 物料信息表.三包件, 物料申请明细表.发货备注, 物料申请明细表.物流单号, 物料申请明细表.发货时间, 物料申请明细表.归还标记, 物料申请明细表.归还物流单号, 
                物料申请明细表.归还录入人员, 物料申请明细表.归还时间, 物料申请明细表.供应链单号
                FROM 物料信息表
                INNER JOIN 客户档案
                INNER JOIN 部门
                INNER JOIN 物料申请明细表 ON 部门.办事处编码 = 物料申请明细表.办事处编码 ON 客户档案.客户代码 = 物料申请明细表.客户代码 ON 物料信息表.商品内码 = 物料申请明细表.商品内码
                WHERE 物料申请明细表.物流单号 Is Not Null AND 物料申请明细表.归还物流单号 Is Null AND 物料申请明细表.供应链单号 Is Null AND 物料申请明细表.客户代码=@CustomerID
                ORDER BY 物料申请明细表.发货时间;";

            DataTable da = SQL_DbHelper.ExecuteDataTable(sql, new SqlParameter("@CustomerID", CustomerID));

            if (da.Rows.Count < 1)
            {
                return null;
            }
            else
            {
                return da;
            }
        }
        #endregion
        #endregion 
    }
}
