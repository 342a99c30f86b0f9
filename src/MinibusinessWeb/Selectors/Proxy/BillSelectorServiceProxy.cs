/*
 * Returns the source bill picker's rows straight from BillSelectorService, already keyed for the
 * gathering or payment page that reads them.
 */
using Carpa.Collections;
using Carpa.Net;

namespace MinibusinessWeb.Selectors.Proxy
{
    public class BillSelectorServiceProxy : WebServiceProxy
    {
        readonly BillSelectorService service = new BillSelectorService();

        public override IHashObjectList GetPagerData(IHashObject queryParams)
        {
            return service.GetPagerData(queryParams);
        }
    }
}
