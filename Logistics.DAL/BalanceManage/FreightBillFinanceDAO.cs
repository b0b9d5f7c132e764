/*
 * Reads and writes the finance row of a freight bill through OleDbHelper with SqlParameter
 * objects, without NHibernate. Insert and Modify share Params, which builds 21 named parameters
 * for the amount columns and the bill id. Modify adds the row key as a 22nd parameter.
 * FindByFreighBillPKID reads the first matching row back into an entity through RdRToData, then
 * sets PKID separately.
 */
using System;
using Logistics.Model.BalanceManage;
using System.Data.SqlClient;
using System.Data;
namespace Logistics.DAL.BalanceManage
{
    /// <summary>
    /// Holds no fields, so any instance behaves the same.
    /// </summary>
    public class FreightBillFinanceDAO
    {
        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        public FreightBillFinanceDAO()
        {
        }
        #endregion

        #region 增加与修改

        /// <summary>
        /// 增加财务数据
        /// </summary>
        /// <param name="data">货运单费用金额Model</param>
        /// <returns>执行结果(true &amp; false)</returns>
        public bool Insert(FreightBillFinanceEntity data, SqlTransaction tran)
        {
            // Every @name in this statement needs a parameter of the same name from Params.
            string my_sql = "Insert Into C_运单财务表(货运单ID,纯运费,代收款,代收款手续费,转运费,送货费,代垫款,客户应缴合计,回扣,收纯运费,收代收款,收代收款手续费,实际转运费,实际送货费,实际代垫款,坏账,收款合计,加急费,保险费,收加急费,收保险费)" +
                "values(@FreightBillID,@Carriage,@CommissionFund,@CommissionFee,@TransferExpense,@DeliverExpense,@DaiDianKuan,@YingShouSum,@HuiKou,@ActCarriage,@ActCommissionFund," +
                "@ActCommissionFee,@ActTransferExpense,@ActDeliverExpense,@ActDaiDianKuan,@DaiZhang,@ActSum,@JiaJiFee,@BaoXianFee,@ActJiaJiFee,@ActBaoXianFee)";

            // Params fills indexes 0 to 20, so the array needs exactly 21 slots.
            SqlParameter[] parms = new SqlParameter[21];
            Params(parms, data);
            int iResult = OleDbHelper.ExecuteNonQuery(CommandType.Text, my_sql, parms);

            // Success means at least one row was affected.
            return iResult == 0 ? false : true;
        }

        /// <summary>
        /// 参数赋值
        /// </summary>
        /// <param name="parms"></param>
        /// <param name="data"></param>
        private void Params(SqlParameter[] parms, FreightBillFinanceEntity data)
        {
            // Insert and Modify share these names and this index order. Modify relies on index 21
            // being left free for @PKID.
            parms[0] = new SqlParameter("@FreightBillID", SqlDbType.Int);
            parms[1] = new SqlParameter("@Carriage", SqlDbType.Decimal);
            parms[2] = new SqlParameter("@CommissionFund", SqlDbType.Decimal);
            parms[3] = new SqlParameter("@CommissionFee", SqlDbType.Decimal);
            parms[4] = new SqlParameter("@TransferExpense", SqlDbType.Decimal);
            parms[5] = new SqlParameter("@DeliverExpense", SqlDbType.Decimal);
            parms[6] = new SqlParameter("@DaiDianKuan", SqlDbType.Decimal);
            parms[7] = new SqlParameter("@YingShouSum", SqlDbType.Decimal);
            parms[8] = new SqlParameter("@HuiKou", SqlDbType.Decimal);
            parms[9] = new SqlParameter("@ActCarriage", SqlDbType.Decimal);
            parms[10] = new SqlParameter("@ActCommissionFund", SqlDbType.Decimal);
            parms[11] = new SqlParameter("@ActCommissionFee", SqlDbType.Decimal);
            parms[12] = new SqlParameter("@ActTransferExpense", SqlDbType.Decimal);
            parms[13] = new SqlParameter("@ActDeliverExpense", SqlDbType.Decimal);
            parms[14] = new SqlParameter("@ActDaiDianKuan", SqlDbType.Decimal);
            parms[15] = new SqlParameter("@DaiZhang", SqlDbType.Decimal);
            parms[16] = new SqlParameter("@ActSum", SqlDbType.Decimal);
            parms[17] = new SqlParameter("@JiaJiFee", SqlDbType.Decimal);
            parms[18] = new SqlParameter("@BaoXianFee", SqlDbType.Decimal);
            parms[19] = new SqlParameter("@ActJiaJiFee", SqlDbType.Decimal);
            parms[20] = new SqlParameter("@ActBaoXianFee", SqlDbType.Decimal);

            // RdRToData fills the amount properties with strings, so those strings are what these
            // Decimal-typed parameters receive.
            parms[0].Value = data.FreightBillID;
            parms[1].Value = data.Carriage;
            parms[2].Value = data.CommissionFund;
            parms[3].Value = data.CommissionFee;
            parms[4].Value = data.TransferExpense;
            parms[5].Value = data.DeliverExpense;
            parms[6].Value = data.DaiDianKuan;
            parms[7].Value = data.YingShouSum;
            parms[8].Value = data.HuiKou;
            parms[9].Value = data.ActCarriage;
            parms[10].Value = data.ActCommissionFund;
            parms[11].Value = data.ActCommissionFee;
            parms[12].Value = data.ActTransferExpense;
            parms[13].Value = data.ActDeliverExpense;
            parms[14].Value = data.ActDaiDianKuan;
            parms[15].Value = data.DaiZhang;
            parms[16].Value = data.ActSum;
            parms[17].Value = data.JiaJiFee;
            parms[18].Value = data.BaoXianFee;
            parms[19].Value = data.ActJiaJiFee;
            parms[20].Value = data.ActBaoXianFee;
        }

