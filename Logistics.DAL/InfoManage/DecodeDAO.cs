/*
 * Reads code dictionary rows from Sys_Decode by type, optionally narrowed to a set of codes.
 * Results come either as a DataSet through SQL or as one entity through NHibernate criteria. Both
 * routes first strip trailing spaces from the type with TrimType.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using NHibernate.Criterion;
using Logistics.Model.InfoManage;

namespace Logistics.DAL.InfoManage
{
    /// <summary>
    /// 代码字典（Sys_Decode）的查询。
    /// 代码类型按 SQL Server 的比较规则处理：末尾空格不计（'TS ' 即 'TS'）。
    /// </summary>
    public class DecodeDAO : NHDAO<DecodeEntity, long>
    {
        private const string SQL_SELECT_DECODE = "SELECT PKID,DC_CodeType,DC_Code,DC_Name,DC_ListOrder,DC_Remark FROM Sys_Decode WHERE DC_CodeType=@CodeType";
        private const string SQL_ORDER = " ORDER BY DC_ListOrder,DC_Code";

        /// <summary>
        /// 某一类型的全部代码
        /// </summary>
        /// <param name="type">代码类型，如 'FK'</param>
        public DataSet FindDecode(string type)
        {
            // The empty array makes the params overload add no IN clause, so every code of the
            // type is returned.
            return FindDecode(type, new string[0]);
        }

        /// <summary>
        /// 某一类型中指定的几个代码；不指定代码时为该类型的全部代码
        /// </summary>
        /// <param name="type">代码类型</param>
        /// <param name="codes">代码</param>
        public DataSet FindDecode(string type, params string[] codes)
        {
            List<SqlParameter> parms = new List<SqlParameter>();
            SqlParameter typeParm = new SqlParameter("@CodeType", SqlDbType.VarChar, 10);
            typeParm.Value = TrimType(type);
            parms.Add(typeParm);

            string sql = SQL_SELECT_DECODE;
            // Each code gets its own parameter: codes {"01","02"} add " AND DC_Code IN
            // (@Code0,@Code1)". A null code becomes DBNull, which matches no row inside IN.
            if (codes != null && codes.Length > 0)
            {
                string[] names = new string[codes.Length];
                for (int i = 0; i < codes.Length; i++)
                {
                    names[i] = "@Code" + i;
                    SqlParameter codeParm = new SqlParameter(names[i], SqlDbType.VarChar, 10);
                    codeParm.Value = (object)codes[i] ?? DBNull.Value;
                    parms.Add(codeParm);
                }
                sql += " AND DC_Code IN (" + string.Join(",", names) + ")";
            }
            sql += SQL_ORDER;
            return OleDbHelper.ExecuteDataset(CommandType.Text, sql, parms.ToArray());
        }

        /// <summary>
        /// 按类型和代码取一条代码，没有则返回null
        /// </summary>
        public DecodeEntity GetByTypeAndCode(string type, string code)
        {
            // A null type or code returns null before any query runs.
            if (type == null || code == null)
            {
                return null;
            }
            IList<DecodeEntity> list = GetByCriteria(Restrictions.Eq("CodeType", TrimType(type)),
                                                     Restrictions.Eq("Code", code));
            // Only the first match is returned if the same type and code pair occurs more than
            // once.
            return list.Count > 0 ? list[0] : null;
        }

        private static object TrimType(string type)
        {
            // "TS " becomes "TS". A null type becomes DBNull for the SQL parameter, which
            // DC_CodeType=@CodeType never matches.
            return type == null ? (object)DBNull.Value : type.TrimEnd();
        }
    }
}
