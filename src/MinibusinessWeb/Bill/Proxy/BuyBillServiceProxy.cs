/*
 * Proxy for the buy bill page: the three save calls reach BuyBillService through Invoke, and
 * GetServerContext and LoadDraftBill come from BillPageServiceProxy.
 */
using Carpa.Collections;
using Carpa.Net;
using MinibusinessWeb.DbHelp.ORMModel.Proxy;

namespace MinibusinessWeb.Bill.Proxy
{
    public class BuyBillServiceProxy : BillPageServiceProxy
    {
        readonly BuyBillService service;

        public BuyBillServiceProxy() : this(new BuyBillService()) { }

        /// <summary>
        /// Hands the same service to the base, so both fields point at one instance; protected so
        /// ReturnBuyBillServiceProxy can supply a ReturnBuyBillService.
        /// </summary>
        protected BuyBillServiceProxy(BuyBillService service) : base(service)
        {
            this.service = service;
        }

        public void SaveBuyBillDraft(IBill bill, WebServiceSucceedEventHandler<IHashObject> onSuccess)
        {
            Invoke(() => service.SaveBuyBillDraft(bill), onSuccess);
        }

        public void CreateBuyBill(IBill bill, WebServiceSucceedEventHandler<IHashObject> onSuccess)
        {
            Invoke(() => service.CreateBuyBill(bill), onSuccess);
        }

        public void UpdateBuyBill(IBill bill, WebServiceSucceedEventHandler<IHashObject> onSuccess)
        {
            Invoke(() => service.UpdateBuyBill(bill), onSuccess);
        }
    }
}
