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
    }
}
