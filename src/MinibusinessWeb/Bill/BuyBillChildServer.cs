using Carpa.Collections;
using MinibusinessWeb.Bill.Proxy;

namespace MinibusinessWeb.Bill
{
    /// <summary>The posted buy bills a return of purchase is made against.</summary>
    public class BuyBillChildServer
    {
        public IHashObjectList GetPagerData(IHashObject queryParams)
        {
            return BillStore.Sources(BillKind.Buy);
        }
    }
}
