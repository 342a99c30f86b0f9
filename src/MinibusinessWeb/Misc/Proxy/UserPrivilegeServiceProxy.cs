/*
 * Returns the rights page's server context straight from UserPrivilegeService: a hash whose "list"
 * holds the privilege rows.
 */
using Carpa.Collections;
using Carpa.Net;

namespace MinibusinessWeb.Misc.Proxy
{
    public class UserPrivilegeServiceProxy : WebServiceProxy
    {
        readonly UserPrivilegeService service = new UserPrivilegeService();

        public override IHashObject GetServerContext(IHashObject pageParams)
        {
            return service.GetServerContext(pageParams);
        }
    }
}
