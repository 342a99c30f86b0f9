/*
 * Serves the add-operator page: its grid rows, the employees who are not operators, come straight
 * from UserPowersAddService, and AddEType runs through Invoke with onSuccess.
 */
using Carpa.Collections;
using Carpa.Net;

namespace MinibusinessWeb.Misc.Proxy
{
    public class UserPowersAddServiceProxy : WebServiceProxy
    {
        readonly UserPowersAddService service = new UserPowersAddService();

        public override IHashObjectList GetPagerData(IHashObject queryParams)
        {
            return service.GetPagerData(queryParams);
        }

        public void AddEType(IHashObject row, WebServiceSucceedEventHandler onSuccess)
        {
            Invoke(() => service.AddEType(row), onSuccess);
        }
    }
}
