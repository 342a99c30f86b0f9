/*
 * Wraps ATypeEditService for the client: each method passes a lambda that calls the matching
 * service method to the inherited Invoke, with onSuccess typed for the returned IAType row.
 */
using Carpa.Net;
using MinibusinessWeb.DbHelp.ORMModel.Proxy;

namespace MinibusinessWeb.BaseInfo.Proxy
{
    public class ATypeEditServiceProxy : WebServiceProxy
    {
        readonly ATypeEditService service = new ATypeEditService();

        public void AddAType(IAType data, WebServiceSucceedEventHandler<IAType> onSuccess)
        {
            Invoke(() => service.AddAType(data), onSuccess);
        }

        public void UpdateAType(IAType data, WebServiceSucceedEventHandler<IAType> onSuccess)
        {
            Invoke(() => service.UpdateAType(data), onSuccess);
        }
    }
}
