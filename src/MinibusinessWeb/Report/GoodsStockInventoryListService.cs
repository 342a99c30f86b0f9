using System.Collections;
using Carpa.Collections;
using MinibusinessWeb.Bill;
using MinibusinessWeb.DbHelp.ORMModel.Proxy;
using MinibusinessWeb.GoodsStock;

namespace MinibusinessWeb.Report
{
    public class GoodsStockInventoryListService
    {
        /// <summary>The stock rows of the warehouse "ktypeid" to count, priced at the goods' recentprice.</summary>
        public IHashObjectList GetPagerData(IHashObject queryParams)
        {
            return GoodsStockListService.Stock(0, queryParams.GetValue<ulong>("ktypeid"));
        }

        /// <summary>One draft bill (state 1) of the item's kind, gain or loss, for each item of param["params"].</summary>
        public void CreateOtherDraftBill(IHashObject param)
        {
            foreach (IGoodsStockInventory item in param.GetValue<IList>("params"))
            {
                var line = new HashObject(new[] { "ptypeid", "ktypeid", "qty", "price", "total" },
                    item.PTypeID, item.KTypeID, item.Qty, item.Price, item.Qty * item.Price);
                BillStore.SaveDraft(new HashObject(new[] { "billkind", "billdate", "ktypeid", "details" },
                    item.BillKind, item.BillDate, item.KTypeID, new HashObjectList { line }));
            }
        }
    }
}
