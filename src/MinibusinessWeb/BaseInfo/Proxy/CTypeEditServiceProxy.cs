/*
 * Wraps CTypeEditService: AddNode's handler is typed for the stored IClass, while UpdateNode's
 * takes no value because the service returns nothing.
 */
using Carpa.Net;
using MinibusinessWeb.DbHelp.ORMModel.Proxy;

namespace MinibusinessWeb.BaseInfo.Proxy
{
    public class CTypeEditServiceProxy : WebServiceProxy
    {
        readonly CTypeEditService service = new CTypeEditService();

        public void AddNode(IClass data, WebServiceSucceedEventHandler<IClass> onSuccess)
        {
            Invoke(() => service.AddNode(data), onSuccess);
        }

        public void UpdateNode(IClass data, WebServiceSucceedEventHandler onSuccess)
        {
            Invoke(() => service.UpdateNode(data), onSuccess);
        }
    }
}
