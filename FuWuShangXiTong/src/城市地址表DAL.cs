/*
 * Reads an address table with province, city, district and street columns, either whole or one
 * level at a time, for cascading address choices. Each level query filters only on the column
 * directly above it: 省 lists 市, 市 lists 县区, and 县区 lists 乡_镇_街道. Every method that returns a
 * DataTable gives null instead of an empty table when no row matches, so callers must test for
 * null. cityDal turns a full table, such as the one from getAll, into model objects through
 * ToModel.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using Update;

namespace FuWuShangXiTong
{
    public class 城市地址表DAL
    {
        #region  基本方法 
        /// <summary>
        /// Maps one row to the model by column name. ID is unboxed to a non-nullable int, so every
        /// mapped row needs a value there, while 录入时间 is read as a nullable DateTime.
        /// </summary>
        private 城市地址表 ToModel(DataRow row)
        {
            return new 城市地址表
            {
                ID=(int)Tool.FromDbValue(row["ID"]),
                省=(string)Tool.FromDbValue(row["省"]),
                市=(string)Tool.FromDbValue(row["市"]),
                县区=(string)Tool.FromDbValue(row["县区"]),
                乡_镇_街道=(string)Tool.FromDbValue(row["乡_镇_街道"]),
                录入人员=(string)Tool.FromDbValue(row["录入人员"]),
                录入时间=(DateTime?)Tool.FromDbValue(row["录入时间"])
            };
        }
        #endregion  基本方法 

        public DataTable getAll()
        {
            // DISTINCT covers every column, ID included, so it only merges rows that match in all
            // of them.
            string sql = "Select distinct * from 城市地址表";
          
            DataTable da =SQL_DbHelper.ExecuteDataTable(sql);

            if (da.Rows.Count < 1)
            {
                return null;
            }
            else
            {
                return da;
            }
        }

        public static DataTable getall省()
        {
            string sql = "Select distinct 省 from 城市地址表";

            DataTable da = SQL_DbHelper.ExecuteDataTable(sql);

            if (da.Rows.Count < 1)
            {
                return null;
            }
            else
            {
                return da;
            }
        }

        /// <summary>
        /// Static version for callers without an instance; it sends the same query as
        /// getAllByProvince.
        /// </summary>
        public static DataTable getAll市(string Province)
        {
            string sql = "Select distinct 市 from 城市地址表 where 省=@province";

            DataTable da = SQL_DbHelper.ExecuteDataTable(sql,new SqlParameter("@province",Province));

            if (da.Rows.Count < 1)
            {
                return null;
            }
            else
            {
                return da;
            }
        }

        public static DataTable getAll县区(string City)
        {
            string sql = "Select distinct 县区 from 城市地址表 where 市=@city";

            DataTable da = SQL_DbHelper.ExecuteDataTable(sql, new SqlParameter("@city", City));

            if (da.Rows.Count < 1)
            {
                return null;
            }
            else
            {
                return da;
            }
        }

        /// <summary>
        /// Filters by 县区 alone, so two districts with the same name under different cities return
        /// their streets together.
        /// </summary>
        public static DataTable getAll乡_镇_街道(string district)
        {
            string sql = "Select distinct 乡_镇_街道 from 城市地址表 where 县区=@district";

            DataTable da = SQL_DbHelper.ExecuteDataTable(sql, new SqlParameter("@district", district));

            if (da.Rows.Count < 1)
            {
                return null;
            }
            else
            {
                return da;
            }
        }

        /// <summary>
        /// Instance version of getAll市 with identical SQL and the same null-on-empty result.
        /// </summary>
        public DataTable getAllByProvince(string Province)
        {
            string sql = "Select distinct 市 from 城市地址表 where 省=@province";

            DataTable da = SQL_DbHelper.ExecuteDataTable(sql,new SqlParameter("@province",Province));

            if (da.Rows.Count < 1)
            {
                return null;
            }
            else
            {
                return da;
            }
        }

        /// <summary>
        /// Instance version of getAll县区; matches on 市 only, not on 省.
        /// </summary>
        public DataTable getAllByCity(string City)
        {
            string sql = "Select distinct 县区 from 城市地址表 where 市=@city";

            DataTable da = SQL_DbHelper.ExecuteDataTable(sql, new SqlParameter("@city", City));

            if (da.Rows.Count < 1)
            {
                return null;
            }
            else
            {
                return da;
            }
        }

        public DataTable getAllBydistrict(string district)
        {
            string sql = "Select distinct 乡_镇_街道 from 城市地址表 where 县区=@district";

            DataTable da = SQL_DbHelper.ExecuteDataTable(sql, new SqlParameter("@district", district));

            if (da.Rows.Count < 1)
            {
                return null;
            }
            else
            {
                return da;
            }
        }

        /// <summary>
        /// Allocates an array sized to the row count and fills it in row order. A table with no
        /// rows gives an empty array, but a null argument, such as getAll's result for an empty
        /// table, throws when dt.Rows is read.
        /// </summary>
        public 城市地址表[] cityDal(DataTable dt)
        {
            城市地址表[] all = new 城市地址表[dt.Rows.Count];

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                all[i] = ToModel(dt.Rows[i]);

            }
            return all;
        }
    }
}
