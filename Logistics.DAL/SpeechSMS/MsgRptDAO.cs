/*
 * Queries the SMS history table joined to freight bills and builds the message text for a freight
 * bill. Both Find overloads start from the same SELECT with a decoded type display column and
 * append AND conditions to it. The first filters by bill code, phone, type and a mandatory
 * send-time range; the second filters by bill PKID and an optional type. GetMsgContent loads the
 * bill and its detail lines through the TakeManage DAOs and joins them into one string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Collections;

using Logistics.Model.SpeechSMS;
using Logistics.DAL.TakeManage;
using Logistics.Utility;

namespace Logistics.DAL.SpeechSMS
{
	/// <summary>
	/// 短信管理数据层，完成短信管理有关的统计，查询等操作
	/// </summary>
	public class MsgRptDAO : NHDAO<MsgRptItemEntity, long>
	{
        /// <summary>
        /// 根据货运单编号、手机号码、类型和发送时间查询短信发送历史
        /// </summary>
        /// <param name="freightBillCode"></param>
        /// <param name="mobilePhone"></param>
        /// <param name="type"></param>
        /// <param name="begin"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public DataSet Find(string freightBillCode, string mobilePhone, string type, DateTime begin, DateTime end)
        {
            string sql = @"SELECT MH.*,FB.货运单编号,MH_TypeDisplay=dbo.f_GetDecodeText(MH_Type,'FBS') FROM CS_MsgHistory  AS MH
                    LEFT JOIN YS_FreightBill AS FB ON MH.MH_FreightBillPKID=FB.PKID WHERE 1=1 ";

            // Conditions collect here and are appended after WHERE 1=1, so each one can start with
            // AND.
            string strWhere = "";
            List<SqlParameter> parms = new List<SqlParameter>();
            // Bill code and phone are substring matches ("123" becomes "%123%"), type is an exact
            // match, and blank arguments add nothing.
            if (!StringHelper.IsNullOrEmpty(freightBillCode))
            {
                strWhere += " AND 货运单编号 like @freightBillCode";
                parms.Add(new SqlParameter("@freightBillCode", "%" + freightBillCode + "%"));
            }

            if (!StringHelper.IsNullOrEmpty(mobilePhone))
            {
                strWhere += " AND MH_MobilePhone like @mobilePhone";
                parms.Add(new SqlParameter("@mobilePhone", "%" + mobilePhone + "%"));
            }

            if (!StringHelper.IsNullOrEmpty(type))
            {
                strWhere += " AND MH_Type=@type";
                parms.Add(new SqlParameter("@type", type));
            }

            // The send-time range is always applied and includes both ends, so every search needs
            // both dates.
            strWhere += " AND (MH_SendTime BETWEEN @begin AND @end)";

            sql += strWhere;
            // Named SqlParameters bind by name, so adding begin and end after the optional ones
            // does not affect matching.
            SqlParameter p1 = new SqlParameter("@begin", begin);
            SqlParameter p2 = new SqlParameter("@end", end);
            parms.Add(p1);
            parms.Add(p2);
            return OleDbHelper.ExecuteDataset(CommandType.Text, sql, parms.ToArray());
        }


        /// <summary>
        /// 根据货运单PKID查询短信历史  
        /// </summary>
        /// <param name="freightBillPKID"></param>
        /// <param name="msgType"></param>
        /// <returns></returns>
        public DataSet Find(long freightBillPKID, string msgType)
        {
            string sql = @"SELECT MH.*,FB.货运单编号,MH_TypeDisplay=dbo.f_GetDecodeText(MH_Type,'FBS') FROM CS_MsgHistory  AS MH
                    LEFT JOIN YS_FreightBill AS FB ON MH.MH_FreightBillPKID=FB.PKID WHERE 1=1 ";

            string strWhere = "";
            List<SqlParameter> parms = new List<SqlParameter>();
            // The numeric PKID is written into the SQL text as its digits; for example, 15 gives "
            // AND MH_FreightBillPKID= 15".
            strWhere += " AND MH_FreightBillPKID= " + freightBillPKID;

            // A blank msgType returns every message for the bill.
            if (!StringHelper.IsNullOrEmpty(msgType))
            {
                strWhere += " AND MH_Type=@msgType";
                parms.Add(new SqlParameter("@msgType", msgType));
            }
            sql += strWhere;
            return OleDbHelper.ExecuteDataset(CommandType.Text, sql, parms.ToArray());
        }
        #region 统计

        /// <summary>
        /// 根据货运单表PKID查询其短信内容
        /// </summary>
        /// <param name="freightBillPKID"></param>
        /// <param name="msgType"></param>
        /// <returns></returns>
        public string GetMsgContent(long freightBillPKID, string msgType)
        {
            // Builds the text from the bill's consign date, then each detail line, then the
            // configured company name.
            FreightBillDAO fdDAO = new FreightBillDAO();
            FreightBillDetailDAO fbdDAO= new FreightBillDetailDAO();
            IList<Logistics.Model.TakeManage.FreightBillDetailEntity> details = fbdDAO.GetFreightBillDetails(freightBillPKID);
            Logistics.Model.TakeManage.FreightBillEntity fd = fdDAO.GetById(freightBillPKID);
            string msgContent = "";
            msgContent = DateTimeHelper.GetShortDate(fd.ConsignDate) + "发.";
            // For example, details A with 3 pieces and B with 2 give "<short date>发.A:3件  B:2件
            // 已到.<company>", each detail ending in two spaces before the fixed suffix.
            foreach (Logistics.Model.TakeManage.FreightBillDetailEntity detail in details)
            {
                msgContent = msgContent + detail.GoodsName+":"+detail.PieceNum+"件  ";
            }
            msgContent = msgContent + " 已到." + SystemFramework.LogisticsConfiguration.CompanyName;
            return msgContent;
        }
        #endregion
	}
}
