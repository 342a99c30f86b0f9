/*
 * Wraps BTypeListService: GetPagerData overrides the base member and returns rows directly, while
 * the class check and the delete go through the inherited Invoke; the check's service method
 * returns only false and throws for a class that still holds btype rows.
 */
using Carpa.Collections;
using Carpa.Net;

namespace MinibusinessWeb.BaseInfo.Proxy
{
    public class BTypeListServiceProxy : WebServiceProxy
    {
        readonly BTypeListService service = new BTypeListService();

        public override IHashObjectList GetPagerData(IHashObject queryParams)
        {
            return service.GetPagerData(queryParams);
        }

        public void IsIncludeBtype(ulong classId, WebServiceSucceedEventHandler<bool> onSuccess)
        {
            Invoke(() => service.IsIncludeBtype(classId), onSuccess);
        }

        public void DeleteBtype(ulong id, WebServiceSucceedEventHandler onSuccess)
        {
            Invoke(() => service.DeleteBtype(id), onSuccess);
        }
    }
}
