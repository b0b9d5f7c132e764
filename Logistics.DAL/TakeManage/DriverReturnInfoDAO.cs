/*
 * Looks up drivers' delivery return receipts. FindReturnInfo joins YS_DriverReturnInfo to its pact
 * and truck, and filters by a receipt-date range plus optional substring matches on truck number,
 * driver name and receipt number. It returns a DataSet. GetReturnInfo uses the inherited
 * NHibernate criteria query to fetch one entity by pact and city.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Logistics.Model.TakeManage;
using Logistics.Utility;
using NHibernate.Criterion;

namespace Logistics.DAL.TakeManage
{
	public class DriverReturnInfoDAO:NHDAO<DriverReturnInfoEntity,long>
	{
        public DataSet FindReturnInfo(string TruckName, string driverName, string returnBillID, DateTime beginDate, DateTime endDate)
        {
            // Starts as null; C# string += on null gives just the appended text. With no optional
            // filters the clause therefore adds nothing.
            string condition = null;
            SqlParameter[] param;
            List<SqlParameter> conditionParams = new List<SqlParameter>();
            if (!StringHelper.IsNullOrEmpty(driverName))
            {
                // Each fragment begins with "and" because it is appended after the date condition
                // in the base query.
                condition += " and 司机名称 like @driverName";
                conditionParams.Add(new SqlParameter("@driverName", "%" + driverName + "%"));
            }
            if (!StringHelper.IsNullOrEmpty(TruckName))
            {
                condition += " and 车号 like @truckName";
                conditionParams.Add(new SqlParameter("@truckName", "%" + TruckName + "%"));
            }
            if (!StringHelper.IsNullOrEmpty(returnBillID))
            {
                condition += " and 货运回执编号 like @returnBillID";
                conditionParams.Add(new SqlParameter("@returnBillID", "%" + returnBillID + "%"));
            }
            // The left joins keep receipts that have no pact or truck row; their PactPKID and 车号
            // come back as NULL. CityName is computed per row by the database function
            // dbo.f_GetCityName.
            condition = "SELECT P.PKID as PactPKID,车号,d.PKID,d.货运回执编号,d.司机名称,d.验收货物记录,d.收货人,d.收货日期,CityName=dbo.f_GetCityName(d.CityId) FROM YS_DriverReturnInfo d    left join  ys_pact p on d.pactpkid=p.pkid left join jb_truck t on t.pkid=p.TruckPKID where (收货日期 between @beginDate and @endDate) "
                      + condition;

            // The date range is always applied and binds by name to @beginDate/@endDate in the
            // base query; BETWEEN includes both ends.
            param = new SqlParameter[] {
                                          new SqlParameter("@beginDate", SqlDbType.DateTime),
                                          new SqlParameter("@endDate", SqlDbType.DateTime),};

            param[0].Value = beginDate;
            param[1].Value = endDate;
            conditionParams.AddRange(param);
            return OleDbHelper.ExecuteDataset(CommandType.Text, condition, conditionParams.ToArray());
        }
        /// <summary>
        /// Both criteria must match. Returns the first entity found, or null when none match, and
        /// no ordering is set.
        /// </summary>
        public DriverReturnInfoEntity GetReturnInfo(long pactPKID,long cityId)
        {
            System.Collections.Generic.List<DriverReturnInfoEntity> list = GetByCriteria(NHibernate.Criterion.Restrictions.Eq("PactPKID", pactPKID), NHibernate.Criterion.Restrictions.Eq("CityId", cityId));
            DriverReturnInfoEntity entity=null;
            if(list.Count>0)
                entity=list[0];
            return entity;
        }
	}
    
}
