/*
 * Relays the date dialog's two calls to DateConditionService: the saved or default range comes
 * back directly from GetServerContext, while SaveDate runs through Invoke with onSuccess.
 */
using Carpa.Collections;
using Carpa.Net;

namespace MinibusinessWeb.Misc.Proxy
{
    public class DateConditionServiceProxy : WebServiceProxy
    {
        readonly DateConditionService service = new DateConditionService();

        public override IHashObject GetServerContext(IHashObject pageParams)
        {
            return service.GetServerContext(pageParams);
        }

        public void SaveDate(IHashObject data, WebServiceSucceedEventHandler onSuccess)
        {
            Invoke(() => service.SaveDate(data), onSuccess);
        }
    }
}
