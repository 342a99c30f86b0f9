using Carpa.Collections;
using MinibusinessWeb.Bill.Proxy;

namespace MinibusinessWeb.Bill
{
    /// <summary>
    /// The bill list: every bill (the stock count's gain and loss drafts too, which AppUtils does not open),
    /// by date range, kind and state (0 = all); the kind filter offers the kinds it opens.
    /// </summary>
    public class BillListService
    {
        static readonly IHashObjectList billTypes = new HashObjectList(new[]
        {
            BillType("进货单", BillKind.Buy), BillType("销售单", BillKind.Sale), BillType("进货退货单", BillKind.BuyReturn),
            BillType("销售退货单", BillKind.SaleBack), BillType("收款单", BillKind.Gathering), BillType("付款单", BillKind.Payment),
            BillType("调拨单", BillKind.CashTransfer), BillType("出库单", BillKind.ItemOut), BillType("入库单", BillKind.ItemIn),
        });

        static IHashObject BillType(string name, BillKind kind)
        {
            return new HashObject(new[] { "name", "value" }, name, (int)kind);
        }

        public IHashObject GetServerContext(IHashObject pageParams)
        {
            return new HashObject(new[] { "billTypes" }, billTypes);
        }

        public IHashObjectList GetPagerData(IHashObject queryParams)
        {
            return BillStore.Headers("b.date >= @p0 and b.date <= @p1 and (@p2 = 0 or b.kind = @p2) and (@p3 = 0 or b.state = @p3)",
                BillStore.DateText(queryParams["startDate"]) ?? "", BillStore.DateText(queryParams["endDate"]) ?? "9999-12-31",
                queryParams.GetValue<int>("billType"), queryParams.GetValue<int>("billState"));
        }

        public void CopyBill(ulong id)
        {
            BillStore.Copy(id);
        }

        public void DoDeleteBill(ulong id)
        {
            BillStore.Delete(id);
        }
    }
}
