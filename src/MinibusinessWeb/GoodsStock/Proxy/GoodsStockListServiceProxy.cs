/*
 * Forwards the goods stock page's calls to one GoodsStockListService that the proxy holds for its
 * whole life: grid rows return directly, while the class check goes through Invoke with onSuccess.
 */
using Carpa.Collections;
using Carpa.Net;

namespace MinibusinessWeb.GoodsStock.Proxy
{
    public class GoodsStockListServiceProxy : WebServiceProxy
    {
        readonly GoodsStockListService service = new GoodsStockListService();

        public override IHashObjectList GetPagerData(IHashObject queryParams)
        {
            return service.GetPagerData(queryParams);
        }

        public void IsIncludeGoods(ulong classId, WebServiceSucceedEventHandler<bool> onSuccess)
        {
            Invoke(() => service.IsIncludeGoods(classId), onSuccess);
        }
    }
}
