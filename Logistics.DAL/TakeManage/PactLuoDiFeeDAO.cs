/*
 * Data access for contract 落地费 entries. AutoGenLuoDiFee collects the contract's end cities through
 * PactDAO and passes them as one comma-separated string to P_PactLuoDiFeeCalculate. It then maps
 * each returned row into a new, unsaved entity tied to that contract. GetLuoDiFeeGroupByPayment
 * totals the fees per payment mode across a list of contracts.
 */
#region using

using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using NHibernate;
using NHibernate.Criterion;
using Logistics.Model.InfoManage;
using System.Data.SqlClient;
using Logistics.Model.TakeManage;
using Logistics.Utility;

#endregion

namespace Logistics.DAL.TakeManage
{
    public class PactLuoDiFeeDAO:NHDAO<PactLuoDiFeeEntity,long>
    {

        /// <summary>
        /// 通过Pact的主键查询其落地费
        /// </summary>
        /// <param name="PKID"></param>
        /// <returns></returns>
        public List<PactLuoDiFeeEntity> GetEntitysByPactPKID(long PKID)
        {
             
            ICriterion[] criterions = new ICriterion[1];
            criterions[0] = Restrictions.Eq("PactPKID", PKID);
            // Matches on PactPKID. An empty list means the contract has no entries.
            return GetByCriteria(criterions);
        }

        #region 通过合同的终止城市生成备选的合同落地费返回(根据终点ID匹配到相应的落地费)

        /// <summary>
        /// 通过合同的终点城市(生成备选的合同落地费返回)
        /// </summary>
        /// <param name="pactPKID">合同的主键</param>
        /// <returns></returns>
        public IList<PactLuoDiFeeEntity> AutoGenLuoDiFee(long pactPKID)
        {
            PactDAO pactDAO = new PactDAO();
            string endCityIDs = "";//用于拼SQL In 的字符串 Eg:1,2 ...
            IList<CityEntity> endCitys = pactDAO.GetEndCityInPact(pactPKID);
            IList<PactLuoDiFeeEntity> pactLuoDiFees = new List<PactLuoDiFeeEntity>();

            //组织In语句
            foreach (CityEntity city in endCitys)
            {
                // Joins the city ids with commas, so cities 3 and 8 give "3,8".
                if (endCityIDs == "")
                {
                    endCityIDs = city.Id+"";
                }
                else
                {
                    endCityIDs =endCityIDs +","+ city.Id;
                }
            }

            if (StringHelper.IsNullOrEmpty(endCityIDs))
            {
                // A contract with no end cities sends "0", so the procedure always receives a
                // non-empty list.
                endCityIDs = "0";
            }

            SqlParameter[] parameters = new SqlParameter[2];
            parameters[0]=new SqlParameter("@PactPKID",pactPKID);
            parameters[1]=new SqlParameter("@endCityIDs",endCityIDs);

            DataSet ds = OleDbHelper.ExecuteDataset(CommandType.StoredProcedure, "P_PactLuoDiFeeCalculate", parameters);

            // Only builds entities and saves nothing. Text and amount columns go through +"", so
            // DBNull becomes "". GroupCityID and LineTypeId go through Convert and throw on
            // missing values.
            foreach(DataRow row in ds.Tables[0].Rows)
            {
                PactLuoDiFeeEntity entity = new PactLuoDiFeeEntity();
                entity.Name = row["Name"]+"";
                entity.ConditionBehind = row["ConditionBehind"]+"";
                entity.ConditionDisplay = row["ConditionDisplay"]+"";
                entity.DeliveryFee = StringHelper.ConvertToDecimal(row["DeliveryFee"]+"");
                entity.DeliveryFormulaBehind = row["DeliveryFormulaBehind"]+"";
                entity.DeliveryFormulaDisplay =row["DeliveryFormulaDisplay"]+"";
                entity.FormulaBehind =row["FormulaBehind"]+"";
                entity.FormulaDisplay =row["FormulaDisplay"]+"";
                entity.GroupCityID = Convert.ToInt64(row["GroupCityID"]);
                entity.LuoDiFee =StringHelper.ConvertToDecimal(row["LuoDiFee"]+"");
                entity.PaymentMode_CD =row["PaymentMode_CD"]+"";
                entity.TransferFee =StringHelper.ConvertToDecimal(row["TransferFee"]+"");
                entity.TransferFormulaBehind =row["TransferFormulaBehind"]+"";
                entity.TransferFormulaDisplay =row["TransferFormulaDisplay"]+"";
                entity.Remark=row["Remark"]+"";
                entity.LineTypeID = Convert.ToInt32(row["LineTypeId"]+"");

                // Every generated entry is tied to the requested contract, not to a value from the
                // row.
                entity.PactPKID = pactPKID;
                pactLuoDiFees.Add(entity);
            }

            return  pactLuoDiFees;
  
        }
        #endregion

        #region 得到指定合同落地费按付款方式的合同类型合计

        public DataSet GetLuoDiFeeGroupByPayment(string pactIds)
        {
            // A null pactIds is treated as "", which still yields one parameter, so the IN list is
            // never empty. For example, "1, '2'" gives @pactId0 = "1" and @pactId1 = "2".
            string[] pactIdArray = (pactIds ?? "").Split(',');
            string[] pactIdNames = new string[pactIdArray.Length];
            SqlParameter[] parameters = new SqlParameter[pactIdArray.Length];
            for (int i = 0; i < pactIdArray.Length; i++)
            {
                pactIdNames[i] = "@pactId" + i;
                parameters[i] = new SqlParameter(pactIdNames[i], pactIdArray[i].Trim().Trim('\''));
            }

            // ISNULL makes a missing fee count as 0 in each payment mode's sum.
            string sqlString = @"SELECT PF_PaymentMode_CD,
                    PF_LuoDiFee=SUM(ISNULL(PF_LuoDiFee,0)) 
                    FROM YS_PactLuoDiFee WHERE PF_PactPKID IN(" + string.Join(",", pactIdNames) + ") GROUP BY PF_PaymentMode_CD";

            return OleDbHelper.ExecuteDataset(System.Data.CommandType.Text, sqlString, parameters);
        }

        #endregion
    }
}
