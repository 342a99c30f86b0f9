/*
 * Hands the login check to LoginService through Invoke, together with the onSuccess callback typed
 * for its bool result.
 */
using Carpa.Net;

namespace MinibusinessWeb.Login.Proxy
{
    public class LoginServiceProxy : WebServiceProxy
    {
        readonly LoginService service = new LoginService();

        public void CheckLogin(string userName, string password, WebServiceSucceedEventHandler<bool> onSuccess)
        {
            Invoke(() => service.CheckLogin(userName, password), onSuccess);
        }
    }
}
