/*
 * Returns the operator picker's grid rows straight from UserPowersSelectorService, with no Invoke
 * or callback in between.
 */
using Carpa.Collections;
using Carpa.Net;

namespace MinibusinessWeb.Misc.Proxy
{
    public class UserPowersSelectorServiceProxy : WebServiceProxy
    {
        readonly UserPowersSelectorService service = new UserPowersSelectorService();

        public override IHashObjectList GetPagerData(IHashObject queryParams)
        {
            return service.GetPagerData(queryParams);
        }
    }
}
