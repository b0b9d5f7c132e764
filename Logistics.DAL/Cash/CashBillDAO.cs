/*
 * Cash bill queries. The first returns the bills created by one user with in/out type "001". The
 * second is a filtered search over FI_CashBill that adds a decoded audit-status text and a command
 * label: '反审核' when CB_Auditing_Lr is 1, '审核' otherwise. Each non-empty filter is appended as a
 * parameterized condition.
 */
#region using

using System;
using System.Data;
using System.Collections;
using NHibernate;
using NHibernate.Criterion;
using Logistics.Model.Cash;
using Logistics.Utility;
using Logistics.Model.BalanceManage;
using System.Collections.Generic;
using Logistics.Model.InfoManage;
using System.Data.SqlClient;

#endregion

namespace Logistics.DAL.Cash
{
    public class CashBillDAO:NHDAO<CashBillEntity,long>
    {
        public IList<CashBillEntity> GetCashInitEntity(String userName)
        {
            ICriterion[] criterions = new ICriterion[2];
            criterions[0] = Restrictions.Eq("CreateMan", userName);
            // Both criteria must hold, so only this user's bills of type "001" are returned.
            criterions[1] = Restrictions.Eq("InOutType", "001");
            return GetByCriteria(criterions);
        }

        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="cityId"></param>
        /// <param name="billCode"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="type"></param>
        /// <param name="audited"></param>
        /// <returns></returns>
        public DataSet Find(string cityId, string billCode, DateTime startDate, DateTime endDate, string type, string audited)
        {
            string sqlString = @"SELECT FI_CashBill.*,CB_Auditing_Lr_Display=dbo.f_GetDecodeText(CB_Auditing_Lr,'AUT')
                ,CommandText=CASE  CB_Auditing_Lr WHEN 1 THEN '反审核' ELSE '审核' END
                FROM FI_CashBill                
                WHERE 1=1 AND (CB_EventDate  BETWEEN @beginDate AND @endDate) ";

            // Starts as null. Appending a string to null yields that string, and when no filter is
            // present null concatenates as empty text.
            string whereSql = null;
            List<SqlParameter> sqlParams = new List<SqlParameter>();

            if(!StringHelper.IsNullOrEmpty(billCode)) {
                whereSql += " AND CB_BillCode like @billCode";
                // The code is wrapped in % so it matches anywhere in CB_BillCode.
                sqlParams.Add(new SqlParameter("@billCode", "%" + billCode + "%"));
			}

			if(!StringHelper.IsNullOrEmpty(cityId)) {
                whereSql += " AND CB_CityID=@cityId";
                sqlParams.Add(new SqlParameter("@cityId", cityId));
			}

			if(!StringHelper.IsNullOrEmpty(type)) {
                whereSql += " AND CB_InOutType=@type";
                sqlParams.Add(new SqlParameter("@type", type));
			}

			if(!StringHelper.IsNullOrEmpty(audited)) {
                whereSql += " AND CB_Auditing_Lr=@audited";
                sqlParams.Add(new SqlParameter("@audited", audited));
			}

            sqlString = sqlString + whereSql;

            // The date bounds are always added because the base WHERE clause always uses them.
            sqlParams.Add(new SqlParameter("@beginDate", startDate));
            sqlParams.Add(new SqlParameter("@endDate", endDate));

            return OleDbHelper.ExecuteDataset(CommandType.Text, sqlString, sqlParams.ToArray());
        }
    }
}
