/*
 * Drives the business facades as a web page would: it inserts two cities and a customer, fills one
 * freight bill from their values, saves the bill with a single goods line, then reads the bill and
 * its goods back and prints them. The steps run in a fixed order because each later step reads
 * fields of objects handled earlier, such as the city Id values, the customer PKID and the bill's
 * BillCode and PKID.
 */
using System;
using System.Collections;
using System.Data;
using Logistics.BusinessFacade.InfoManage;
using Logistics.BusinessFacade.TakeManage;
using Logistics.Model.InfoManage;
using Logistics.Model.TakeManage;

namespace Logistics.Example
{
    /// <summary>
    /// 像 Web 页面一样调用业务外观：新增城市和客户，开一张货运单，再把它查回来。
    /// </summary>
    class Program
    {
        static void Main()
        {
            CityMgr cityMgr = new CityMgr();
            CityEntity from = new CityEntity { Name = "上海", PY = "SH" };
            CityEntity to = new CityEntity { Name = "北京", PY = "BJ" };
            cityMgr.Insert(from);
            cityMgr.Insert(to);

            CustomerMgr customerMgr = new CustomerMgr();
            CustomerEntity customer = new CustomerEntity { CustomerID = customerMgr.GetCurrentCustomerNO(), CustomerName = "上海华联商贸", Tel = "021-66668888" };
            customerMgr.Save(customer);

            FreightBillMgr billMgr = new FreightBillMgr();
            FreightBillEntity bill = new FreightBillEntity();
            // Both cities have already been inserted when their Id values are read here. The bill
            // code is requested before Save and is kept, so it can be used afterwards to find the
            // bill again.
            bill.BillCode = billMgr.GetFreightBillCode(from.Id.ToString(), to.Id.ToString());
            bill.ConsignCityID = from.Id;
            bill.InceptCityID = to.Id;
            bill.ConsignCustomerID = customer.PKID;
            bill.ConsignCustomerName = customer.CustomerName;
            bill.ConsignCustomerTel = customer.Tel;
            bill.InceptCustomerName = "北京王府井百货";
            bill.InceptCustomerTel = "010-65126677";
            bill.ConsignDate = DateTime.Today;
            bill.RecordDate = DateTime.Now;
            bill.PaymentMode = "001";
            bill.RetakeMode = "001";
            bill.Carriage = 320m;
            FreightBillDetailEntity goods = new FreightBillDetailEntity { GoodsName = "服装", PieceNum = 12 };
            // Saves the bill with an empty message-set entity, a list holding the one goods line,
            // and the user name admin.
            billMgr.Save(bill, new FreightBillMsgSetEntity(), new ArrayList { goods }, "admin");

            foreach (DataRow row in billMgr.FindFreightBill(bill.BillCode, "", "").Tables[0].Rows)
            {
                Console.WriteLine("货运单 {0}: {1} ({2}) -> {3} ({4})", row["货运单编号"], row["发货客户"], row["发货客户电话"], row["收货客户"], row["收货客户电话"]);
            }
            foreach (FreightBillDetailEntity detail in billMgr.GetFreightBillDetails(bill.PKID))
            {
                Console.WriteLine("  货物 {0}: {1} 件", detail.GoodsName, detail.PieceNum);
            }
        }
    }
}
