/*
 * Handles freight rate standards and their band details through RateFreightDAO. Add and Modify
 * clean the start, destination and carrier text before writing, while the detail add, modify and
 * delete calls pass straight through. The two Find methods reshape query results for grid display.
 * Each price band becomes a column named "lower≤title<upper", so bands read across the grid
 * instead of down.
 */
using System.Data;
using Logistics.DAL.InfoManage;
using Logistics.Model.InfoManage;
using Logistics.Utility;


namespace Logistics.BusinessFacade.InfoManage
{
    /// <summary>
    /// 资费标准的具体实现
    /// </summary>
    public class RateFreightMgr
    {
        #region Add
        /// <summary>
        /// 添加一个资费标准的实体
        /// </summary>
        /// <param name="rateFreight">资费标准实体</param>
        /// <returns>资费标准的PKID</returns>
        public int Add(RateFreightEntity rateFreight)
        {
            RateFreightDAO dao = new RateFreightDAO();
            rateFreight.Start = CleanString.CleanInput(rateFreight.Start, 100);
            rateFreight.Destination = CleanString.CleanInput(rateFreight.Destination, 100);
            rateFreight.UndertakeCorporation = CleanString.CleanInput(rateFreight.UndertakeCorporation, 100);
            // Start, destination and carrier are cleaned with a limit of 100, the same as in
            // Modify, and the DAO's int result is returned.
            return dao.Insert(rateFreight);
        }
        #endregion Add

        #region Update
        /// <summary>
        /// 修改资费标准的实体
        /// </summary>
        /// <param name="rateFreight">资费标准实体</param>
        public void Modify(RateFreightEntity rateFreight)
        {
            RateFreightDAO dao = new RateFreightDAO();
            rateFreight.Start = CleanString.CleanInput(rateFreight.Start, 100);
            rateFreight.Destination = CleanString.CleanInput(rateFreight.Destination, 100);
            rateFreight.UndertakeCorporation = CleanString.CleanInput(rateFreight.UndertakeCorporation, 100);

            dao.Modify(rateFreight);
        }
        #endregion Update

        #region Delete
        public bool Delete(int PKID)
        {
            RateFreightDAO dao = new RateFreightDAO();
            return dao.Delete(PKID);
        }
        #endregion Delete

        #region Insert Details
        /// <summary>
        /// 添加一个资费标准的明细实体
        /// </summary>
        /// <param name="rateFreightDetails">资费标准的明细实体</param>
        public void AddDetails(RateFreightDetailsEntity rateFreightDetails)
        {
            RateFreightDAO dao = new RateFreightDAO();
            dao.InsertDetails(rateFreightDetails);
        }
        #endregion Insert Details

        #region Find Details
        /// <summary>
        /// 根据资费标准的PKID和费率标准的类型 查询出相应的标准和费率
        /// </summary>
        /// <param name="rateFreightPKID"></param>
        /// <param name="rateFreightType"></param>
        /// <returns></returns>
        public DataSet FindRateFreight(int rateFreightPKID, string rateFreightType, string title)
        {
            RateFreightDAO dao = new RateFreightDAO();
            DataSet data = dao.FindRateFreight(rateFreightPKID, rateFreightType);

            // A new table is built inside a new DataSet instead of changing the DAO result.
            DataTable table = new DataTable();

            //使表格可以刷新改列的时候必须的占位
            DataRow dr;
            DataSet returnDa = new DataSet();
            returnDa.Tables.Add(table);
            int i = 0;

            // Each source row is one band: columns 0 and 1 are its bounds, column 2 its lowest
            // price and column 3 its rate. With title "kg", a row (0, 100, 50, 0.3) adds the
            // column "0≤kg<100", holding 50 in row 0 and 0.3 in row 1.
            foreach (DataRow row in data.Tables[0].Rows)
            {
                // Two bands with the same bounds would give the same column name, which
                // Columns.Add rejects with an exception.
                table.Columns.Add(row[0] + "≤" + title + "<" + row[1]);
                // The two output rows are created once, on the first band; an empty result gives a
                // table with no columns and no rows.
                if (table.Rows.Count == 0)
                {
                    dr = table.NewRow();  //增加第一行
                    table.Rows.Add(dr);
                    dr = table.NewRow(); //增加第二行
                    table.Rows.Add(dr);
                }
                table.Rows[0][i] = row[2];  //增加第一行的最低价
                table.Rows[1][i] = row[3]; //增加第二行的费率
                // i follows the column just added, so the cell writes stay aligned with it.
                i++;
            }
            return returnDa;
        }
        #endregion Find Details
        #region Find Details by Customer PKID(根据不同的客户，求出相应的大于价格标准的价格和费用)

