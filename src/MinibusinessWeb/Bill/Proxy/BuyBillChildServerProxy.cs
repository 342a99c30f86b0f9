/*
 * Serves the list of posted buy bills to a paging grid by passing GetPagerData straight to
 * BuyBillChildServer.
 */
using Carpa.Collections;
using Carpa.Net;

namespace MinibusinessWeb.Bill.Proxy
{
    public class BuyBillChildServerProxy : WebServiceProxy
    {
        readonly BuyBillChildServer service = new BuyBillChildServer();

        public override IHashObjectList GetPagerData(IHashObject queryParams)
        {
            return service.GetPagerData(queryParams);
        }
    }
}
