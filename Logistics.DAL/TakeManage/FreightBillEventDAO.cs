/*
 * Lists the event rows of one freight bill from YS_FreightBillEvent as a DataSet run through
 * OleDbHelper. Each row gets an extra EventName column, which dbo.f_GetDecodeText decodes from
 * 事件名称 with code 'FBE'.
 */
using System.Data;
using System.Data.SqlClient;
using Logistics.Model.TakeManage;
using NHibernate.Criterion;

namespace Logistics.DAL.TakeManage
{
    public class FreightBillEventDAO : NHDAO<FreightBillEventEntity, long>
    {
        #region FindEventByFreightBillID
        public DataSet FindEventByFreightBillID(long FreightBillPKID)
        {
            string strSql = @"select YS_FreightBillEvent.*,EventName=dbo.f_GetDecodeText(事件名称,'FBE') from YS_FreightBillEvent where 货运单PKID = @PKID";

            SqlParameter[] par ={ new SqlParameter("@PKID", SqlDbType.Int)};
            par[0].Value = FreightBillPKID;

            return OleDbHelper.ExecuteDataset(CommandType.Text, strSql,par);
        }
        #endregion
    }
}
