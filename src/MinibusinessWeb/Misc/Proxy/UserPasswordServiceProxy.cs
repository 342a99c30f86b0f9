/*
 * Passes the password form's update to UserPasswordService through Invoke, with an onSuccess that
 * carries no result value.
 */
using Carpa.Collections;
using Carpa.Net;

namespace MinibusinessWeb.Misc.Proxy
{
    public class UserPasswordServiceProxy : WebServiceProxy
    {
        readonly UserPasswordService service = new UserPasswordService();

        public void UpdatePS(IHashObject data, WebServiceSucceedEventHandler onSuccess)
        {
            Invoke(() => service.UpdatePS(data), onSuccess);
        }
    }
}
