/*
 * Gives each picker page a proxy by subclassing one generic base with its selector service; the
 * subclasses add nothing, so their TService alone decides which select the grid's rows come from.
 */
using Carpa.Collections;
using Carpa.Net;

namespace MinibusinessWeb.Selectors.Proxy
{
    /// <summary>The proxy of a picker page: its grid's rows.</summary>
    public abstract class SelectorServiceProxy<TService> : WebServiceProxy where TService : SelectorService, new()
    {
        /// <summary>
        /// The new() constraint lets each proxy build its own service, and because that service
        /// holds only its fixed select, one instance can answer every grid request.
        /// </summary>
        readonly TService service = new TService();

        public override IHashObjectList GetPagerData(IHashObject queryParams)
        {
            return service.GetPagerData(queryParams);
        }
    }

    public class ATypeSelectorServiceProxy : SelectorServiceProxy<ATypeSelectorService> { }

    public class BTypeSelectorServiceProxy : SelectorServiceProxy<BTypeSelectorService> { }

    public class DeptSelectorServiceProxy : SelectorServiceProxy<DeptSelectorService> { }

    public class EtypeSelectorServiceProxy : SelectorServiceProxy<EtypeSelectorService> { }

    public class KtypeSelectorServiceProxy : SelectorServiceProxy<KtypeSelectorService> { }

    public class KtypeSelectorService2Proxy : SelectorServiceProxy<KtypeSelectorService2> { }

    public class PtypeSelectorServiceProxy : SelectorServiceProxy<PtypeSelectorService> { }
}
