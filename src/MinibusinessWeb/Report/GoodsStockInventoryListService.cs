using System.Collections;
using Carpa.Collections;
using MinibusinessWeb.DbHelp;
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
        public void CreatOtherDrafBill(IHashObject param)
        {
            foreach (IGoodsStockInventory item in param.GetValue<IList>("params"))
            {
                string date = item.BillDate.ToString("yyyy-MM-dd");
                decimal total = item.Qty * item.Price;
                ulong billId = DbHelper.Insert("billindex", new HashObject(new[] { "kind", "date", "state", "ktypeid", "total" },
                    item.BillKind, date, 1, item.KTypeID, total));
                DbHelper.Insert("billdetail", new HashObject(new[] { "billid", "billkind", "billdate", "ptypeid", "ktypeid", "qty", "price", "total" },
                    billId, item.BillKind, date, item.PTypeID, item.KTypeID, item.Qty, item.Price, total));
            }
        }
    }
}
