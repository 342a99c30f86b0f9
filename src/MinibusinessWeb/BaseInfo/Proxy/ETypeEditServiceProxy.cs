/*
 * Wraps ETypeEditService: each method passes a lambda that calls the service to the inherited
 * Invoke; AddEType's handler takes the stored IEType with its deptname, and UpdateEType's takes no
 * value.
 */
using Carpa.Net;
using MinibusinessWeb.DbHelp.ORMModel.Proxy;

namespace MinibusinessWeb.BaseInfo.Proxy
{
    public class ETypeEditServiceProxy : WebServiceProxy
    {
        readonly ETypeEditService service = new ETypeEditService();

        public void AddEType(IEType data, WebServiceSucceedEventHandler<IEType> onSuccess)
        {
            Invoke(() => service.AddEType(data), onSuccess);
        }

        public void UpdateEType(IEType data, WebServiceSucceedEventHandler onSuccess)
        {
            Invoke(() => service.UpdateEType(data), onSuccess);
        }
    }
}
