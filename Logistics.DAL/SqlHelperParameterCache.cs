/*
 * Caches derived stored-procedure parameters per connection string and procedure name in a
 * synchronized Hashtable shared across the process. On a miss it asks the server for the parameter
 * list with SqlCommandBuilder.DeriveParameters, drops the return-value entry and stores the array.
 * Every call, hit or miss, returns fresh clones, so callers can set values without touching the
 * cached parameters.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;

namespace Logistics.DAL
{
    /// <summary>
    /// 存储过程参数的缓存：第一次向数据库查询存储过程的参数，以后返回缓存参数的副本。
    /// </summary>
    public sealed class SqlHelperParameterCache
    {
        private static readonly Hashtable paramCache = Hashtable.Synchronized(new Hashtable());

        private SqlHelperParameterCache() { }

        public static SqlParameter[] GetSpParameterSet(SqlConnection connection, string spName)
        {
            if (connection == null) throw new ArgumentNullException("connection");
            if (spName == null || spName.Length == 0) throw new ArgumentNullException("spName");

            // The key includes the whole connection string, so the same procedure reached through
            // another database or other credentials is derived separately.
            string key = connection.ConnectionString + ":" + spName;
            SqlParameter[] cached = (SqlParameter[])paramCache[key];
            // Two threads missing at once may both derive and store; the later write replaces the
            // earlier with an equivalent array. DeriveParameters needs an open connection.
            if (cached == null)
            {
                SqlCommand cmd = new SqlCommand(spName, connection);
                cmd.CommandType = CommandType.StoredProcedure;
                SqlCommandBuilder.DeriveParameters(cmd);
                // DeriveParameters lists @RETURN_VALUE first, so removing index 0 leaves only the
                // declared parameters.
                cmd.Parameters.RemoveAt(0); // @RETURN_VALUE
                cached = new SqlParameter[cmd.Parameters.Count];
                cmd.Parameters.CopyTo(cached, 0);
                // Clearing detaches the parameters from cmd; a SqlParameter can belong to only one
                // parameter collection at a time.
                cmd.Parameters.Clear();
                paramCache[key] = cached;
            }
            SqlParameter[] clone = new SqlParameter[cached.Length];
            for (int i = 0; i < cached.Length; i++)
            {
                clone[i] = (SqlParameter)((ICloneable)cached[i]).Clone();
            }
            return clone;
        }
    }
}
