/*
 * Wraps ETypeListService: GetPagerData overrides the base member and returns rows directly, while
 * DeleteETypes sends its string ids through the inherited Invoke with an int handler for the
 * count.
 */
using System.Collections.Generic;
using Carpa.Collections;
using Carpa.Net;

namespace MinibusinessWeb.BaseInfo.Proxy
{
    public class ETypeListServiceProxy : WebServiceProxy
    {
        readonly ETypeListService service = new ETypeListService();

        public override IHashObjectList GetPagerData(IHashObject queryParams)
        {
            return service.GetPagerData(queryParams);
        }

        public void DeleteETypes(List<string> ids, WebServiceSucceedEventHandler<int> onSuccess)
        {
            Invoke(() => service.DeleteETypes(ids), onSuccess);
        }
    }
}
