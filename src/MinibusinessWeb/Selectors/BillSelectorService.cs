using Carpa.Collections;
using MinibusinessWeb.Bill;
using MinibusinessWeb.Bill.Proxy;

namespace MinibusinessWeb.Selectors
{
    /// <summary>
    /// The source bills a gathering (page param billkind 1: sale bills) or a payment (2: buy bills) can settle:
    /// the posted bills of the unit btypeid, each with its id as sourceid and its number as usercode.
    /// </summary>
    public class BillSelectorService
    {
        public IHashObjectList GetPagerData(IHashObject queryParams)
        {
            var kind = queryParams.GetValue<int>("billkind") == 1 ? BillKind.Sale : BillKind.Buy;
            var rows = BillStore.Headers("b.kind = @p0 and b.state = 2 and (@p1 = 0 or b.btypeid = @p1)", kind, queryParams.GetValue<ulong>("btypeid"));
            foreach (var row in rows)
                row["sourceid"] = row["id"];
            return rows;
        }
    }
}
