/*
 * Maintains JB_City rows through the NHibernate base class. Deletes set the state to '作废', and
 * every lookup here ignores voided cities.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Logistics.Model.InfoManage;

namespace Logistics.DAL.InfoManage
{
    /// <summary>
    /// 城市（JB_City）的数据访问。删除为逻辑删除（CI_DataState='作废'）。
    /// </summary>
    public class CityDAO : NHDAO<CityEntity, long>
    {
        /// <summary>
        /// 删除城市：置为作废，引用它的员工、运单等不受影响
        /// </summary>
        /// <param name="id">城市主键</param>
        public void Delete(long id)
        {
            CityEntity entity = GetById(id);
            // An unknown ID is ignored without error.
            if (entity == null)
            {
                return;
            }
            entity.DataState = "作废";
            Update(entity);
        }

        /// <summary>
        /// 查询所有未作废的城市
        /// </summary>
        public DataSet Find()
        {
            // Null states count as not void, and rows come in CI_Order, then PKID order.
            string sql = "SELECT * FROM JB_City WHERE ISNULL(CI_DataState,'')<>'作废' ORDER BY CI_Order,PKID";
            return OleDbHelper.ExecuteDataset(CommandType.Text, sql);
        }

        /// <summary>
        /// 按城市名称取城市主键，没有则返回0
        /// </summary>
        public int GetCityID(string CityName)
        {
            // MIN(PKID) picks the lowest key when several live cities share a name. With no match,
            // MIN yields NULL, which becomes 0.
            string sql = "SELECT MIN(PKID) FROM JB_City WHERE CI_Name=@Name AND ISNULL(CI_DataState,'')<>'作废'";
            SqlParameter[] parms = { new SqlParameter("@Name", SqlDbType.VarChar, 50) };
            // A null name is sent as DBNull; CI_Name=NULL matches no row, so the result is 0.
            parms[0].Value = (object)CityName ?? DBNull.Value;
            object id = OleDbHelper.ExecuteScalar(CommandType.Text, sql, parms);
            return (id == null || id == DBNull.Value) ? 0 : Convert.ToInt32(id);
        }

        /// <summary>
        /// 是否已有同名的（未作废的）城市
        /// </summary>
        public bool ExistCityName(string name)
        {
            string sql = "SELECT COUNT(*) FROM JB_City WHERE CI_Name=@Name AND ISNULL(CI_DataState,'')<>'作废'";
            SqlParameter[] parms = { new SqlParameter("@Name", SqlDbType.VarChar, 50) };
            parms[0].Value = (object)name ?? DBNull.Value;
            // A voided city with this name does not count, so its name can be used again.
            return Convert.ToInt32(OleDbHelper.ExecuteScalar(CommandType.Text, sql, parms)) > 0;
        }
    }
}
