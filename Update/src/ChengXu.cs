/*
 * Reads the program-info row for the current program ID into a ChengXu object, and fetches that
 * program's update-address rows as a raw table. Both queries filter on the shared static
 * MySql_DbHelper.programID, so that value decides which rows match. Tool.FromDbValue turns
 * database nulls into C# nulls, which casts to Guid or DateTime in ToModel cannot accept and will
 * throw on.
 */
using System;
using System.Linq;
using System.Data;
using MySql.Data.MySqlClient;

namespace Update
{
    public class ChengXu
    {
            public Guid 程序ID { get; set; }
            public string 程序名称 { get; set; }
            public DateTime 程序发布日期 { get; set; }
            public string 程序发布版本号 { get; set; }
            public DateTime 程序到期日期 { get; set; }
            public string 程序帮助URL { get; set; }
            public string 备注 { get; set; }
        }

    public class ChengXuDAL
    {
        private ChengXu ToModel(DataRow row)
        {
            return new ChengXu()
            {
                程序ID = (Guid)Tool.FromDbValue(row["程序ID"]),
                程序名称 = (string)Tool.FromDbValue(row["程序名称"]),
                程序发布日期 = (DateTime)Tool.FromDbValue(row["程序发布日期"]),
                程序发布版本号 = (string)Tool.FromDbValue(row["程序发布版本号"]),
                程序到期日期 = (DateTime)Tool.FromDbValue(row["程序到期日期"]),
                程序帮助URL = (string)Tool.FromDbValue(row["程序帮助URL"]),
                备注 = (string)Tool.FromDbValue(row["备注"]),
            };
        }

        /// <summary>
        /// Gives at most one program: zero rows returns null and more than one throws, so callers
        /// get a unique match or nothing.
        /// </summary>
        public ChengXu getAll()
        {
            // The ID is passed as a query parameter taken from shared static state, not from a
            // method argument.
            DataTable table = MySql_DbHelper.ExecuteDataTable("Select * from T_程序信息表 where 程序ID=@程序ID",
                new MySqlParameter("@程序ID", MySql_DbHelper.programID));

            //判断数据是否存在
            if (table.Rows.Count < 1)
            {
                return null;    //返回NAll
            }
            // Several rows for one program ID are treated as an error instead of taking the first.
            if (table.Rows.Count > 1)   //如果查出很多个
            {
                throw new Exception("程序ID重复，查出多条数据！");
            }
            //返回数据唯一
            return ToModel(table.Rows[0]);
        }

        /// 
        /// 查询出当前账套被分派的指定程序的更新地址数据
        /// 
        /// 
        public static DataTable GetChengXuLuJing()
        {
            // Several rows are valid here, one per update address and file name, unlike the single
            // row getAll requires.
            DataTable table = MySql_DbHelper.ExecuteDataTable("select 程序文件更新地址,文件名称 from T_程序更新地址表 where 程序ID=@程序ID",
                new MySqlParameter("@程序ID", MySql_DbHelper.programID));
            // No rows gives null instead of an empty table, so callers must check for null.
            if (table.Rows.Count < 1)
            {
                return null;
            }
            return table;
        }
    }
}
