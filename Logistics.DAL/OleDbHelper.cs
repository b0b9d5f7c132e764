using System;
using System.Data;
using System.Collections.Generic;
using System.Data.SqlClient;
using Logistics.Model;
using NHibernate;
using System.Text;
using Logistics.SystemFramework;

namespace Logistics.DAL
{
    /// <summary>
    /// The OleDbHelper class is intended to encapsulate high performance, 
    /// scalable best practices for common uses of SqlClient.
    /// </summary>
    public abstract class OleDbHelper
    {
        #region 构造函数
        // Since this class provides only static methods, make the default constructor private to prevent 
        // instances from being created with "new OleDbHelper()".
        private OleDbHelper() { }
        #endregion  CONSTRUCTOR

        /// <summary>
        /// 配置的数据库连接字符串
        /// </summary>
        public static string ConnectionStringOA
        {
            // This is the same "Logistics" connection string that the NHibernate session factory
            // uses.
            get { return NHHelper.ConnectionString; }
        }

        #region 公用方法
        /// <summary>
        /// Add parameter array to the command.
        /// </summary>
        /// <param name="command">A valid SqlCommand object</param>
        /// <param name="commandParameters">An array of SqlParameters to be added to command</param>
        private static void AttachParameters(SqlCommand command, SqlParameter[] commandParameters)
        {
            if (command == null) throw new ArgumentNullException("command");
            // A null array means the command takes no parameters.
            if (commandParameters == null) return;

            foreach (SqlParameter p in commandParameters)
            {
                // Null entries in the array are skipped, not added.
                if (p == null) continue;
                // Check for input value with no value assigned
                if (p.Direction == ParameterDirection.InputOutput ||
                     p.Direction == ParameterDirection.Input)
                {
                    // Any input value that is null or whose string form is empty is sent as SQL
                    // NULL. For example, new SqlParameter("@name", "") stores NULL, never ''.
                    if (p.Value == null || p.Value.ToString() == string.Empty)
                    {
                        p.Value = DBNull.Value;
                    }

                    // For these numeric and binary types, whitespace-only values also become NULL.
                    // For example, " " for a BigInt parameter is sent as NULL.
                    if (p.SqlDbType == SqlDbType.BigInt || p.SqlDbType == SqlDbType.Decimal || p.SqlDbType == SqlDbType.SmallInt || p.SqlDbType == SqlDbType.TinyInt
                        || p.SqlDbType == SqlDbType.VarBinary)
                    {
                        if (p.Value == null || p.Value.ToString().Trim().Length == 0)
                        {
                            p.Value = DBNull.Value;

                        }
                    }
                }
                // Output and return-value parameters are added without any change to their values.
                command.Parameters.Add(p);
            }
        }

        /// <summary>
        /// Assign an array of values to the SqlParameters in the SqlParameter array.
        /// </summary>
        /// <param name="commandParameters">Array of SqlParameters to be assigned values</param>
        /// <param name="parameterValues">Array of objects holding the values to be assigned</param>
        private static void AssignParameterValues(SqlParameter[] commandParameters, object[] parameterValues)
        {
            // A null array on either side is a silent no-op, and the parameters keep their current
            // values.
            if ((commandParameters == null) || (parameterValues == null))
            {
                // Do nothing if we get no data
                return;
            }

            // We must have the same number of values as we pave parameters to put them in
            if (commandParameters.Length != parameterValues.Length)
            {
                // Values are matched to parameters by position, so the counts must be equal. Three
                // parameters with two values throws.
                throw new ArgumentException("Parameter count does not match Parameter Value count.");
            }

            // Iterate through the SqlParameters, assigning the values from the corresponding position in the 
            // value array
            for (int i = 0, j = commandParameters.Length; i < j; i++)
            {
                // If the current array value derives from IDbDataParameter, then assign its Value property
                if (parameterValues[i] is IDbDataParameter)
                {
                    // Only the Value of a passed IDbDataParameter is copied. Its name, type and
                    // direction are ignored.
                    IDbDataParameter paramInstance = (IDbDataParameter)parameterValues[i];
                    if (paramInstance.Value == null)
                    {
                        commandParameters[i].Value = DBNull.Value;
                    }
                    else
                    {
                        commandParameters[i].Value = paramInstance.Value;
                    }
                }
                else if (parameterValues[i] == null)
                {
                    // Null becomes DBNull because a SqlParameter whose Value is null is treated as
                    // not supplied at all.
                    commandParameters[i].Value = DBNull.Value;
                }
                else
                {
                    commandParameters[i].Value = parameterValues[i];
                }
            }
        }

