using System.Collections;
using Carpa.Collections;
using MinibusinessWeb.Bill.Proxy;

namespace MinibusinessWeb.Bill
{
    /// <summary>The gathering (收款单): account lines against a unit, settling the source bill (sourceid) when posted.</summary>
    public class GatheringBillService
    {
        readonly BillKind kind;

        public GatheringBillService() : this(BillKind.Gathering) { }

        protected GatheringBillService(BillKind kind)
        {
            this.kind = kind;
        }

        /// <summary>"bill" and its number "usercode".</summary>
        public IHashObject GetServerContext(IHashObject pageParams)
        {
            var context = BillStore.Context("bill", kind, pageParams);
            var bill = context.GetValue<IHashObject>("bill");
            context["usercode"] = bill["billcode"];
            // the page's default that binding the bill would blank: a new bill's gathering date is its bill date
            if (bill.GetValue<ulong>("billid") == 0) bill["gatheringdate"] = bill["billdate"];
            return context;
        }

        public void Save(IHashObject data)
        {
            BillStore.Post(data, false);
        }

        public void SaveDraft(IHashObject data)
        {
            BillStore.SaveDraft(data);
        }

        public string GetNewUserCode()
        {
            return BillStore.NewUserCode(kind);
        }

        public string GetBillUserCode(ulong sourceid)
        {
            return BillStore.UserCode(sourceid);
        }

        public IList GetDetailEx(ulong billid)
        {
            return BillStore.Details(billid);
        }
    }
}
