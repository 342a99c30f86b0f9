/*
 * Proxy for the sale back page: the sale bill saves come from SaleBillServiceProxy, and it adds
 * GetDetailEx and GetBTypeByETypeId, both through Invoke.
 */
using System.Collections;
using Carpa.Collections;
using Carpa.Net;

namespace MinibusinessWeb.Bill.Proxy
{
    public class SaleBackBillServiceProxy : SaleBillServiceProxy
    {
        readonly SaleBackBillService service;

        public SaleBackBillServiceProxy() : this(new SaleBackBillService()) { }

        /// <summary>
        /// Passes the instance up, so all three proxy levels call the same SaleBackBillService.
        /// </summary>
        SaleBackBillServiceProxy(SaleBackBillService service) : base(service)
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
