/*
 * Manages monthly salary rows held as SalaryEntity records and builds the DataSet a salary grid
 * shows. Save, Delete and SendSalary each run in one transaction on the shared NHHelper.Instance
 * session, and each rolls back, logs and rethrows on failure. GetByMonthAndCity and GetLastMonth
 * load a month's salary table from SalaryDAO and pass it through ProcessSalaryDs. That method
 * removes a placeholder row, adds person, department, city, month and state columns, blanks zero
 * amounts, captions and reorders the salary-project columns, and accepts all changes. Save writes
 * new rows with State 0, SendSalary sets State 1, and GetSalaryState reads that value back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Logistics.DAL.BalanceManage;
using Logistics.Model.BalanceManage;
using Logistics.DAL.InfoManage;
using System.Data;
using Logistics.Model.InfoManage;
using Logistics.DAL;
using Logistics.Utility;

namespace Logistics.BusinessFacade.BalanceManage
{
    /// <summary>
    /// 工资管理Mgr
    /// </summary>
    public class SalaryMgr
    {
        /// <summary>
        /// 获取能计算工资的始发站员工
        /// </summary>
        /// <param name="month"></param>
        /// <param name="cityId"></param>
        /// <param name="personIds"></param>
        /// <param name="includeDriver"></param>
        /// <returns></returns>
        public IList<EmployeeVO> GetEmployees(string month, long cityId, string personIds, bool includeDriver)
        {
            SalaryDAO dao = new SalaryDAO();
            return dao.GetEmployeesDriver(month, cityId, personIds,includeDriver);
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="list"></param>
        public void Save(IList<SalaryEntity> list)
        {
            try
            {
                SalaryDAO dao = new SalaryDAO();

                // One transaction covers the whole list, so a single failing row undoes every
                // earlier insert or update in it.
                NHHelper.Instance.BeginTransaction();

                foreach (SalaryEntity en in list)
                {
                    // State is reset to 0 on the incoming row, but that value is stored only when
                    // the row is new. The update branch copies amount, modify info and keys onto
                    // the stored row and keeps its State as stored.
                    en.State = 0;

                    // A row is identified by month, person and SPPKID together. A match means the
                    // incoming values overwrite the stored row, so no duplicate row is added.
                    SalaryEntity existsEn = dao.GetEntity(en.Month, en.PersonPKID, en.SPPKID);

                    if (existsEn == null)
                    {
                        // New rows are stored without a modify operator or date, so those fields
                        // stay empty until a later update.
                        en.ModifyOperater = null;
                        en.ModifyDate = null;

                        dao.Save(en);
                    }
                    else
                    {
                        existsEn.Jine = en.Jine;
                        existsEn.ModifyDate = en.ModifyDate;
                        existsEn.ModifyOperater = en.ModifyOperater;
                        existsEn.Month = en.Month;
                        existsEn.PersonPKID = en.PersonPKID;
                        existsEn.SPPKID = en.SPPKID;

                        dao.Update(existsEn);
                    }
                }

                NHHelper.Instance.CommitTransaction();
            }
            catch (Exception ex)
            {
                NHHelper.Instance.RollbackTransaction();
                log.Error(ex);

                throw;
            }
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="month"></param>
        /// <param name="personPKID"></param>
        public void Delete(string month, long personPKID)
        {
            try
            {
                SalaryDAO dao = new SalaryDAO();

                NHHelper.Instance.BeginTransaction();

                dao.Delete(month, personPKID);

                NHHelper.Instance.CommitTransaction();
            }
            catch (Exception ex)
            {
                NHHelper.Instance.RollbackTransaction();
                log.Error(ex);

                throw;
            }
        }

        /// <summary>
        /// 根据id查找工资实体
        /// </summary>
        /// <param name="PKID"></param>
        /// <returns></returns>
        public SalaryEntity GetById(long PKID)
        {
            SalaryDAO dao = new SalaryDAO();

            return dao.GetById(PKID);
        }

        /// <summary>
        /// 根据月份查找工资明细
        /// </summary>
        /// <param name="month"></param>
        /// <returns></returns>
        public IList<SalaryVO> FindByMonth(string month)
        {
            SalaryDAO dao = new SalaryDAO();

            IList<SalaryVO> list = new List<SalaryVO>();

            try
            {
                // The catch rethrows after logging, so on failure the empty list above is never
                // returned.
                list = dao.FindByMonth(month);
            }
            catch (Exception ex)
            {
                log.Error(ex);
                throw;
            }

            return list;
        }

        /// <summary>
        /// 是工资项目列
        /// </summary>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        public bool IsSalaryProjectColumn(string fieldName)
        {
            // Returns false when the name has no underscore. Otherwise it returns true only if
            // everything after the first character parses as Int32. Example: "_12" leaves "12" and
            // gives true, while "SL_Jine" leaves "L_Jine" and gives false.
            if (fieldName.IndexOf('_') == -1)
                return false;
            string pre = fieldName.Substring(1);
            int tmp = 0;

            return Int32.TryParse(pre, out tmp);
        }

        //根据标签发号 获取属性
        public string GetPropertyByFieldName(string fieldName)
        {
            // Maps grid column names to property names; both sides are lowered, so matching
            // ignores case. The map is rebuilt on each call.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("SL_Jine".ToLower(), "Jine");
            dic.Add("SL_Month".ToLower(), "Month");
            dic.Add("SL_PersonPKID".ToLower(), "PersonPKID");
            dic.Add("SL_PersonName".ToLower(), "PersonName");
            dic.Add("SL_DeptID".ToLower(), "DeptID");
            dic.Add("SL_DeptName".ToLower(), "DeptName");
            dic.Add("SL_CityID".ToLower(), "CityID");
            dic.Add("SL_State".ToLower(), "State");
            dic.Add("SL_CityName".ToLower(), "CityName");
            string tmp = "";
            // TryGetValue sets tmp to null on a miss, so an unknown field name returns null and
            // not an empty string.
            dic.TryGetValue(fieldName.ToLower(), out tmp);
            return tmp;
        }

        /// <summary>
        /// 获取工资发放状态
        /// </summary>
        /// <param name="month"></param>
        /// <param name="cityId"></param>
        /// <returns></returns>
        public int GetSalaryState(string month, string cityId)
        {
            SalaryDAO dao = new SalaryDAO();
            // Only the first row decides: no rows gives 0, a first row with State 0 gives 0, and
            // any other State gives 1.
            IList<SalaryEntity> list = dao.GetEntities(month, cityId);

            if (list.Count == 0)
                return 0;
            else
                return list[0].State == 0 ? 0 : 1;
        }

        /// <summary>
        /// 根据条件获取工资
        /// </summary>
        /// <param name="month"></param>
        /// <param name="cityId"></param>
        /// <returns></returns>
        public DataSet GetByMonthAndCity(string month, string cityId)
        {
            if (StringHelper.IsNullOrEmpty(month))
            {
                // An empty month defaults to the current year and Get2BitMonth's month joined by a
                // hyphen, the year-month form Calculate also expects.
                month = DateTime.Now.Year + "-" + DateTimeHelper.Get2BitMonth(DateTime.Now.Month);
            }

            long cityPKID = 0;

            SalaryDAO dao = new SalaryDAO();

            DataSet ds = new DataSet();
            try
            {
                // A cityId that does not parse leaves cityPKID at 0, and 0 is then used as the
                // city filter.
                long.TryParse(cityId, out cityPKID);

                ds = dao.GetByMonthAndCity(month, cityPKID);
                this.ProcessSalaryDs(month, cityPKID, ds);
            }
            catch (Exception ex)
            {
                log.Error(ex);

                throw;
            }

            return ds;
        }



        // private
        private void ProcessSalaryDs(string month, long cityId, DataSet ds)
        {
            EmployeeDAO personDao = new EmployeeDAO();
            SalaryDAO salaryDao = new SalaryDAO();
            SalaryProjectDAO salaryProjectDao = new SalaryProjectDAO();

            DataTable dt = ds.Tables[0];
            // A table whose only row has SL_PersonPKID "0_0" is treated as having no employees, so
            // that row is removed and the table is left empty.
            if (dt.Rows.Count == 1 && Convert.ToString(dt.Rows[0]["SL_PersonPKID"]) == "0_0")
            {
                dt.Rows[0].Delete();
                // AcceptChanges drops the deleted row for good. Without it the row would stay in
                // Rows in the Deleted state, and reading its fields in the loops below would
                // throw.
                dt.AcceptChanges();
            }

            DataColumn personName = new DataColumn("SL_PersonName", typeof(String));
            DataColumn deptID = new DataColumn("SL_DeptID", typeof(String));
            DataColumn colMonth = new DataColumn("SL_Month", typeof(String));
            DataColumn colState = new DataColumn("SL_State", typeof(Int32));
            dt.Columns.Add(personName);
            dt.Columns.Add(deptID);
            dt.Columns.Add(colMonth);
            dt.Columns.Add(colState);

            // All salary projects, all employees and this month's salary rows are loaded once,
            // then matched in memory against every table row.
            IList<SalaryProjectEntity> spEns = salaryProjectDao.GetAll();
            IList<EmployeeEntity> personEns = personDao.GetAll();
            IList<SalaryEntity> entities = salaryDao.GetEntities(month, cityId + "");

            //员工赋值
            foreach (DataRow row in dt.Rows)
            {
                // SL_PersonPKID holds a city id and a person id joined by an underscore, and index
                // 1 is the person. Example: "3_25" gives person 25 here and city 3 in the city
                // loop below.
                long personPKID = Convert.ToInt64(row["SL_PersonPKID"].ToString().Split('_')[1]);

                var person = from en in personEns
                             where en.PKID == personPKID
                             select en;
                // Rows whose person is not found keep SL_DeptID and SL_PersonName empty, which
                // later leaves SL_DeptName empty as well.
                if (person.FirstOrDefault() != null)
                {
                    row["SL_DeptID"] = person.FirstOrDefault().DepartmentID;
                    row["SL_PersonName"] = person.FirstOrDefault().Name;
                }
                row["SL_Month"] = month;

                // The state lookup depends only on month and cityId, not on the row. Every row
                // therefore gets the same SL_State: the first matching stored row's State, or 1
                // when there is none.
                var state = from en in entities
                            where en.Month.Equals(month) && en.CityID == cityId
                            select en;

                if (state.FirstOrDefault() != null)
                    row["SL_State"] = state.FirstOrDefault().State;
                else
                    row["SL_State"] = 1;
            }

            dt.AcceptChanges();

            //City Name 赋值
            DataColumn cityName = new DataColumn("SL_CityName", typeof(String));
            dt.Columns.Add(cityName);

            CityDAO cityDao = new CityDAO();
            IList<CityEntity> cityEns = cityDao.GetAll();

            foreach (DataRow row in dt.Rows)
            {
                long cityPKID = Convert.ToInt64((row["SL_PersonPKID"].ToString()).Split('_')[0]);

                var city = from en in cityEns
                           where en.Id == cityPKID
                           select en;

                if (city.FirstOrDefault() != null)
                {
                    row["SL_CityName"] = city.FirstOrDefault().Name;
                }
            }

            dt.AcceptChanges();

            //DeptName 赋值

            DataColumn dept = new DataColumn("SL_DeptName", typeof(String));
            dt.Columns.Add(dept);

            DepartmentDAO deptDao = new DepartmentDAO();
            IList<DepartmentEntity> deptList = deptDao.GetAllDepartment();

            foreach (DataRow row in dt.Rows)
            {
                long spDeptID = 0;
                // An empty or non-numeric department id parses to 0, which matches no department.
                long.TryParse(row["SL_DeptID"] + "", out spDeptID);

                var deptEn = from en in deptList
                             where en.Id == spDeptID
                             select en;

                if (deptEn.FirstOrDefault() != null)
                {
                    row["SL_DeptName"] = deptEn.FirstOrDefault().Name;
                }
            }

            int tmpInt = 0;

            //0值替换
            foreach (DataRow row in dt.Rows)
            {
                foreach (DataColumn column in dt.Columns)
                {
                    // Columns named by an integer are salary-project columns keyed by project Id.
                    // A zero amount in them becomes DBNull so the cell shows blank.
                    if (Int32.TryParse(column.ColumnName, out tmpInt) && Convert.ToDecimal(row[column]) == 0)
                    {
                        row[column] = DBNull.Value;
                    }
                }
            }

            //工资明细列头赋值
            foreach (DataColumn column in dt.Columns)
            {
                // Each project column's Caption becomes its project's Name, while ColumnName keeps
                // the Id used for lookups.
                if (Int32.TryParse(column.ColumnName, out tmpInt))
                {
                    var enp = from en in spEns
                              where en.Id == tmpInt
                              select en;
                    if (enp.FirstOrDefault() != null)
                        column.Caption = enp.FirstOrDefault().Name;
                }
            }


            DataColumnCollection columns = dt.Columns;

            int columnCount = columns.Count;
            int originalProjectColumnCount = 0;
            foreach (DataColumn column in columns)
            {
                if (Int32.TryParse(column.ColumnName, out tmpInt))
                {
                    originalProjectColumnCount++;
                }
            }

            var spens = from en in spEns
                        orderby en.ListOrder descending
                        select en;
            var pspens = spens.GetEnumerator();

            // Project columns move to the end of the table, and the highest ListOrder is placed
            // first into the last slot. Example: 12 columns with 3 present projects puts them at
            // ordinals 11, 10 and 9, in ascending ListOrder. Projects with no column use no slot.
            int tmpOrder = originalProjectColumnCount - 1;
            while (pspens.MoveNext())
            {
                if (columns[pspens.Current.Id + ""] != null)
                {
                    columns[pspens.Current.Id + ""].SetOrdinal(columnCount - (originalProjectColumnCount - tmpOrder));
                    tmpOrder--;
                }
            }

            // Clearing the shared session detaches every entity loaded above, so later work on
            // that session does not reuse or flush them.
            NHHelper.Instance.GetSession().Clear();

            //至关重要
            dt.AcceptChanges();
        }

        /// <summary>
        /// 获取所有
        /// </summary>
        /// <returns></returns>
        public DataSet GetAll()
        {
            SalaryProjectDAO dao = new SalaryProjectDAO();
            return dao.GetAllDs();
        }

        /// <summary>
        /// 获取上个月工资
        /// </summary>
        /// <param name="month"></param>
        /// <param name="cityId"></param>
        /// <returns></returns>
        public DataSet GetLastMonth(string month, string cityId, string personIds)
        {
            if (StringHelper.IsNullOrEmpty(month))
            {
                month = DateTime.Now.Year + "-" + DateTimeHelper.Get2BitMonth(DateTime.Now.Month);
            }

            long cityPKID = 0;

            SalaryDAO dao = new SalaryDAO();

            DataSet ds = new DataSet();
            try
            {
                long.TryParse(cityId, out cityPKID);

                // Follows the same load and ProcessSalaryDs path as GetByMonthAndCity for the
                // given month, and every row ends in the Unchanged state.
                ds = dao.GetByMonthAndCity(month, cityPKID);
                this.ProcessSalaryDs(month, cityPKID, ds);
                ds.Tables[0].AcceptChanges();
            }
            catch (Exception ex)
            {
                log.Error(ex);

                throw;
            }

            return ds;
        }

        /// <summary>
        /// 发放工资
        /// </summary>
        /// <param name="month"></param>
        /// <param name="cityId"></param>
        /// <param name="userName"></param>
        public void SendSalary(string month, string cityId, string userName)
        {
            try
            {
                SalaryDAO dao = new SalaryDAO();

                NHHelper.Instance.BeginTransaction();

                // Every salary row for the month and city gets State 1, the current time and the
                // given user, all in one transaction. Afterwards GetSalaryState returns 1 for that
                // month and city.
                IList<SalaryEntity> list = dao.GetEntities(month, cityId);

                foreach (SalaryEntity en in list)
                {
                    en.State = 1;
                    en.SendDate = DateTime.Now;
                    en.SendMan = userName;
                    dao.Update(en);
                }

                NHHelper.Instance.CommitTransaction();
            }
            catch (Exception ex)
            {
                NHHelper.Instance.RollbackTransaction();
                log.Error(ex);

                throw;
            }
        }

        /// <summary>
        /// 人员薪酬结算
        /// </summary>
        /// <param name="ids"></param>
        /// <param name="month"></param>
        /// <param name="cityId"></param>
        public DataSet Calculate(string ids, string month, string cityId)
        {
            string tmpIds = "";
            int tmpInt = 0;

            // Only tokens that parse as Int32 are kept, and they are joined again with commas.
            // Example: "3,a,,7" becomes "3,7", and input with no valid token becomes an empty
            // string.
            string[] strIds = ids.Split(new char[] { ',' });
            foreach (string StrId in strIds)
            {
                if (!Int32.TryParse(StrId, out tmpInt))
                {
                    continue;
                }

                if (tmpIds == "")
                    tmpIds = StrId;
                else
                    tmpIds = tmpIds + "," + StrId;
            }
            SalaryDAO dao = new SalaryDAO();

            // month must be in year-month form. Appending "-01" gives the first day, and adding a
            // month then subtracting a day gives the last day. A month that fails to convert
            // throws here, outside the try, so it is not logged.
            DateTime beginDate = Convert.ToDateTime(month + "-01");
            DateTime endDate = beginDate.AddMonths(1).AddDays(-1);

            beginDate = DateTimeHelper.GetMinTime(beginDate);
            endDate = DateTimeHelper.GetMaxTime(endDate);

            DataSet ds = null;

            try
            {
                ds = dao.Calculate(tmpIds, beginDate, endDate, cityId);
            }
            catch (Exception ex)
            {
                log.Error(ex);

                throw;
            }

            return ds;
        }

        /// <summary>
        /// One logger per instance; every catch block in this class writes to it before rethrowing.
        /// </summary>
        log4net.ILog log = log4net.LogManager.GetLogger(typeof(SalaryMgr));
    }
}