        /// <summary>
        /// Prepare a command for execution
        /// </summary>
        /// <param name="command">SqlCommand object to be prepared</param>
        /// <param name="connection">SqlConnection on which to perform the command</param>
        /// <param name="commandType">The CommandType (stored procedure, text, etc.)</param>
        /// <param name="commandText">The stored procedure name or T-SQL command</param>
        /// <param name="commandParameters">An array of SqlParameters to be associated with the command or 'null' if no parameters are required</param>
        private static void PrepareCommand(SqlCommand command, SqlConnection connection, CommandType commandType, string commandText, SqlParameter[] commandParameters)
        {
            if (command == null) throw new ArgumentNullException("command");
            // An empty command text is rejected with ArgumentNullException, the same as null.
            if ((commandText == null || commandText.Length == 0)) throw new ArgumentNullException("commandText");

            // Associate the connection with the command
            command.Connection = connection;
           
            // Set the command text (stored procedure name or SQL statement)
            command.CommandText = commandText;
            // SqlClient will not run a command on a connection that has a pending local
            // transaction unless the command carries that transaction. Enlisting ties raw SQL to
            // the open NHibernate transaction, so it commits or rolls back together with the
            // session's work.
            ITransaction transaction = NHHelper.Instance.GetTransaction();
            if (transaction != null)
            {
                NHHelper.Instance.GetTransaction().Enlist(command);
            }
            // Set the command type
            command.CommandType = commandType;

            // Attach the command parameters if they are provided
            if (commandParameters != null)
            {
                // Parameters are attached only after the transaction has been set. Null and empty
                // values are converted to DBNull during this step.
                AttachParameters(command, commandParameters);
            }
        }
        #endregion 公用方法

        #region ExecuteNonQuery

        /// <summary>
        /// Execute a SqlCommand (that returns no resultset) without parameters.
        /// </summary>
        /// <param name="commandType">The CommandType (stored procedure, text, etc.)</param>
        /// <param name="commandText">The stored procedure name or T-SQL command</param>
        /// <returns>An int representing the number of rows affected by the command</returns>
        public static int ExecuteNonQuery(CommandType commandType, string commandText)
        {
            // The cast selects the params overload with a null array, which means no parameters.
            return ExecuteNonQuery(commandType, commandText, (SqlParameter[])null);
        }

        /// <summary>
        /// Execute a SqlCommand (that returns no resultset) using the provided SqlParameters.
        /// </summary>
        /// <remarks>
        /// e.g.:  
        ///  int result = ExecuteNonQuery(CommandType.StoredProcedure, "PublishOrders", new SqlParameter("@prodid", 24));
        /// </remarks>
        /// <param name="commandType">The CommandType (stored procedure, text, etc.)</param>
        /// <param name="commandText">The stored procedure name or T-SQL command</param>
        /// <param name="commandParameters">An array of SqlParamters used to execute the command</param>
        /// <returns>An int representing the number of rows affected by the command</returns>
        public static int ExecuteNonQuery(CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            // Runs on the connection of the current NHibernate session, so it shares that
            // session's transaction. The connection is neither opened nor closed here. If the
            // connection is not a SqlConnection, the cast gives null and the next overload throws
            // ArgumentNullException.
            SqlConnection connection = NHHelper.Instance.GetSession().Connection as SqlConnection;
            return ExecuteNonQuery(connection, commandType, commandText, commandParameters);
        }

