/*
 * Wraps BTypeEditService: adding and updating each pass a lambda that calls the service to the
 * inherited Invoke, with onSuccess typed for the IBType row the service reads back after storing.
 */
using Carpa.Net;
using MinibusinessWeb.DbHelp.ORMModel.Proxy;

namespace MinibusinessWeb.BaseInfo.Proxy
{
    public class BTypeEditServiceProxy : WebServiceProxy
    {
        readonly BTypeEditService service = new BTypeEditService();

        public void AddBType(IBType data, WebServiceSucceedEventHandler<IBType> onSuccess)
        {
            Invoke(() => service.AddBType(data), onSuccess);
        }

        public void UpdateBType(IBType data, WebServiceSucceedEventHandler<IBType> onSuccess)
        {
            Invoke(() => service.UpdateBType(data), onSuccess);
        }
    }
}
