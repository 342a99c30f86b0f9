/*
 * Feeds the draft list grid: GetPagerData passes the query, including its "billKind" value,
 * straight to DraftBillListService.
 */
using Carpa.Collections;
using Carpa.Net;

namespace MinibusinessWeb.Bill.Proxy
{
    public class DraftBillListServiceProxy : WebServiceProxy
    {
        readonly DraftBillListService service = new DraftBillListService();

        public override IHashObjectList GetPagerData(IHashObject queryParams)
        {
            return service.GetPagerData(queryParams);
        }
    }
}
