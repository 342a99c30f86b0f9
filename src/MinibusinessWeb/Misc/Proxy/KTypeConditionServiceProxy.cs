/*
 * Passes the warehouse dialog's save to KTypeConditionService through Invoke, with an onSuccess
 * that carries no result value.
 */
using Carpa.Collections;
using Carpa.Net;

namespace MinibusinessWeb.Misc.Proxy
{
    public class KTypeConditionServiceProxy : WebServiceProxy
    {
        readonly KTypeConditionService service = new KTypeConditionService();

        public void SaveKtype(IHashObject data, WebServiceSucceedEventHandler onSuccess)
        {
            Invoke(() => service.SaveKtype(data), onSuccess);
        }
    }
}
