using Carpa.Collections;
using MinibusinessWeb.Bill.Proxy;

namespace MinibusinessWeb.Bill
{
    /// <summary>What every goods bill page asks: its bill under the context key it reads, and a draft to go on with.</summary>
    public abstract class BillPageService
    {
        readonly BillKind kind;
        readonly string contextKey;

        protected BillPageService(BillKind kind, string contextKey)
        {
            this.kind = kind;
            this.contextKey = contextKey;
        }

        public IHashObject GetServerContext(IHashObject pageParams)
        {
            return BillStore.Context(contextKey, kind, pageParams);
        }

        public IHashObject LoadDraftBill(ulong billid)
        {
            return BillStore.LoadDraft(billid);
        }
    }
}
