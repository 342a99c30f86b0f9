/*
 * Proxy for the warehouse transfer page: CreateBill, UpdateBill and SaveDraft reach
 * TransferBillService through Invoke; context and draft loading come from the base.
 */
using Carpa.Collections;
using Carpa.Net;
using MinibusinessWeb.DbHelp.ORMModel.Proxy;

namespace MinibusinessWeb.Bill.Proxy
{
    public class TransferBillServiceProxy : BillPageServiceProxy
    {
        readonly TransferBillService service;

        public TransferBillServiceProxy() : this(new TransferBillService()) { }

        /// <summary>
        /// Private; the instance made by the parameterless constructor is also the base proxy's
        /// service.
        /// </summary>
        TransferBillServiceProxy(TransferBillService service) : base(service)
        {
            this.service = service;
        }

        public void CreateBill(IBill bill, WebServiceSucceedEventHandler<IHashObject> onSuccess)
        {
            Invoke(() => service.CreateBill(bill), onSuccess);
        }

        public void UpdateBill(IBill bill, WebServiceSucceedEventHandler<IHashObject> onSuccess)
        {
            Invoke(() => service.UpdateBill(bill), onSuccess);
        }

        /// <summary>
        /// The service saves drafts through BillStore.SaveDraft rather than posting them.
        /// </summary>
        public void SaveDraft(IBill bill, WebServiceSucceedEventHandler<IHashObject> onSuccess)
        {
            Invoke(() => service.SaveDraft(bill), onSuccess);
        }
    }
}
