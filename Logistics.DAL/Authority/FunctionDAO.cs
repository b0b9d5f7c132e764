/*
 * Reads the U_功能表 function table in two ways. GetFunction runs raw SQL through OleDbHelper on the
 * current NHibernate session's connection and returns every row sorted by 页面功能. GetEntityByPath
 * instead uses the inherited NHibernate criteria query to look up one FunctionEntity by its Path.
 */
using Logistics.Model.Authority;
using System;
using System.Data;
using System.Data.SqlClient;
using NHibernate.Criterion;

namespace Logistics.DAL.Authority
{
	public class FunctionDAO:NHDAO<FunctionEntity,Int32>
	{
		private const string SQL_INSERT_FUNCTION="INSERT INTO U_功能表(页面功能,页面名称) VALUES (@functionName,@pageName)";
		private const string SQL_UPDATE_FUNCTION="UPDATE U_功能表 SET  页面功能 = @functionName, 页面名称 = @pageName WHERE (PKID = @PKID)";
		private const string SQL_DELETE_FUNCTION="DELETE  FROM U_功能表 WHERE (PKID = @PKID)";
		private const string SQL_SELECT_FUNCTION_SQL1="SELECT * FROM U_功能表 order by  页面功能 ASC";
		private const string SQL_SELECT_FUNCTION_SQL2="SELECT * FROM U_功能表 WHERE (PKID = @PKID)";

		#region 查询参数
		private const string FUNCTION_ID_PARM="@PKID";
		private const string FUNCTION_PARM="@functionName";
		private const string PAGE_PARM="@pageName";
		#endregion


		public DataSet GetFunction()
		{
			// No parameters are passed, so the sort order fixed in SQL_SELECT_FUNCTION_SQL1 is the
			// only shaping of the result.
			return OleDbHelper.ExecuteDataset(CommandType.Text,SQL_SELECT_FUNCTION_SQL1);
		}
        /// <summary>
        /// 根据路径得到一个实体
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public FunctionEntity GetEntityByPath(string path)
        {
            // The criterion compares Path for equality, so there is no partial or case-folding
            // match beyond what the database collation does.
            System.Collections.Generic.IList<FunctionEntity> list = GetByCriteria(NHibernate.Criterion.Restrictions.Eq("Path", path));
            // Returns null when no entity matches. When several share a path, only the first
            // returned is used, and no ordering is set here.
            if (list.Count > 0)
                return list[0];
            else
                return null;
        }		
	}
}
