using System.Collections;
using Carpa.Collections;
using MinibusinessWeb.Bill.Proxy;

namespace MinibusinessWeb.Bill
{
    /// <summary>The sale back: saved as the sale bill is, and loaded from a posted sale bill.</summary>
    public class SaleBackBillService : SaleBillService
    {
        public SaleBackBillService() : base(BillKind.SaleBack, "salebackbill") { }

        public IList GetDetailEx(ulong billid)
        {
            return BillStore.Details(billid);
        }

        /// <summary>The department of the employee (deptid, dfullname).</summary>
        public IHashObject GetBTypeByETypeId(string etypeid)
        {
            return BillStore.EmployeeDept(etypeid);
        }
    }
}
