/*
 * Exposes BillListService to the bill list page: GetServerContext and GetPagerData return the
 * service's result directly, while CopyBill and DoDeleteBill go through Invoke with the page's
 * onSuccess handler.
 */
using Carpa.Collections;
using Carpa.Net;

namespace MinibusinessWeb.Bill.Proxy
{
    public class BillListServiceProxy : WebServiceProxy
    {
        /// <summary>
        /// One service instance per proxy, made when the proxy is built.
        /// </summary>
        readonly BillListService service = new BillListService();

        public override IHashObject GetServerContext(IHashObject pageParams)
        {
            return service.GetServerContext(pageParams);
        }

        public override IHashObjectList GetPagerData(IHashObject queryParams)
        {
            return service.GetPagerData(queryParams);
        }

        public void CopyBill(ulong id, WebServiceSucceedEventHandler onSuccess)
        {
            Invoke(() => service.CopyBill(id), onSuccess);
        }

        public void DoDeleteBill(ulong id, WebServiceSucceedEventHandler onSuccess)
        {
            Invoke(() => service.DoDeleteBill(id), onSuccess);
        }
    }
}
