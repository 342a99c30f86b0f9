using MinibusinessWeb.Bill.Proxy;

namespace MinibusinessWeb.Bill
{
    /// <summary>The payment (付款单): as the gathering, for what is paid.</summary>
    public class PaymentBillService : GatheringBillService
    {
        public PaymentBillService() : base(BillKind.PaymentBill) { }
    }
}
