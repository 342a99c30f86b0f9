/*
 * Serves the list of posted sale bills to a paging grid by passing GetPagerData straight to
 * SaleBillChildServer.
 */
using Carpa.Collections;
using Carpa.Net;

namespace MinibusinessWeb.Bill.Proxy
{
    public class SaleBillChildServerProxy : WebServiceProxy
    {
        readonly SaleBillChildServer service = new SaleBillChildServer();

        public override IHashObjectList GetPagerData(IHashObject queryParams)
        {
            return service.GetPagerData(queryParams);
        }
    }
}
