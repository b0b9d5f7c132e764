/*
 * Adds nothing to the inherited NHDAO operations for FreightBillDetailLastEntity, keyed by long.
 */
using System.Data.SqlClient;
using Logistics.Model.TakeManage;
using Logistics.Utility;

namespace Logistics.DAL.TakeManage
{
	public class FreightBillDetailLastDAO:NHDAO<FreightBillDetailLastEntity,long>
	{
	}
}
