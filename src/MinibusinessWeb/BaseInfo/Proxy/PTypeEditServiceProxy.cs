/*
 * Wraps PTypeEditService: AddGoods and UpdateGoods each pass a lambda that calls the service
 * method of the same name to the inherited Invoke, with onSuccess typed for an IPType result.
 */
using Carpa.Net;
using MinibusinessWeb.DbHelp.ORMModel.Proxy;

namespace MinibusinessWeb.BaseInfo.Proxy
{
    public class PTypeEditServiceProxy : WebServiceProxy
    {
        readonly PTypeEditService service = new PTypeEditService();

        public void AddGoods(IPType data, WebServiceSucceedEventHandler<IPType> onSuccess)
        {
            Invoke(() => service.AddGoods(data), onSuccess);
        }

        public void UpdateGoods(IPType data, WebServiceSucceedEventHandler<IPType> onSuccess)
        {
            Invoke(() => service.UpdateGoods(data), onSuccess);
        }
    }
}
