/*
 * Create, read, update and delete for the JB_线路信息 route table, holding start point, terminus,
 * distance and time limit. Unlike the other DAOs it does not derive from NHDAO. Every call goes
 * through OleDbHelper on the current session's connection, which enlists each command in the
 * session's transaction if one is open. Insert, Update and Delete report success as "at least one
 * row affected", GetLine returns null when the key is absent, and FindLine returns a DataSet.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Logistics.Model.InfoManage;
using Logistics.Utility;

namespace Logistics.DAL.InfoManage
{
	public class LineDAO
	{
        /// <summary>
        /// Returns true when the insert affected any row; the new PKID is not read back.
        /// </summary>
        public Boolean Insert(LineEntity lineData)
		{
			string cmdText = "Insert Into JB_线路信息(起点,终点,里程,抵运时间) values(@SectionStart,@Terminus,@Distance,@timeLimit)";
			// The string columns are sized at 100, so longer SectionStart or Terminus values are
			// cut to that size or rejected before they reach the table.
			SqlParameter[] parameters = {
					new SqlParameter("@SectionStart", SqlDbType.VarChar, 100),
					new SqlParameter("@Terminus", SqlDbType.VarChar, 100),
					new SqlParameter("@Distance", SqlDbType.Decimal),
                    new SqlParameter("@timeLimit", SqlDbType.Decimal)};
			// OleDbHelper turns a null or empty-string value into DBNull, so an empty SectionStart
			// is stored as NULL rather than "".
			parameters[0].Value = lineData.SectionStart;
			parameters[1].Value = lineData.Terminus;
			parameters[2].Value = lineData.Distance;
            parameters[3].Value = lineData.TimeLimit;
			
			int i=OleDbHelper.ExecuteNonQuery(CommandType.Text, cmdText, parameters);
			return i!=0;
		}

        /// <summary>
        /// Returns false when no row has lineData.PKID, so callers can tell a missing route from a
        /// successful update.
        /// </summary>
        public Boolean Update(LineEntity lineData)
        {
            string cmdText = "Update JB_线路信息 set 起点 = @SectionStart,终点 = @Terminus,里程 = @Distance,抵运时间 = @timeLimit where PKID = @PKID";
            SqlParameter[] parameters = {
					new SqlParameter("@SectionStart", SqlDbType.VarChar, 100),
					new SqlParameter("@Terminus", SqlDbType.VarChar, 100),
					new SqlParameter("@Distance", SqlDbType.Decimal),
                    new SqlParameter("@timeLimit", SqlDbType.Decimal),
					new SqlParameter("@PKID", SqlDbType.Int)};
            parameters[0].Value = lineData.SectionStart;
            parameters[1].Value = lineData.Terminus;
            parameters[2].Value = lineData.Distance;
            parameters[3].Value = lineData.TimeLimit;
			parameters[4].Value = lineData.PKID;

            int i=OleDbHelper.ExecuteNonQuery(CommandType.Text, cmdText, parameters);
            return i != 0;
        }

        /// <summary>
        /// Returns false when no row has that PKID.
        /// </summary>
        public Boolean Delete(int PKID)
        {
            string cmdText = "Delete from JB_线路信息 where PKID = @PKID";
            SqlParameter[] parameters = {
					new SqlParameter("@PKID", SqlDbType.Int)};
            parameters[0].Value = PKID;
            int i=OleDbHelper.ExecuteNonQuery(CommandType.Text, cmdText, parameters);
            return i != 0;
        }

        /// <summary>
        /// Returns null when no row matches. The PKID argument is passed into the entity because
        /// the SELECT does not read it back.
        /// </summary>
        public LineEntity GetLine(int PKID)
        {
            string cmdText = "select 起点,终点,里程,抵运时间 from JB_线路信息 where PKID = @PKID";
            SqlParameter[] parameters = {
					new SqlParameter("@PKID", SqlDbType.Int)};
            parameters[0].Value = PKID;

            LineEntity line = null;
            // Disposing the reader does not close the connection, because OleDbHelper runs
            // ExecuteReader without CloseConnection and the connection belongs to the session.
            using (SqlDataReader reader =OleDbHelper.ExecuteReader(CommandType.Text, cmdText, parameters))
            {
                if (reader.Read())
                    line = new LineEntity(
                        PKID,
                        reader["起点"].ToString(),
                        reader["终点"].ToString(),
                        Convert.ToDecimal(reader["里程"]),
                        Convert.ToDecimal(reader["抵运时间"]));
            }
            return line;
 
        }


        /// <summary>
        /// Both filters are optional substring matches. With neither given, where stays null and
        /// every route is returned, sorted by 起点.
        /// </summary>
        public DataSet FindLine(String sectionStart, String  terminus)
        {
            string where = null;
            List<SqlParameter> parameters = new List<SqlParameter>();
            if (!StringHelper.IsNullOrEmpty(sectionStart))
            {
                where = " where 起点 like @sectionStart";
                parameters.Add(new SqlParameter("@sectionStart", "%" + sectionStart + "%"));
            }
            if (!StringHelper.IsNullOrEmpty(terminus))
            {
                // Decides whether 终点 starts the WHERE clause or is joined to the 起点 condition with
                // "and".
                if (StringHelper.IsNullOrEmpty(where))
                    where = " where 终点 like @terminus";
                else
                    where = where + " and 终点 like @terminus";
                parameters.Add(new SqlParameter("@terminus", "%" + terminus + "%"));
            }
            string cmdText = "select PKID,起点,终点,里程,抵运时间 from JB_线路信息" + where + " Order By 起点";
            return OleDbHelper.ExecuteDataset(CommandType.Text, cmdText, parameters.ToArray());
        }

	}
}
