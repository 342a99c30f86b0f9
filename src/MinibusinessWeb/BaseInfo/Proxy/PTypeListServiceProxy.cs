/*
 * Wraps PTypeListService: GetPagerData overrides the base member and returns rows directly, while
 * IsIncludeGoods and DeleteGoods go through the inherited Invoke; the service behind
 * IsIncludeGoods returns only false and throws while the class still holds ptype rows.
 */
using Carpa.Collections;
using Carpa.Net;

namespace MinibusinessWeb.BaseInfo.Proxy
{
    public class PTypeListServiceProxy : WebServiceProxy
    {
        readonly PTypeListService service = new PTypeListService();

        public override IHashObjectList GetPagerData(IHashObject queryParams)
        {
            return service.GetPagerData(queryParams);
        }

        public void IsIncludeGoods(ulong classId, WebServiceSucceedEventHandler<bool> onSuccess)
        {
            Invoke(() => service.IsIncludeGoods(classId), onSuccess);
        }

        public void DeleteGoods(ulong id, WebServiceSucceedEventHandler onSuccess)
        {
            Invoke(() => service.DeleteGoods(id), onSuccess);
        }
    }
}
