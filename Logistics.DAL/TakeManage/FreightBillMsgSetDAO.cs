/*
 * Returns the event rows of one freight bill from YS_FreightBillEvent, each with its event name
 * decoded through dbo.f_GetDecodeText. The inherited NHDAO members handle the message-set entity
 * itself.
 */
using NHibernate;
using NHibernate.Criterion;
using System.Data;
using System.Data.SqlClient;
using Logistics.Model.TakeManage;

namespace Logistics.DAL.TakeManage
{
    /// <summary>
    /// Description of FreightBillMsgSetDAO.
    /// </summary>
    public class FreightBillMsgSetDAO:NHDAO<FreightBillMsgSetEntity,long>
    {
        public DataSet FindEventByFreightBillID(long FreightBillPKID)
        {
            string sqlString = @"select YS_FreightBillEvent.*,EventName=dbo.f_GetDecodeText(事件名称,'FBE') from YS_FreightBillEvent where 货运单PKID = @PKID";
            SqlParameter[] param = new SqlParameter[1];
            // The long id is sent as an Int parameter, so it must fit in 32 bits.
            param[0] = new SqlParameter("@PKID", SqlDbType.Int);
            param[0].Value = FreightBillPKID;

            return OleDbHelper.ExecuteDataset(CommandType.Text,sqlString,param);
        }  
    }
}
