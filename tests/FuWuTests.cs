/*
 * Integration tests that run the DAL and report classes against a database preloaded with known
 * rows and assert exact values from it. They read back what the write tests stored through
 * SQL_DbHelper.ExecuteDataTable. Those writes change the data, so the request-number test expects
 * today's first number and passes only once per day on freshly loaded data.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using FuWuShangXiTong;
using Update;
using Xunit;

namespace Tests
{
    public class FuWuTests
    {
        /// <summary>
        /// Takes the first column of every row as text and sorts it, so the assertions hold
        /// whatever order the query returns rows in.
        /// </summary>
        static string[] Column(DataTable table)
        {
            return table.Rows.Cast<DataRow>().Select(r => r[0].ToString()).OrderBy(v => v).ToArray();
        }

        [Fact]
        public void Customers_are_found_by_login_id_and_code()
        {
            var customer = 客户档案DAL.GetByUserId("zhangsan");
            Assert.Equal("C001", customer.客户代码);
            Assert.True(customer.重置信息);
            Assert.Equal("lisi", 客户档案DAL.GetBy客户代码("C002").登陆ID);
            Assert.Equal(4, 客户档案DAL.GetALL().Length);
        }

        [Fact]
        public void Unknown_customer_gives_null_and_a_login_id_held_twice_throws()
        {
            Assert.Null(客户档案DAL.GetByUserId("nobody"));
            Assert.Null(客户档案DAL.GetBy客户代码("C999"));
            // Assert.Throws matches the exact type, so the lookup must throw System.Exception
            // itself, not a subclass, when two customers share a login ID.
            Assert.Throws<Exception>(() => 客户档案DAL.GetByUserId("chongfu"));
        }

        [Fact]
        public void Customer_changes_are_stored()
        {
            客户档案DAL.Update密码("C002", "新密码");
            客户档案DAL.Update收货地址("C002", "深圳市南山区粤海街道9号");
            客户档案DAL.Update重置信息("C002");
            // This update goes by login ID (lisi) while the others go by customer code (C002);
            // both reach the same customer.
            客户档案DAL.Update密码输入超次数("lisi", 3);
            var customer = 客户档案DAL.GetBy客户代码("C002");
            Assert.Equal("新密码", customer.登陆密码);
            Assert.Equal("深圳市南山区粤海街道9号", customer.客户收货地址);
            Assert.False(customer.重置信息);
            Assert.Equal(3, customer.密码输入超次数);
        }

        [Fact]
        public void Office_is_found_by_code()
        {
            Assert.Equal("广州办事处", 部门DAL.GetByDepartmentID("GZ01").办事处);
            Assert.Null(部门DAL.GetByDepartmentID("XX99"));
        }

        [Fact]
        public void Login_is_recorded_with_this_machine()
        {
            // ChengXu1 comes first so that 程序名称 and 程序版本 are set. The test then takes the row with
            // the highest ID for this login ID as the one just inserted.
            SysValue.ChengXu1();
            var customer = 客户档案DAL.GetByUserId("zhangsan");
            SysValue.LandID = customer.登陆ID;
            SysValue.FullName = customer.客户姓名;
            登陆记录DAL.Insert();
            var row = SQL_DbHelper.ExecuteDataTable("select * from 登陆记录 where 登录ID=@id order by ID desc", new SqlParameter("@id", "zhangsan")).Rows[0];
            Assert.Equal("张三", row["姓名"]);
            Assert.Equal("服务商系统", row["程序名称"]);
            Assert.Equal(SysValue.version, row["程序版本"]);
            // These three values come from the IPChaXunURL reply, so the test passes only when the
            // configured service answers with exactly these three lines.
            Assert.Equal("127.0.0.1", row["外网IP"]);
            Assert.Equal("本机", row["登录地址"]);
            Assert.Equal("本地环回", row["网络运营商"]);
            Assert.Equal(GetLocalInformation.NeiWangIP, row["内网IP"]);
            // Six upper-case hex pairs joined by '-', which is what BitConverter.ToString gives
            // for a six-byte address; an adapter with a longer or empty address fails here.
            Assert.Matches("^[0-9A-F]{2}(-[0-9A-F]{2}){5}$", (string)row["MAC"]);
            Assert.Equal(Environment.MachineName, row["计算机名"]);
            Assert.Equal(Environment.UserName, row["登录名"]);
            Assert.True(Math.Abs(((DateTime)row["登陆时间"] - DateTime.Now).TotalMinutes) < 5);
        }

        [Fact]
        public void Operation_is_logged()
        {
            SysValue.ChengXu1();
            // The Guid makes the content unique, so the row found is the one just written even
            // after earlier runs.
            string content = "test " + Guid.NewGuid();
            程序操作日志DAL.Insert("张三", content);
            var row = SQL_DbHelper.ExecuteDataTable("select * from 程序操作日志 where 操作内容=@c", new SqlParameter("@c", content)).Rows[0];
            Assert.Equal("服务商系统", row["程序名称"]);
            Assert.Equal(SysValue.version, row["程序版本"]);
            Assert.Equal("张三", row["操作者姓名"]);
            Assert.Equal(DateTime.Today, ((DateTime)row["操作时间"]).Date);
        }

        [Fact]
        public void Material_request_numbers_count_up_within_the_day()
        {
            // With no request stored today, the first call gives the date plus 0001, and after
            // inserting it the next call gives 0002. The counter therefore follows the rows
            // already stored for the day.
            string today = "SQ" + DateTime.Today.ToString("yyyyMMdd");
            string first = 物料申请明细表DAL.GetWuLiaoShenQingID();
            Assert.Equal(today + "0001", first);
            物料申请明细表DAL.Insert(new 物料申请明细表 { 物料申请单号 = first, 办事处编码 = "GZ01", 客户代码 = "C003", BX单号 = "BX900", 商品内码 = 1003, 申请备注 = "test", 申请人 = "王五" });
            Assert.Equal(today + "0002", 物料申请明细表DAL.GetWuLiaoShenQingID());
            var row = SQL_DbHelper.ExecuteDataTable("select * from 物料申请明细表 where 物料申请单号=@id", new SqlParameter("@id", first)).Rows[0];
            // 商品内码 comes back as the double 1003.0, and 物流单号, which Insert was not given, is NULL.
            Assert.Equal(1003.0, row["商品内码"]);
            Assert.Equal(DateTime.Today, ((DateTime)row["申请时间"]).Date);
            Assert.Equal(DBNull.Value, row["物流单号"]);
        }

        [Fact]
        public void Address_picker_goes_province_city_district_street()
        {
            // Each level lists the names under the parent given, and the static and instance
            // pickers return the same lists.
            Assert.Equal(new[] { "广东省", "湖南省" }, Column(城市地址表DAL.getall省()));
            Assert.Equal(new[] { "广州市", "深圳市" }, Column(城市地址表DAL.getAll市("广东省")));
            Assert.Equal(new[] { "天河区" }, Column(城市地址表DAL.getAll县区("广州市")));
            Assert.Equal(new[] { "林和街道", "石牌街道" }, Column(城市地址表DAL.getAll乡_镇_街道("天河区")));
            var dal = new 城市地址表DAL();
            Assert.Equal(new[] { "广州市", "深圳市" }, Column(dal.getAllByProvince("广东省")));
            Assert.Equal(new[] { "天河区" }, Column(dal.getAllByCity("广州市")));
            Assert.Equal(new[] { "林和街道", "石牌街道" }, Column(dal.getAllBydistrict("天河区")));
            var all = dal.cityDal(dal.getAll());
            Assert.Equal(4, all.Length);
            Assert.Equal(new DateTime(2026, 1, 5, 10, 0, 0), all.Single(a => a.ID == 1).录入时间);
            Assert.Null(all.Single(a => a.ID == 3).录入时间);
        }

        [Fact]
        public void Address_picker_gives_null_when_nothing_matches()
        {
            var dal = new 城市地址表DAL();
            // No match gives null, not an empty table, so callers must test for null before
            // reading Rows.
            Assert.Null(城市地址表DAL.getAll市("无此省"));
            Assert.Null(城市地址表DAL.getAll县区("无此市"));
            Assert.Null(城市地址表DAL.getAll乡_镇_街道("无此区"));
            Assert.Null(dal.getAllByProvince("无此省"));
            Assert.Null(dal.getAllByCity("无此市"));
            Assert.Null(dal.getAllBydistrict("无此区"));
        }

        [Fact]
        public void Parts_catalogue_lists_only_valid_items()
        {
            Assert.Equal(new[] { "电视配件" }, Column(物料信息表DAL.getall商品类型()));
            Assert.Equal(new[] { "电路板", "附件" }, Column(物料信息表DAL.getAll上级分类("电视配件")));
            Assert.Equal(new[] { "主板", "电源板" }, Column(物料信息表DAL.getAll分类名称("电路板")));
            Assert.Equal(new[] { "32寸主板" }, Column(物料信息表DAL.getAll商品名称("主板")));
            Assert.Null(物料信息表DAL.getAll商品名称("无此分类"));
            Assert.Equal("停产", 物料信息表DAL.Get物料状态(1002));
            Assert.Equal("是", 物料信息表DAL.Get三包件(1001));
            Assert.Equal("是", 物料信息表DAL.Get总部专用(1002));
            Assert.Null(物料信息表DAL.Get物料状态(1003));
            Assert.Null(物料信息表DAL.Get三包件(1003));
            Assert.Null(物料信息表DAL.Get总部专用(1003));
            // ListAll with one argument lists the items of a 分类名称, and a NULL 内核价 comes back as
            // null.
            var board = Assert.Single(物料信息表DAL.ListAll("主板"));
            Assert.Equal(1001.0, board.商品内码);
            Assert.Equal(120.50m, board.内核价);
            Assert.Null(Assert.Single(物料信息表DAL.ListAll("电源板")).内核价);
        }

        [Fact]
        public void Search_by_name_or_code_in_one_category_or_all()
        {
            // An empty category searches all items, and the text matches part of a name or a code.
            // For example, 主板 finds one item, 32A finds two, and 32 within 电源板 leaves only DY-32A.
            Assert.Equal("ZB-32A", Assert.Single(物料信息表DAL.ListAll("", "主板")).商品代码);
            Assert.Equal(2, 物料信息表DAL.ListAll("", "32A").Length);
            Assert.Equal("DY-32A", Assert.Single(物料信息表DAL.ListAll("电源板", "32")).商品代码);
            // Here no match gives an empty array, not null as the picker methods give.
            Assert.Empty(物料信息表DAL.ListAll("主板", "YK"));
        }

        [Fact]
        public void Customer_reports_filter_what_their_names_say()
        {
            Assert.Equal(new[] { "TM0001" }, 查询类.get车间在库整机("C001").Rows.Cast<DataRow>().Select(r => r["自编条码"]));
            // The order TM0002, TM0001 is asserted, so the query's sort order is part of what is
            // tested. The 在库 lists hold a subset of the ALL lists.
            Assert.Equal(new[] { "TM0002", "TM0001" }, 查询类.getALL车间整机("C001").Rows.Cast<DataRow>().Select(r => r["自编条码"]));
            Assert.Equal(new[] { "BW0001" }, 查询类.get车间在库板("C001").Rows.Cast<DataRow>().Select(r => r["板维修编号"]));
            Assert.Equal(new[] { "BW0001", "BW0002" }, 查询类.getALL车间板("C001").Rows.Cast<DataRow>().Select(r => r["板维修编号"]).OrderBy(v => v));
            Assert.Equal(new[] { "SQ202601050001" }, 查询类.get未发货物料("C001").Rows.Cast<DataRow>().Select(r => r["物料申请单号"]));
            Assert.Equal(3, 查询类.getALL物料("C001").Rows.Count);
            Assert.Equal(new[] { "SQ202601050002" }, 查询类.get未归还物料("C001").Rows.Cast<DataRow>().Select(r => r["物料申请单号"]));
        }

        [Fact]
        public void Reports_of_a_customer_with_nothing_are_null()
        {
            Assert.Null(查询类.getALL车间整机("C002"));
            Assert.Null(查询类.getALL车间板("C002"));
            Assert.Null(查询类.getALL物料("C002"));
        }
    }
}
