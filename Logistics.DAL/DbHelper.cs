/*
 * Runs raw ADO.NET commands on the connection of the NHibernate session from NHHelper, so SQL
 * text, stored procedures and DataAdapter updates share that connection. Commands are built by
 * GetSqlStringCommond or GetSPCommond, which fetch the session again when the cached connection is
 * null or closed. Each command is enlisted in NHHelper.Instance.GetTransaction() before it runs.
 * Two private DbDataAdapter subclasses expose Fill and FillSchema to turn readers into DataTables.
 * The Execute and GetDataTable methods dispose their command when done, while GetSPCommond leaves
 * disposal to its caller.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using NHibernate;
using System.Data.Common;
using log4net;
using NHibernate.SqlCommand;
using NHibernate.Dialect;

namespace Logistics.DAL
{
	public class DbHelper
	{
		private ILog log = LogManager.GetLogger(typeof(Logistics.DAL.DbHelper));
	
		/// <summary>
		/// Session and connection are cached per instance and refreshed by the command builders
		/// whenever the connection is null or closed.
		/// </summary>
		private ISession session = null;
		private IDbConnection connection = null;

		public DbHelper()
		{
			// Any failure to get the session is logged with its stack trace only and then rethrown
			// unchanged.
			try
			{
				session = NHHelper.Instance.GetSession();
				connection = session.Connection;
			}
			catch (Exception ex)
			{
				this.log.Error(ex.StackTrace);
				throw;
			}
		}

		/// <summary>
		/// 执行没有返回结果集的SQL语句
		/// </summary>
		/// <param name="sqlString">SQL语句</param>
		/// <returns>执行SQL所受影响的行数</returns>
		public int ExecuteNoQuery(string sqlString)
		{
			using (IDbCommand dbCommand = GetSqlStringCommond(sqlString))
			{	
				// Enlisting attaches the command to the session's current transaction; on SQL
				// Server a command issued on a connection with a pending local transaction must
				// carry that transaction to run.
				NHHelper.Instance.GetTransaction().Enlist((System.Data.Common.DbCommand)dbCommand);
				return dbCommand.ExecuteNonQuery();
			}
		}

		public int ExecuteNoQueryForSP(string spName)
		{
			using (IDbCommand dbCommand = GetSPCommond(spName))
			{
				// GetSPCommond(string) does not enlist, so this method enlists the command itself
				// before running it.
				NHHelper.Instance.GetTransaction().Enlist((System.Data.Common.DbCommand)dbCommand);
				return dbCommand.ExecuteNonQuery();
			}
		}

		public int ExecuteNoQuery(string sqlString, SqlParameter[] paramCol)
		{
			IDbCommand dbCommand = GetSqlStringCommond(sqlString);
			try
			{
				NHHelper.Instance.GetTransaction().Enlist((System.Data.Common.DbCommand)dbCommand);
			
				foreach (SqlParameter par in paramCol)
				{
					// Each parameter is cloned because a SqlParameter can belong to only one
					// parameter collection at a time; this leaves the caller's array free for
					// reuse.
					dbCommand.Parameters.Add((SqlParameter)((ICloneable)par).Clone());
				}

				return dbCommand.ExecuteNonQuery();
			}
			finally
			{
				if (dbCommand != null)
					dbCommand.Dispose();
			}
		}

		// Use DataAdapter update DataTable
		public void UpdateDataTable(DataTable dataTable, string selectSql)
		{
			// Logs each row's RowState at debug level; the adapter's Update below acts only on
			// Added, Modified and Deleted rows.
			for (int i = 0; i < dataTable.Rows.Count; i++)
			{
				DataRow dr = dataTable.Rows[i];
				this.log.Debug("dr.RowState=" + dr.RowState);
			}

			try
			{
				// GetDataAdapter returns null for any dialect other than MsSql2000Dialect, so the
				// first property assignment below throws and the outer catch rolls back.
				SqlDataAdapter dataAdapter = (SqlDataAdapter)this.GetDataAdapter();
				try
				{
					dataAdapter.SelectCommand = new SqlCommand(selectSql, (SqlConnection)NHHelper.Instance.GetSession().Connection);
					// SqlCommandBuilder derives the insert, update and delete commands from
					// selectSql, so that query must return the table's primary key.
					// OverwriteChanges makes the generated update and delete match rows by key
					// alone, so the last writer wins.
					SqlCommandBuilder cb = new SqlCommandBuilder();
					cb.ConflictOption = System.Data.ConflictOption.OverwriteChanges;
					cb.DataAdapter = dataAdapter;
					// The select command is enlisted before the Get*Command calls because the
					// builder executes it to read the table schema.
					NHHelper.Instance.GetTransaction().Enlist(dataAdapter.SelectCommand);

					dataAdapter.DeleteCommand = cb.GetDeleteCommand();
					dataAdapter.UpdateCommand = cb.GetUpdateCommand();
					dataAdapter.InsertCommand = cb.GetInsertCommand();
					// The generated commands are enlisted too, so every row change runs inside the
					// session's transaction.
					NHHelper.Instance.GetTransaction().Enlist(dataAdapter.UpdateCommand);
					NHHelper.Instance.GetTransaction().Enlist(dataAdapter.InsertCommand);
					NHHelper.Instance.GetTransaction().Enlist(dataAdapter.DeleteCommand);
				
					dataAdapter.Update(dataTable);
				}
				finally
				{
					if (dataAdapter != null)
						dataAdapter.Dispose();
				}
			}
			catch (Exception)
			{
				// Any failure rolls back the whole NHibernate transaction, not just this table's
				// changes, and then rethrows.
				NHHelper.Instance.RollbackTransaction();
				throw;
			}
		}

		// inner class
		private class DataTableFromDataReaderAdapter : DbDataAdapter
		{
			/// <summary>
			/// Exposes the protected DbDataAdapter.Fill overload that reads an open IDataReader
			/// into a new DataTable.
			/// </summary>
			public DataTable GetData(IDataReader reader)
			{
				DataTable dataTable = new DataTable();
				base.Fill(dataTable, reader);

				return dataTable;
			}
		}

		// inner class
		private class SchemaFromDataReaderAdapter : DbDataAdapter
		{
			public DataTable GetSchema(DataTable dt, IDbCommand selectCommand)
			{
				// FillSchema runs selectCommand again in schema-only mode and applies the source
				// schema (column types, keys, constraints) to the table that is passed in, which
				// is then returned.
				this.SelectCommand = (DbCommand)selectCommand;
				dt = this.FillSchema(dt, SchemaType.Source);

				return dt;
			}
		}

		/// <summary>
		/// 执行一条返回结果集的SQL语句，返回的结果集放在DataTable中
		/// </summary>
		/// <param name="sqlString">有返回结果集的SQL语句</param>
		public DataTable GetDataTable(string sqlString)
		{
			return GetDataTable(sqlString, false);
		}

		/// <summary>
		/// 执行一条返回结果集的SQL语句，返回的结果集放在DataTable中
		/// </summary>
		/// <param name="sqlString">有返回结果集的SQL语句</param>
		/// <param name="getSchema">指明是否需要返回方案信息</param>
		public DataTable GetDataTable(string sqlString, bool getSchema)
		{
			IDbCommand dbCommand = GetSqlStringCommond(sqlString);
			try
			{
				NHHelper.Instance.GetTransaction().Enlist((System.Data.Common.DbCommand)dbCommand);
			
				DataTable dataTable = null;

				// The using block closes the reader before FillSchema runs, because a SQL Server
				// connection without multiple active result sets allows only one open reader.
				using (IDataReader reader = dbCommand.ExecuteReader())
				{
					DataTableFromDataReaderAdapter adapter = new DataTableFromDataReaderAdapter();

					dataTable = adapter.GetData(reader);
				}

				// With getSchema true the SQL runs twice: once for the data and once by FillSchema
				// for the schema, which is merged into the already filled table.
				if (getSchema)
				{
					SchemaFromDataReaderAdapter adapter = new SchemaFromDataReaderAdapter();

					return adapter.GetSchema(dataTable, dbCommand);
				}
				else
				{
					return dataTable;
				}
			}
			finally
			{
				if (dbCommand != null)
					dbCommand.Dispose();
			}
		}

		public DataTable GetDataTable(string sqlString, ArrayList paramCol)
		{
			return GetDataTable(sqlString, paramCol, false);
		}

		public DataTable GetDataTable(string sqlString, ArrayList paramCol, bool getSchema)
		{
			IDbCommand dbCommand = GetSqlStringCommond(sqlString);
			try
			{
				int count = paramCol.Count;
				for (int i = 0; i < count; i++)
				{
					// The caller's parameter objects are added directly, not cloned, so they
					// remain in this command's collection afterwards.
					dbCommand.Parameters.Add(paramCol[i]);
				}

				DataTable dataTable = null;

				NHHelper.Instance.GetTransaction().Enlist((System.Data.Common.DbCommand)dbCommand);
				using (IDataReader reader = dbCommand.ExecuteReader())
				{
					DataTableFromDataReaderAdapter adapter = new DataTableFromDataReaderAdapter();

					dataTable = adapter.GetData(reader);
				}

				if (getSchema)
				{
					SchemaFromDataReaderAdapter adapter = new SchemaFromDataReaderAdapter();

					return adapter.GetSchema(dataTable, dbCommand);
				}
				else
				{
					return dataTable;
				}
			}
			finally
			{
				if (dbCommand != null)
					dbCommand.Dispose();
			}
		}

		/// <summary>
		/// 返回结果集中的第一行第一列，忽略其它行列
		/// </summary>
		/// <param name="sqlString">有返回结果集的SQL语句</param>
		public Object ExecuteScalar(string sqlString)
		{
			using (IDbCommand dbCommand = GetSqlStringCommond(sqlString))
			{
				NHHelper.Instance.GetTransaction().Enlist((System.Data.Common.DbCommand)dbCommand);

				// Returns null when the query yields no rows and DBNull.Value when the first cell
				// is null; unlike the parameter overload, DBNull is not mapped.
				return dbCommand.ExecuteScalar();
			}
		}

		/// <summary>
		/// 返回结果集中的第一行第一列，忽略其它行列
		/// </summary>
		/// <param name="sqlString">有返回结果集的SQL语句</param>
		public Object ExecuteScalar(string sqlString, ArrayList paramCol)
		{
			IDbCommand dbCommand = GetSqlStringCommond(sqlString);
			try
			{
				int count = paramCol.Count;
				for (int i = 0; i < count; i++)
				{
					dbCommand.Parameters.Add(paramCol[i]);
				}

				NHHelper.Instance.GetTransaction().Enlist((System.Data.Common.DbCommand)dbCommand);
				Object obj = dbCommand.ExecuteScalar();
				// DBNull is mapped to null, so callers see one "no value" result whether there
				// were no rows or the first cell was null.
				if (obj == System.DBNull.Value)
					return null;

				return obj;
			}
			finally
			{
				if (dbCommand != null)
					dbCommand.Dispose();
			}
		}

		/// <summary>
		/// 执行sp
		/// </summary>
		/// <param name="spName">sp名称</param>
		/// <param name="paramCol">sp参数</param>
		public DataTable GetDataTableForSP(string spName, ArrayList paramCol)
		{
			IDbCommand dbCommand = GetSPCommond(spName);
			try
			{			
				// Each element is cast to SqlParameter, so a list holding any other type throws
				// InvalidCastException.
				foreach (SqlParameter par in paramCol)
				{
					dbCommand.Parameters.Add(par);
				}

				DataTable dataTable = null;
			
				NHHelper.Instance.GetTransaction().Enlist((System.Data.Common.DbCommand)dbCommand);
				using (IDataReader reader = dbCommand.ExecuteReader())
				{
					DataTableFromDataReaderAdapter adapter = new DataTableFromDataReaderAdapter();
				
					dataTable = adapter.GetData(reader);
				}

				return dataTable;
			}
			finally
			{
				if (dbCommand != null)
					dbCommand.Dispose();
			}
		}

		/// <summary>
		/// 创建一个T_SQL调用存储过程的IDbCommond对象
		/// </summary>
		/// <param name="spName">存储过程的名称</param>
		/// <param name="paramCol">参数集合</param>
		public IDbCommand GetSPCommond(string spName, ArrayList paramCol)
		{
			if (connection == null || connection.State == System.Data.ConnectionState.Closed)
			{
				session = NHHelper.Instance.GetSession();
				connection = session.Connection;
			}

			IDbCommand dbCommand = connection.CreateCommand();

			dbCommand.CommandText = spName;
			dbCommand.CommandType = CommandType.StoredProcedure;

			foreach (SqlParameter par in paramCol)
			{
				dbCommand.Parameters.Add(par);
			}

			// Unlike the one-argument overload, this one enlists the command before returning it,
			// and the caller owns the command and must dispose it.
			NHHelper.Instance.GetTransaction().Enlist((System.Data.Common.DbCommand)dbCommand);
			return dbCommand;
		}

		/// <summary>
		/// 创建一个T_SQL调用存储过程的IDbCommond对象
		/// </summary>
		/// <param name="spName">存储过程的名称</param>
		public IDbCommand GetSPCommond(string spName)
		{
			if (connection == null || connection.State == System.Data.ConnectionState.Closed)
			{
				session = NHHelper.Instance.GetSession();
				connection = session.Connection;
			}

			IDbCommand dbCommand = connection.CreateCommand();

			dbCommand.CommandText = spName;
			dbCommand.CommandType = CommandType.StoredProcedure;

			return dbCommand;
		}

		//创建一个IDbCommond对象
		private IDbCommand GetSqlStringCommond(string sqlQuery)
		{
			// Reacquires the session when the cached connection is missing or closed, so the
			// command always runs on the connection the current session holds.
			if (connection == null || connection.State == System.Data.ConnectionState.Closed)
			{
				session = NHHelper.Instance.GetSession();
				connection = session.Connection;
			}

			IDbCommand cmd = connection.CreateCommand();
			cmd.CommandText = sqlQuery;
			cmd.CommandType = CommandType.Text;

			return cmd;
		}

		private DataAdapter GetDataAdapter()
		{
			// Chooses the adapter by the dialect's full type name: only a name containing
			// MsSql2000Dialect yields a SqlDataAdapter, and any other dialect gives null.
			ISessionFactory factory = session.SessionFactory;
			Dialect dialect = ((NHibernate.Engine.ISessionFactoryImplementor)factory).Dialect;
			string name = dialect.GetType().FullName;

			DataAdapter adapter = null;
			if (name.IndexOf("MsSql2000Dialect") >= 0)
			{
				adapter = new SqlDataAdapter();
			}
			// 其它数据库暂时不支持

			return adapter;
		}
	}
}
