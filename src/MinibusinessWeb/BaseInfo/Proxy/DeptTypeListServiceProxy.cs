/*
 * Wraps DeptTypeListService: GetPagerData overrides the base member and returns rows directly,
 * while DeleteDeptType goes through the inherited Invoke with an int handler for the delete count.
 */
using Carpa.Collections;
using Carpa.Net;

namespace MinibusinessWeb.BaseInfo.Proxy
{
    public class DeptTypeListServiceProxy : WebServiceProxy
    {
        readonly DeptTypeListService service = new DeptTypeListService();

        public override IHashObjectList GetPagerData(IHashObject queryParams)
        {
            return service.GetPagerData(queryParams);
        }

        public void DeleteDeptType(string[] ids, WebServiceSucceedEventHandler<int> onSuccess)
        {
            Invoke(() => service.DeleteDeptType(ids), onSuccess);
        }
    }
}