        /// <summary>
        /// 修改财务数据
        /// </summary>
        /// <param name="data">货运单费用金额Model</param>
        /// <returns>执行结果(true &amp; false)</returns>
        public bool Modify(FreightBillFinanceEntity data)
        {
            // Overwrites every column, including 货运单ID, of the row whose PKID matches. It returns
            // false when no row has that PKID.
            string my_sql = "update C_运单财务表 set 货运单ID=@FreightBillID,纯运费=@Carriage,代收款=@CommissionFund,代收款手续费=@CommissionFee,转运费=@TransferExpense,送货费=@DeliverExpense,代垫款=@DaiDianKuan" +
                            ",客户应缴合计=@YingShouSum,回扣=@HuiKou,收纯运费=@ActCarriage,收代收款=@ActCommissionFund,收代收款手续费=@ActCommissionFee,实际转运费=@ActTransferExpense,实际送货费=@ActDeliverExpense" +
                            ",实际代垫款=@ActDaiDianKuan,坏账=@DaiZhang,收款合计=@ActSum,加急费=@JiaJiFee,保险费=@BaoXianFee,收加急费=@ActJiaJiFee,收保险费=@ActBaoXianFee where PKID =@PKID";

            SqlParameter[] parms = new SqlParameter[22];
            Params(parms, data);
            // The key parameter goes after the 21 shared parameters.
            parms[21] = new SqlParameter("@PKID", SqlDbType.Int);
            parms[21].Value = data.PKID;

            int iResult = OleDbHelper.ExecuteNonQuery(CommandType.Text, my_sql, parms);

            return iResult == 0 ? false : true;
        }

        #endregion

        #region 查询
        /// <summary>
        /// Copies every column except PKID from the current reader row. Each amount becomes a
        /// string through +"", so a DBNull amount becomes "". A DBNull 货运单ID makes Convert.ToInt32
        /// throw.
        /// </summary>
        private void RdRToData(SqlDataReader rdr, FreightBillFinanceEntity data)
        {
            data.FreightBillID = Convert.ToInt32(rdr["货运单ID"]);
            data.Carriage = rdr["纯运费"]+"";
            data.CommissionFund = rdr["代收款"]+"";
            data.CommissionFee =rdr["代收款手续费"]+"";
            data.TransferExpense = rdr["转运费"]+"";
            data.DeliverExpense = rdr["送货费"]+"";
            data.DaiDianKuan = rdr["代垫款"]+"";
            data.YingShouSum = rdr["客户应缴合计"]+"";
            data.HuiKou = rdr["回扣"]+"";
            data.ActCarriage = rdr["收纯运费"]+"";
            data.ActCommissionFund = rdr["收代收款"]+"";
            data.ActCommissionFee = rdr["收代收款手续费"]+"";
            data.ActTransferExpense = rdr["实际转运费"]+"";
            data.ActDeliverExpense = rdr["实际送货费"]+"";
            data.ActDaiDianKuan = rdr["实际代垫款"]+"";
            data.DaiZhang = rdr["坏账"]+"";
            data.ActSum = rdr["收款合计"]+"";
            data.JiaJiFee = rdr["加急费"]+"";
            data.BaoXianFee = rdr["保险费"]+"";
            data.ActJiaJiFee = rdr["收加急费"]+"";
            data.ActBaoXianFee = rdr["收保险费"]+"";
        }
        
        /// <summary>
        /// 按货运单PKID查找
        /// </summary>
        /// <param name="FreighBillPKID"></param>
        /// <returns></returns>
        public FreightBillFinanceEntity FindByFreighBillPKID(int FreighBillPKID)
        {
            // The int id is written into the SQL text directly rather than bound as a parameter.
            string sqlString = "select * from C_运单财务表 where 货运单ID = " + FreighBillPKID;
 
            FreightBillFinanceEntity data = null;

            // The using block disposes the reader once the row has been copied.
            using (SqlDataReader rdr = OleDbHelper.ExecuteReader(CommandType.Text,sqlString))
            {
                // Only the first matching row is read. With no match the method returns null.
                if(rdr.Read())
                {
                    data = new FreightBillFinanceEntity();
                    RdRToData(rdr, data);
                    data.PKID = Convert.ToInt32(rdr["PKID"]);
                } 
            }

            return data;
        }
        #endregion

    }
}
