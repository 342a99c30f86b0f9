/*
 * Checks the posting rules of bills through the bill service proxies: a draft moves no stock,
 * posting moves it, an update replaces the move, and a delete from the bill list undoes it. It
 * also checks the bill list's filters, the settling of a sale by a gathering bill, and bill
 * numbering. StockFollows runs one stock sequence per bill kind, given that kind's draft, create
 * and update methods and the sign of the change in each warehouse. Forms, contexts, stock and
 * state come from helpers of BillTestBase.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Carpa.Collections;
using Carpa.Net;
using MinibusinessWeb.Bill.Proxy;
using MinibusinessWeb.DbHelp;
using MinibusinessWeb.DbHelp.ORMModel.Proxy;
using Xunit;

namespace Minibusiness.Tests
{
    public class BillRuleTests : BillTestBase
    {
        /// <summary>
        /// Matches the draft, create and update methods of each bill proxy, so StockFollows can
        /// take them as method groups.
        /// </summary>
        delegate void Send(IBill bill, WebServiceSucceedEventHandler<IHashObject> onSuccess);

        /// <summary>
        /// A draft moves no stock; posting it (create) takes the draft over and moves qty times (from, to) in
        /// (Store1, Store2); an update replaces that; a delete from the bill list undoes it.
        /// </summary>
        static void StockFollows(BillPageServiceProxy proxy, string key, BillKind kind, Send draft, Send create, Send update, int from, int to)
        {
            // A draft with quantity 5 leaves both warehouses at zero.
            var d = Call<IHashObject>(cb => draft(Form(Context(proxy, key), kind, 5), cb));
            Assert.Equal((0m, 0m), (Stock(Store1), Stock(Store2)));
            // Posting from the form built on the draft's result keeps its billid, so the draft
            // becomes the posted bill rather than a second one.
            var posted = Call<IHashObject>(cb => create(Form(d, kind, 5), cb));
            Assert.Equal(d["billid"], posted["billid"]);
            // For a stock-out, from is -1: Store1 goes to -5 and Store2 stays at 0.
            Assert.Equal((5m * from, 5m * to), (Stock(Store1), Stock(Store2)));

            var opened = Context(proxy, key, posted.GetValue<ulong>("billid"), BillMode.Edit);
            // The updated quantities total 3, and stock shows 3 times the sign, not 5 plus 3.
            Call<IHashObject>(cb => update(Form(opened, kind, 1, 2), cb));
            Assert.Equal((3m * from, 3m * to), (Stock(Store1), Stock(Store2)));
            // Saving a draft from the opened posted bill gives a new bill and leaves the posted
            // stock as it was.
            var second = Call<IHashObject>(cb => draft(Form(opened, kind, 9), cb));
            Assert.NotEqual(posted["billid"], second["billid"]);
            Assert.Equal((3m * from, 3m * to), (Stock(Store1), Stock(Store2)));

            Call(cb => new BillListServiceProxy().DoDeleteBill(posted.GetValue<ulong>("billid"), cb));
            Assert.Equal((0m, 0m), (Stock(Store1), Stock(Store2)));
            // The delete also removes the bill's detail lines.
            Assert.Null(DbHelper.QueryRow("select id from billdetail where billid = @p0", posted["billid"]));
        }

        [Fact]
        public void StockInAddsStock()
        {
            var proxy = new StockInBillServiceProxy();
            StockFollows(proxy, "bill", BillKind.StockIn, proxy.SaveStockInBillDraft, proxy.CreateStockInBill, proxy.UpdateOtherBill, 1, 0);
        }

        [Fact]
        public void StockOutTakesStock()
        {
            var proxy = new StockOutBillServiceProxy();
            StockFollows(proxy, "bill", BillKind.StockOut, proxy.SaveStockOutBillDraft, proxy.CreateStockOutBill, proxy.UpdateOtherBill, -1, 0);
        }

        [Fact]
        public void TransferMovesStockBetweenWarehouses()
        {
            var proxy = new TransferBillServiceProxy();
            // With from -1 and to 1, the transfer takes from Store1 and adds to Store2.
            StockFollows(proxy, "transferbill", BillKind.TransferBill, proxy.SaveDraft, proxy.CreateBill, proxy.UpdateBill, -1, 1);

            // reopened, its lines (bound as loaded) follow the header's warehouses when they change
            var posted = Call<IHashObject>(cb => proxy.CreateBill(Form(Context(proxy, "transferbill"), BillKind.TransferBill, 4), cb));
            var opened = Context(proxy, "transferbill", posted.GetValue<ulong>("billid"), BillMode.Edit);
            var bill = Form(opened, BillKind.TransferBill);
            // The swap shows ktypeid is the warehouse taken from and ktypeid2 the one added to.
            bill["ktypeid"] = Store2;
            bill["ktypeid2"] = Store1;
            bill["details"] = opened["details"];
            Call<IHashObject>(cb => proxy.UpdateBill(bill, cb));
            // The bill of 4 left Store1 at -4 and Store2 at 4, and after the swap they stand at 4
            // and -4, so the update undid the old move and the lines took the swapped warehouses.
            Assert.Equal((4m, -4m), (Stock(Store1), Stock(Store2)));
        }

        [Fact]
        public void BillListFiltersByDateKindAndState()
        {
            var sale = PostSale(1);
            var buy = PostBuy(1);
            var draft = new SaleBillServiceProxy();
            Call<IHashObject>(cb => draft.SaveDraft(Form(Context(draft, "salebill"), BillKind.Sale, 1), cb));
            DbHelper.Execute("update billindex set date = '2020-01-15' where id = @p0", buy["billid"]);
            // A row written straight into billindex, of kind InventIncrease, dated today, in state
            // 1.
            DbHelper.Execute("insert into billindex (kind, date, state) values (@p0, @p1, 1)", BillKind.InventIncrease, DateTime.Today.ToString("yyyy-MM-dd"));

            var list = new BillListServiceProxy();
            // Each call sets all four filter keys, null where a filter is not given.
            Func<object[], int> count = values => list.GetPagerData(new HashObject(new[] { "startDate", "endDate", "billType", "billState" }, values)).Count;
            // The stock count's gain draft is listed too.
            Assert.Equal(4, count(new object[] { null, null, 0, 0 }));
            // Only the buy was moved into January 2020.
            Assert.Equal(1, count(new object[] { new DateTime(2020, 1, 1), new DateTime(2020, 1, 31), 0, 0 }));
            // Today holds the sale, the draft and the inserted row.
            Assert.Equal(3, count(new object[] { DateTime.Today, DateTime.Today, 0, 0 }));
            Assert.Equal(2, count(new object[] { null, null, (int)BillKind.Sale, 0 }));
            // State 1 is a draft, so of the two sales only the draft counts.
            Assert.Equal(1, count(new object[] { null, null, (int)BillKind.Sale, 1 }));
            // State 2 is posted: the sale and the buy.
            Assert.Equal(2, count(new object[] { null, null, 0, 2 }));
            Assert.Equal(0, count(new object[] { null, null, 0, 3 }));
            // Keys left out are absent rather than null, and the listed row's id is the bill's
            // billid.
            Assert.Equal(sale["billid"], list.GetPagerData(new HashObject(new[] { "billType", "billState" }, (int)BillKind.Sale, 2)).Single().GetValue<ulong>("id"));
        }

        [Fact]
        public void OnlyAPostedGatheringSettlesItsSourceBillUntilDeleted()
        {
            var sale = PostSale(1);
            var proxy = new GatheringBillServiceProxy();
            // A gathering bill that names the posted sale as its source, with one line of 2.5 on
            // account 7.
            var data = new HashObject(new[] { "btypeid", "sourceid", "billkind", "details" }, Unit, sale["billid"], BillKind.收款单,
                new List<IHashObject> { new HashObject(new[] { "atypeid", "total" }, 7UL, 2.5m) });
            Call(cb => proxy.SaveDraft(data, cb));
            // Saving it as a draft leaves the sale in state 2, posted.
            Assert.Equal(2, State(sale));

            Call(cb => proxy.Save(data, cb));
            // Posting it moves the sale to state 3.
            Assert.Equal(3, State(sale));
            var sales = new SaleBillServiceProxy();
            // Updating the sale afterwards keeps it at 3.
            Call<IHashObject>(cb => sales.UpdateBill(Form(sale, BillKind.Sale, 2), cb));
            Assert.Equal(3, State(sale));
            var gathering = DbHelper.QueryRow("select id from billindex where kind = @p0 and state = 2", BillKind.Gathering);
            Call(cb => new BillListServiceProxy().DoDeleteBill(gathering.GetValue<ulong>("id"), cb));
            // Deleting the posted gathering from the bill list returns the sale to 2.
            Assert.Equal(2, State(sale));
        }

        [Fact]
        public void NewBillNumberFollowsTheLastOfItsKind()
        {
            var proxy = new SaleBillServiceProxy();
            var bound = Context(proxy, "salebill");
            // With no sale bill yet, numbering starts at 0001.
            Assert.Equal("0001", bound["billcode"]);
            bound["billcode"] = "XS-0099";
            Call<IHashObject>(cb => proxy.CreateBill(Form(bound, BillKind.Sale, 1), cb));
            PostBuy(1);
            // The next sale number adds one to the last sale's, keeping its prefix and width, and
            // the buy posted in between does not count.
            Assert.Equal("XS-0100", Context(proxy, "salebill")["billcode"]);
            // Buys are numbered on their own, so after the one posted buy comes 0002.
            Assert.Equal("0002", Context(new BuyBillServiceProxy(), "bill")["billcode"]);

            bound["billcode"] = "";
            // A bill saved with an empty number gets the next one, XS-0100.
            Assert.Equal("XS-0100", Call<IHashObject>(cb => proxy.CreateBill(Form(bound, BillKind.Sale, 1), cb))["billcode"]);
        }
    }
}
