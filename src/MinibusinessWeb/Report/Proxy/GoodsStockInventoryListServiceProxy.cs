/*
 * Serves the stock count page: grid rows for one warehouse return straight from
 * GoodsStockInventoryListService, and CreateOtherDraftBill, one draft bill for each counted item,
 * runs through Invoke with onSuccess.
 */
using Carpa.Collections;
using Carpa.Net;

namespace MinibusinessWeb.Report.Proxy
{
    public class GoodsStockInventoryListServiceProxy : WebServiceProxy
    {
        readonly GoodsStockInventoryListService service = new GoodsStockInventoryListService();

        public override IHashObjectList GetPagerData(IHashObject queryParams)
        {
            return service.GetPagerData(queryParams);
        }

        public void CreateOtherDraftBill(IHashObject param, WebServiceSucceedEventHandler onSuccess)
        {
            Invoke(() => service.CreateOtherDraftBill(param), onSuccess);
        }
    }
}
