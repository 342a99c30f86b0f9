/*
 * Proxy for the return of purchase page: inherits the buy bill saves and adds detail loading and
 * the employee's department lookup, both through Invoke.
 */
using System.Collections;
using Carpa.Collections;
using Carpa.Net;

namespace MinibusinessWeb.Bill.Proxy
{
    public class ReturnBuyBillServiceProxy : BuyBillServiceProxy
    {
        readonly ReturnBuyBillService service;

        public ReturnBuyBillServiceProxy() : this(new ReturnBuyBillService()) { }

        /// <summary>
        /// Private; the one service instance is shared with both base proxies.
        /// </summary>
        ReturnBuyBillServiceProxy(ReturnBuyBillService service) : base(service)
        {
            this.service = service;
        }

        public void GetDetailEx(ulong billid, WebServiceSucceedEventHandler<IList> onSuccess)
        {
            Invoke(() => service.GetDetailEx(billid), onSuccess);
        }

        public void GetBTypeByETypeId(string etypeid, WebServiceSucceedEventHandler<IHashObject> onSuccess)
        {
            Invoke(() => service.GetBTypeByETypeId(etypeid), onSuccess);
        }
    }
}