        /// <summary>
        /// Execute a SqlCommand (that returns no resultset) using the provided SqlParameters.
        /// </summary>
        /// <remarks>
        /// e.g.:  
        ///  int result = ExecuteNonQuery(conn, CommandType.StoredProcedure, "PublishOrders", new SqlParameter("@prodid", 24));
        /// </remarks>
        /// <param name="connection">A valid SqlConnection</param>
        /// <param name="commandType">The CommandType (stored procedure, text, etc.)</param>
        /// <param name="commandText">The stored procedure name or T-SQL command</param>
        /// <param name="commandParameters">An array of SqlParamters used to execute the command</param>
        /// <returns>An int representing the number of rows affected by the command</returns>
        public static int ExecuteNonQuery(SqlConnection connection, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            // The connection must already be open, because ExecuteNonQuery does not open it.
            if (connection == null) throw new ArgumentNullException("connection");
            // Create a command and prepare it for execution
            SqlCommand cmd = new SqlCommand();
            PrepareCommand(cmd, connection, commandType, commandText, commandParameters);

            // Finally, execute the command
            int retval = cmd.ExecuteNonQuery();

            // Detach the SqlParameters from the command object, so they can be used again
            cmd.Parameters.Clear();
            return retval;
        }
        #endregion  ExecuteNonQuery

        #region ExecuteDataset
        /// <summary>
        /// Execute a SqlCommand that returns a resultset on the current session's connection without parameters.
        /// </summary>
        /// <param name="commandType">The CommandType (stored procedure, text, etc.)</param>
        /// <param name="commandText">The stored procedure name or T-SQL command</param>
        /// <returns>A dataset containing the resultset generated by the command</returns>
        public static DataSet ExecuteDataset( CommandType commandType, string commandText)
        {
            return ExecuteDataset(commandType, commandText, (SqlParameter[])null);
        }

        /// <summary>
        /// Execute a SqlCommand that returns a resultset on the current session's connection 
        /// using the provided parameters.
        /// </summary>
        /// <remarks>
        /// e.g.:  
        ///  DataSet ds = ExecuteDataset(CommandType.StoredProcedure, "PublishOrders", new SqlParameter("@prodid", 24));
        /// </remarks>
        /// <param name="commandType">The CommandType (stored procedure, text, etc.)</param>
        /// <param name="commandText">The stored procedure name or T-SQL command</param>
        /// <param name="commandParameters">An array of SqlParamters used to execute the command</param>
        /// <returns>A dataset containing the resultset generated by the command</returns>
        public static DataSet ExecuteDataset( CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            // Like ExecuteNonQuery, this uses the session's connection and joins its open
            // transaction.
            SqlConnection conn = NHHelper.Instance.GetSession().Connection as SqlConnection;
            return ExecuteDataset(conn, commandType, commandText, commandParameters);
        }
       
