/*
 * Gathering page proxy bound to a PaymentBillService, so its bills use the PaymentBill kind.
 */
namespace MinibusinessWeb.Bill.Proxy
{
    public class PaymentBillServiceProxy : GatheringBillServiceProxy
    {
        public PaymentBillServiceProxy() : base(new PaymentBillService()) { }
    }
}
