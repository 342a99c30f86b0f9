/*
 * Wraps ATypeListService: GetPagerData overrides the base member and returns the page directly,
 * while DeleteATypes goes through the inherited Invoke with an int-typed success handler for the
 * delete count.
 */
using System.Collections.Generic;
using Carpa.Collections;
using Carpa.Net;

namespace MinibusinessWeb.BaseInfo.Proxy
{
    public class ATypeListServiceProxy : WebServiceProxy
    {
        readonly ATypeListService service = new ATypeListService();

        public override IHashObjectList GetPagerData(IHashObject queryParams)
        {
            return service.GetPagerData(queryParams);
        }

        public void DeleteATypes(List<string> ids, WebServiceSucceedEventHandler<int> onSuccess)
        {
            Invoke(() => service.DeleteATypes(ids), onSuccess);
        }
    }
}
