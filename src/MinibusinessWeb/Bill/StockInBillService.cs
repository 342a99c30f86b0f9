/*
 * Stock-in page service under kind StockIn (the same value as ItemIn, 14) and context key "bill";
 * create and update both call BillStore.Post and differ only by its flag.
 */
using Carpa.Collections;
using MinibusinessWeb.Bill.Proxy;
using MinibusinessWeb.DbHelp.ORMModel.Proxy;

namespace MinibusinessWeb.Bill
{
    public class StockInBillService : BillPageService
    {
        public StockInBillService() : base(BillKind.StockIn, "bill") { }

        public IHashObject CreateStockInBill(IBill bill)
        {
            return BillStore.Post(bill, true);
        }

        public IHashObject UpdateOtherBill(IBill bill)
        {
            return BillStore.Post(bill, false);
        }

        public IHashObject SaveStockInBillDraft(IBill bill)
        {
            return BillStore.SaveDraft(bill);
        }
    }
}
