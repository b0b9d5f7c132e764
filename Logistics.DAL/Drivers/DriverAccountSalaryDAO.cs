/*
 * Loads the driver salary entries of one claim by matching MainPKID through the inherited
 * NHibernate criteria query; an unknown id gives an empty list.
 */
using System.Collections.Generic;
using NHibernate;
using NHibernate.Criterion;
using System.Collections;

using Logistics.Model.Drivers;

namespace Logistics.DAL.Drivers
{
    public class DriverAccountSalaryDAO : NHDAO<DriverAccountSalaryEntity, long>
    {

        public IList<DriverAccountSalaryEntity> FindByMainPKID(long mainPKID)
        {

            ICriterion[] criteria = new ICriterion[] { 
                Expression.Eq("MainPKID", mainPKID) 
            };

           return GetByCriteria(criteria);
        
        }

    }

}
