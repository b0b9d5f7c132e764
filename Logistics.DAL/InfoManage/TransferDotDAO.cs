/*
 * Lists the transfer points of one city from JB_TransferDot, adding the city's CI_Name from
 * JB_City to each row as CityName0.
 */
using System.Data;

using Logistics.Model.InfoManage;
using NHibernate;
using NHibernate.Criterion;

namespace Logistics.DAL.InfoManage
{
    /// <summary>
    /// 换装点类
    /// </summary>
    public class TransferDotDAO : NHDAO<TransferDotEntity,long>
    {

        /// <summary>
        /// 根据城市查询换装点
        /// </summary>
        /// <param name="cityPKID"></param>
        /// <returns></returns>
        public DataSet Find(long cityPKID)
        {


            // The correlated subquery gives NULL for CityName0 when no JB_City row has the point's
            // CityPKID, so the row is kept rather than dropped as an inner join would do.
            string sql = @"SELECT JB_TransferDot.*,
                    (SELECT CI_Name FROM JB_City WHERE JB_City.PKID=JB_TransferDot.CityPKID)AS CityName0 
                    FROM JB_TransferDot WHERE CityPKID = " + cityPKID;
            return OleDbHelper.ExecuteDataset(CommandType.Text, sql);
        }
    }
}
