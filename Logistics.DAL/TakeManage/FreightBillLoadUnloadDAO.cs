/*
 * Builds search queries over freight-bill load/unload records and freight-bill details. Find
 * appends a condition for each non-empty filter and binds its value as a SqlParameter. It joins
 * load/unload rows to their detail, bill and person rows and returns a DataSet through
 * OleDbHelper. FindFreightBill instead writes its filters into the SQL text as quoted literals and
 * runs the query through an NHibernate session mapped to FreightBillDetailVO, one page at a time.
 * It reports the unpaged row count through an out parameter.
 */
namespace Logistics.DAL.TakeManage
{
    using Logistics.Model.TakeManage;
    using Logistics.Utility;
    using NHibernate;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;

    public class FreightBillLoadUnloadDAO : NHDAO<FreightBillLoadUnloadEntity, long>
    {
        /// <summary>
        /// Every string filter is optional: null or empty, as StringHelper.IsNullOrEmpty judges it,
        /// drops that condition. The consignment-date range is always applied, so beginDate and
        /// endDate must both be meaningful. Bill number, customer names and person name match as
        /// substrings, while city IDs and state must match exactly.
        /// </summary>
        public DataSet Find(string BillID, string consignmentCustomerName, string inceptCustomerName, string state, string sectionStart, string terminus, DateTime beginDate, DateTime endDate, string personName)
        {
            string sql;
            // Starts as null so that no filters add nothing to the query, since C# concatenation
            // treats null as empty. Each fragment begins with "and" so it can follow the fixed
            // WHERE clause.
            string conditions = null;
            List<SqlParameter> parameters = new List<SqlParameter>();
            if (!StringHelper.IsNullOrEmpty(BillID))
            {
                // The pattern is built in SQL around the bound value, so for BillID "123" the
                // predicate becomes 货运单编号 like '%123%'.
                conditions = conditions + " and 货运单编号 like '%' + @BillID + '%'";
                parameters.Add(new SqlParameter("@BillID", BillID));
            }
            if (!StringHelper.IsNullOrEmpty(consignmentCustomerName))
            {
                conditions = conditions + " and 发货客户 like '%' + @ConsignmentCustomerName + '%'";
                parameters.Add(new SqlParameter("@ConsignmentCustomerName", consignmentCustomerName));
            }
            if (!StringHelper.IsNullOrEmpty(inceptCustomerName))
            {
                conditions = conditions + " and 收货客户 like '%' + @InceptCustomerName + '%'";
                parameters.Add(new SqlParameter("@InceptCustomerName", inceptCustomerName));
            }
            if (!StringHelper.IsNullOrEmpty(sectionStart))
            {
                conditions = conditions + " and ConsignCityID = @SectionStart";
                parameters.Add(new SqlParameter("@SectionStart", sectionStart));
            }
            if (!StringHelper.IsNullOrEmpty(terminus))
            {
                conditions = conditions + " and InceptCityID= @Terminus";
                parameters.Add(new SqlParameter("@Terminus", terminus));
            }
            if (!StringHelper.IsNullOrEmpty(state))
            {
                conditions = conditions + " and 事件名称= @State";
                parameters.Add(new SqlParameter("@State", state));
            }
            if (!StringHelper.IsNullOrEmpty(personName))
            {
                conditions = conditions + " AND PE_Name like '%' + @PersonName + '%'";
                parameters.Add(new SqlParameter("@PersonName", personName));
            }
            // The dates are typed explicitly as DateTime parameters. BETWEEN includes both ends,
            // so an endDate at midnight leaves out later times on that day.
            SqlParameter beginDateParameter = new SqlParameter("@BeginDate", SqlDbType.DateTime);
            SqlParameter endDateParameter = new SqlParameter("@EndDate", SqlDbType.DateTime);
            // dbo.f_GetDecodeText and dbo.f_GetLineTypeName are database functions that add
            // display columns. The optional conditions are appended after the date range.
            sql = "SELECT FBL.*,FBL_LoadUnLoad_LrDisplay=dbo.f_GetDecodeText(FBL_LoadUnLoad_Lr,'LOU'),\r\n                    FreightBillPKID=FB.PKID,\r\n                    FB.货运单编号,FB.发货客户编号,FB.发货客户,FB.发货客户电话,\r\n                    FB.收货客户编号,FB.收货客户,FB.收货客户电话,FB.托运日期,\r\n                    FB.ConsignCityName,FB.InceptCityName,\r\n                    FB.ConsignCityID,FB.InceptCityID,FB.备注,LieTypeDisplay=dbo.f_GetLineTypeName(FB.LineTypeId),\r\n                    FBD.货物名称,FBD.重量,FBD.体积,P.PE_Name\r\n                    FROM \r\n                    YS_FreightBillLoadUnload AS FBL\r\n                    LEFT JOIN YS_FreightBillDetail AS FBD ON FBL.FBL_FreightBillDetailPKID=FBD.PKID\r\n                    LEFT JOIN V_FreightBill       AS FB  ON FB.PKID=FBD.货运单PKID\r\n                    LEFT JOIN JB_Person AS P ON  P.PKID=FBL.FBL_PersonPKID\r\n                    WHERE   数据状态<>'作废' and (托运日期 between @BeginDate and @EndDate) " + conditions;
            beginDateParameter.Value = beginDate;
            endDateParameter.Value = endDate;
            parameters.Add(beginDateParameter);
            parameters.Add(endDateParameter);
            return OleDbHelper.ExecuteDataset(CommandType.Text, sql, parameters.ToArray());
        }

