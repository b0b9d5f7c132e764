/*
 * Reads goods price rows keyed by start and end city. GetGoodsPrice returns mapped
 * GoodsPriceEntity objects through a native NHibernate query. Find returns a DataSet in which a
 * database function resolves the city names.
 */
namespace Logistics.DAL.TakeManage
{
    using Logistics.Model.TakeManage;
    using Logistics.Utility;
    using NHibernate;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;

    public class GoodsPriceDAO : NHDAO<GoodsPriceEntity, long>
    {
        /// <summary>
        /// Both city IDs always filter, while goodsName and priceMode are optional and must match
        /// exactly when given. The null checks here must mirror the ones that build the string,
        /// because each named parameter is set only when its placeholder was added.
        /// </summary>
        public IList<GoodsPriceEntity> GetGoodsPrice(long startCityId, long endCityId, string goodsName, string priceMode)
        {
            // The city IDs are longs, so concatenating them yields plain numeric text.
            string queryString = "select * from YS_GoodsPrice where GP_StartCityId=" + startCityId + " AND GP_EndCityID=" + endCityId;
            if (!StringHelper.IsNullOrEmpty(goodsName))
            {
                queryString = queryString + " AND GP_GoodsName=:goodsName";
            }
            if (!StringHelper.IsNullOrEmpty(priceMode))
            {
                queryString = queryString + " AND GP_PriceMode=:priceMode";
            }
            ISession session = NHHelper.Instance.GetSession();
            ISQLQuery query = session.CreateSQLQuery(queryString);
            if (!StringHelper.IsNullOrEmpty(goodsName))
            {
                query.SetString("goodsName", goodsName);
            }
            if (!StringHelper.IsNullOrEmpty(priceMode))
            {
                query.SetString("priceMode", priceMode);
            }
            query.AddEntity(typeof(GoodsPriceEntity));
            return query.List<GoodsPriceEntity>();
        }

        /// <summary>
        /// The city IDs arrive as strings, and each one filters only when non-empty. With both
        /// empty, every price row is returned.
        /// </summary>
        public DataSet Find(string startCityId, string endCityId)
        {
            // dbo.f_GetCityName adds the start and end city names as computed columns.
            string sql = "SELECT YS_GoodsPrice.*,GP_StartCityName=dbo.f_GetCityName(GP_StartCityId),GP_EndCityName=dbo.f_GetCityName(GP_EndCityID) FROM YS_GoodsPrice WHERE 1=1";
            string conditions = "";
            List<SqlParameter> parameters = new List<SqlParameter>();
            if (!StringHelper.IsNullOrEmpty(startCityId))
            {
                conditions = conditions + " AND GP_StartCityId=@StartCityId";
                parameters.Add(new SqlParameter("@StartCityId", startCityId));
            }
            if (!StringHelper.IsNullOrEmpty(endCityId))
            {
                conditions = conditions + " AND GP_EndCityID=@EndCityId";
                parameters.Add(new SqlParameter("@EndCityId", endCityId));
            }
            sql = sql + conditions;
            return OleDbHelper.ExecuteDataset(CommandType.Text, sql, parameters.ToArray());
        }
    }
}