        /// <summary>
        /// Execute a SqlCommand that returns a resultset against the specified SqlConnection 
        /// using the provided parameters.
        /// </summary>
        /// <remarks>
        /// e.g.:  
        ///  DataSet ds = ExecuteDataset(conn, CommandType.StoredProcedure, "PublishOrders", new SqlParameter("@prodid", 24));
        /// </remarks>
        /// <param name="connection">A valid SqlConnection</param>
        /// <param name="commandType">The CommandType (stored procedure, text, etc.)</param>
        /// <param name="commandText">The stored procedure name or T-SQL command</param>
        /// <param name="commandParameters">An array of SqlParamters used to execute the command</param>
        /// <returns>A dataset containing the resultset generated by the command</returns>
        public static DataSet ExecuteDataset(SqlConnection connection, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            if (connection == null) throw new ArgumentNullException("connection");

            // Create a command and prepare it for execution
            SqlCommand cmd = new SqlCommand();
            
            PrepareCommand(cmd, connection, commandType, commandText, commandParameters);
           
            // Create the DataAdapter & DataSet
            using (SqlDataAdapter da = new SqlDataAdapter(cmd))
            {
                // Fill leaves an already open connection open. It opens and then closes the
                // connection only when it finds it closed.
                DataSet ds = new DataSet();

                // Fill the DataSet using default values for DataTable names, etc
                da.Fill(ds);

                // Detach the SqlParameters from the command object, so they can be used again
                cmd.Parameters.Clear();

                // Return the dataset
                return ds;
            }
        }
        /// <summary>
        /// 查询分页
        /// </summary>
        /// <returns></returns>
        public static DataSet PageList(string tblName, string fldName, int pageSize, int pageIndex, string fldSort, bool Sort, string strCondition, string ID,   SqlParameter [] parms)
        {
            // An empty field list selects every column.
            if (string.IsNullOrEmpty(fldName))
                fldName = "*";
            // Only exactly 0 falls back to the configured page size. A negative value is used as
            // given.
            if (pageSize == 0)
                pageSize = LogisticsConfiguration.PageSize;
            // ROW_NUMBER needs an ORDER BY, so the ID column is used when no sort column is given.
            if (string.IsNullOrEmpty(fldSort))
                fldSort = ID;
            // " desc " is appended to the whole sort text, so with "a,b" only b is reversed and a
            // stays ascending.
            if (Sort)
                fldSort += " desc ";
            // pageIndex is 1-based. With pageSize 20 and pageIndex 3 the rows kept are 41 to 60,
            // and pageIndex 0 asks for -19 to 0, which returns nothing. strCondition follows
            // "where 1=1", so it must start with "and". The rowNum column also appears in the
            // result.
            StringBuilder sqlPage = new StringBuilder("select * from (select ROW_NUMBER() OVER(ORDER BY " + fldSort + ")  as rowNum," + fldName + " from "+ tblName + " where 1=1 " + strCondition + ") as a where rowNum between " + ((pageSize * (pageIndex - 1)) + 1) + " and " + (pageSize * pageIndex));
            // parms may be null. Its entries fill the placeholders used inside strCondition.
            return ExecuteDataset(CommandType.Text, sqlPage.ToString(), parms);
        }
        #endregion  ExecuteDataset

        #region ExecuteReader

        /// <summary>
        /// Create and prepare a SqlCommand, and call ExecuteReader.
        /// </summary>
        /// <exception cref="System.Exception">连接异常.</exception>
        /// <param name="commandType">The CommandType (stored procedure, text, etc.)</param>
        /// <param name="commandText">The stored procedure name or T-SQL command</param>
        /// <returns>A SqlDataReader containing the results</returns>
        public static SqlDataReader ExecuteReader(CommandType commandType, string commandText)
        {
            return ExecuteReader(commandType, commandText, (SqlParameter[])null);
        }
        /// <summary>
        /// Create and prepare a SqlCommand, and call ExecuteReader.
        /// </summary>
        /// <exception cref="System.Exception">连接异常.</exception>
        /// <param name="commandType">The CommandType (stored procedure, text, etc.)</param>
        /// <param name="commandText">The stored procedure name or T-SQL command</param>
        /// <param name="commandParameters">An array of SqlParameters to associate with the command or 'null' if no parameters are required</param>
        /// <returns>A SqlDataReader containing the results</returns>
        public static SqlDataReader ExecuteReader(CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            // Pass through the call to the private overload using the session's connection.
            SqlConnection conn = NHHelper.Instance.GetSession().Connection as SqlConnection;
            // The reader is returned still open and the connection stays open. Close the reader
            // before running another command on this session's connection, because a SqlConnection
            // allows one open reader at a time unless MARS is enabled.
            return ExecuteReader(conn, commandType, commandText, commandParameters);

        }

        /// <summary>
        /// Create and prepare a SqlCommand, and call ExecuteReader.
        /// </summary>
        /// <remarks>
        /// The connection is owned by the caller and is left open.
        /// </remarks>
        /// <exception cref="System.Exception">连接异常.</exception>
        /// <param name="connection">A valid SqlConnection, on which to execute this command</param>
        /// <param name="commandType">The CommandType (stored procedure, text, etc.)</param>
        /// <param name="commandText">The stored procedure name or T-SQL command</param>
        /// <param name="commandParameters">An array of SqlParameters to associate with the command or 'null' if no parameters are required</param>
        /// <returns>A SqlDataReader containing the results</returns>
        private static SqlDataReader ExecuteReader(SqlConnection connection, CommandType commandType, string commandText, SqlParameter[] commandParameters)
        {

            // Create a command and prepare it for execution
            SqlCommand cmd = new SqlCommand();

            try
            {
                PrepareCommand(cmd, connection, commandType, commandText, commandParameters);
                //execute the command & return the results    
                return cmd.ExecuteReader();
            }
            catch
            {
                throw;
            }
        }
        #endregion  ExecuteReader

