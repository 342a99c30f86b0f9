/*
 * Stock-out page service under kind StockOut (equal to ItemOut, 9) and context key "bill"; saves
 * map to BillStore.SaveDraft and to BillStore.Post with true or false.
 */
using Carpa.Collections;
using MinibusinessWeb.Bill.Proxy;
using MinibusinessWeb.DbHelp.ORMModel.Proxy;

namespace MinibusinessWeb.Bill
{
    public class StockOutBillService : BillPageService
    {
        public StockOutBillService() : base(BillKind.StockOut, "bill") { }

        public IHashObject CreateStockOutBill(IBill bill)
        {
            return BillStore.Post(bill, true);
        }

        public IHashObject UpdateOtherBill(IBill bill)
        {
            return BillStore.Post(bill, false);
        }

        public IHashObject SaveStockOutBillDraft(IBill bill)
        {
            return BillStore.SaveDraft(bill);
        }
    }
}
