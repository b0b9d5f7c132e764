/*
 * Returns the first stored GlobalSetEntity as the global settings record, or a new default entity
 * when the table holds none.
 */
using System.Collections.Generic;
using Logistics.Model.Authority;

namespace Logistics.DAL.Authority
{
    public class GlobalSetDAO : NHDAO<GlobalSetEntity, int>
    {
        public GlobalSetEntity GetEntity()
        {
           IList<GlobalSetEntity> list= GetAll();
           if (list.Count > 0) return list[0];
           else return new GlobalSetEntity();
        }
    }
}
