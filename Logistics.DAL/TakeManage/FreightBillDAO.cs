/*
 * Reads and updates freight bills in YS_FreightBill and their goods rows in YS_FreightBillDetail.
 * Most methods build SQL text with named SqlParameters and run it through OleDbHelper. The lookups
 * by bill code or order number use the criteria support of the NHDAO base, and the two 20-row
 * lists run native SQL on an NHibernate session. The search methods share one pattern: each
 * non-empty filter appends an ' and ...' fragment and adds its parameter, and the fragments are
 * joined onto a fixed WHERE clause that screens out voided bills. Voiding changes a status value
 * rather than deleting the row, and the Can... and Check... methods answer what a caller asks
 * before editing or voiding.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using Logistics.Utility;
using Logistics.Model.TakeManage;
using Logistics.DAL.BillManage;
using System.Collections.Generic;
using NHibernate.Criterion;
using NHibernate;
using Logistics.Model.BillManage;
using Logistics.Model;

namespace Logistics.DAL.TakeManage
{
    /// <summary>
    /// Data access for freight bill entities keyed by a long PKID; GetByCriteria comes from the
    /// NHDAO base, and every other query is written out in this class.
    /// </summary>
    public class FreightBillDAO : NHDAO<FreightBillEntity, long>
    {
        /// <summary>
        /// Voids a bill only when none of its goods rows is referenced by a contract detail. The
        /// check counts rows of the join from YS_FreightBill through YS_FreightBillDetail and
        /// YS_PactDetail to YS_Pact. When that count is zero, 数据状态 becomes '作废'. When the bill is
        /// on a contract nothing changes, and the method returns nothing, so a caller cannot tell
        /// the two outcomes apart from this call.
        /// </summary>
        public void Delete(long PKID)
        {
            /*货运单的作废只需要将货运单状态改为"作废"即可*/
            string strSql = "update  YS_FreightBill  set 数据状态='作废' where PKID = @PKID";
            //检测合同中是否已经存在当前货运单
            string strCheckSql = "Select Count(*) AS theCount From YS_PactDetail,YS_Pact,YS_FreightBill,YS_FreightBillDetail Where YS_PactDetail.货运回执单PKID=YS_Pact.PKID ";
            strCheckSql += " AND YS_FreightBill.PKID=YS_FreightBillDetail.货运单PKID AND YS_FreightBillDetail.PKID=YS_PactDetail.货运单详表PKID";
            // The id is appended to the text as a number, so the check query runs without
            // parameters; the parameters array built next serves only the update.
            strCheckSql += " AND YS_FreightBill.PKID=" + PKID;
            SqlParameter[] parameters = { new SqlParameter("@PKID", SqlDbType.Int)};
            parameters[0].Value = PKID;
            object obj = OleDbHelper.ExecuteScalar(CommandType.Text, strCheckSql);
            // A null or DBNull scalar is handled like a zero count, so an empty result also lets
            // the void go ahead.
            if (obj == null || obj == DBNull.Value || (Convert.ToInt32(obj) == 0))
            {
                OleDbHelper.ExecuteNonQuery(CommandType.Text, strSql, parameters);
            }
        }

        /// <summary>
        /// 在货运单查询窗体中输入所要查询的信息进行查询.
        /// </summary>
        /// <param name="BillID">当账号对应的货运单编号</param>        
        /// <param name="ConsignCustomerName">当账号对应的发货客户编号</param>
        /// <param name="InceptCustomerName">当账号对应的收货客户编号</param>
        /// <returns>返回查询到的有关货运单的信息.</returns>
        public DataSet FindFreightBill(string BillID, string ConsignCustomerName, string InceptCustomerName)
        {
            // sql starts as null. In C#, null concatenated with a string yields the string, and
            // appending a null sql to the base query adds nothing, so with no filters every
            // non-voided bill comes back.
            string sql = null;
            List<SqlParameter> parameters = new List<SqlParameter>();
            // Each text filter is a contains match: BillID '123' becomes the pattern '%123%' and
            // matches codes such as 'A1234'. Inputs that StringHelper.IsNullOrEmpty rejects add no
            // clause.
            if (!StringHelper.IsNullOrEmpty(BillID))
            {
                sql = " and 货运单编号 like '%' + @BillID + '%'";
                parameters.Add(new SqlParameter("@BillID", BillID));
            }

            if (!StringHelper.IsNullOrEmpty(ConsignCustomerName))
            {
                sql = sql + " and 发货客户 like '%' + @ConsignCustomerName + '%'";
                parameters.Add(new SqlParameter("@ConsignCustomerName", ConsignCustomerName));
            }

            if (!StringHelper.IsNullOrEmpty(InceptCustomerName))
            {
                sql = sql + " and 收货客户 like '%' + @InceptCustomerName + '%'";
                parameters.Add(new SqlParameter("@InceptCustomerName", InceptCustomerName));
            }

            // The filters are ANDed after the void test, and the single result table has the eight
            // listed columns. The test 数据状态<>'作废' is not true for a null status, so bills with no
            // status are left out as well.
            string sqlStr = "select YS_FreightBill.PKID,YS_FreightBill.货运单编号,YS_FreightBill.发货客户,YS_FreightBill.发货客户电话,YS_FreightBill.收货客户,YS_FreightBill.收货客户电话,YS_FreightBill.发货客户手机,YS_FreightBill.收货客户手机 from YS_FreightBill " +
                            " where  数据状态<>'作废' " + sql;
            return OleDbHelper.ExecuteDataset(CommandType.Text, sqlStr, parameters.ToArray());
        }

        /// <summary>
        /// Same search as the three-argument FindFreightBill, narrowed to unsettled bills. Both
        /// 是否结帐 = '未结' and a null 是否结帐 count as unsettled, so bills that never got a settlement
        /// value are listed too.
        /// </summary>
        public DataSet FindNotBalanceFreightBill(string BillID, string ConsignCustomerName, string InceptCustomerName)
        {
            string sql = null;
            List<SqlParameter> parameters = new List<SqlParameter>();
            if (!StringHelper.IsNullOrEmpty(BillID))
            {
                sql = sql + " and 货运单编号 like '%' + @BillID + '%'";
                parameters.Add(new SqlParameter("@BillID", BillID));
            }

            if (!StringHelper.IsNullOrEmpty(ConsignCustomerName))
            {
                sql = sql + " and 发货客户 like '%' + @ConsignCustomerName + '%'";
                parameters.Add(new SqlParameter("@ConsignCustomerName", ConsignCustomerName));
            }

            if (!StringHelper.IsNullOrEmpty(InceptCustomerName))
            {
                sql = sql + " and 收货客户 like '%' + @InceptCustomerName + '%'";
                parameters.Add(new SqlParameter("@InceptCustomerName", InceptCustomerName));
            }

            string sqlStr = "select YS_FreightBill.PKID,YS_FreightBill.货运单编号,YS_FreightBill.发货客户,YS_FreightBill.发货客户电话,YS_FreightBill.收货客户,YS_FreightBill.收货客户电话,YS_FreightBill.发货客户手机,YS_FreightBill.收货客户手机 from YS_FreightBill " +
                           " where  数据状态<>'作废' and (是否结帐='未结' or 是否结帐 is null)" + sql;
            return OleDbHelper.ExecuteDataset(CommandType.Text, sqlStr, parameters.ToArray());
        }

        /// <summary>
        /// 在货运单查询窗体中点击一条信息 查询当前记录的详细信息.
        /// </summary>
        /// <param name="PKID">能唯一标识查询信息的标识</param>
        /// <returns>返回 FreightBillVO 的实例</returns>
        public FreightBillVO GetFreightBillEntity(long PKID, int flag)
        {
            // Stays null when the view has no row for PKID; a null return is how callers learn
            // that the bill is missing.
            FreightBillVO fbvo = null;
            // The row is read from the V_FreightBill view rather than the table, so every column
            // name used below has to exist in that view.
            string sql = "select * from [V_FreightBill] where PKID=@PKID";
            SqlParameter[] parameters = { new SqlParameter("@PKID", SqlDbType.Int) };
            parameters[0].Value = PKID;
            DataSet ds = OleDbHelper.ExecuteDataset(CommandType.Text, sql, parameters);
            
            // Only the first row is mapped, and PKID is expected to match at most one row.
            if (ds.Tables[0].Rows.Count > 0)
            {
                fbvo = new FreightBillVO();
                fbvo.BillCode = ds.Tables[0].Rows[0]["货运单编号"].ToString();
                fbvo.BillType = ds.Tables[0].Rows[0]["BillType"].ToString();
                // Money columns pass through StringHelper.ConvertToDecimal in string form. A
                // DBNull cell reaches that helper as an empty string, because DBNull.ToString
                // returns "".
                fbvo.Brokerage = StringHelper.ConvertToDecimal(ds.Tables[0].Rows[0]["付回扣"].ToString());
                fbvo.Carriage = StringHelper.ConvertToDecimal(ds.Tables[0].Rows[0]["运费"].ToString());
                fbvo.ConsignCityName = ds.Tables[0].Rows[0]["ConsignCityName"].ToString();
                fbvo.ConsignCustomerAddress = ds.Tables[0].Rows[0]["发货客户地址"].ToString();
                fbvo.ConsignCustomerName = ds.Tables[0].Rows[0]["发货客户"].ToString();
                fbvo.ConsignCustomerTel = ds.Tables[0].Rows[0]["发货客户电话"].ToString();
                // DateTime.Parse needs a parseable 托运日期. A DBNull cell turns into "" and Parse
                // then throws FormatException, so the view has to supply this date, and likewise
                // 填写日期 below.
                fbvo.ConsignDate = DateTime.Parse(ds.Tables[0].Rows[0]["托运日期"].ToString());
                fbvo.DaiDianKuan = StringHelper.ConvertToDecimal(ds.Tables[0].Rows[0]["代垫款合计"].ToString());
                fbvo.InceptCityName = ds.Tables[0].Rows[0]["InceptCityName"].ToString();
                fbvo.InceptCustomerName = ds.Tables[0].Rows[0]["收货客户"].ToString();
                fbvo.InceptCustomerTel = ds.Tables[0].Rows[0]["收货客户电话"].ToString();
                fbvo.InceptCustomerAddress = ds.Tables[0].Rows[0]["收货客户地址"].ToString();
                fbvo.AccountReceivable = StringHelper.ConvertToDecimal(ds.Tables[0].Rows[0]["应缴金额"].ToString());
                fbvo.ActualArrearage = StringHelper.ConvertToDecimal(ds.Tables[0].Rows[0]["实欠金额"].ToString());
                fbvo.AlreadyPayment = StringHelper.ConvertToDecimal(ds.Tables[0].Rows[0]["已缴金额"].ToString());
                fbvo.DaiShouKuan = StringHelper.ConvertToDecimal(ds.Tables[0].Rows[0]["代收货款"].ToString());
                fbvo.DeliverExpense = StringHelper.ConvertToDecimal(ds.Tables[0].Rows[0]["送货费"].ToString());
                fbvo.FreightValue = StringHelper.ConvertToDecimal(ds.Tables[0].Rows[0]["货物价值"].ToString());
                fbvo.HuoDaoPayment = StringHelper.ConvertToDecimal(ds.Tables[0].Rows[0]["货到付款金额"].ToString());
                fbvo.Insurance = StringHelper.ConvertToDecimal(ds.Tables[0].Rows[0]["保险费"].ToString());
                fbvo.JiaJiExpenses = StringHelper.ConvertToDecimal(ds.Tables[0].Rows[0]["加急费"].ToString());
                fbvo.PaymentMode = ds.Tables[0].Rows[0]["PayMode"].ToString();
                fbvo.RecordDate = DateTime.Parse(ds.Tables[0].Rows[0]["填写日期"].ToString());
                fbvo.Recorder = ds.Tables[0].Rows[0]["填票人"].ToString();
                fbvo.Remark = ds.Tables[0].Rows[0]["备注"].ToString();
                fbvo.RetakeMode = ds.Tables[0].Rows[0]["取货方式"].ToString();
                fbvo.HasQianDan = ds.Tables[0].Rows[0]["签单"].ToString();
                fbvo.Operator = ds.Tables[0].Rows[0]["Operator"].ToString();
                fbvo.TransferDot = ds.Tables[0].Rows[0]["中转地"].ToString();
                fbvo.TransferExpense = StringHelper.ConvertToDecimal(ds.Tables[0].Rows[0]["中转费"].ToString());
                fbvo.TransferStyle = ds.Tables[0].Rows[0]["TransferStyle"].ToString();
                // YanHuo gets display text built from 应缴金额: the text that MoneyHelper.GetBig
                // returns for the amount, then '整.  ￥:', then the same decimal in its default
                // string form. Adding "" turns the cell into a string before it is converted.
                string money = MoneyHelper.GetBig(StringHelper.ConvertToDecimal(ds.Tables[0].Rows[0]["应缴金额"] + "")) + "整.  ￥:" + StringHelper.ConvertToDecimal(ds.Tables[0].Rows[0]["应缴金额"] + "");
                fbvo.YanHuo = money;
                fbvo.GoodsNO = ds.Tables[0].Rows[0]["GoodsNO"].ToString();
            }
            return fbvo;
        }

        #region 用于查询货运单列表

        /// <summary>
        /// 此方法为根据您填写的值查询所有的发货单
        /// </summary>
        /// <param name="BillID"></param>
        /// <param name="GoodsNO"></param>
        /// <param name="GoodsName"></param>
        /// <param name="ConsignCustomerName"></param>
        /// <param name="InceptCustomerName"></param>
        /// <param name="state"></param>
        /// <param name="sectionStart">发货城市</param>
        /// <param name="terminus">收货城市</param>
        /// <param name="beginDate"></param>
        /// <param name="endDate"></param>
        /// <param name="billType"></param>
        /// <returns></returns>
        public DataSet FindFreightBill(string BillID, string GoodsNO, string GoodsName, string ConsignCustomerName, string InceptCustomerName, string state,
                                       string sectionStart, string terminus, DateTime beginDate, DateTime endDate, string billType, bool onlyXianFuHuiDan, string audit_lr, bool onlyHuiDan, string hasGetHuiDan)
        {
            // The filter fragments are built first and the SELECT last, because which SELECT is
            // used depends on whether state is given. The fragments are appended after the base
            // WHERE in both cases.
            string sql = null;
            List<SqlParameter> conditionParameters = new List<SqlParameter>();
            if (!StringHelper.IsNullOrEmpty(BillID))
            {
                sql = sql + " and 货运单编号 like '%' + @BillID + '%'";
                conditionParameters.Add(new SqlParameter("@BillID", BillID));
            }

            if (!StringHelper.IsNullOrEmpty(GoodsNO))
            {
                sql = sql + " and GoodsNO like '%' + @GoodsNO + '%'";
                conditionParameters.Add(new SqlParameter("@GoodsNO", GoodsNO));
            }

            if (!StringHelper.IsNullOrEmpty(ConsignCustomerName))
            {
                sql = sql + " and 发货客户 like '%' + @ConsignCustomerName + '%'";
                conditionParameters.Add(new SqlParameter("@ConsignCustomerName", ConsignCustomerName));
            }

            if (!StringHelper.IsNullOrEmpty(InceptCustomerName))
            {
                sql = sql + " and 收货客户 like '%' + @InceptCustomerName + '%'";
                conditionParameters.Add(new SqlParameter("@InceptCustomerName", InceptCustomerName));
            }

            if (!StringHelper.IsNullOrEmpty(GoodsName))
            {
                sql = sql + " and GoodsName like '%' + @GoodsName + '%'";
                conditionParameters.Add(new SqlParameter("@GoodsName", GoodsName));
            }

            // City filters are exact id matches, unlike the contains matches used for codes and
            // names above.
            if (!StringHelper.IsNullOrEmpty(sectionStart))
            {
                sql = sql + " and ConsignCityID = @SectionStart";
                conditionParameters.Add(new SqlParameter("@SectionStart", sectionStart));
            }
            if (!StringHelper.IsNullOrEmpty(terminus))
            {
                sql = sql + " and InceptCityID= @Terminus";
                conditionParameters.Add(new SqlParameter("@Terminus", terminus));
            }

            if (!StringHelper.IsNullOrEmpty(billType))
            {
                sql = sql + " and BillType= @BillType";
                conditionParameters.Add(new SqlParameter("@BillType", billType));
            }
            // Adds fixed conditions with no parameter: the payment method must be one of three
            // codes, and 代收货款 must be null or below zero.
            if (onlyXianFuHuiDan)
            {
                sql += " and 付款方式 in ('001','004','005') AND (代收货款 is null OR 代收货款<0)";
            }

            if (!StringHelper.IsNullOrEmpty(audit_lr))
            {
                sql = sql + " AND Audit_Lr=@AuditLr";
                conditionParameters.Add(new SqlParameter("@AuditLr", audit_lr));
            }

            //是否只查询是回单的单子
            if (onlyHuiDan)
            {
                sql += " AND 签单='是'";
                // hasGetHuiDan is read only when onlyHuiDan is true. '是' keeps bills with at least
                // one YS_HuiDanDeal row of type '002', '否' keeps bills with none, and any other
                // value leaves only 签单='是'. The subquery names V_FreightBill directly because this
                // query gives the view no alias.
                if (hasGetHuiDan == "是")
                {
                    //已取回单
                    sql += " AND ISNULL((SELECT COUNT(*) FROM YS_HuiDanDeal WHERE HDD_FreightBillPKID=V_FreightBill.PKID AND HDD_DealType='002'),0)>0";
                }
                else if (hasGetHuiDan == "否")
                {
                    //未取回单
                    sql += " AND ISNULL((SELECT COUNT(*) FROM YS_HuiDanDeal WHERE HDD_FreightBillPKID=V_FreightBill.PKID AND HDD_DealType='002'),0)=0";
                }
            }

            // Both date bounds are always bound, and BETWEEN includes both ends. The comparison
            // uses the full DateTime, so an endDate at midnight leaves out bills consigned later
            // that same day.
            SqlParameter[] parameters = { new SqlParameter("@BeginDate", SqlDbType.DateTime), new SqlParameter("@EndDate", SqlDbType.DateTime) };
            parameters[0].Value = beginDate;
            parameters[1].Value = endDate;
            // With no state there is no 事件名称 condition; otherwise 事件名称 must equal state exactly.
            if (StringHelper.IsNullOrEmpty(state))
                sql = "SELECT V_FreightBill.* FROM V_FreightBill" +
                      "  WHERE   数据状态<>'作废' and (托运日期 between @BeginDate and @EndDate) " + sql;
            else
            {
                sql = "SELECT V_FreightBill.* FROM V_FreightBill" +
                      "   WHERE   数据状态<>'作废' and (托运日期 between @BeginDate and @EndDate) and 事件名称 = @State " + sql;
                conditionParameters.Add(new SqlParameter("@State", state));
            }
            // A placeholder appears in sql only when its clause was added, and its parameter was
            // added to this list at the same point, so names and placeholders always match up.
            conditionParameters.AddRange(parameters);
            return OleDbHelper.ExecuteDataset(CommandType.Text, sql, conditionParameters.ToArray());
        }

        public System.Data.DataSet FindFreightBillForHuiDan(string BillID, string ConsignCustomerName, string InceptCustomerName, string state,
                                                            string sectionStart, string terminus, DateTime beginDate, DateTime endDate, string billType, bool onlyXianFuHuiDan, string audit_lr, string hasGetHuiDan
            )
        {
            SqlParameter paramBillID = new SqlParameter("@billID", BillID);
            SqlParameter paramConsignCustomerName = new SqlParameter("@consignCustomerName", ConsignCustomerName);
            SqlParameter paramInceptCustomerName = new SqlParameter("@inceptCustomerName", InceptCustomerName);
            SqlParameter paramState = new SqlParameter("@state", state);
            SqlParameter paramSectionStart = new SqlParameter("@sectionStart ", sectionStart);
            SqlParameter paramTerminus = new SqlParameter("@terminus ", terminus);
            SqlParameter paramBeginDate = new SqlParameter("@beginDate ", beginDate);
            SqlParameter paramEndDate = new SqlParameter("@endDate  ", endDate);
            SqlParameter paramBillType = new SqlParameter("@billType ", billType);
            SqlParameter paramOnlyXianFuHuiDan = new SqlParameter("@onlyXianFuHuiDan ", onlyXianFuHuiDan);
            SqlParameter paramAudit_lr = new SqlParameter("@audit_lr ", audit_lr);
            SqlParameter paramOnlyHuiDan = new SqlParameter("@onlyHuiDan ", 1);
            SqlParameter paramHasGetHuiDan = new SqlParameter("@hasGetHuiDan ", hasGetHuiDan);

            return OleDbHelper.ExecuteDataset(CommandType.StoredProcedure,
                                              "P_QueryFreightBill",
                                              paramBillID,
                                              paramConsignCustomerName,
                                              paramInceptCustomerName,
                                              paramState,
                                              paramSectionStart,
                                              paramTerminus,
                                              paramBeginDate,
                                              paramEndDate,
                                              paramBillType,
                                              paramOnlyXianFuHuiDan,
                                              paramAudit_lr,
                                              paramOnlyHuiDan,
                                              paramHasGetHuiDan
                                              );
        }

        


        /// <summary>
        /// 此方法为根据您填写的值查询所有的发货单 并分页
        /// </summary>
        /// <param name="BillID"></param>
        /// <param name="GoodsNO"></param>
        /// <param name="GoodsName"></param>
        /// <param name="ConsignCustomerName"></param>
        /// <param name="InceptCustomerName"></param>
        /// <param name="state"></param>
        /// <param name="sectionStart">发货城市</param>
        /// <param name="terminus">收货城市</param>
        /// <param name="beginDate"></param>
        /// <param name="endDate"></param>
        /// <param name="billType"></param>
        /// <returns></returns>
        public DataSet FindFreightBillByPage(string carDriverPKID, string BillID, string GoodsNO, string GoodsName, string LineTypeID, string ConsignCustomerName, string InceptCustomerName, string state,
                                       string sectionStart, string terminus, DateTime beginDate, DateTime endDate, string billType, bool onlyXianFuHuiDan, string audit_lr, bool onlyHuiDan, string hasGetHuiDan, int pageSize, int pageIndex)
        {
            // sql collects only WHERE conditions here. The table list and the column list are
            // built separately, and OleDbHelper.PageList combines the three, so every condition
            // must use columns reachable through the hy alias or the joined tables.
            string sql = null;
            // type is a sort prefix. It stays empty unless carDriverPKID is 'all', and then
            // 'carDriverPKID,' is put in front of '托运日期' in the sort text passed to PageList.
            string type = "";
            List<SqlParameter> conditionParameters = new List<SqlParameter>();
            if (!StringHelper.IsNullOrEmpty(BillID))
            {
                sql = sql + " and 货运单编号 like '%' + @BillID + '%'";
                conditionParameters.Add(new SqlParameter("@BillID", BillID));
            }

            if (!StringHelper.IsNullOrEmpty(ConsignCustomerName))
            {
                sql = sql + " and 发货客户 like '%' + @ConsignCustomerName + '%'";
                conditionParameters.Add(new SqlParameter("@ConsignCustomerName", ConsignCustomerName));
            }

            if (!StringHelper.IsNullOrEmpty(InceptCustomerName))
            {
                sql = sql + " and 收货客户 like '%' + @InceptCustomerName + '%'";
                conditionParameters.Add(new SqlParameter("@InceptCustomerName", InceptCustomerName));
            }
            if (!StringHelper.IsNullOrEmpty(LineTypeID))
            {
                sql = sql + " and hy.LineTypeID =@LineTypeID";
                conditionParameters.Add(new SqlParameter("@LineTypeID", LineTypeID));
            }
            //订单
            if (!StringHelper.IsNullOrEmpty(GoodsNO))
            {
                sql = sql + " and GoodsNO like '%' + @GoodsNO + '%'";
                conditionParameters.Add(new SqlParameter("@GoodsNO", GoodsNO));
            }
            //始发地
            if (!StringHelper.IsNullOrEmpty(sectionStart))
            {
                sql = sql + " and ConsignCityID = @SectionStart";
                conditionParameters.Add(new SqlParameter("@SectionStart", sectionStart));
            }
            //货物名称
            if (!StringHelper.IsNullOrEmpty(GoodsName))
            {
                // The goods name is matched against the text that dbo.f_GetFreightBillGoods
                // returns for each bill rather than a plain column, so the function runs row by
                // row while filtering.
                sql = sql + " and dbo.f_GetFreightBillGoods(hy.PKID) like '%' + @GoodsName + '%'";
                conditionParameters.Add(new SqlParameter("@GoodsName", GoodsName));
            }
            //目的地
            if (!StringHelper.IsNullOrEmpty(terminus))
            {
                sql = sql + " and hy.InceptCityID = @Terminus";
                conditionParameters.Add(new SqlParameter("@Terminus", terminus));
            }
            if (!StringHelper.IsNullOrEmpty(carDriverPKID))
            {
                // 'all' is a reserved value, not an id. It keeps bills whose joined person has the
                // given post and department ids and also switches the sort to driver first. Any
                // other value must equal hy.carDriverPKID.
                if (carDriverPKID == "all")
                {
                    //配货员
                    sql += " AND PE_PostID='14' and PE_DepartmentId=19 ";
                    type = "carDriverPKID,";
                }
                else
                {
                    //取派员&&接货员
                    sql = sql + " and hy.carDriverPKID = @CarDriverPKID";
                    conditionParameters.Add(new SqlParameter("@CarDriverPKID", carDriverPKID));
                }
            }
            if (!StringHelper.IsNullOrEmpty(billType))
            {
                sql = sql + " and BillType= @BillType";
                conditionParameters.Add(new SqlParameter("@BillType", billType));
            }

            if (onlyXianFuHuiDan)
            {
                sql += " and 付款方式 in ('001','004','005') AND (代收货款 is null OR 代收货款<0)";
            }
            if (!StringHelper.IsNullOrEmpty(audit_lr))
            {
                sql = sql + " AND Audit_Lr=@AuditLr";
                conditionParameters.Add(new SqlParameter("@AuditLr", audit_lr));
            }

            //是否只查询是回单的单子
            if (onlyHuiDan)
            {
                sql += " AND 签单='是'";
                if (hasGetHuiDan == "是")
                {
                    //已取回单
                    sql += " AND ISNULL((SELECT COUNT(*) FROM YS_HuiDanDeal WHERE HDD_FreightBillPKID=hy.PKID AND HDD_DealType='002'),0)>0";
                }
                else if (hasGetHuiDan == "否")
                {
                    //未取回单
                    sql += " AND ISNULL((SELECT COUNT(*) FROM YS_HuiDanDeal WHERE HDD_FreightBillPKID=hy.PKID AND HDD_DealType='002'),0)=0";
                }
            }

            SqlParameter[] parameters = { new SqlParameter("@BeginDate", SqlDbType.DateTime), new SqlParameter("@EndDate", SqlDbType.DateTime) };
            parameters[0].Value = beginDate;
            parameters[1].Value = endDate;
            // Here state is added as a plain condition; the three-argument style FindFreightBill
            // instead chooses a different SELECT text when state is set.
            if (!StringHelper.IsNullOrEmpty(state))
            {
                sql = sql + " and 事件名称 = @State ";
                conditionParameters.Add(new SqlParameter("@State", state));
            }
            // This status test differs from the other searches: a null 数据状态 is kept, and any value
            // other than '正常' is dropped, not just '作废'.
            sql += @" and ((hy.数据状态 = '正常') OR (hy.数据状态 IS NULL)) and (托运日期 between @BeginDate and @EndDate) ";
            #region 列表sql

            // The inner joins to JB_City on both city ids mean a bill whose consign or incept city
            // has no JB_City row is not listed. The other joins are left joins and only add names.
            string tablesqlStr = @" dbo.YS_FreightBill AS hy " +
" INNER JOIN  dbo.JB_City AS dq1 ON hy.ConsignCityID = dq1.PKID INNER JOIN  dbo.JB_City AS dq2 ON hy.InceptCityID = dq2.PKID left join Sys_Decode dg4 on hy.付款方式=dg4.dc_code and dg4.dc_codetype='FK' " +
" Left join jb_linetype dg5 on hy.LineTypeID=dg5.pkid LEFT JOIN JB_Person p ON carDriverPKID=p.PKID " +
" Left join sys_decode dg6 on dg6.dc_codetype='SH' and dg6.DC_Code=hy.取货方式 ";
            // Per-bill piece count, remaining pieces, volume and weight come from correlated
            // subqueries on YS_FreightBillDetail, and PrintCount comes from
            // YS_FreightBillPrintHistory. Several other columns come from scalar functions, so
            // each returned row triggers those extra lookups.
            string sqlStr = @" hy.PKID,hy.货运单编号,p.PE_Name,PE_PostID,PE_DepartmentId, hy.发货客户编号, hy.发货客户, hy.发货客户电话, hy.发货客户地址, hy.收货客户编号, hy.收货客户, [dbo].[f_GetPactDate](hy.PKID) as PactDate,[dbo].[f_GetTrucks](hy.PKID) as TruckName,[dbo].[f_GetPactPKID](hy.PKID) as PactPKID,hy.收货客户电话, dbo.f_GetFreightBillGoods(hy.PKID) GoodsName,(select sum(件数) from YS_FreightBillDetail where 货运单PKID=hy.PKID) GoodsCount,(select sum(isnull(剩余件数,0)) from YS_FreightBillDetail where 货运单PKID=hy.PKID) 剩余件数,(select sum(isnull(体积,0)) from YS_FreightBillDetail where 货运单PKID=hy.PKID) 体积,hy.取货方式 as sendMode,dg6.DC_Name as 取货方式, (select sum(isnull(重量,0)) from YS_FreightBillDetail where 货运单PKID=hy.PKID) 重量,hy.收货客户地址, (Convert(char(10),hy.托运日期,120)) as 托运日期, hy.ConsignCityID, hy.InceptCityID, hy.HasDaiShouKuan, hy.代收货款, hy.代收手续费率, hy.代收手续费, hy.付款方式, dg4.DC_Name as PayMode,hy.填票人, hy.填写日期, hy.验货人, hy.IsTuiHuo, hy.是否结帐, hy.中转地, hy.中转费, hy.付回扣, hy.代收货款变更后金额, hy.送货费, hy.运费, hy.保险费, hy.职员PKID, hy.备注, hy.发货客户手机, hy.收货客户手机, hy.货物价值, hy.是否有代垫款, hy.代垫款合计, hy.代垫款手续费, hy.签单, hy.货到付款金额, hy.加急费, hy.已缴金额, hy.实欠金额, hy.是否提付欠账, hy.应缴金额, hy.数据状态, hy.Operator, hy.LineTypeID, hy.BillType, hy.事件名称, hy.TransferStyle,dg5.名称 as LineTypeName, hy.Audit_Lr, hy.ModifyMan, hy.ModifyDate, hy.AuditMan, hy.AuditDate, hy.HuiKouUnpaid_lr, hy.AgentOperator, hy.TaxRate, hy.Tax, dq1.CI_Name AS ConsignCityName , dbo.f_GetDecodeText(hy.事件名称, 'FBE') AS EventName, dbo.f_GetEmployeeNameByLoginName(hy.ModifyMan) AS ModifyManName, dbo.f_GetEmployeeNameByLoginName(hy.AuditMan) AS AuditManName, dbo.f_GetCityName(hy.InceptCityID) AS InceptCityName,dbo.f_GetPersonName(职员PKID) as employeeName," +
"(SELECT ISNULL(COUNT(*), 0) AS Expr1 FROM dbo.YS_FreightBillPrintHistory WHERE      (FP_FreightBillPKID = hy.PKID)) AS PrintCount " +
" ";
            #endregion
            // The date parameters are added last. PageList receives the table text, the column
            // text, the page size and index, the sort text, the built conditions, the key column
            // PKID, and all parameters.
            conditionParameters.AddRange(parameters);
            return OleDbHelper.PageList(
                tablesqlStr,
                sqlStr,
                pageSize,
                pageIndex,
                type + "托运日期",
                true,
                sql,
                "PKID",
                parms : conditionParameters.ToArray()
                );

        }

        #endregion

        #region 用于查询统计部分的货运单数据

        /// <summary>
        /// Returns one row of totals for the same filters as FindFreightBillByPage: a bill count,
        /// the sum of each money column with nulls counted as zero, and the total of 件数.
        /// </summary>
        public DataSet FreightBillTotal(string carDriverPKID, string BillID, string GoodsNO, string GoodsName, string LineTypeID, string ConsignCustomerName, string InceptCustomerName, string state,
                                        string sectionStart, string terminus, DateTime beginDate, DateTime endDate, string billType, bool onlyXianFuHuiDan, string audit_lr, bool onlyHuiDan, string hasGetHuiDan)
        {
            string sql = null;
            List<SqlParameter> conditionParameters = new List<SqlParameter>();
            if (!StringHelper.IsNullOrEmpty(BillID))
            {
                sql = sql + " and 货运单编号 like '%' + @BillID + '%'";
                conditionParameters.Add(new SqlParameter("@BillID", BillID));
            }

            if (!StringHelper.IsNullOrEmpty(ConsignCustomerName))
            {
                sql = sql + " and 发货客户 like '%' + @ConsignCustomerName + '%'";
                conditionParameters.Add(new SqlParameter("@ConsignCustomerName", ConsignCustomerName));
            }

            if (!StringHelper.IsNullOrEmpty(InceptCustomerName))
            {
                sql = sql + " and 收货客户 like '%' + @InceptCustomerName + '%'";
                conditionParameters.Add(new SqlParameter("@InceptCustomerName", InceptCustomerName));
            }


            if (!StringHelper.IsNullOrEmpty(carDriverPKID))
            {
                // Here 'all' selects drivers with a subquery on JB_Person joined to JB_Post (post
                // type 'S' in one department), because this query has no JB_Person join to filter
                // on directly.
                if (carDriverPKID == "all")
                    sql += " and hy.carDriverPKID in (SELECT PKID FROM JB_Person LEFT JOIN JB_Post ON PE_PostID=JB_Post.PT_PKID WHERE PT_Type='S' and PE_DepartmentId=19)";
                else
                {
                    sql = sql + " and hy.carDriverPKID = @CarDriverPKID";
                    conditionParameters.Add(new SqlParameter("@CarDriverPKID", carDriverPKID));
                }
            }
            if (!StringHelper.IsNullOrEmpty(LineTypeID))
            {
                sql = sql + " and hy.LineTypeID =@LineTypeID";
                conditionParameters.Add(new SqlParameter("@LineTypeID", LineTypeID));
            }
            //订单
            if (!StringHelper.IsNullOrEmpty(GoodsNO))
            {
                sql = sql + " and GoodsNO like '%' + @GoodsNO + '%'";
                conditionParameters.Add(new SqlParameter("@GoodsNO", GoodsNO));
            }
            //始发地
            if (!StringHelper.IsNullOrEmpty(sectionStart))
            {
                sql = sql + " and ConsignCityID = @SectionStart";
                conditionParameters.Add(new SqlParameter("@SectionStart", sectionStart));
            }
            //货物名称
            if (!StringHelper.IsNullOrEmpty(GoodsName))
            {
                sql = sql + " and dbo.f_GetFreightBillGoods(hy.PKID) like '%' + @GoodsName + '%'";
                conditionParameters.Add(new SqlParameter("@GoodsName", GoodsName));
            }
            //目的地
            if (!StringHelper.IsNullOrEmpty(terminus))
            {
                sql = sql + " and hy.InceptCityID = @Terminus";
                conditionParameters.Add(new SqlParameter("@Terminus", terminus));
            }

            if (!StringHelper.IsNullOrEmpty(billType))
            {
                sql = sql + " and BillType= @BillType";
                conditionParameters.Add(new SqlParameter("@BillType", billType));
            }

            if (onlyXianFuHuiDan)
            {
                sql += " and 付款方式 in ('001','004','005') AND (代收货款 is null OR 代收货款<0)";
            }
            if (!StringHelper.IsNullOrEmpty(audit_lr))
            {
                sql = sql + " AND Audit_Lr=@AuditLr";
                conditionParameters.Add(new SqlParameter("@AuditLr", audit_lr));
            }

            //是否只查询是回单的单子
            if (onlyHuiDan)
            {
                sql += " AND 签单='是'";
                if (hasGetHuiDan == "是")
                {
                    //已取回单
                    sql += " AND ISNULL((SELECT COUNT(*) FROM YS_HuiDanDeal WHERE HDD_FreightBillPKID=hy.PKID AND HDD_DealType='002'),0)>0";
                }
                else if (hasGetHuiDan == "否")
                {
                    //未取回单
                    sql += " AND ISNULL((SELECT COUNT(*) FROM YS_HuiDanDeal WHERE HDD_FreightBillPKID=hy.PKID AND HDD_DealType='002'),0)=0";
                }
            }

            SqlParameter[] parameters = { new SqlParameter("@BeginDate", SqlDbType.DateTime), new SqlParameter("@EndDate", SqlDbType.DateTime) };
            parameters[0].Value = beginDate;
            parameters[1].Value = endDate;
            if (!StringHelper.IsNullOrEmpty(state))
            {
                sql = sql + " and 事件名称 = @State ";
                conditionParameters.Add(new SqlParameter("@State", state));
            }

            // The inner query groups each bill with its detail rows to sum 件数, so a bill with no
            // detail rows is left out of every total. For example, a bill with detail rows of 3
            // and 5 pieces adds 1 to num and 8 to 件数. The filters apply to the derived table
            // aliased hy, so each filter column must appear in the inner SELECT list. The status
            // test keeps null and every value except '作废'.
            sql = @"SELECT count(PKID) num, sum(isnull(hy.代收货款,0)) AS 代收货款,sum(isnull(hy.代收手续费,0))AS 代收手续费,sum(isnull(hy.中转费,0)) AS 中转费,sum(isnull(hy.付回扣,0)) AS 付回扣,sum(isnull(hy.代收货款变更后金额,0))AS 代收货款变更后金额,sum(isnull(hy.送货费,0)) AS 送货费,sum(isnull(hy.运费,0)) AS 运费,sum(isnull(hy.保险费,0))AS 保险费,sum(isnull(hy.货物价值,0))AS 货物价值,sum(isnull(hy.代垫款合计,0))代垫款合计,sum(isnull(hy.代垫款手续费,0))AS 代垫款手续费,sum(isnull(hy.货到付款金额,0))AS 货到付款金额,sum(isnull(hy.加急费,0)) AS 加急费,sum(isnull(hy.已缴金额,0)) AS 已缴金额,sum(isnull(hy.实欠金额,0)) AS 实欠金额,sum(isnull(hy.应缴金额,0)) AS 应缴金额,sum(isnull(hy.件数,0)) as 件数 FROM 
(
	SELECT hy.数据状态,托运日期,hy.PKID,货运单编号,发货客户,收货客户,carDriverPKID,LineTypeID,GoodsNO,ConsignCityID,InceptCityID,BillType,事件名称,hy.代收货款,hy.代收手续费,中转费,hy.付回扣,hy.代收货款变更后金额,hy.送货费,hy.运费,hy.保险费,hy.货物价值,hy.代垫款合计,hy.代垫款手续费,hy.货到付款金额,hy.加急费,hy.已缴金额,hy.实欠金额,hy.应缴金额,付款方式,Audit_Lr,签单,sum(hyd.件数) 件数 FROM YS_FreightBill hy,YS_FreightBillDetail hyd WHERE hy.PKID=hyd.货运单PKID GROUP BY hy.数据状态,托运日期,hy.PKID,货运单编号,发货客户,收货客户,carDriverPKID,LineTypeID,GoodsNO,ConsignCityID,InceptCityID,BillType,事件名称,hy.代收货款,hy.代收手续费,中转费,hy.付回扣,hy.代收货款变更后金额,hy.送货费,hy.运费,hy.保险费,hy.货物价值,hy.代垫款合计,hy.代垫款手续费,hy.货到付款金额,hy.加急费,hy.已缴金额,hy.实欠金额,hy.应缴金额,付款方式,Audit_Lr,签单
) AS hy
WHERE (hy.数据状态<>'作废' OR hy.数据状态 IS NULL) and (托运日期 between @BeginDate and @EndDate) " + sql;

            conditionParameters.AddRange(parameters);
            return OleDbHelper.ExecuteDataset(CommandType.Text, sql, conditionParameters.ToArray());
        }

        #endregion

        /// <summary>
        /// Finds a non-voided bill by its code using the base GetByCriteria, with one criterion on
        /// BillCode and one excluding DataState '作废'. It returns the first entity in the list, or
        /// null when the list is empty. Nothing here sorts the list, so if live bills share a code,
        /// which one comes first is not fixed.
        /// </summary>
        public FreightBillEntity GetFreightBill(string billID)
        {
            IList<FreightBillEntity> list = GetByCriteria(
                Restrictions.Eq("BillCode", billID),
                Restrictions.Not(Restrictions.Eq("DataState", "作废")));
            FreightBillEntity result = null;

            if (list.Count > 0)
            {
                result = list[0];
            }

            return result;
        }

        /// <summary>
        /// 根据订单号查询未作废的货运单.
        /// </summary>
        /// <param name="GoodsNO">订单号</param>
        /// <returns>返回 FreightBillEntity 的实例</returns>
        public FreightBillEntity GetFreightBillGoods(string GoodsNO)
        {
            // Same approach as GetFreightBill but keyed on GoodsNO; when several live bills share
            // one order number, only the first one returned is used.
            IList<FreightBillEntity> list = GetByCriteria(
                Restrictions.Eq("GoodsNO", GoodsNO),
                Restrictions.Not(Restrictions.Eq("DataState", "作废")));
            FreightBillEntity result = null;

            if (list.Count > 0)
            {
                result = list[0];
            }

            return result;
        }

        /// <summary>
        /// 通过发货单的PKID 来查找子表信息.
        /// </summary>
        /// <param name="BillPKID">货运单基本信息中主键ID</param>
        /// <returns></returns>
        public DataSet FindFreightBillDetails(long BillPKID)
        {
            // Returns every goods row of the bill whether or not the bill is voided, because the
            // status is stored on YS_FreightBill and this query never joins that table.
            string sqlStr = "select PKID,货运单PKID,货物名称,件数,重量,体积,货物价值,保险费,运输费,计价方式,保险费率,包装,长,宽,高,单价 from YS_FreightBillDetail where 货运单PKID = @BillPKID";
            SqlParameter[] parameters = { new SqlParameter("@BillPKID", SqlDbType.Int)};
            parameters[0].Value = BillPKID;
            return OleDbHelper.ExecuteDataset(CommandType.Text, sqlStr,parameters);

        }

        /// <summary>
        /// 通过发货单的编号 来查找子表信息.
        /// </summary>
        /// <param name="BillID">货运单单据编号</param>
        /// <returns>返回子表中的所有相符合的信息</returns>
        public DataSet FindFreightBillDetails(string BillID)
        {
            // Unlike the PKID overload, this joins YS_FreightBill to match by code and leaves out
            // the 包装 column. If a voided bill and a live bill share a code, rows of both come
            // back.
            string sqlStr = "select YS_FreightBillDetail.PKID,YS_FreightBillDetail.货运单PKID,YS_FreightBillDetail.货物名称,YS_FreightBillDetail.件数,YS_FreightBillDetail.重量,YS_FreightBillDetail.体积,YS_FreightBillDetail.货物价值,YS_FreightBillDetail.保险费,YS_FreightBillDetail.运输费,YS_FreightBillDetail.计价方式,YS_FreightBillDetail.保险费率,YS_FreightBillDetail.长,YS_FreightBillDetail.宽,YS_FreightBillDetail.高,YS_FreightBillDetail.单价  " +
                            " from YS_FreightBillDetail " +
                            " inner join YS_FreightBill on YS_FreightBill.PKID = YS_FreightBillDetail.货运单PKID where YS_FreightBill.货运单编号 = @BillID";
            SqlParameter[] parameters = { new SqlParameter("@BillID", SqlDbType.VarChar) };
            parameters[0].Value = BillID;
            return OleDbHelper.ExecuteDataset(CommandType.Text, sqlStr,parameters);
        }

        /// <summary>
        /// 检查当前输入的单据段是否在已经录入的单据段中.在编辑界面检查单据段.
        /// </summary>
        /// <param name="billID"></param>
        public string CheckBill(string billID)
        {
            // Returns the 接货点 of the dispensed '货运单' number range that contains billID, or null
            // when no range does. The test includes both ends, so '1500' falls inside a range from
            // 1000 to 1999. The loop does not stop at a match, so with overlapping ranges the last
            // matching row wins. billID must parse as Int32, or Convert.ToInt32 throws
            // FormatException.
            DataSet ds = new BillDispenseDAO().Find("货运单", null);
            string inceptDot = null;

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                if (Convert.ToInt32(billID) <= Convert.ToInt32(dr["单据结束号"]) && Convert.ToInt32(billID) >= Convert.ToInt32(dr["单据开始号"]))
                {
                    inceptDot = dr["接货点"].ToString();
                }
            }

            return inceptDot;
        }
        /// <summary>
        /// 检查输入的当前单据编号是否已找存在.
        /// </summary>
        /// <param name="billID">货运单编号</param>
        public bool CheckExistBill(string billID)
        {
            // Counts by code across every status, so the code of a voided bill still counts as
            // taken.
            string strSql = "select count(PKID) from YS_FreightBill where 货运单编号 =@billID";
            SqlParameter[] parameters = { new SqlParameter("@billID", SqlDbType.VarChar,100) };
            parameters[0].Value = billID;
            int num = Convert.ToInt32(OleDbHelper.ExecuteScalar(CommandType.Text, strSql,parameters));
            return num != 0;

        }

        /// <summary>
        /// 根据给定的条件,判断是否可以删除当前货运单
        /// </summary>
        /// <param name="PKID">货运单PKID</param>
        /// <returns>如果可以删除,返回true,否则返回false</returns>
        public bool CanFreightBillDelete(long PKID)
        {
            // A bill can be deleted only while its event log holds no event other than '001'.
            // Events coded '001' are ignored, so a bill whose only events are '001' gives a count
            // of 0 and returns true.
            string strSql = "select count(*) as Count_ from YS_FreightBillEvent where 事件名称<>'001' AND 货运单PKID=@PKID";
            SqlParameter[] parameters = { new SqlParameter("@PKID", SqlDbType.Int) };
            parameters[0].Value = PKID;
            int count = System.Convert.ToInt32(OleDbHelper.ExecuteScalar(CommandType.Text, strSql,parameters));
            return (count == 0);
        }

        /// <summary>
        /// 根据指定的货运单详表PKID判断是否可以删除指定货物明细.
        /// </summary>
        /// <param name="FreightBillDetailPKID">The freight bill detail PKID.</param>
        /// <returns>True --> Can be deleted</returns>
        public bool CanFreightBillDetailDelete(long FreightBillDetailPKID)
        {
            // A goods row can be deleted only when no YS_PactDetail row points at it; this is the
            // per-row form of the contract check inside Delete.
            string strSql = "select count(*) as Count_ from YS_PactDetail where 货运单详表PKID=@PKID";
            SqlParameter[] parameters = { new SqlParameter("@PKID", SqlDbType.Int) };
            parameters[0].Value = FreightBillDetailPKID;
            int count = System.Convert.ToInt32(OleDbHelper.ExecuteScalar(CommandType.Text, strSql, parameters));
            return (count == 0);
        }

        /// <summary>
        /// 客户欠款(挂帐客户,财务结帐),等客户付帐后,结帐员为其结帐
        /// </summary>
        /// <param name="PKID">货运单PKID</param>
        /// <param name="State">结帐状态</param>
        /// <returns>执行是否成功</returns>
        public bool UpdateJieZhangState(long PKID, string State)
        {
            string strSql = "Update  YS_FreightBill set 是否结帐=@State where PKID = @PKID";
            // A null State is stored as an empty string. An empty string is neither '未结' nor null,
            // so FindNotBalanceFreightBill will not list a bill updated this way.
            SqlParameter[] parameters = { new SqlParameter("@PKID", SqlDbType.Int), new SqlParameter("@State", State ?? "") };
            parameters[0].Value = PKID;
            int rs = OleDbHelper.ExecuteNonQuery(CommandType.Text, strSql, parameters);
            // Returns true when at least one row changed, so an unknown PKID gives false.
            return (rs != 0);
        }

        /// <summary>
        /// 获得已开单未制作提货单的数据
        /// </summary>
        /// <param name="inceptCityID">收货城市</param>
        /// <param name="freightOrderNO">货运单编号</param>
        /// <param name="inceptCustomerName">收货客户</param>
        /// <param name="beginDate"></param>
        /// <param name="endDate"></param>
        /// <param name="start">当前页第一条记录的index</param>
        /// <param name="totalCount">符合条件的总记录数</param>
        /// <returns></returns>
        public IList<FreightBillVO> GetUnPickUpedBill(string inceptCityID, string freightOrderNO, string inceptCustomerName, DateTime beginDate, DateTime endDate, int start, out int totalCount)
        {
            // Selects every bill column, the two city names, and a display text derived from
            // HuiKouUnpaid_lr; the rows are mapped to FreightBillVO below.
            string sql = @"SELECT YS_FreightBill.*,c1.CI_Name AS ConsignCityName,
            c2.CI_Name AS  InceptCityName,
            BrokerageUnPaidDisplay=dbo.f_GetDecodeText(HuiKouUnpaid_lr,'YN')
            FROM YS_FreightBill  
            LEFT JOIN JB_City as c1 ON ConsignCityID=c1.PKID 
            LEFT JOIN JB_City as c2 ON c2.PKID=InceptCityID";
            sql += @" LEFT JOIN YS_CustomerPickUpDetail ON YS_FreightBill.PKID=YS_CustomerPickUpDetail.CPD_FreightBillPKId
            ";
            // Paired with the left join above, the IS NULL test keeps only bills that no
            // YS_CustomerPickUpDetail row refers to, that is, bills without a pick-up entry.
            string condition = " where (YS_CustomerPickUpDetail.CPD_FreightBillPKId IS NULL) ";
            Dictionary<string, string> queryParameters = new Dictionary<string, string>();
            if (!StringHelper.IsNullOrEmpty(inceptCityID))
            {
                // ':name' placeholders are NHibernate named parameters. SetQueryParameters binds
                // them later from queryParameters, so each dictionary key must equal the name
                // after the colon.
                condition = condition + " AND InceptCityID=:inceptCityID";
                queryParameters.Add("inceptCityID", inceptCityID);
            }

            if (!StringHelper.IsNullOrEmpty(inceptCustomerName))
            {
                condition = condition + " AND 收货客户 like '%' + :inceptCustomerName + '%'";
                queryParameters.Add("inceptCustomerName", inceptCustomerName);
            }

            // The dates are written into the SQL text as strings made by
            // DateTimeHelper.GetShortDateTime instead of being bound, so the range depends on that
            // helper's output format.
            condition = condition + " AND (托运日期 BETWEEN '" + DateTimeHelper.GetShortDateTime(beginDate) + "' AND '" + DateTimeHelper.GetShortDateTime(endDate) + "')";

            // Only status '正常' is kept, so a null status is excluded here, unlike in
            // FindFreightBillByPage.
            condition += " AND 数据状态='正常'";

            if (!StringHelper.IsNullOrEmpty(freightOrderNO))
            {
                condition = condition + " and 货运单编号 like '%' + :freightOrderNO + '%'";
                queryParameters.Add("freightOrderNO", freightOrderNO);
            }

            // One session runs both the page query and the count query, so both see the same SQL
            // text and the same bound values.
            ISession session = NHHelper.Instance.GetSession();
            ISQLQuery query = session.CreateSQLQuery(sql + condition);
            SetQueryParameters(query, queryParameters);
            // Rows are mapped to FreightBillVO as an entity, so the selected columns must match
            // the mapping of that type.
            query.AddEntity("t", typeof(FreightBillVO));
            // A page is 20 rows starting at the zero-based index start: start 40 returns rows 41
            // to 60. The SQL has no ORDER BY, so the row order is whatever the database returns.
            query.SetFirstResult(start);
            query.SetMaxResults(20);

            // totalCount counts the same SQL and parameters without paging. For example, 45
            // matches give totalCount 45 and three pages of 20.
            totalCount = GetQueryTotalCount(session, sql + condition, queryParameters);
            return query.List<FreightBillVO>();
        }

        /// <summary>
        /// Binds each entry as a string named parameter. Every filter value here is a string, so
        /// ids compared with numeric columns depend on the database converting them.
        /// </summary>
        private static void SetQueryParameters(IQuery query, IDictionary<string, string> queryParameters)
        {
            foreach (KeyValuePair<string, string> p in queryParameters)
            {
                query.SetString(p.Key, p.Value);
            }
        }

        private static int GetQueryTotalCount(ISession session, string sql, IDictionary<string, string> queryParameters)
        {
            // Wraps the full query in SELECT COUNT(*) FROM (...) AS countTable, because SQL Server
            // requires an alias on a derived table. The same parameters must be bound again, since
            // the inner text still holds the placeholders.
            ISQLQuery countQuery = session.CreateSQLQuery("SELECT COUNT(*) FROM (" + sql + ") AS countTable");
            SetQueryParameters(countQuery, queryParameters);
            return Convert.ToInt32(countQuery.UniqueResult());
        }

        /// <summary>
        /// 获得未结账的货运单数据
        /// </summary>
        /// <param name="consignCityID"></param>
        /// <param name="consignCustomerID"></param>
        /// <param name="beginDate"></param>
        /// <param name="endDate"></param>
        /// <param name="startRecordIndex"></param>
        /// <param name="totalCount"></param>
        /// <returns></returns>
        public IList<FreightBillVO> GetUnBalancedBill(string consignCityID, string consignCustomerID, DateTime beginDate, DateTime endDate, int startRecordIndex, out int totalCount)
        {
            string sql = @"SELECT YS_FreightBill.*,c1.CI_Name AS ConsignCityName,
            c2.CI_Name AS  InceptCityName,
            BrokerageUnPaidDisplay=dbo.f_GetDecodeText(HuiKouUnpaid_lr,'YN')
            FROM YS_FreightBill  
            LEFT JOIN JB_City as c1 ON ConsignCityID=c1.PKID 
            LEFT JOIN JB_City as c2 ON c2.PKID=InceptCityID";
            // Only a 是否结帐 of exactly '未结' counts here, and the payment method must be one of three
            // codes. A null 是否结帐 is not treated as unsettled, unlike in FindNotBalanceFreightBill.
            string condition = " where 是否结帐='未结' ";
            condition += " AND (付款方式='004' OR 付款方式='006' OR 付款方式='007')";
            Dictionary<string, string> queryParameters = new Dictionary<string, string>();
            if (!StringHelper.IsNullOrEmpty(consignCityID))
            {
                condition = condition + " AND ConsignCityID=:consignCityID";
                queryParameters.Add("consignCityID", consignCityID);
            }

            if (!StringHelper.IsNullOrEmpty(consignCustomerID))
            {
                // The customer is matched exactly on 发货客户编号, not on the customer name.
                condition = condition + " AND 发货客户编号=:consignCustomerID";
                queryParameters.Add("consignCustomerID", consignCustomerID);
            }

            condition = condition + " AND (托运日期 BETWEEN '" + DateTimeHelper.GetShortDateTime(beginDate) + "' AND '" + DateTimeHelper.GetShortDateTime(endDate) + "')";

            // As in GetUnPickUpedBill, only status '正常' is kept and the dates are written into the
            // text through DateTimeHelper.GetShortDateTime.
            condition += " AND 数据状态='正常'";

            // Paging and counting work as in GetUnPickUpedBill: 20 rows from startRecordIndex, and
            // a total counted over the same conditions without paging.
            ISession session = NHHelper.Instance.GetSession();
            ISQLQuery query = session.CreateSQLQuery(sql + condition);
            SetQueryParameters(query, queryParameters);
            query.AddEntity("t", typeof(FreightBillVO));
            query.SetFirstResult(startRecordIndex);
            query.SetMaxResults(20);

            totalCount = GetQueryTotalCount(session, sql + condition, queryParameters);
            return query.List<FreightBillVO>();
        }
    }
}
