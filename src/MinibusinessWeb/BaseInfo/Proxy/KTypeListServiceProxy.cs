/*
 * Wraps KTypeListService: GetPagerData overrides the base member and returns rows directly, while
 * the class check and the single-row delete go through the inherited Invoke; the check's service
 * method answers only false and throws while the class holds ktype rows.
 */
using Carpa.Collections;
using Carpa.Net;

namespace MinibusinessWeb.BaseInfo.Proxy
{
    public class KTypeListServiceProxy : WebServiceProxy
    {
        readonly KTypeListService service = new KTypeListService();

        public override IHashObjectList GetPagerData(IHashObject queryParams)
        {
            return service.GetPagerData(queryParams);
        }

        public void IsIncludeKtype(ulong classId, WebServiceSucceedEventHandler<bool> onSuccess)
        {
            Invoke(() => service.IsIncludeKtype(classId), onSuccess);
        }

        public void DeleteKtype(ulong id, WebServiceSucceedEventHandler onSuccess)
        {
            Invoke(() => service.DeleteKtype(id), onSuccess);
        }
    }
}
