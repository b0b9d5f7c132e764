/*
 * Searches vouchers. The first Find returns header rows filtered by code, city and creation date.
 * The second Find joins detail lines and in/out projects; it filters by event date, in/out
 * direction and audit state, and adds display columns. Both append conditions to SQL, bind the
 * values as parameters, and run the query through OleDbHelper.
 */
using System;
using System.Collections.Generic;
using NHibernate;
using NHibernate.Criterion;
using Logistics.Model.InfoManage;
using Logistics.Model.CostStatistc;
using Logistics.Utility;

using System.Data;
using System.Data.SqlClient;

namespace Logistics.DAL.CostStatistc
{
    public class VoucherDAO:NHDAO<VoucherEntity,long>
    {
       
        /// <summary>
        /// 根据传入的参数返回查询结果集
        /// </summary>
        /// <param name="billCode">凭证号</param>
        /// <param name="cityId">城市ID</param>
        /// <param name="begin">查询起始日期</param>
        /// <param name="end">查询结束日期</param>
        /// <returns>返回查询结果集</returns>
        public DataSet Find(string billCode, string cityId, DateTime begin, DateTime end)
        {
            // WHERE 1=1 lets each optional condition be appended with a leading AND.
            string sql = "SELECT PKID,VO_BillCode,VO_CityID,VO_Audit_lr,VO_CreateMan,VO_CreateDate,VO_AuditMan,VO_AuditDate,VO_Remark  FROM FI_Voucher WHERE 1=1";
            List<SqlParameter> listParam = new List<SqlParameter>();
            if (!StringHelper.IsNullOrEmpty(billCode))
            {
                sql += " AND VO_BillCode like '%'+@billCode+'%'";
                listParam.Add(new SqlParameter("@billCode", billCode));
            }
            if (!StringHelper.IsNullOrEmpty(cityId))
            {
                sql += " AND VO_CityID=@cityId";
                listParam.Add(new SqlParameter("@cityId", cityId));
            }

            // The creation-date range is always applied, with both ends inclusive.
            sql += " AND (VO_CreateDate BETWEEN @begin AND @end)";

            listParam.Add(new SqlParameter("@begin", begin));
            listParam.Add(new SqlParameter("@end", end));
            // The list is copied into an array of exactly its size for ExecuteDataset.
            SqlParameter[] param = new SqlParameter[listParam.Count];
            listParam.CopyTo(param);
            return OleDbHelper.ExecuteDataset(CommandType.Text, sql, param);

        }
        /// <summary>
        /// 根据传入的参数返回查询结果集
        /// </summary>
        /// <param name="cityId">城市ID</param>
        /// <param name="billCode">凭证号</param>
        /// <param name="beginDate">开始时间</param>
        /// <param name="endDate">结束时间</param>
        /// <param name="IO">查询收支类型:"true"-收入；"false"-支出</param>
        /// <param name="audited">查询审核标志:"0"-未审核；"1"-已审核；“多选”-全部</param>
        /// <returns>返回查询结果集</returns>
        public DataSet Find(string cityId, string billCode, DateTime beginDate, DateTime endDate, bool IO, string audited)
        {
            #region sql statement
            // The INNER JOIN returns one row per detail line, so header columns repeat, and
            // vouchers without detail lines are absent. The LEFT JOIN keeps details without a
            // project. When VO_Audit_lr is 1, the CASE columns give '已审核' and '反审核'; any other
            // value gives '未审核' and '审核'.
            string sql = @"SELECT FI_Voucher.*,
                VOD_Remark,VO_Audit_lr_Display=CASE VO_Audit_lr WHEN 1 THEN '已审核' ELSE '未审核' END,
                FI_VoucherDetail.VOD_Money,FI_InOutProject.FP_Name
                ,CommandText=CASE VO_Audit_lr WHEN 1 THEN '反审核' ELSE '审核' END,
                VO_CityName=dbo.f_GetCityName(VO_CityID),VO_CreateManDisplay=dbo.f_GetEmployeeNameByLoginName(VO_CreateMan)
                FROM FI_Voucher 
                INNER JOIN FI_VoucherDetail ON FI_Voucher.PKID=FI_VoucherDetail.VOD_VO_PKID 
                LEFT JOIN FI_InOutProject ON VOD_FP_PKID=FI_InOutProject.PKID
                WHERE 1=1 AND (VO_EventDate  BETWEEN @beginDate AND @endDate) ";
            #endregion sql statement
            // strWhere starts as null; joining it with text yields that text, so the first append
            // needs no special case. Every condition starts with AND because the base query
            // already has WHERE.
            string strWhere = null;
            List<SqlParameter> listParam = new List<SqlParameter>();
            if (!StringHelper.IsNullOrEmpty(cityId))
            {
                strWhere = " AND VO_CityID=@cityId";
                listParam.Add(new SqlParameter("@cityId", cityId));
            }
            if (!StringHelper.IsNullOrEmpty(billCode))
            {
                strWhere = strWhere + " AND VO_BillCode like '%'+@billCode+'%'";
                listParam.Add(new SqlParameter("@billCode", billCode));
            }
            // An empty value or "多选" skips the audit filter. Any other value, such as "0", is
            // compared with VO_Audit_lr.
            if (!StringHelper.IsNullOrEmpty(audited) && audited != "多选")
            {
                strWhere = strWhere + " AND VO_Audit_lr=@audited";//多选
                listParam.Add(new SqlParameter("@audited", audited));
            }
            // The direction filter always applies: true becomes 1 and false becomes 0. Only those
            // two literals can be inlined here.
            strWhere = strWhere + " AND VO_InOut_Lr=" + (IO ? "1" : "0");

            sql += strWhere;
            listParam.Add(new SqlParameter("@beginDate", beginDate));
            listParam.Add(new SqlParameter("@endDate", endDate));
            SqlParameter[] paramArray = new SqlParameter[listParam.Count];
            listParam.CopyTo(paramArray);
            return OleDbHelper.ExecuteDataset(CommandType.Text, sql, paramArray);
        }
    }
}
