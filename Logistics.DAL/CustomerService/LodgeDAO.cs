/*
 * Searches the complaint table CS_TouSu. FindLodge returns rows with 是否处理 = 1 whose 投诉日期 falls in
 * a date range, narrowed by optional substring matches on customer name and freight bill code.
 * FindForDeal returns every row with 是否处理 = 0.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Logistics.Model.CustomerService;
using Logistics.Utility;

namespace Logistics.DAL.CustomerService
{
	public class LodgeDAO : NHDAO<LodgeEntity, long>
	{
        public DataSet FindLodge(String CustomerName, String freightBillCode, DateTime begin, DateTime end)
        {
            // Left null when no optional filter applies; appending a null string adds nothing, so
            // the base query then runs alone.
            string where = null;
            SqlParameter[] param;
            List<SqlParameter> conditionParams = new List<SqlParameter>();
            if (!StringHelper.IsNullOrEmpty(CustomerName))
            {
                where = " AND 客户名称 like @customerName";
                conditionParams.Add(new SqlParameter("@customerName", "%" + CustomerName + "%"));
            }
            if (!StringHelper.IsNullOrEmpty(freightBillCode))
            {
                // Both fragments begin with AND because the base query already ends in the date
                // condition; this check only picks the capitalisation of the joiner.
                if (StringHelper.IsNullOrEmpty(where))
                    where = " AND 货运单编号 like @freightBillCode";
                else
                    where = where + " and 货运单编号 like @freightBillCode";
                conditionParams.Add(new SqlParameter("@freightBillCode", "%" + freightBillCode + "%"));
            }
            // The date range is always bound and BETWEEN includes both ends, so a DateTime end
            // with a time of midnight excludes later times that day.
            param = new SqlParameter[] {
					new SqlParameter("@begin", SqlDbType.DateTime),
					new SqlParameter("@end", SqlDbType.DateTime)};
            param[0].Value = begin;
            param[1].Value = end;
            conditionParams.AddRange(param);
            where = "select * from CS_TouSu where 是否处理=1 AND  投诉日期 between @begin AND @end " + where;
            return OleDbHelper.ExecuteDataset(CommandType.Text, where, conditionParams.ToArray());
        }

        public DataSet FindForDeal()
        {
            // Takes no filter or ordering, so every row with 是否处理 = 0 is returned in whatever
            // order the database yields.
            string cmdText = "select * from CS_TouSu where 是否处理=0";
            return OleDbHelper.ExecuteDataset(CommandType.Text, cmdText);
        }    

	}
}