        #region CreateCommand

        /// <summary>
        /// create sqlcommand
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="list"></param>
        /// <returns></returns>
        public static SqlCommand CreateCommand(String sql, List<SqlParameter> list)
        {
            // Unlike PrepareCommand, the CreateCommand builders neither enlist the command in the
            // current transaction nor turn null or empty values into DBNull. While a transaction
            // is open, the caller must set cmd.Transaction.
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.Text;
            cmd.Connection = NHHelper.Instance.GetSession().Connection as SqlConnection;
            cmd.CommandText = sql;
            // A null list throws here.
            foreach (SqlParameter parameter in list)
            {
                cmd.Parameters.Add(parameter);
            }
            return cmd;
        }
        public static SqlCommand CreateCommand(String sql, SqlParameter[] list)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.Text;
            cmd.Connection = NHHelper.Instance.GetSession().Connection as SqlConnection;
            cmd.CommandText = sql;
            // AddRange throws ArgumentNullException when list is null.
            cmd.Parameters.AddRange(list);
            return cmd;
        }
        public static SqlCommand CreateCommand(string sql)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.Text;
            cmd.Connection = NHHelper.Instance.GetSession().Connection as SqlConnection;
            cmd.CommandText = sql;
            return cmd;
        }
        #endregion

        /// <summary>
        ///  Create a SqlCommand that can be used for a stored procedure.
        /// </summary>
        /// <remarks>
        ///  This method will query the database to discover the parameters for the 
        ///  stored procedure (the first time each stored procedure is called), and assign
        ///  the source columns based on parameter order.
        ///  
        ///  This method will NOT open or close the connection, that is the responsibility
        ///  of the caller, e.g.
        ///  
        ///  SqlCommand command  = CreateCommandSP(...);
        ///  command.Connection.Open();
        ///  try 
        ///  {
        ///      command.ExecuteNonQuery();
        ///  }
        ///  finally
        ///  {
        ///      if( command.Connection.State == ConnectionState.Open )
        ///         command.Connection.Close();
        ///  }
        ///  
        /// </remarks>
        /// <exception cref="ArgumentNullException">
        ///  Thrown if the connection object is null or the spName is null or empty
        /// </exception>
        /// <param name="connection">A valid SqlConnection object</param>
        /// <param name="spName">The name of the stored prcedure</param>
        /// <param name="sourceColumns">An array of Strings indicating the name of the source columns the parameters are mapped to</param>
        /// <returns>A SqlCommand object ready to execute</returns>
        public static SqlCommand CreateCommandSP(SqlConnection connection, String spName, params String[] sourceColumns)
        {
            if (connection == null) throw new ArgumentNullException("connection");
            // An empty name is rejected with ArgumentNullException, the same as null.
            if ((spName == null || spName.Length == 0)) throw new ArgumentNullException("spName");

            // Create a SqlCommand
            SqlCommand cmd = new SqlCommand(spName, connection);
            cmd.CommandType = CommandType.StoredProcedure;

            // If we receive parameter values, we need to figure out where they go
            if ((sourceColumns != null) && (sourceColumns.Length > 0))
            {
                // Pull the parameters for this stored procedure from the parameter cache (or discover them & populate the cache)
                SqlParameter[] commandParameters = SqlHelperParameterCache.GetSpParameterSet(connection, spName);

                // Set the parameters values
                for (int index = 0; index < sourceColumns.Length; index++)
                    commandParameters[index].SourceColumn = sourceColumns[index];
                // Column names map to the procedure's parameters by position. More names than
                // parameters throws IndexOutOfRangeException, and fewer leaves the trailing
                // parameters with no SourceColumn. With no names, the command gets no parameters
                // at all.
                AttachParameters(cmd, commandParameters);
            }

            return cmd;
        }
        internal static int GetTotalCount(string sql)
        {
            // The query becomes a derived table, so it must be valid as one. In SQL Server that
            // rules out ORDER BY unless TOP is used.
            string totalsql = "SELECT ISNULL(COUNT(*),0) FROM (" + sql + ") AS tmpTable";
            // Goes through ExecuteScalar, so it runs on the session connection inside any open
            // transaction.
            return Convert.ToInt32(ExecuteScalar(CommandType.Text, totalsql));

        }
        internal static int GetTotalCount(string sql, List<SqlParameter> parms)
        {
            // This overload goes through NHibernate's own SQL query instead of a SqlCommand.
            string totalsql = "SELECT theCount=ISNULL(COUNT(*),0) FROM (" + sql + ") AS tmpTable";
            ISQLQuery query = NHHelper.Instance.GetSession().CreateSQLQuery(totalsql);
            foreach (SqlParameter p in parms)
            {
                // Every "@" is stripped from the name, so "@id" is set as "id". NHibernate matches
                // only its ":id" placeholder syntax, so the query text must use that form.
                query.SetParameter(p.ParameterName.Replace("@", ""), p.Value);
            }
            return query.UniqueResult<int>();
        }

        #region ExecuteScalar
        /// <summary>
        /// Execute a SqlCommand that returns a 1x1 resultset on the current session's connection without parameters.
        /// </summary>
        /// <param name="commandType">The CommandType (stored procedure, text, etc.)</param>
        /// <param name="commandText">The stored procedure name or T-SQL command</param>
        /// <returns>An object that should be converted to the expected type using Convert.To{Type}</returns>
        public static object ExecuteScalar(CommandType commandType, string commandText)
        {
            return ExecuteScalar(commandType, commandText, (SqlParameter[])null);
        }

        /// <summary>
        /// Execute a SqlCommand that returns a 1x1 resultset on the current session's connection 
        /// using the provided parameters.
        /// </summary>
        /// <remarks>
        /// e.g.:  
        ///  Object obj = ExecuteScalar(CommandType.StoredProcedure, "PublishOrders", new SqlParameter("@prodid", 24));
        /// </remarks>
        /// <param name="commandType">The CommandType (stored procedure, text, etc.)</param>
        /// <param name="commandText">The stored procedure name or T-SQL command</param>
        /// <param name="commandParameters">An array of SqlParamters used to execute the command</param>
        /// <returns>An object that should be converted to the expected type using Convert.To{Type}</returns>
        public static object ExecuteScalar(CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            // Uses the session's connection, and through PrepareCommand joins its open
            // transaction.
            SqlConnection connection = NHHelper.Instance.GetSession().Connection as SqlConnection;
            return ExecuteScalar(connection, commandType, commandText, commandParameters);
        }
        /// <summary>
        /// Execute a SqlCommand that returns a 1x1 resultset against the specified SqlConnection 
        /// using the provided parameters.
        /// </summary>
        /// <remarks>
        /// e.g.:  
        ///  Object obj = ExecuteScalar(conn,CommandType.StoredProcedure, "PublishOrders", new SqlParameter("@prodid", 24));
        /// </remarks>
        /// <param name="connection">A valid SqlConnection</param>
        /// <param name="commandType">The CommandType (stored procedure, text, etc.)</param>
        /// <param name="commandText">The stored procedure name or T-SQL command</param>
        /// <param name="commandParameters">An array of SqlParamters used to execute the command</param>
        /// <returns>An object that should be converted to the expected type using Convert.To{Type}</returns>
        public static object ExecuteScalar(SqlConnection connection, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            // The connection must already be open. The result is null when the query returns no
            // rows, and DBNull when the first column holds NULL.
            if (connection == null) throw new ArgumentNullException("connection");

            // Create a command and prepare it for execution
            SqlCommand cmd = new SqlCommand();
            PrepareCommand(cmd, connection, commandType, commandText, commandParameters);

            // Execute the command & return the results
            object retval = cmd.ExecuteScalar();

            // Detach the SqlParameters from the command object, so they can be used again
            cmd.Parameters.Clear();
            return retval;
        }
        #endregion
    }
}
