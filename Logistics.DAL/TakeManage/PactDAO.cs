/*
 * Reads and writes receipt (pact) records for truck loads, together with their detail rows, the
 * freight bills they carry, and the cities and line types those bills reach. There are two query
 * paths. Queries whose rows map to entities (CityEntity, LineTypeEntity, PactDetailEntity, PactVO)
 * run through the NHibernate session from NHHelper. Report-style queries return raw DataSets
 * through OleDbHelper. The write methods DeleteDetails and InsertPactFreightBillRelate enlist
 * their SqlCommands in the current NHibernate transaction, so they must run while that transaction
 * is open. Rows from FindPactDetails carry the 件数 and PieceSource columns that
 * GetPactFreightFeeSummaryVO reads to work out the load share of each bill.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using NHibernate;
using NHibernate.Criterion;
using Logistics.Model;
using Logistics.Model.TakeManage;
using Logistics.Utility;
using Logistics.Model.InfoManage;

namespace Logistics.DAL.TakeManage
{
    /// <summary>
    /// Data access for PactEntity keyed by a long PKID; GetByCriteria, used by GetPact, comes from
    /// the NHDAO base class.
    /// </summary>
    public class PactDAO : NHDAO<PactEntity, long>
    {
        private log4net.ILog log = log4net.LogManager.GetLogger(typeof(Logistics.DAL.TakeManage.PactDAO));

        /// <summary>
        /// Base query for PactVO lookups: it leaves out pacts whose 回执单状态 is '004' and adds a
        /// decoded status name from dbo.f_GetDecodeText with the 'PS' category. It ends inside a
        /// WHERE clause, so callers append conditions that start with AND.
        /// </summary>
        private const string pactVOSql = "SELECT pact.*,回执单状态名称=dbo.f_GetDecodeText(回执单状态,'PS') from V_Pact  as pact where 回执单状态<>'004'  ";

        #region 按车签单 汇总回执单费用及承载量
        /// <summary>
        /// Builds one summary across several pacts from three separate queries: bill fees from
        /// V_FreightBillInPact, fixed fees from YS_Pact, and the PeiHuo total from YS_PactPeiHuo.
        /// When freightDetail is given, it also adds up the weight, volume and pieces actually
        /// loaded. pactPKIDs is a comma-separated id string.
        /// </summary>
        public PactFreightFeeSummaryVO GetPactFreightFeeSummaryVO(string pactPKIDs,DataSet freightDetail)
        {
            // Keeps only the parts that parse as longs, so the string can be spliced into the IN
            // lists below.
            pactPKIDs = ToIdList(pactPKIDs);

            // Carriage is the amount due net of insurance, summed over all bills; for example,
            // 应缴金额 500 with 保险费 20 adds 480. ISNULL treats a missing amount as 0.
            string sql = @"SELECT Carriage=SUM(ISNULL(应缴金额,0)-ISNULL(保险费,0)) ,
                    Insurance=SUM(ISNULL(保险费,0)),
                    HuiKou=SUM(ISNULL(付回扣,0))
                FROM V_FreightBillInPact where PactPKID IN(" + pactPKIDs + ")";

            DataSet ds = OleDbHelper.ExecuteDataset(CommandType.Text, sql);
            PactFreightFeeSummaryVO theVO = new PactFreightFeeSummaryVO();
            // An aggregate without GROUP BY returns one row even when nothing matches. Its values
            // may then be NULL and are passed to ConvertToDecimal as strings.
            if (ds.Tables[0].Rows.Count > 0)
            {
                DataRow row = ds.Tables[0].Rows[0];
                theVO.Carriage = StringHelper.ConvertToDecimal(row["Carriage"].ToString());
                theVO.HuiKou = StringHelper.ConvertToDecimal(row["HuiKou"].ToString());
                theVO.Insurance = StringHelper.ConvertToDecimal(row["Insurance"].ToString());
            }

            // Loading fee and fixed total income take MAX across the selected pacts, while prepaid
            // money is summed. With two pacts whose 装车费 are 100 and 150, ZhuangCheFee becomes 150,
            // not 250.
            string ysPactSql = @"SELECT ZhuangCheFee=MAX(ISNULL(装车费,0)),
                    TruckFixTotalIn=MAX(ISNULL(额定总收入,0)),
                    PreMoney=SUM(ISNULL(预付费用,0))                   
                FROM YS_Pact where PKID IN(" + pactPKIDs + ")";

            DataSet ysPactDs = OleDbHelper.ExecuteDataset(CommandType.Text, ysPactSql);
            if (ysPactDs.Tables[0].Rows.Count > 0 )
            {
                DataRow row = ysPactDs.Tables[0].Rows[0];
                theVO.ZhuangCheFee = StringHelper.ConvertToDecimal(row["ZhuangCheFee"].ToString());
                theVO.TruckFixTotalIn = StringHelper.ConvertToDecimal(row["TruckFixTotalIn"].ToString());
                theVO.PreMoney = StringHelper.ConvertToDecimal(row["PreMoney"].ToString());
            }
            // The outer ISNULL makes the scalar 0 instead of NULL when no PeiHuo rows exist.
            string ysPeiHuoMoneySql = "SELECT ISNULL(SUM(ISNULL(Jine,0)),0) FROM YS_PactPeiHuo WHERE PactPKID IN("+pactPKIDs+")";
            string peihuoMoneyStr = System.Convert.ToString(OleDbHelper.ExecuteScalar(CommandType.Text, ysPeiHuoMoneySql));
            theVO.PeiHuo = StringHelper.ConvertToDecimal(peihuoMoneyStr);
            // When freightDetail is null, the load totals keep their default values.
            if (freightDetail != null)
            {
                int sumPieceCountInPact = 0;
                decimal tmpTotalHeftLoad = 0;
                decimal tmpTotalCubageLoad = 0;
                decimal oneKJHeftLoad=0;                                 //单件承载的重量
                decimal tmpHeft = 0;                                     //整个货物重量
                decimal tmpCubage=0;                                     //整个货物体积
                int tmpPieceSource=0;                                   //整个货物数量
                int pieceCountInPact = 0;
                // Each row needs the columns 件数 (pieces in this pact), PieceSource (pieces on the
                // whole bill detail), 重量 and 体积; FindPactDetails returns all of them.
                foreach (DataRow row in freightDetail.Tables[0].Rows)
                {
                    pieceCountInPact = StringHelper.ConvertToInt(row["件数"].ToString());
                    tmpPieceSource = StringHelper.ConvertToInt(row["PieceSource"].ToString());
                    tmpHeft=StringHelper.ConvertToDecimal(row["重量"].ToString());
                    tmpCubage=StringHelper.ConvertToDecimal(row["体积"].ToString());
                    // The share of the bill detail carried here. For example, 3 of 10 pieces gives
                    // 0.3, so a 200 kg, 1.5 m³ detail adds 60 kg and 0.45 m³. A PieceSource of 0
                    // gives a share of 0, which avoids dividing by zero.
                    oneKJHeftLoad = tmpPieceSource == 0 ? 0 : (decimal)pieceCountInPact / (decimal)tmpPieceSource;

                    tmpTotalHeftLoad += oneKJHeftLoad * tmpHeft;         //总承载重量
                    tmpTotalCubageLoad += oneKJHeftLoad * tmpCubage;
               
                    sumPieceCountInPact += pieceCountInPact;
                    // The totals are written on every pass, so after the loop they hold the full
                    // sums; with no rows they are never written.
                    theVO.TotalCubageLoad = tmpTotalCubageLoad;//总承载体积
                    theVO.TotalHeftLoad = tmpTotalHeftLoad;//重量
                    theVO.TotalPieceLoad = sumPieceCountInPact;//总承载件数
                }
            }
            return theVO;
        }
        #endregion


        #region 2010-09-25 新加返回回执单ID 删除返回回执明细单
        /// <summary>
        /// 返回回执单ID 删除返回回执明细单
        /// </summary>
        /// <param name="freightBillDetailsPKID">货运单详表ID</param>
        /// <param name="returnReceiptPKID">返回回执单ID</param>
        /// <returns></returns>
        public bool DeleteDetails(long freightBillDetailsPKID, long returnReceiptPKID)
        {
            string sql = "delete from YS_PactDetail where 货运单详表PKID = @freightBillDetailsPKID and 货运回执单PKID = @returnReceiptPKID";
            SqlParameter[] param = {
                                new SqlParameter("@freightBillDetailsPKID", SqlDbType.Int), 
                                new SqlParameter("@returnReceiptPKID", SqlDbType.Int) 
                          };
            param[0].Value = freightBillDetailsPKID;
            param[1].Value = returnReceiptPKID;
            SqlCommand command = OleDbHelper.CreateCommand(sql, param);
            NHHelper.Instance.GetTransaction().Enlist(command);
            int result = command.ExecuteNonQuery();
            return result == 0 ? false : true;
        }
        #endregion

        #region  根据返回回执单获取途经的城市
        /// <summary>
        /// 根据返回回执单获取途经的城市
        /// </summary>
        /// <param name="PKID">返回回执单ID</param>
        /// <returns>多个城市树枝</returns>
        public IList<CityEntity> GetEndCityInPact(long PKID,string SendMode,string state)
        {
            string sql = string.Empty;
            string stateCondition = string.Empty;
            if (!StringHelper.IsNullOrEmpty(state))
            {
                // Only "001" is matched exactly; any other non-empty state matches the fixed set
                // 002,004,006, whatever value was passed.
                if (state == "001"){
                    stateCondition = string.Format(" and 事件名称='{0}'", state);
                }else{
                    stateCondition = string.Format(" and 事件名称 in ({0})", "002,004,006");
                }
            }
            string sendModeCondition = string.Empty;
            // SendMode "1" keeps only 自提 bills and "2" only 送货 bills; any other value adds no
            // pickup filter.
            if (SendMode == "1") {
                sendModeCondition = " and 取货方式 ='自提'";
            } 
            else if ( SendMode == "2") {
                sendModeCondition = " and 取货方式  ='送货'";
            } 
            sql = @"SELECT * FROM JB_City WHERE PKID  IN(SELECT DISTINCT InceptCityID FROM V_FreightBillInPact WHERE PactPKID=" + PKID + stateCondition + sendModeCondition + ")";
            ISession session = NHHelper.Instance.GetSession();
            ISQLQuery query = session.CreateSQLQuery(sql);
            query.AddEntity(typeof(CityEntity));
            return query.List<CityEntity>();
        }
        #endregion

        #region 根据中转仓库所属的片区查询出售出方
        /// <summary>
        /// 根据中转仓库所属的片区查询出售出方
        /// </summary>
        /// <param name="sectionStart">起始位置</param>
        /// <param name="terminus">终点位置</param>
        /// <param name="freightOrderNO">运载单位编号</param>
        /// <returns>多个物品对象</returns>
        public DataSet FindUnboundGoods(string sectionStart, string terminus, string freightOrderNO)
        {
            string sql = @"SELECT FB.货运单编号,FB.发货客户,FB.收货客户,FB.中转地, FB.发货客户电话,dq1.CI_Name AS ConsignCityName,dq2.CI_Name AS InceptCityName,FBD.货物名称, FBD.件数,FBD.PKID, FBD.剩余件数,FBD.重量,FBD.体积 " +
                " FROM YS_FreightBill AS FB INNER JOIN YS_FreightBillDetail AS FBD ON FB.PKID = FBD.货运单PKID " +
                " LEFT JOIN JB_City AS dq1 ON dq1.PKID = FB.ConsignCityID " +
                " LEFT JOIN JB_City AS dq2 ON dq2.PKID = FB.InceptCityID " +
                " WHERE  FBD.剩余件数 >0 "+
                " AND FB.数据状态<>'作废' ";
            List<SqlParameter> param = new List<SqlParameter>();
            if (!StringHelper.IsNullOrEmpty(terminus))
            {
                sql += " AND FB.InceptCityID=@terminus";
                param.Add(new SqlParameter("@terminus", terminus));
            }
            if (!StringHelper.IsNullOrEmpty(sectionStart))
            {
                sql += " AND FB.ConsignCityID = @sectionStart";
                param.Add(new SqlParameter("@sectionStart", sectionStart));
            }
            if (!StringHelper.IsNullOrEmpty(freightOrderNO))
            {
                // Substring match: the parameter is wrapped in % on the SQL side, so "12" matches
                // any bill number that contains 12.
                sql += " AND FB.货运单编号 like '%' + @freightOrderNO + '%' ";
                param.Add(new SqlParameter("@freightOrderNO", freightOrderNO));
            }

            sql += " ORDER BY InceptCityID";

            return OleDbHelper.ExecuteDataset(CommandType.Text, sql, param.ToArray());
        }
        #endregion

        #region 根据多个条件索取出售出方

        /// <summary>
        /// 根据多个条件索取出售出方
        /// </summary>
        /// <param name="linetypeId">线路ID</param>
        /// <param name="sectionStart">配送区域</param> 
        /// <param name="terminus">终点站</param> 
        /// <param name="freightOrderNO">货运单ID</param>
        /// <param name="TruckID">车辆Id</param> 
        /// <param name="startDate">负责周期起始日期</param>
        /// <param name="endDate">负责周期结束日期</param>
        /// <returns>多个物品对象</returns>
        public DataSet FindUnboundGoods(string linetypeId, string sectionStart, string terminus, string freightOrderNO,  string TruckID, DateTime startDate, DateTime endDate)
        {
            string sql = "SELECT FB.取货方式,FB.货运单编号,FB.托运日期,FB.发货客户,FB.收货客户,FB.中转地, FB.发货客户电话,已缴金额,货到付款金额,实欠金额,应缴金额,代垫款合计,代收货款,dq1.CI_Name AS ConsignCityName,dq2.CI_Name AS InceptCityName,FBD.货物名称, FBD.件数,FBD.PKID, FBD.剩余件数,FBD.重量,FBD.体积 "+
            " FROM YS_FreightBill AS FB INNER JOIN YS_FreightBillDetail AS FBD ON FB.PKID = FBD.货运单PKID " +
            " LEFT JOIN JB_City AS dq1 ON dq1.PKID = FB.ConsignCityID " +
            " LEFT JOIN JB_City AS dq2 ON dq2.PKID = FB.InceptCityID " +
            " WHERE  ((件数=0 and FBD.剩余件数=0) or (件数>0 and FBD.剩余件数>0))  " +
            " AND FB.数据状态<>'作废' ";
            List<SqlParameter> paramList = new List<SqlParameter>();
            if (!StringHelper.IsNullOrEmpty(terminus))
            {
                // For bills with a non-empty transferstyle, the destination text is 中转地; for
                // others it is the destination city name. Either is matched as a substring.
                sql += " AND (case when FB.transferstyle <>'' then FB.中转地  else dq2.CI_Name end) like '%' + @terminus + '%' ";
                paramList.Add(new SqlParameter("@terminus", terminus));
            }
            if (!StringHelper.IsNullOrEmpty(sectionStart))
            {
                sql += " AND FB.ConsignCityID = @sectionStart";
                paramList.Add(new SqlParameter("@sectionStart", sectionStart));
            }
            if (!StringHelper.IsNullOrEmpty(linetypeId))
            {
                sql += " AND FB.LineTypeId = @linetypeId";
                paramList.Add(new SqlParameter("@linetypeId", linetypeId));
            }

            if (!StringHelper.IsNullOrEmpty(freightOrderNO))
            {
                sql += " AND FB.货运单编号 like '%' + @freightOrderNO + '%' ";
                paramList.Add(new SqlParameter("@freightOrderNO", freightOrderNO));
            }

            SqlParameter[]param=new SqlParameter[] {
                                    new SqlParameter("@BeginDate",SqlDbType.DateTime),
                                    new SqlParameter("@EndDate",SqlDbType.DateTime)
                                    };
            param[0].Value = startDate;
            param[1].Value = endDate;
            paramList.AddRange(param);
            // BETWEEN includes both ends, so an endDate at midnight leaves out bills consigned
            // later that same day.
            sql += " and (托运日期 between @BeginDate and @EndDate) ";
            sql += " ORDER BY 托运日期 desc ";
            return OleDbHelper.ExecuteDataset(CommandType.Text, sql, paramList.ToArray());
        }
        #endregion

        #region 根据返回回执单明细 PKID
        /// <summary>
        /// 根据返回回执单明细 PKID
        /// </summary>
        /// <param name="returnBillPKID">回执单ID</param>
        /// <param name="state">状态</param>
        /// <returns>多个回执单列表对象</returns>
        public DataSet FindPactDetails(long returnBillPKID, string state)
        {

            string sql = string.Empty;
            string stateCondition = string.Empty;
            if (!StringHelper.IsNullOrEmpty(state))
            {
                // The same event filter as GetEndCityInPact: "001" matches exactly, and any other
                // non-empty state matches 002,004,006.
                if (state == "001"){
                    stateCondition = string.Format(" and FB.事件名称='{0}'", state);
                }else{
                    stateCondition = string.Format(" and FB.事件名称 in ({0})", "002,004,006");
                }
            }
            sql = @"SELECT P.PactCode,PD.件数,FBD.重量,FBD.体积,PieceSource=FBD.件数,FBD.运输费,dq1.CI_Name AS ConsignCityName,dq2.CI_Name AS InceptCityName,FB.货运单编号,取货方式," +
                  @" FB.发货客户,FB.收货客户, FB.中转地, FB.发货客户电话,FB.收货客户电话,FB.收货客户地址,FBD.货物名称,
                     FBD.PKID,FBD.货运单PKID FROM YS_FreightBill  AS FB  INNER JOIN YS_FreightBillDetail AS FBD ON FB.PKID = FBD.货运单PKID " +
                  @" INNER JOIN YS_PactDetail AS PD ON FBD.PKID = PD.货运单详表PKID  INNER JOIN YS_Pact AS P ON P.PKID = PD.货运回执单PKID " +
                  @" LEFT JOIN JB_City AS dq1 ON dq1.PKID=FB.ConsignCityID  LEFT JOIN JB_City AS dq2 ON dq2.PKID=FB.InceptCityID  WHERE P.PKID = @returnBillPKID and PD.件数 > 0 "+stateCondition+" order by InceptCityID asc,货运单PKID asc";
            SqlParameter[] param = { 
                 new SqlParameter("@returnBillPKID",SqlDbType.Int)       
            };
            param[0].Value = returnBillPKID;
            return OleDbHelper.ExecuteDataset(CommandType.Text, sql, param);

        }
        #endregion

        #region 根据返回回执单明细 PKID
        /// <summary>
        /// 根据返回回执单明细 PKID
        /// </summary>
        /// <param name="returnBillPKID">回执单ID</param>
        /// <param name="state">状态</param>
        /// <returns>多个回执单列表对象</returns>
        public DataSet FindPactDetails2(long returnBillPKID, string state)
        {

            string sql = @"SELECT P.PactCode,PD.件数,FBD.重量,FBD.体积,PieceSource=FBD.件数,dq1.CI_Name AS ConsignCityName,dq2.CI_Name AS InceptCityName,FB.货运单编号,FB.发货客户,FB.收货客户, FB.中转地, FB.发货客户电话,FB.收货客户电话,FB.收货客户地址,FBD.货物名称,
                     FBD.PKID,FBD.货运单PKID FROM YS_FreightBill  AS FB  INNER JOIN YS_FreightBillDetail AS FBD ON FB.PKID = FBD.货运单PKID " +
                          @" INNER JOIN YS_PactDetail AS PD ON FBD.PKID = PD.货运单详表PKID  INNER JOIN YS_Pact AS P ON P.PKID = PD.货运回执单PKID " +
                          @" LEFT JOIN JB_City AS dq1 ON dq1.PKID=FB.ConsignCityID  LEFT JOIN JB_City AS dq2 ON dq2.PKID=FB.InceptCityID  WHERE P.PKID = @returnBillPKID and PD.件数 > 0 order by InceptCityID asc";
            SqlParameter[] param = { 
                 new SqlParameter("@returnBillPKID",SqlDbType.Int)       
            };
            param[0].Value = returnBillPKID;
            return OleDbHelper.ExecuteDataset(CommandType.Text, sql, param);

        }
        #endregion

        #region 根据返回回执单号获取回执单对象
        /// <summary>
        /// 根据返回回执单号获取回执单对象
        /// </summary>
        /// <param name="returnBillID"></param>
        /// <returns></returns>
        public PactEntity GetPact(string returnBillID)
        {
            IList<PactEntity> list = GetByCriteria(Restrictions.Eq("BillID", returnBillID));
            PactEntity thePactEntity = new PactEntity();
            if (list.Count > 0)
            {
                thePactEntity = list[0];
            }
            return thePactEntity;
        }

        #endregion

        #region 根据多个条件索取回执单列表
        /// <summary>
        /// 先把确定状态的过滤掉
        /// </summary>
        /// <param name="driverName">车主名称</param>
        /// <param name="returnBillID">回执单ID</param>
        ///  <param name="state">状态</param>//状态不存在时不要筛选
        /// <returns>多个回执单列表对象</returns>
        public DataSet FindPact(string driverName, string returnBillID, string state, string bigDepartmentID)
        {
            // Conditions are collected first and put after the WHERE prefix at the end; adding a
            // string to the null start value yields just the appended text.
            string sql = null;
            List<SqlParameter> param = new List<SqlParameter>();
            if (!StringHelper.IsNullOrEmpty(driverName))
            {
                sql = sql + " and v.主司机名称 like '%' + @driverName + '%'";
                param.Add(new SqlParameter("@driverName", driverName));
            }
            if (!StringHelper.IsNullOrEmpty(returnBillID))
            {
                sql = sql + " and v.PactCode like '%' + @returnBillID + '%'";
                param.Add(new SqlParameter("@returnBillID", returnBillID));
            }
            if (!StringHelper.IsNullOrEmpty(bigDepartmentID))
            {
                sql = sql + " AND BigDepartmentID=@bigDepartmentID";
                param.Add(new SqlParameter("@bigDepartmentID", bigDepartmentID));
            }
            if(!StringHelper.IsNullOrEmpty(state))
            {
                sql = "SELECT v.* FROM   V_Pact v  WHERE  回执单状态=@state "+sql;
                param.Add(new SqlParameter("@state", state));
            }
            else
            {
                // 1=1 gives the collected " and ..." conditions a clause to attach to when no
                // status is given.
                sql = "SELECT v.* FROM   V_Pact v  WHERE  1=1 " + sql;
            }
            
            return OleDbHelper.ExecuteDataset(CommandType.Text, sql, param.ToArray());
        }

        /// <summary>
        /// 先把确定状态的过滤掉
        /// </summary>
        /// <param name="driverName"></param>
        /// <param name="returnBillID"></param>
        /// <param name="state"></param>
        /// <param name="beginDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        public DataSet FindPact(string driverName, string returnBillID, string state, DateTime beginDate, DateTime endDate,
            string bigDepartment,string truckName,string BillID,string InceptCustomer)
        {
            string sql = null;
            List<SqlParameter> paramList = new List<SqlParameter>();


            if (!StringHelper.IsNullOrEmpty(driverName))
            {
                sql = sql + " and 主司机名称 like '%' + @driverName + '%'";
                paramList.Add(new SqlParameter("@driverName", driverName));
            }
            if (!StringHelper.IsNullOrEmpty(returnBillID))
            {
                sql = sql + " and v.PactCode like '%' + @returnBillID + '%'";
                paramList.Add(new SqlParameter("@returnBillID", returnBillID));
            }
            if (!StringHelper.IsNullOrEmpty(bigDepartment))
            {
                sql = sql + " and v.BigDepartmentID =@bigDepartment";
                paramList.Add(new SqlParameter("@bigDepartment", bigDepartment));
            }
            if (!StringHelper.IsNullOrEmpty(truckName))
            {                
                sql = sql + " AND TruckCode like '%' + @truckName + '%'";
                paramList.Add(new SqlParameter("@truckName", truckName));
            }

            string preSql=string.Empty;
            if (StringHelper.IsNullOrEmpty(BillID) && StringHelper.IsNullOrEmpty(InceptCustomer))
            {
                preSql = "SELECT v.* FROM  V_Pact AS v where 1=1 ";
            }
            else
            {
                // This join returns one row per pact detail, so a pact with several matching bill
                // details appears several times, each with that bill's number.
                preSql = "SELECT v.*,F.货运单编号,F.收货客户编号 FROM  V_Pact AS v ,dbo.YS_PactDetail P,dbo.YS_FreightBillDetail FD,dbo.YS_FreightBill F "+
          " where V.PKID=P.货运回执单PKID and p.货运单详表PKID=FD.PKID and FD.货运单PKID=F.PKID";
            }
            // Without a status, pacts with 回执单状态 '004' are left out; with one, only that exact
            // status is returned.
            if (StringHelper.IsNullOrEmpty(state))
                sql = preSql + " AND v.回执单状态<>'004' and v.签定时间 between @beginDate and @endDate " + sql;
            else
            {
                if (!StringHelper.IsNullOrEmpty(state))
                {
                    sql = preSql + " AND  v.签定时间 between @beginDate and @endDate AND v.回执单状态=@state " + sql;
                    paramList.Add(new SqlParameter("@state", state));
                }

            }
            if (!StringHelper.IsNullOrEmpty(BillID))
            {
                sql += " AND F.货运单编号 like '%' + @BillID + '%'";
                paramList.Add(new SqlParameter("@BillID", BillID));
            }
            if (!StringHelper.IsNullOrEmpty(InceptCustomer))
            {
                sql += " AND (F.收货客户编号 like '%' + @InceptCustomer + '%' or F.收货客户 like '%' + @InceptCustomer + '%') ";
                paramList.Add(new SqlParameter("@InceptCustomer", InceptCustomer));
            }
             // The date parameters are added in every case because both query prefixes refer to
             // them.
             SqlParameter[] param = { 
                 new SqlParameter("@beginDate",SqlDbType.DateTime),
                 new SqlParameter("@endDate",SqlDbType.DateTime)        
            };
             param[0].Value = beginDate;
             param[1].Value = endDate;
             paramList.AddRange(param);
             return OleDbHelper.ExecuteDataset(CommandType.Text, sql, paramList.ToArray());
        }

        /// <summary>
        /// 修改合并结算状态
        /// </summary>
        /// <param name="returnBillID">回执编号</param>
        /// <param name="IfReckoning">合并结算状态</param>
        /// <returns></returns>
        public bool ModifyIfReckoning(string returnBillID, string IfReckoning)
        {
            string sql = "update YS_Pact set 是否结算=@IfReckoning where PactCode = @returnBillID";
            SqlParameter[] param = {
                                new SqlParameter("@IfReckoning", SqlDbType.VarChar, 100),
                                new SqlParameter("@returnBillID", SqlDbType.VarChar, 100) 
                          };
            param[0].Value = IfReckoning;
            param[1].Value = returnBillID;

            int result = OleDbHelper.ExecuteNonQuery(CommandType.Text, sql, param);
            return result == 0 ? false : true;
        }

        #endregion

        #region 根据回执单PKID查询出回执单明细
        /// <summary>
        /// Returns the YS_PactDetail rows of one pact as entities. The inner joins keep only
        /// details whose bill detail and bill both exist.
        /// </summary>
        public IList<PactDetailEntity> FindPactDetail(long PactPKID)
        {
            string sql = @"SELECT PD.* 
                    FROM YS_FreightBill AS FB 
                    INNER JOIN (YS_FreightBillDetail AS FBD INNER JOIN YS_PactDetail AS PD ON FBD.PKID = PD.货运单详表PKID) 
                    ON FB.PKID = FBD.货运单PKID where 货运回执单PKID = " + PactPKID;
            ISession session = NHHelper.Instance.GetSession();
            ISQLQuery query = session.CreateSQLQuery(sql);
            query.AddEntity(typeof(PactDetailEntity));
            return query.List<PactDetailEntity>();
        }
        #endregion

        #region 根据返回回执编号判断系统是否已经存在该编号的回执单
        /// <summary>
        /// 根据返回回执编号判断系统是否已经存在该编号的回执单
        /// </summary>
        /// <param name="billID">返回回执编号</param>
        /// <returns>是否存在该编号的回执单</returns>
        public bool CheckExistBill(string billID)
        {
            string sql = "select ISNULL(count(PKID),0) from YS_Pact where PactCode =@billID";
            SqlParameter[] param = { 
                                new SqlParameter("@billID", SqlDbType.VarChar, 100)
                          };
            param[0].Value = billID; 
            int count = System.Convert.ToInt32(OleDbHelper.ExecuteScalar(CommandType.Text,sql,param));
            return count == 0 ? false : true;
        }

        #endregion

        #region 判断回执单与货运单 关系是否已经存在
        /// <summary>
        /// 判断回执单与货运单 关系是否已经存在
        /// </summary>
        /// <param name="ReturnReceiptBillID">回执单编号</param>
        /// <param name="FreightBillID">货运单编号</param>
        /// <returns></returns>
        public bool ExistFreightBill(string ReturnReceiptBillID, string FreightBillID)
        {
            string sql = "SELECT YS_FreightBill.货运单编号 FROM YS_Pact INNER JOIN (YS_FreightBill INNER JOIN (YS_FreightBillDetail INNER JOIN YS_PactDetail ON YS_FreightBillDetail.PKID = YS_PactDetail.货运单详表PKID) ON YS_FreightBill.PKID = YS_FreightBillDetail.货运单PKID) ON YS_Pact.PKID = YS_PactDetail.货运回执单PKID WHERE (((YS_Pact.PactCode)=@ReturnReceiptBillID) AND ((YS_FreightBill.货运单编号)=@FreightBillID))";
            SqlParameter[] param ={
                                  new SqlParameter("@ReturnReceiptBillID", SqlDbType.VarChar, 100),
                                  new SqlParameter("@FreightBillID",SqlDbType.VarChar,100)    
                              };
            param[0].Value = ReturnReceiptBillID;
            param[1].Value = FreightBillID;
            try
            {
                DataTable table = OleDbHelper.ExecuteDataset(CommandType.Text, sql, param).Tables[0];
                if (table.Rows.Count > 0)
                    return true;
                return false;

            }
            catch 
            {
                throw;
            }

            
        }
        #endregion

        #region 按回执单
        /// <summary>
        /// Returns PactVO rows for driver accounting by departure time, newest first. It uses
        /// NHibernate named parameters, so each optional condition added here must also get its
        /// value set below under the same test.
        /// </summary>
        public IList<PactVO> FindForDriverAccount(DateTime startDate, DateTime endDate,
            string driverName, string pactNo,string isBelongCom,string hasBaoZhang)
        {
            string sql = "";

            // The time range is always part of the query, and both start and end are always set.
            string conditions = " AND (起运时间 BETWEEN :start AND :end)";
            if (!StringHelper.IsNullOrEmpty(isBelongCom))
            {
                conditions = conditions + "  AND 公司车=:isBelongCom";
            }
            if (!StringHelper.IsNullOrEmpty(driverName))
            {
                conditions = conditions + " AND 主司机名称 like :driverName  ";
            }
            if (!StringHelper.IsNullOrEmpty(pactNo))
            {
                conditions = conditions + " AND pact.PactCode like :pactNo ";
            }
            if (!StringHelper.IsNullOrEmpty(hasBaoZhang))
            {
                conditions = conditions + " AND pact.DriverAccount_Lr=:hasBaoZhang  ";
            }
            if (conditions != null)
            {
                sql = pactVOSql + conditions;
            }
            sql += " ORDER BY 起运时间 DESC";
            ISession session = NHHelper.Instance.GetSession();
            ISQLQuery query = session.CreateSQLQuery(sql);
            query.SetParameter<DateTime>("start", startDate);
            query.SetParameter<DateTime>("end", endDate);
            if (!StringHelper.IsNullOrEmpty(isBelongCom))
            {
                query.SetParameter<string>("isBelongCom", isBelongCom);
            }
            if (!StringHelper.IsNullOrEmpty(driverName))
            {
                // The driver and pact-code filters match by prefix, because only a trailing % is
                // added, unlike the two-sided matches in FindPact.
                query.SetParameter<string>("driverName", driverName + "%");
            }
            if (!StringHelper.IsNullOrEmpty(pactNo))
            {
                query.SetParameter<string>("pactNo", pactNo + "%");
            }
            if (!StringHelper.IsNullOrEmpty(hasBaoZhang))
            {
                query.SetParameter<string>("hasBaoZhang", hasBaoZhang);
            }
            query.AddEntity(typeof(PactVO));
            return query.List<PactVO>();
        }

        /// <summary>
        /// 根据ID查回执单，并加入车辆信息
        /// </summary>
        /// <param name="pactPKID"></param>
        /// <returns></returns>
        public PactVO GetPactVOById(long pactPKID)
        {
            string sql = pactVOSql;
            string conditions = " AND PKID=:pkid";
            sql += conditions;
            ISession session = NHHelper.Instance.GetSession();
            ISQLQuery query = session.CreateSQLQuery(sql);
            query.SetParameter<long>("pkid", pactPKID);
            query.AddEntity(typeof(PactVO));
            IList<PactVO> list = query.List<PactVO>();
            if (list.Count == 0)
                return null;
            else
                return list[0];
        }
        #endregion

        #region 将立即签货运回执单，与所返回的货运单的对照关系插入中间表
        /// <summary>
        ///  将立即签货运回执单，与所返回的货运单的对照关系插入中间表
        /// </summary>
        public void InsertPactFreightBillRelate(long PKID)
        {
            // Flush writes pending session changes, such as new YS_PactDetail rows, to the
            // database so the insert's SELECT can see them.
            NHHelper.Instance.GetSession().Flush();
            string deleteSql = "Delete from YS_PactFreightBill where PactPKID=" + PKID;
            // IncludeFreightBill is 1 only when no other pact already holds the bill with the flag
            // set. For example, if pact 5 already has bill 9 with the flag at 1, pact 7 gets bill
            // 9 with the flag at 0.
            string insertSql = @"insert into YS_PactFreightBill(FreightBillPKID,PactPKID,IncludeFreightBill)"+
                @"select a.thePKID,a.PactID,CASE WHEN (b.theCount=0 OR (b.theCount IS NULL)) " +
                @"THEN 1 ELSE 0 END FROM (select distinct YS_FreightBillDetail.货运单PKID as thePKID,"+PKID+" as PactID from YS_PactDetail,YS_FreightBillDetail "+
	            @"where YS_PactDetail.货运单详表PKID =YS_FreightBillDetail.PKID "+
	            @"and YS_PactDetail.货运回执单PKID="+PKID+") AS a "+
	            @"LEFT JOIN (select COUNT(1) as theCount,FreightBillPKID from YS_PactFreightBill WHERE PactPKID<>"+PKID+" AND IncludeFreightBill=1 GROUP BY FreightBillPKID)"+
	            @" AS b ON a.thePKID=b.FreightBillPKID";
   
            SqlCommand deleteCommand = OleDbHelper.CreateCommand(deleteSql);
            SqlCommand insertCommand = OleDbHelper.CreateCommand(insertSql);
            // Both commands share the session transaction. The delete runs first, so repeated
            // calls replace the pact's rows instead of adding duplicates.
            NHHelper.Instance.GetTransaction().Enlist(deleteCommand);
            NHHelper.Instance.GetTransaction().Enlist(insertCommand);
            deleteCommand.ExecuteNonQuery();
            insertCommand.ExecuteNonQuery();
            
        }
        #endregion

        #region 按车签单 改成通过货运单详表预付费设置集货单状态
        /// <summary>
        /// 查找包含预付费用的回执单
        /// </summary>
        /// <param name="beginDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        public DataSet FindPactPreMoney(DateTime beginDate, DateTime endDate)
        {
            string sql = null;
            sql = "SELECT v.*  FROM V_Pact AS v  WHERE 预付费用>0  AND  (v.签定时间 between @beginDate and @endDate) ORDER BY 签定时间";
            
            SqlParameter[] param = { 
                 new SqlParameter("@beginDate",SqlDbType.DateTime),
                 new SqlParameter("@endDate",SqlDbType.DateTime)        
            };
            param[0].Value = beginDate;
            param[1].Value = endDate;
            return OleDbHelper.ExecuteDataset(CommandType.Text, sql, param);
        }
        #endregion


        #region 获取没有卸货事件的集货单，这些货还在途中

        /// <summary>
        /// 获取司机账户发出的货物中，还没有卸货事件的(这些货还在途中）
        /// </summary>
        /// <param name="pactPKID">回执单ID</param>
        /// <param name="cityId">到达地ID</param>
        /// <returns></returns>
        public DataSet FindXieHuoPactDetails(long pactPKID,long cityId,bool ignoreCity)
        {
            string sql = @"SELECT * FROM V_FreightBillInPact WHERE PKID NOT IN(SELECT V.PKID FROM V_FreightBillInPact  AS V
                RIGHT JOIN YS_FreightBillEvent  AS E ON V.PKID=E.货运单PKID ";

            string conditions = " WHERE  E.事件名称='004'";

            conditions += "  AND PactPKID=" + pactPKID;
            if (!ignoreCity)
            {
                conditions += " AND V.InceptCityID=" + cityId;
            }
            conditions += ")";
            conditions += " AND PactPKID=" + pactPKID;
            if (!ignoreCity)
            {
                conditions += " AND InceptCityID=" + cityId;
            }
            sql += conditions;
            return OleDbHelper.ExecuteDataset(CommandType.Text, sql);
        }
        /// <summary>
        /// Distinct destination cities of all bills in the pact, with no event or pickup filter.
        /// </summary>
        public IList<CityEntity> GetEndCityInPact(long PKID)
        {
            string sql = "SELECT * FROM JB_City WHERE PKID  IN(SELECT DISTINCT InceptCityID FROM V_FreightBillInPact WHERE PactPKID=" + PKID + ")";
            ISession session = NHHelper.Instance.GetSession();
            ISQLQuery query = session.CreateSQLQuery(sql);
            query.AddEntity(typeof(CityEntity));
            return query.List<CityEntity>();
        }

        /// <summary>
        /// Distinct line types of the bills in the pact, mapped to LineTypeEntity.
        /// </summary>
        public IList<LineTypeEntity> GetLineTypesInPact(long PKID)
        {
            string sql = "SELECT * FROM JB_LineType WHERE PKID  IN(SELECT DISTINCT LineTypeID FROM V_FreightBillInPact WHERE PactPKID=" + PKID + ")";
            ISession session = NHHelper.Instance.GetSession();
            ISQLQuery query = session.CreateSQLQuery(sql);
            query.AddEntity(typeof(LineTypeEntity));
            return query.List<LineTypeEntity>();
        }


        #endregion

        /// <summary>
        /// Normalises a comma-separated id string by keeping only the parts that parse as longs.
        /// For example, " 12, abc,7" becomes "12,7". A null input, or one with no numeric parts,
        /// gives an empty string.
        /// </summary>
        private static string ToIdList(string ids)
        {
            List<string> list = new List<string>();
            if (ids != null)
            {
                foreach (string part in ids.Split(','))
                {
                    long id;
                    if (long.TryParse(part.Trim(), out id))
                    {
                        list.Add(id.ToString());
                    }
                }
            }
            return string.Join(",", list.ToArray());
        }
    }
}
