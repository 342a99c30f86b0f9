using Carpa.Collections;
using MinibusinessWeb.Bill.Proxy;

namespace MinibusinessWeb.Bill
{
    /// <summary>The posted sale bills a sale back is made against.</summary>
    public class SaleBillChildServer
    {
        public IHashObjectList GetPagerData(IHashObject queryParams)
        {
            return BillStore.Sources(BillKind.Sale);
        }
    }
}
