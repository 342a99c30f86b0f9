/*
 * Entry points for the buy bill page: drafts go to BillStore.SaveDraft, and create and update both
 * call BillStore.Post, passing true and false as its second argument.
 */
using Carpa.Collections;
using MinibusinessWeb.Bill.Proxy;
using MinibusinessWeb.DbHelp.ORMModel.Proxy;

namespace MinibusinessWeb.Bill
{
    /// <summary>The buy bill; the bill keeps the kind the form sends.</summary>
    public class BuyBillService : BillPageService
    {
        public BuyBillService() : this(BillKind.Buy) { }

        /// <summary>
        /// Lets a subclass such as ReturnBuyBillService supply its own kind while keeping the
        /// context key "bill".
        /// </summary>
        protected BuyBillService(BillKind kind) : base(kind, "bill") { }

        public IHashObject SaveBuyBillDraft(IBill bill)
        {
            return BillStore.SaveDraft(bill);
        }

        public IHashObject CreateBuyBill(IBill bill)
        {
            return BillStore.Post(bill, true);
        }

        public IHashObject UpdateBuyBill(IBill bill)
        {
            return BillStore.Post(bill, false);
        }
    }
}
