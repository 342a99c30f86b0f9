/*
 * Wraps ClassSelectorService, overriding GetPagerData to return its class rows directly, filtered
 * by the kind page param when one is given.
 */
using Carpa.Collections;
using Carpa.Net;

namespace MinibusinessWeb.BaseInfo.Proxy
{
    public class ClassSelectorServiceProxy : WebServiceProxy
    {
        readonly ClassSelectorService service = new ClassSelectorService();

        public override IHashObjectList GetPagerData(IHashObject queryParams)
        {
            return service.GetPagerData(queryParams);
        }
    }
}
