/*
 * Searches JB_中转公司信息表 by optional city and company name, each a substring LIKE match bound as a
 * parameter. The clauses are gathered first (null plus a string is that string) and appended after
 * WHERE 1=1, which lets each one begin with AND. With both inputs empty, every company is
 * returned.
 */
using System.Data;
using System.Data.SqlClient;
using Logistics.Utility;
using Logistics.Model.InfoManage;
using NHibernate;
using System.Collections.Generic;

namespace Logistics.DAL.InfoManage
{
    /// <summary>
    /// 中转公司信息表的数据访问类。
    /// </summary>
    public class TransferCorporationDAO : NHDAO<TransferCorporationEntity,int>
    {
        public DataSet FindCorporation(string city, string corporation)
        {
            string textCmd = null;
            List<SqlParameter> param = new List<SqlParameter>();
            if (!StringHelper.IsNullOrEmpty(city))
            {
                textCmd += " AND 城市 like '%' + @city + '%'";
                param.Add(new SqlParameter("@city", city));
            }

            if (!StringHelper.IsNullOrEmpty(corporation))
            {
                textCmd += " AND 公司名称 like '%' + @corporation + '%'";
                param.Add(new SqlParameter("@corporation", corporation));
            }

            textCmd = @"select PKID,城市,公司名称,联系电话,详细地址 from JB_中转公司信息表 WHERE 1=1 " + textCmd;

            return OleDbHelper.ExecuteDataset(CommandType.Text, textCmd, param.ToArray());
        }

    }
}
