/*
 * Proxy for the stock-out page: CreateStockOutBill, UpdateOtherBill and SaveStockOutBillDraft
 * reach StockOutBillService through Invoke; context and draft loading come from the base.
 */
using Carpa.Collections;
using Carpa.Net;
using MinibusinessWeb.DbHelp.ORMModel.Proxy;

namespace MinibusinessWeb.Bill.Proxy
{
    public class StockOutBillServiceProxy : BillPageServiceProxy
    {
        readonly StockOutBillService service;

        public StockOutBillServiceProxy() : this(new StockOutBillService()) { }

        /// <summary>
        /// Private; only the parameterless constructor makes the service, which is shared with the
        /// base proxy.
        /// </summary>
        StockOutBillServiceProxy(StockOutBillService service) : base(service)
        {
            this.service = service;
        }

        public void CreateStockOutBill(IBill bill, WebServiceSucceedEventHandler<IHashObject> onSuccess)
        {
            Invoke(() => service.CreateStockOutBill(bill), onSuccess);
        }

        /// <summary>
        /// Shares its name with the stock-in proxy's update; each reaches its own service.
        /// </summary>
        public void UpdateOtherBill(IBill bill, WebServiceSucceedEventHandler<IHashObject> onSuccess)
        {
            Invoke(() => service.UpdateOtherBill(bill), onSuccess);
        }

        public void SaveStockOutBillDraft(IBill bill, WebServiceSucceedEventHandler<IHashObject> onSuccess)
        {
            Invoke(() => service.SaveStockOutBillDraft(bill), onSuccess);
        }
    }
}
