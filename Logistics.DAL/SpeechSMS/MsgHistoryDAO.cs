/*
 * Reads the history of sent short messages and builds a message text for a freight bill. Both Find
 * overloads join CS_MsgHistory to YS_FreightBill and decode the message type with
 * dbo.f_GetDecodeText. The first overload also joins report items and decodes their codes.
 * GetMsgContent loads the bill and its details through the freight bill DAOs and joins them with
 * the configured company name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Logistics.Model.SpeechSMS;
using Logistics.Utility;
using Logistics.DAL.TakeManage;
using Logistics.SystemFramework;

namespace Logistics.DAL.SpeechSMS
{
    public class MsgHistoryDAO : NHDAO<MsgHistoryEntity, long>
    {
        public DataSet Find(string freightBillCode, string mobilePhone, string type, DateTime begin, DateTime end,string rptCode)
        {
            // The LEFT JOIN to CS_MsgRptItem repeats a message once for each matching report item,
            // and leaves the report columns null when there is none.
            string sql = @"SELECT MH.*,FB.货运单编号,FBPKID=FB.PKID,MH_TypeDisplay=dbo.f_GetDecodeText(MH_Type,'FBS'),
                    RPT_Code,
                    RPT_CodeDisplay=dbo.f_GetDecodeText(MRI.RPT_Code,'MSR'),RPT_Desc
                    FROM CS_MsgHistory  AS MH
                    LEFT JOIN YS_FreightBill AS FB ON MH.MH_FreightBillPKID=FB.PKID 
                    LEFT JOIN CS_MsgRptItem AS MRI ON MH.MH_SMID=MRI.RPT_SMID 
                    WHERE 1=1 ";
            string cond = "";
            List<SqlParameter> pars = new List<SqlParameter>();
            // Bill code and phone match anywhere in the stored value, while type and report code
            // must match exactly. An empty argument skips its condition.
            if ( ! StringHelper.IsNullOrEmpty( freightBillCode ) )
            {
                cond = cond + " AND 货运单编号 like @freightBillCode";
                pars.Add(new SqlParameter("@freightBillCode", "%" + freightBillCode + "%"));
            }
            if ( ! StringHelper.IsNullOrEmpty( mobilePhone ) )
            {
                cond = cond + " AND MH_MobilePhone like @mobilePhone";
                pars.Add(new SqlParameter("@mobilePhone", "%" + mobilePhone + "%"));
            }
            if ( ! StringHelper.IsNullOrEmpty( type ) )
            {
                cond = cond + " AND MH_Type=@type";
                pars.Add(new SqlParameter("@type", type));
            }
            if ( ! StringHelper.IsNullOrEmpty( rptCode ))
            {
                cond = cond + " AND MRI.RPT_Code=@rptCode";
                pars.Add(new SqlParameter("@rptCode", rptCode));
            }
            // The send-time range always applies and includes both begin and end.
            cond +=" AND (MH_SendTime BETWEEN @begin AND @end)" ;

            sql += cond;
            // @begin and @end are added last because they are unconditional, and SqlParameter
            // infers their type from the DateTime values.
            SqlParameter bp = new SqlParameter( "@begin", begin);
            SqlParameter ep = new SqlParameter("@end", end);
            pars.Add(bp);
            pars.Add(ep);
            return OleDbHelper.ExecuteDataset( CommandType.Text, sql, pars.ToArray());
        }

        public DataSet Find(long freightBillPKID , string msgType)
        {
            string sql = @"SELECT MH.*,FB.货运单编号,MH_TypeDisplay=dbo.f_GetDecodeText(MH_Type,'FBS') FROM CS_MsgHistory  AS MH
                    LEFT JOIN YS_FreightBill AS FB ON MH.MH_FreightBillPKID=FB.PKID WHERE 1=1 ";
            string cond = "";
            List<SqlParameter> pars = new List<SqlParameter>();
            // The long key is written into the SQL as a number. An empty msgType returns messages
            // of every type for the bill.
            cond += " AND MH_FreightBillPKID= " + freightBillPKID;
            if (!StringHelper.IsNullOrEmpty(msgType))
            {
                cond += " AND MH_Type=@msgType";
                pars.Add(new SqlParameter("@msgType", msgType));
            }
            sql += cond;
            return OleDbHelper.ExecuteDataset(CommandType.Text, sql, pars.ToArray());
        }

        /// <summary>
        /// 获取客户下单时自动发送的短信息内容
        /// </summary>
        /// <param name="freightBillPKID"></param>
        /// <param name="msgType"></param>
        /// <returns></returns>
        public string GetMsgContent(long freightBillPKID ,string msgType) {
            FreightBillDAO fbdao = new FreightBillDAO();
            FreightBillDetailDAO fbddao = new FreightBillDetailDAO();
            List<Model.TakeManage.FreightBillDetailEntity> fbd = fbddao.GetFreightBillDetails(freightBillPKID);
            Model.TakeManage.FreightBillEntity fbe = fbdao.GetById(freightBillPKID);
            string msgContent = "";
            // The text is the short consign date plus "发.", then one "name:count件" entry for each
            // detail, then " 已到." and the company name. For details 纸箱 with 3 pieces and 木架 with
            // 1, the middle reads "纸箱:3件  木架:1件  ".
            msgContent = DateTimeHelper.GetShortDate(fbe.ConsignDate) + "发.";
            foreach (Model.TakeManage.FreightBillDetailEntity detail in fbd) {
                msgContent = msgContent + detail.GoodsName + ":" + detail.PieceNum + "件  ";
            }
            msgContent = msgContent + " 已到." + LogisticsConfiguration.CompanyName;
            return msgContent;
        }
    }
}
