using Carpa.Collections;

namespace MinibusinessWeb.Bill
{
    /// <summary>The drafts of the kind in page param "billKind".</summary>
    public class DraftBillListService
    {
        public IHashObjectList GetPagerData(IHashObject queryParams)
        {
            return BillStore.Headers("b.kind = @p0 and b.state = 1", queryParams.GetValue<int>("billKind"));
        }
    }
}
