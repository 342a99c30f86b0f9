using System.Collections;
using Carpa.Collections;
using MinibusinessWeb.Bill.Proxy;

namespace MinibusinessWeb.Bill
{
    /// <summary>The return of purchase: saved as the buy bill is, and loaded from a posted buy bill.</summary>
    public class ReturnBuyBillService : BuyBillService
    {
        public ReturnBuyBillService() : base(BillKind.ReturnBuy) { }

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
