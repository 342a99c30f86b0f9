/*
 * Proxy for the stock-in page: CreateStockInBill, UpdateOtherBill and SaveStockInBillDraft reach
 * StockInBillService through Invoke; context and draft loading come from the base.
 */
using Carpa.Collections;
using Carpa.Net;
using MinibusinessWeb.DbHelp.ORMModel.Proxy;

namespace MinibusinessWeb.Bill.Proxy
{
    public class StockInBillServiceProxy : BillPageServiceProxy
    {
        readonly StockInBillService service;

        public StockInBillServiceProxy() : this(new StockInBillService()) { }

        /// <summary>
        /// Private; only the parameterless constructor makes the service, which is shared with the
        /// base proxy.
        /// </summary>
        StockInBillServiceProxy(StockInBillService service) : base(service)
        {
            this.service = service;
        }

        public void CreateStockInBill(IBill bill, WebServiceSucceedEventHandler<IHashObject> onSuccess)
        {
            Invoke(() => service.CreateStockInBill(bill), onSuccess);
        }

        /// <summary>
        /// Named as on the service, where it calls BillStore.Post with the update flag false.
        /// </summary>
        public void UpdateOtherBill(IBill bill, WebServiceSucceedEventHandler<IHashObject> onSuccess)
        {
            Invoke(() => service.UpdateOtherBill(bill), onSuccess);
        }

        public void SaveStockInBillDraft(IBill bill, WebServiceSucceedEventHandler<IHashObject> onSuccess)
        {
            Invoke(() => service.SaveStockInBillDraft(bill), onSuccess);
        }
    }
}
