/*
 * Builds the driver settlement history: one row per settlement in the date range, widened with the
 * contracts linked to it. FindDriverAccountHistory filters settlements by date and, when any
 * contract filter is given, keeps only the settlements with at least one matching contract.
 * AddPactColumns then runs a second query over the same date range and fills in the contract
 * codes, the contract count, and the first contract's driver and truck.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Logistics.Model.Drivers;
using Logistics.Utility;

namespace Logistics.DAL.Drivers
{
    /// <summary>
    /// 司机报账主表（SJ_DriverAccount）的数据访问
    /// </summary>
    public class DriverAccountDAO : NHDAO<DriverAccountEntity, long>
    {
        /// <summary>
        /// 报账单及其运输合同（SJ_DriverAccountPact → YS_Pact），带司机姓名和车号
        /// </summary>
        private const string SQL_PACTS_OF_ACCOUNT = @"SELECT DAP.DAP_MainPKID,P.PactCode,PE.PE_Name AS DriverName,T.车号 AS TruckNo
            FROM SJ_DriverAccountPact AS DAP
            INNER JOIN YS_Pact AS P ON P.PKID=DAP.DAP_PactID
            LEFT JOIN JB_Person AS PE ON PE.PKID=P.司机PKID
            LEFT JOIN JB_Truck AS T ON T.PKID=P.TruckPKID";

        /// <summary>
        /// 查看司机报账历史：结算日期在期间内的报账单，每单一行。
        /// 可按合同编号、司机姓名、车号（均为模糊）筛选：报账单中有一个合同符合即可。
        /// 除 SJ_DriverAccount 的列外，还有 PactCodes（合同编号，逗号分隔）、DriverName、TruckNo（第一个合同的）和 PactCount。
        /// </summary>
        /// <param name="start">结算日期起</param>
        /// <param name="end">结算日期止</param>
        /// <param name="pactNO">合同编号</param>
        /// <param name="driverName">司机姓名</param>
        /// <param name="truckNO">车号</param>
        public DataSet FindDriverAccountHistory(DateTime start, DateTime end, string pactNO, string driverName, string truckNO)
        {
            List<SqlParameter> parms = new List<SqlParameter>();
            string pactWhere = "";
            if (!StringHelper.IsNullOrEmpty(pactNO))
            {
                pactWhere += " AND P.PactCode like '%' + @PactNO + '%'";
                parms.Add(new SqlParameter("@PactNO", pactNO));
            }
            if (!StringHelper.IsNullOrEmpty(driverName))
            {
                pactWhere += " AND PE.PE_Name like '%' + @DriverName + '%'";
                parms.Add(new SqlParameter("@DriverName", driverName));
            }
            if (!StringHelper.IsNullOrEmpty(truckNO))
            {
                pactWhere += " AND T.车号 like '%' + @TruckNO + '%'";
                parms.Add(new SqlParameter("@TruckNO", truckNO));
            }

            string sql = "SELECT DA.* FROM SJ_DriverAccount AS DA WHERE (DA.DA_JieSuanDate BETWEEN @Start AND @End)";
            // With no contract filter, no subquery is added, so settlements with no contracts
            // still appear. With filters, "WHERE 1=1" lets each filter fragment start with AND.
            if (pactWhere.Length > 0)
            {
                sql += " AND DA.PKID IN (SELECT PA.DAP_MainPKID FROM (" + SQL_PACTS_OF_ACCOUNT + " WHERE 1=1" + pactWhere + ") AS PA)";
            }
            sql += " ORDER BY DA.DA_JieSuanDate DESC,DA.PKID DESC";

            SqlParameter startParm = new SqlParameter("@Start", SqlDbType.DateTime);
            startParm.Value = start;
            SqlParameter endParm = new SqlParameter("@End", SqlDbType.DateTime);
            endParm.Value = end;
            parms.Add(startParm);
            parms.Add(endParm);

            DataSet ds = OleDbHelper.ExecuteDataset(CommandType.Text, sql, parms.ToArray());
            // AddPactColumns must get the first table of this result and the same start and end,
            // because its own query selects settlements again by that range.
            AddPactColumns(ds.Tables[0], start, end);
            return ds;
        }

        /// <summary>
        /// 给每张报账单加上它的合同编号、司机、车号和合同数
        /// </summary>
        private static void AddPactColumns(DataTable accounts, DateTime start, DateTime end)
        {
            accounts.Columns.Add("PactCodes", typeof(string));
            accounts.Columns.Add("DriverName", typeof(string));
            accounts.Columns.Add("TruckNo", typeof(string));
            accounts.Columns.Add("PactCount", typeof(int));
            // The columns are added even when there are no rows, so callers always see them; the
            // second query is skipped in that case.
            if (accounts.Rows.Count == 0)
            {
                return;
            }

            // Contracts are loaded for every settlement in the range, not only the filtered ones,
            // and matched up in memory below. ORDER BY DAP.PKID decides which contract counts as
            // first.
            string sql = SQL_PACTS_OF_ACCOUNT + " WHERE DAP.DAP_MainPKID IN (SELECT PKID FROM SJ_DriverAccount WHERE DA_JieSuanDate BETWEEN @Start AND @End) ORDER BY DAP.DAP_MainPKID,DAP.PKID";
            SqlParameter[] parms = { new SqlParameter("@Start", SqlDbType.DateTime), new SqlParameter("@End", SqlDbType.DateTime) };
            parms[0].Value = start;
            parms[1].Value = end;
            DataTable pacts = OleDbHelper.ExecuteDataset(CommandType.Text, sql, parms).Tables[0];

            foreach (DataRow account in accounts.Rows)
            {
                long mainPKID = Convert.ToInt64(account["PKID"]);
                List<string> codes = new List<string>();
                foreach (DataRow pact in pacts.Rows)
                {
                    if (Convert.ToInt64(pact["DAP_MainPKID"]) != mainPKID)
                    {
                        continue;
                    }
                    // Driver and truck come from the first matching contract only. A settlement
                    // with no contract keeps them null and gets PactCodes "" and PactCount 0.
                    if (codes.Count == 0)
                    {
                        account["DriverName"] = pact["DriverName"];
                        account["TruckNo"] = pact["TruckNo"];
                    }
                    codes.Add(Convert.ToString(pact["PactCode"]));
                }
                // For contracts A01 then A02, this gives "A01,A02" and a count of 2.
                account["PactCodes"] = string.Join(",", codes.ToArray());
                account["PactCount"] = codes.Count;
            }
            // AcceptChanges marks the filled rows as unchanged, so the added values are not
            // treated as pending edits.
            accounts.AcceptChanges();
        }
    }
}
