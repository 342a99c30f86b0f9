/*
 * Proxy for the gathering page and, through PaymentBillServiceProxy, the payment page.
 * GetServerContext returns the service's context directly; every other call goes through Invoke
 * with the page's handler.
 */
using System.Collections;
using Carpa.Collections;
using Carpa.Net;

namespace MinibusinessWeb.Bill.Proxy
{
    public class GatheringBillServiceProxy : WebServiceProxy
    {
        readonly GatheringBillService service;

        public GatheringBillServiceProxy() : this(new GatheringBillService()) { }

        /// <summary>
        /// Protected so PaymentBillServiceProxy can pass a PaymentBillService, which carries the
        /// PaymentBill kind.
        /// </summary>
        protected GatheringBillServiceProxy(GatheringBillService service)
        {
            this.service = service;
        }

        public override IHashObject GetServerContext(IHashObject pageParams)
        {
            return service.GetServerContext(pageParams);
        }

        /// <summary>
        /// The service's Save returns nothing, so this takes the untyped handler.
        /// </summary>
        public void Save(IHashObject data, WebServiceSucceedEventHandler onSuccess)
        {
            Invoke(() => service.Save(data), onSuccess);
        }

        public void SaveDraft(IHashObject data, WebServiceSucceedEventHandler onSuccess)
        {
            Invoke(() => service.SaveDraft(data), onSuccess);
        }

        public void GetNewUserCode(WebServiceSucceedEventHandler<string> onSuccess)
        {
            Invoke(() => service.GetNewUserCode(), onSuccess);
        }

        /// <summary>
        /// Fetches the number of the bill whose id is sourceid.
        /// </summary>
        public void GetBillUserCode(ulong sourceid, WebServiceSucceedEventHandler<string> onSuccess)
        {
            Invoke(() => service.GetBillUserCode(sourceid), onSuccess);
        }

        public void GetDetailEx(ulong billid, WebServiceSucceedEventHandler<IList> onSuccess)
        {
            Invoke(() => service.GetDetailEx(billid), onSuccess);
        }
    }
}
