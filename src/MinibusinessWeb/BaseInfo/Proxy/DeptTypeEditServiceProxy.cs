/*
 * Wraps DeptTypeEditService: each method passes a lambda that calls the service to the inherited
 * Invoke; AddDept's handler takes the stored IDeptType, and UpdateDept's takes no value.
 */
using Carpa.Net;
using MinibusinessWeb.DbHelp.ORMModel.Proxy;

namespace MinibusinessWeb.BaseInfo.Proxy
{
    public class DeptTypeEditServiceProxy : WebServiceProxy
    {
        readonly DeptTypeEditService service = new DeptTypeEditService();

        public void AddDept(IDeptType data, WebServiceSucceedEventHandler<IDeptType> onSuccess)
        {
            Invoke(() => service.AddDept(data), onSuccess);
        }

        public void UpdateDept(IDeptType data, WebServiceSucceedEventHandler onSuccess)
        {
            Invoke(() => service.UpdateDept(data), onSuccess);
        }
    }
}
