/*
 * Base for the goods bill page proxies; each subclass passes its service here and keeps its own
 * typed reference to the same instance for its save calls.
 */
using Carpa.Collections;
using Carpa.Net;

namespace MinibusinessWeb.Bill.Proxy
{
    /// <summary>The part every goods bill page's proxy shares: its ServerContext and LoadDraftBill.</summary>
    public abstract class BillPageServiceProxy : WebServiceProxy
    {
        readonly BillPageService service;

        protected BillPageServiceProxy(BillPageService service)
        {
            this.service = service;
        }

        public override IHashObject GetServerContext(IHashObject pageParams)
        {
            return service.GetServerContext(pageParams);
        }

        /// <summary>
        /// Goes through Invoke, so the draft reaches the page in onSuccess rather than as a return
        /// value.
        /// </summary>
        public void LoadDraftBill(ulong billid, WebServiceSucceedEventHandler<IHashObject> onSuccess)
        {
            Invoke(() => service.LoadDraftBill(billid), onSuccess);
        }
    }
}