        /// <summary>
        /// Returns one page of at most 20 rows, starting at the zero-based startRecordIndex; for
        /// example, 40 yields rows 41 to 60. totalCount counts the same query without paging, for
        /// sizing a pager. Only bills whose 数据状态 is '正常' and details with a positive weight or
        /// volume are included.
        /// </summary>
        public IList<FreightBillDetailVO> FindFreightBill(string consignCityID, string consignCustomerName, DateTime beginDate, DateTime endDate, int startRecordIndex, out int totalCount)
        {
            string sql = "SELECT  \r\n                FBD.PKID AS DetailPKID,\r\n                dbo.f_GetLineTypeName(FB.LineTypeId) AS LineTypeName,\r\n                FB.TransferStyle,\r\n                FB.备注,\r\n                FB.发货客户,\r\n                FB.发货客户地址,\r\n                FB.发货客户电话,\r\n                FB.托运日期,\r\n                FB.货运单编号,\r\n                FB.签单,\r\n                FB.取货方式,\r\n                FB.收货客户,\r\n                FB.收货客户地址,\r\n                FB.收货客户电话,\r\n                FB.IsTuiHuo,\r\n                FB.职员PKID,\r\n                FB.中转地,\r\n                FB.中转费,\r\n                FB.InceptCityName,\r\n                FB.ConsignCityName,\r\n                \r\n                FBD.包装,\r\n                FBD.保险费,    \r\n                FBD.长,\r\n                FBD.单价,\r\n                FBD.高,\r\n                FBD.货物价值,\r\n                FBD.货物名称,\r\n                FBD.货运单PKID,\r\n                FBD.计价方式,\r\n                FBD.件数,\r\n                FBD.宽,\r\n                FBD.剩余件数,\r\n                FBD.体积,\r\n                FBD.运输费,\r\n                FBD.重量\r\n                FROM V_FreightBill  AS FB\r\n                LEFT JOIN YS_FreightBillDetail AS FBD ON FB.PKID=FBD.货运单PKID";
            // Starting with "where 1=1" lets every later condition be appended the same way, with
            // a leading AND.
            string conditions = " where 1=1 ";
            if (!StringHelper.IsNullOrEmpty(consignCityID))
            {
                // The value goes straight into the SQL text. Each single quote is doubled so that
                // a value such as O'Neil stays inside the literal.
                conditions = conditions + " AND ConsignCityID='" + consignCityID.Replace("'", "''") + "'";
            }
            if (!StringHelper.IsNullOrEmpty(consignCustomerName))
            {
                conditions = conditions + " AND 发货客户 like '%" + consignCustomerName.Replace("'", "''") + "%'";
            }
            // The dates become text through DateTimeHelper.GetShortDateTime before the BETWEEN
            // comparison. That format's precision decides which times on the end date fall inside
            // the range.
            conditions = (conditions + " AND (托运日期 BETWEEN '" + DateTimeHelper.GetShortDateTime(beginDate) + "' AND '" + DateTimeHelper.GetShortDateTime(endDate) + "')") + " AND 数据状态='正常'";
            conditions = conditions + " AND (FBD.重量>0 OR FBD.体积>0)";
            ISQLQuery query = NHHelper.Instance.GetSession().CreateSQLQuery(sql + conditions);
            // AddEntity under alias "t" maps each result row onto FreightBillDetailVO, so the
            // selected column names must fit that mapping.
            query.AddEntity("t", typeof(FreightBillDetailVO));
            query.SetFirstResult(startRecordIndex);
            query.SetMaxResults(20);
            // The count runs as a separate query, so it and the page can disagree if rows change
            // between the two calls.
            totalCount = OleDbHelper.GetTotalCount(sql + conditions);
            return query.List<FreightBillDetailVO>();
        }
    }
}
