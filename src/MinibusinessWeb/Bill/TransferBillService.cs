/*
 * Service behind the transfer page, using kind TransferBill (equal to CashTransfer, 17) and
 * context key "transferbill"; its three saves call BillStore the same way the sale bill's do.
 */
using Carpa.Collections;
using MinibusinessWeb.Bill.Proxy;
using MinibusinessWeb.DbHelp.ORMModel.Proxy;

namespace MinibusinessWeb.Bill
{
    /// <summary>The transfer between warehouses: goods leave ktypeid and enter ktypeid2.</summary>
    public class TransferBillService : BillPageService
    {
        public TransferBillService() : base(BillKind.TransferBill, "transferbill") { }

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