        public DataSet FindRateFreightByCustomer(int customerPKID, string priceType, string title, string start, string destination)
        {
            start = CleanString.CleanInput(start, 100);
            // An empty start or destination left after cleaning is passed to the DAO as null.
            start = start.Length == 0 ? null : start;
            destination = CleanString.CleanInput(destination, 100);
            destination = destination.Length == 0 ? null : destination;

            RateFreightDAO dao = new RateFreightDAO();
            DataSet data = dao.FindRateFreightByCustomer(customerPKID, priceType, start, destination);


            DataTable table = new DataTable();
            DataRow dr;
            DataSet returnDa = new DataSet();
            returnDa.Tables.Add(table);
            // The first result table holds one row per rate standard. Its columns are copied by
            // caption and its rows cell by cell, so row k of the output matches row k of the
            // input.
            foreach (DataColumn item in data.Tables[0].Columns)
            {
                table.Columns.Add(item.Caption);
            }
            foreach (DataRow row in data.Tables[0].Rows)
            {
                dr = table.NewRow();
                for (int i = 0; i < table.Columns.Count; i++)
                {
                    dr[i] = row[i];
                }
                table.Rows.Add(dr);
            }
            int k = 0;
            //加入 详细的资费标准
            foreach (DataRow row in data.Tables[0].Rows)
            {
                // The second result table holds band details, matched to the current standard
                // where its 主表PKID column equals that standard's PKID.
                foreach (DataRow row1 in data.Tables[1].Select("主表PKID=" + row["PKID"].ToString()))
                {
                    try
                    {
                        // Standards that share a band give the same column name; Columns.Add
                        // throws on the repeat, and the empty catch lets the existing column be
                        // reused.
                        table.Columns.Add(row1[0] + "≤" + title + "<" + row1[1]);
                    }
                    catch
                    {}
                    // The band's value from column 2 goes into row k, the output row for this
                    // standard; standards without that band leave the cell empty. For example,
                    // standards 5 and 7 that both have the band 0 to 100 share the column
                    // "0≤kg<100", filled in rows 0 and 1.
                    table.Rows[k][row1[0] + "≤" + title + "<" + row1[1]] = row1[2];
                }
                // k moves on once per standard, in the same order used to copy the rows above.
                k++;
            }
            return returnDa;
        }
        #endregion Find Details by Customer PKID

        #region Get (根据ID取值)
        /// <summary>
        /// 根据pkid 得到一个资费标准的实体
        /// </summary>
        /// <param name="PKID"></param>
        /// <returns></returns>
        public RateFreightEntity GetRateFreight(int PKID)
        {
            RateFreightDAO dao = new RateFreightDAO();
            return dao.GetRateFreight(PKID);
        }
        #endregion

        #region Modify Details

        /// <summary>
        /// 修改一个资费标准的明细实体
        /// </summary>
        /// <param name="rateFreightDetailsData">资费标准的明细实体</param>
        /// <returns></returns>
        public bool ModifyDetails(RateFreightDetailsEntity rateFreightDetailsData)
        {
            RateFreightDAO dao = new RateFreightDAO();
            return dao.ModifyDetails(rateFreightDetailsData);
        }
        #endregion Modify Details

        #region Delete Details

        /// <summary>
        /// 删除一个资费标准的明细实体
        /// </summary>
        /// <returns></returns>
        public bool DeleteDetails(int PKID)
        {
            RateFreightDAO dao = new RateFreightDAO();
            return dao.DeleteDetails(PKID);
        }
        #endregion Delete Details


    }
}
