/*
 * Tests the Update library against a live MySQL database and the local machine: program and
 * update-address lookups, the MySQL helper, string encoders and digests, app settings, shell
 * commands, host-name lookup and connection-string parsing. Several tests rely on shared static
 * state, chiefly MySql_DbHelper.programID, which selects the rows the data-access calls read. A
 * test that changes it restores it in a finally block. Expected values such as the program name,
 * the URLs and the two address rows come from the seeded database.
 */
using System;
using System.Configuration;
using System.IO;
using System.Threading;
using MySql.Data.MySqlClient;
using Update;
using Xunit;

// The tests share one database, started by start.sh; they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class UpdateTests
    {
        [Fact]
        public void Program_info_is_loaded_from_the_registry()
        {
            // ChengXu1 fills the static fields programName and url that the asserts read.
            SysValue.ChengXu1();
            Assert.Equal("服务商系统", SysValue.programName);
            Assert.Equal("http://127.0.0.1:8188/help", SysValue.url);
        }

        [Fact]
        public void Program_row_missing_gives_null_and_held_twice_throws()
        {
            // programID is static and every later test reads it, so it is saved here and restored
            // in finally even when an assert fails.
            string own = MySql_DbHelper.programID;
            string other = Guid.NewGuid().ToString();
            try
            {
                MySql_DbHelper.programID = other;
                // A fresh GUID has no program row, so both lookups return null rather than an
                // empty result.
                Assert.Null(new ChengXuDAL().getAll());
                Assert.Null(ChengXuDAL.GetChengXuLuJing());
                for (int i = 0; i < 2; i++)
                {
                    // The two inserts leave two rows with the same 程序ID, which getAll rejects. The
                    // rows stay behind, but under an ID no other test uses.
                    MySql_DbHelper.ExecuteNonQuery("insert into T_程序信息表 (程序ID, 程序名称, 程序发布日期, 程序到期日期) values (@id, '重复', now(), now())",
                        new MySqlParameter("@id", other));
                }
                // Assert.Throws matches the exact type, so getAll must throw a plain Exception,
                // not a subclass of it.
                Assert.Throws<Exception>(() => new ChengXuDAL().getAll());
            }
            finally
            {
                MySql_DbHelper.programID = own;
            }
        }

        [Fact]
        public void Update_addresses_of_this_program()
        {
            var table = ChengXuDAL.GetChengXuLuJing();
            // The seeded data holds two update-address rows for this program; only the first is
            // checked.
            Assert.Equal(2, table.Rows.Count);
            Assert.Equal("http://127.0.0.1:8188/update/", table.Rows[0]["程序文件更新地址"]);
            Assert.Equal("FuWuShangXiTong.dll", table.Rows[0]["文件名称"]);
        }

        [Fact]
        public void MySql_helper_writes_and_reads_with_parameters()
        {
            string id = Guid.NewGuid().ToString();
            // ExecuteNonQuery returns the affected row count, which is one for a single insert.
            // The new GUID keeps this row apart from the seeded ones.
            Assert.Equal(1, MySql_DbHelper.ExecuteNonQuery("insert into T_程序更新地址表 (程序ID, 文件名称) values (@id, @name)",
                new MySqlParameter("@id", id), new MySqlParameter("@name", "helper.dll")));
            Assert.Equal("helper.dll", MySql_DbHelper.ExecuteScalar("select 文件名称 from T_程序更新地址表 where 程序ID=@id", new MySqlParameter("@id", id)));
            var table = MySql_DbHelper.ExecuteDataTable("select * from T_程序更新地址表 where 程序ID=@id", new MySqlParameter("@id", id));
            Assert.Equal(1, table.Rows.Count);
            Assert.Equal("helper.dll", table.Rows[0]["文件名称"]);
        }

        [Fact]
        public void Encodings_give_back_what_they_were_given()
        {
            Assert.Equal("localhost", Encrypt.JieMi(Encrypt.JiaMi("localhost")));
            Assert.Equal("服务商 V1", Encrypt.DecodeBase64(Encrypt.EncodeBase64("服务商 V1")));
            // Each character becomes //u plus its unpadded lowercase hex code, so 'A' gives 41 and
            // '中' gives 4e2d.
            Assert.Equal("//u41//u4e2d", Encrypt.StrToUnicode("A中"));
            Assert.Equal("A中", Encrypt.UnicodeToStr("//u41//u4e2d"));
            // StrToAsc joins decimal character codes: 'A' is 65 and 'B' is 66.
            Assert.Equal("6566", Encrypt.StrToAsc("AB"));
            // JmStrToAsc produces a different code from StrToAsc, and JmAscToStr reverses it.
            Assert.Equal("331", Encrypt.JmStrToAsc("A"));
            Assert.Equal("QUJD", Encrypt.JmAscToStr(Encrypt.JmStrToAsc("QUJD")));
        }

        [Fact]
        public void Bad_input_follows_each_decoders_rule()
        {
            // Input without the //u marker yields this message string instead of an exception.
            Assert.Equal("格式不正确！", Encrypt.UnicodeToStr("no marker"));
            // A hex part that cannot be parsed still gives non-empty output rather than throwing.
            Assert.NotEqual("", Encrypt.UnicodeToStr("//uzz"));
            Assert.Throws<FormatException>(() => Encrypt.DecodeBase64("not base64!"));
            // A code that AscToStr does not map comes back as the character '空'.
            Assert.Equal('空', Encrypt.AscToStr(300));
            // The round trip does not return its input: the text between the two @ signs and the
            // second @ are dropped.
            Assert.Equal("a@b", Encrypt.JieMi(Encrypt.JiaMi("a@ralrilio.org@b")));
        }

        [Fact]
        public void Digests_are_32_hex_digits()
        {
            // MD5("") has bytes below 0x10 (00, 04, 09), each still two digits.
            Assert.Equal("d41d8cd98f00b204e9800998ecf8427e", Encrypt.StrToMd5_32(""));
            Assert.Equal("D41D8CD98F00B204E9800998ECF8427E", Encrypt.StrToMD5_32(""));
            // MD5JiaMi appends a fixed suffix to the password and returns the uppercase digest of
            // the result.
            Assert.Equal(Encrypt.StrToMD5_32("mima@ralrilio.org@20170219"), Encrypt.MD5JiaMi("mima"));
        }

        [Fact]
        public void App_settings_are_read_and_written()
        {
            Assert.StartsWith("Data Source=", appconfig.GetAppSettings("SQLconnStr"));
            // A missing key gives null, not an empty string.
            Assert.Null(appconfig.GetAppSettings("no such key"));
            // Mono's RefreshSection reloads nothing, so the saved value is read back from the file.
            string value = Guid.NewGuid().ToString();
            appconfig.UpdateAppSettings("TestSetting", value);
            Assert.Equal(value, ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings["TestSetting"].Value);
        }

        [Fact]
        public void Commands_and_programs_run()
        {
            Assert.Contains("hello cmd", new autoCmd().RunCmd("echo hello cmd"));
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            // RunProgram can return before bash finishes, so the loop polls for the file up to 100
            // times at 100 ms, about ten seconds in all.
            new autoCmd().RunProgram("bash", "echo ran > " + file);
            for (int i = 0; i < 100 && !File.Exists(file); i++) Thread.Sleep(100);
            Assert.Equal("ran", File.ReadAllText(file).Trim());
            File.Delete(file);
        }

        [Fact]
        public void Host_names_resolve_through_nslookup()
        {
            Assert.Equal("127.0.0.1", autoCmd.DDNS("localhost"));
            // DDNS_port appends ,1188 to the resolved address.
            Assert.Equal("127.0.0.1,1188", autoCmd.DDNS_port("localhost"));
            // Input that already carries a port is returned unchanged, without a lookup.
            Assert.Equal("localhost,1188", autoCmd.DDNS("localhost,1188"));
            // A name that cannot be resolved is returned as given, and DDNS_port still adds the
            // port.
            Assert.Equal("db host,1188", autoCmd.DDNS_port("db host"));
            Assert.Equal("no-such-host.invalid", autoCmd.DDNS("no-such-host.invalid"));
            Assert.Equal("no-such-host.invalid,1188", autoCmd.DDNS_port("no-such-host.invalid"));
        }

        [Fact]
        public void Database_values_and_connection_string_parts()
        {
            // FromDbValue and ToDbValue convert between DBNull and null; other values pass through
            // unchanged, as the 5 shows.
            Assert.Null(Tool.FromDbValue(DBNull.Value));
            Assert.Equal(DBNull.Value, Tool.ToDbValue(null));
            Assert.Equal(5, Tool.ToDbValue(5));
            string conn = "Data Source=db.example;Initial Catalog=fuwushang;User ID=fuwu;Password=fw-1188";
            // Each getter returns the value that follows its key in the semicolon-separated
            // string.
            Assert.Equal("db.example", Tool.GetSqlHost(conn));
            Assert.Equal("fuwushang", Tool.GetSqlDbName(conn));
            Assert.Equal("fuwu", Tool.GetSqlUserid(conn));
            Assert.Equal("fw-1188", Tool.GetSqlPassword(conn));
        }
    }
}
