/*
 * Sale bill page service: drafts go to BillStore.SaveDraft, while CreateBill and UpdateBill both
 * call BillStore.Post, with true and false as its second argument.
 */
using Carpa.Collections;
using MinibusinessWeb.Bill.Proxy;
using MinibusinessWeb.DbHelp.ORMModel.Proxy;

namespace MinibusinessWeb.Bill
{
    public class SaleBillService : BillPageService
    {
        public SaleBillService() : this(BillKind.Sale, "salebill") { }

        /// <summary>
        /// SaleBackBillService uses this with SaleBack and "salebackbill".
        /// </summary>
        protected SaleBillService(BillKind kind, string contextKey) : base(kind, contextKey) { }

        public IHashObject CreateBill(IBill bill)
        {
            return BillStore.Post(bill, true);
        }

        public IHashObject UpdateBill(IBill bill)
        {
            return BillStore.Post(bill, false);
        }

        public IHashObject SaveDraft(IBill bill)
        {
            return BillStore.SaveDraft(bill);
        }
    }
}
