/*
 * Returns every row and column of JB_CardType as a DataSet through OleDbHelper, using a fixed
 * query with no parameters.
 */
using System.Data;
using Logistics.DAL;

namespace Logistics.BusinessFacade.InfoManage
{
    public class CardTypeMgr
    {
        public DataSet GetAll()
        {
            string sql = "SELECT * FROM JB_CardType";
            return OleDbHelper.ExecuteDataset(CommandType.Text, sql);
        }
    }
}
