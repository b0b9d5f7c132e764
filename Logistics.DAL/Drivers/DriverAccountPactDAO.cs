/*
 * Handles the link rows between a driver expense claim and its contracts. Rows are looked up by
 * PKID either as a DataSet or as a comma-joined string of contract ids. Entity lookups by contract
 * id or by claim id go through the inherited criteria query. A native SQL query loads PactVO
 * objects for the contracts linked to one claim. Raw SQL runs through OleDbHelper, and entity
 * queries run on the shared NHibernate session.
 */
using System;
using System.Collections.Generic;
using NHibernate;
using NHibernate.Criterion;
using System.Collections;
using System.Data;

using Logistics.Model.Drivers;
using Logistics.Model.TakeManage;

using System.Data.SqlClient;

using Logistics.DAL;
namespace Logistics.DAL.Drivers
{
    public class DriverAccountPactDAO : NHDAO<DriverAccountPactEntity, long>
    {
        #region Delete

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="tran">transaction</param>
        /// <param name="PKID">string</param>
        public bool Delete(SqlTransaction tran, string PKID)
        {

            string sql = "delete from SJ_司机报账合同关联表 where PKID = @PKID";

            SqlParameter[] parameters = {
                    new SqlParameter("@PKID",SqlDbType.VarChar)
                                        };
            parameters[0].Value = PKID;

            int intReturn = 0;
            if (intReturn == 0)
                return false;
            return true;
        }

        /// <summary>
        /// 根据PKID到SJ_DriverAccountPactEntity
        /// </summary>
        /// <param name="PKID"></param>
        /// <returns></returns>
        public DataSet FindByPKID(string PKID)
        {
            // Returns every column of the link row with that PKID; the id is sent as a VarChar
            // parameter.
            string sql = "select * from SJ_司机报账合同关联表 where PKID=@PKID";
            SqlParameter[] parameters = {
                    new SqlParameter("@PKID",SqlDbType.VarChar)
                                        };
            // A null PKID is sent as DBNull.Value, because ADO.NET treats a parameter whose Value
            // is null as not supplied.
            parameters[0].Value = (object)PKID ?? DBNull.Value;

            return OleDbHelper.ExecuteDataset(CommandType.Text, sql, parameters);

        }

        /// <summary>
        /// 根据PKID到SJ_司机报账合同关联表
        /// </summary>
        /// <param name="PactID"></param>
        /// <returns></returns>
        public DriverAccountPactEntity GetByPactID(long PactID)
        {
            // Returns the first link for the contract, or null when there is none. If several rows
            // share the contract id, only the first one the query returns is used.
            IList<DriverAccountPactEntity> dlist = GetByCriteria(Expression.Eq("PactID", PactID));
            if (dlist.Count == 0) return null;

            return dlist[0];
        }


        /// <summary>
        /// 根据PKID得到合同ID的逗号分隔字符串
        /// </summary>
        /// <param name="PKID"></param>
        /// <returns></returns>
        public string GetPactIdsByPKID(string PKID, SqlTransaction tran)
        {
            string sql = "select * from SJ_司机报账合同关联表 where PKID=@PKID";
            SqlParameter[] parameters = {
                    new SqlParameter("@PKID",SqlDbType.VarChar)
                                        };
            parameters[0].Value = (object)PKID ?? DBNull.Value;
            // Starts as null so that the first id is written without a leading comma. With no rows
            // the method returns null rather than an empty string; rows with PactID 5 and 9 give
            // "5,9".
            string strPactIDS = null;
            DataSet ds = OleDbHelper.ExecuteDataset(CommandType.Text, sql, parameters);
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                if (strPactIDS == null)
                {
                    strPactIDS = dr["PactID"].ToString();
                }
                else
                {
                    strPactIDS += ("," + dr["PactID"].ToString());
                }
            }
            return strPactIDS;
        }
        #endregion

        #region Find
        /// <summary>
        /// 根据mainPKID查找报账合同对应关系
        /// </summary>
        /// <param name="mainPKID"></param>
        /// <returns></returns>
        public IList<DriverAccountPactEntity> GetByMainPKID(long mainPKID)
        {
            // Returns every link row of the claim; an unknown id gives an empty list.
            return GetByCriteria(Expression.Eq("MainPKID", mainPKID));
        }


        /// <summary>
        /// 根据合同主表pkid到合同关联业务
        /// </summary>
        /// <param name="mainPKID"></param>
        /// <returns></returns>
        public IList<PactVO> GetPactVOByMainPKID(long mainPKID)
        {
            // Selects contracts from V_Pact whose 回执单状态 is not '004'. It adds a 回执单状态名称 column
            // computed by the database function dbo.f_GetDecodeText with the 'PS' argument.
            string sql = @"SELECT pact.*,回执单状态名称=dbo.f_GetDecodeText(回执单状态,'PS') 
                FROM V_Pact  AS pact WHERE 回执单状态<>'004'  ";
            // Keeps only contracts linked to the claim in SJ_DriverAccountPact; mainPKID is a long
            // and is written into the SQL as digits.
            string sqlN = " AND PKID IN(SELECT DAP_PactID FROM SJ_DriverAccountPact WHERE DAP_MainPKID=" + mainPKID + ")";
            sql += sqlN;

            // The native query runs on the shared NHibernate session, and AddEntity maps each
            // result row onto PactVO. The selected columns therefore have to cover PactVO's
            // mapping.
            NHibernate.ISQLQuery query = NHHelper.Instance.GetSession().CreateSQLQuery(sql);
            query.AddEntity(typeof(PactVO));
            return query.List<PactVO>();
        }
        #endregion
    }

}
