/*
 * Wraps KTypeEditService: each method passes a lambda that calls the service to the inherited
 * Invoke; AddKType's handler takes the stored IKType with its classname, and UpdateKType's takes
 * no value.
 */
using Carpa.Net;
using MinibusinessWeb.DbHelp.ORMModel.Proxy;

namespace MinibusinessWeb.BaseInfo.Proxy
{
    public class KTypeEditServiceProxy : WebServiceProxy
    {
        readonly KTypeEditService service = new KTypeEditService();

        public void AddKType(IKType data, WebServiceSucceedEventHandler<IKType> onSuccess)
        {
            Invoke(() => service.AddKType(data), onSuccess);
        }

        public void UpdateKType(IKType data, WebServiceSucceedEventHandler onSuccess)
        {
            Invoke(() => service.UpdateKType(data), onSuccess);
        }
    }
}
