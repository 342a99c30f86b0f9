/*
 * Serves the operator list page: its grid rows come straight from UserPowersService, and
 * DeleteETypes runs through Invoke, whose onSuccess is typed for the count of employees that lost
 * the flag.
 */
using System.Collections.Generic;
using Carpa.Collections;
using Carpa.Net;

namespace MinibusinessWeb.Misc.Proxy
{
    public class UserPowersServiceProxy : WebServiceProxy
    {
        readonly UserPowersService service = new UserPowersService();

        public override IHashObjectList GetPagerData(IHashObject queryParams)
        {
            return service.GetPagerData(queryParams);
        }

        public void DeleteETypes(List<string> ids, WebServiceSucceedEventHandler<int> onSuccess)
        {
            Invoke(() => service.DeleteETypes(ids), onSuccess);
        }
    }
}
