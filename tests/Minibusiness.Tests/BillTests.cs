/*
 * Exercises the bill service proxies end to end against a seeded test database. BillTestBase
 * inserts one goods, two warehouses, a unit, a department and an employee. Its helpers turn
 * callback-style proxy calls into return values, build the form a bill page submits, and read
 * stock and bill state back with SQL. Each test creates bills through one proxy, then checks
 * another view of them: a child list, selector, draft list or bill list, plus the goodsstock and
 * billindex rows the posting changed. Form and Lines depend on the ids the constructor seeds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Carpa.Collections;
using Carpa.Net;
using MinibusinessWeb.Bill.Proxy;
using MinibusinessWeb.DbHelp;
using MinibusinessWeb.DbHelp.ORMModel.Proxy;
using MinibusinessWeb.Selectors.Proxy;
using Xunit;

namespace Minibusiness.Tests
{
    /// <summary>A goods, two warehouses, a unit and an employee of a department; and what the bill pages do with them.</summary>
    public abstract class BillTestBase : TestDatabase
    {
        /// <summary>
        /// Ids matching the rows the constructor inserts. Goods and Store1 are both 1 but refer to
        /// different tables; Unit is the btype id and Clerk the etype id.
        /// </summary>
        protected const ulong Goods = 1, Store1 = 1, Store2 = 2, Unit = 1, Clerk = 2;

        /// <summary>
        /// Seeds reference rows with fixed ids before each test. Employee 2 belongs to department
        /// 1, which is why the department lookups in the tests return that department.
        /// </summary>
        protected BillTestBase()
        {
            DbHelper.Execute("insert into ptype (id, usercode, fullname) values (1, 'P1', '钢笔')");
            DbHelper.Execute("insert into ktype (id, fullname) values (1, '一号库'), (2, '二号库')");
            DbHelper.Execute("insert into btype (id, fullname) values (1, '甲公司')");
            DbHelper.Execute("insert into dept (id, fullname) values (1, '采购部')");
            DbHelper.Execute("insert into etype (id, fullname, deptid) values (2, '张三', 1)");
        }

        /// <summary>
        /// Returns whatever the proxy hands its callback. This relies on the callback running
        /// before call returns; if it has not run, default(T) comes back, e.g. null for
        /// IHashObject.
        /// </summary>
        protected static T Call<T>(Action<WebServiceSucceedEventHandler<T>> call)
        {
            T result = default(T);
            call(r => result = r);
            return result;
        }

        /// <summary>
        /// For calls that report success without a value. The assertion fails the test when the
        /// callback has not run by the time call returns.
        /// </summary>
        protected static void Call(Action<WebServiceSucceedEventHandler> call)
        {
            bool done = false;
            call(() => done = true);
            Assert.True(done);
        }

        /// <summary>The bill of a page's ServerContext: a new one, or bill billId in mode.</summary>
        protected static IHashObject Context(WebServiceProxy proxy, string key, ulong billId = 0, BillMode mode = BillMode.Insert)
        {
            // A billId of 0 sends empty page params and asks for a new bill. Any other id sends
            // BillID and BillMode to open that bill.
            var pageParams = billId == 0 ? new HashObject() : new HashObject(new[] { "BillID", "BillMode" }, billId, mode);
            return proxy.GetServerContext(pageParams).GetValue<IHashObject>(key);
        }

        /// <summary>What SaveData&lt;IBill&gt;() sends from a page bound to bound, with lines of qtys of the goods at 2.5.</summary>
        protected static IBill Form(IHashObject bound, BillKind kind, params decimal[] qtys)
        {
            var bill = HashEntity.Create<IBill>();
            // Copies the server-bound header so the submitted bill keeps the id, mode, code and
            // date the page was given.
            foreach (var key in new[] { "billid", "billmode", "billcode", "billdate" })
                bill[key] = bound[key];
            bill["btypeid"] = Unit.ToString();
            bill["etypeid"] = Clerk.ToString();
            // Store1 is the warehouse the stock assertions read; Store2 only fills ktypeid2.
            bill["ktypeid"] = Store1;
            bill["ktypeid2"] = Store2;
            bill["details"] = Lines(qtys);
            bill.Kind = kind;
            return bill;
        }

        protected static List<IHashObject> Lines(params decimal[] qtys)
        {
            // Each quantity becomes one line of the seeded goods at price 2.5, with total = qty ×
            // 2.5; e.g. qty 4 gives total 10. No quantities gives an empty list.
            return qtys.Select(q => (IHashObject)new HashObject(new[] { "ptypeid", "pusercode", "pfullname", "qty", "price", "total" },
                Goods, "P1", "钢笔", q, 2.5m, q * 2.5m)).ToList();
        }

        protected static decimal Stock(ulong ktypeid)
        {
            // A goods/warehouse pair without a goodsstock row reads as 0, so an untouched
            // warehouse reports 0 instead of failing.
            var row = DbHelper.QueryRow("select qty from goodsstock where ptypeid = @p0 and ktypeid = @p1", Goods, ktypeid);
            return row == null ? 0 : row.GetValue<decimal>("qty");
        }

        protected static int State(IHashObject bill)
        {
            // The tests see 1 here for a draft, 2 for a posted bill, and 3 for a buy bill after a
            // payment settles it.
            return DbHelper.QueryRow("select state from billindex where id = @p0", bill["billid"]).GetValue<int>("state");
        }

        protected static IHashObject PostBuy(decimal qty)
        {
            var proxy = new BuyBillServiceProxy();
            // The form is marked BuyDraft, but the test below shows the result comes back as a
            // posted Buy bill.
            return Call<IHashObject>(cb => proxy.CreateBuyBill(Form(Context(proxy, "bill"), BillKind.BuyDraft, qty), cb));
        }

        protected static IHashObject PostSale(decimal qty)
        {
            var proxy = new SaleBillServiceProxy();
            // Posting a sale lowers Store1 stock by qty.
            return Call<IHashObject>(cb => proxy.CreateBill(Form(Context(proxy, "salebill"), BillKind.Sale, qty), cb));
        }
    }

    public class BillTests : BillTestBase
    {
        [Fact]
        public void BuyBillPostsWithItsRecentPriceAndReloadsADraft()
        {
            var proxy = new BuyBillServiceProxy();
            var bound = Context(proxy, "bill");
            Assert.Equal(BillMode.Insert, (BillMode)bound["billmode"]);
            // Submitting 4 units puts the bill in Edit mode, adds 4 to Store1 and sets the goods'
            // recent price to the line price 2.5.
            var posted = Call<IHashObject>(cb => proxy.CreateBuyBill(Form(bound, BillKind.BuyDraft, 4), cb));
            Assert.Equal(BillMode.Edit, (BillMode)posted["billmode"]);
            Assert.Single(posted.GetValue<IList>("details"));
            Assert.Equal((int)BillKind.Buy, posted.GetValue<int>("billkind"));
            Assert.Equal(4m, Stock(Store1));
            Assert.Equal(2.5m, DbHelper.QueryRow("select recentprice from ptype where id = @p0", Goods).GetValue<decimal>("recentprice"));

            // The draft reuses the same bound header. Reloading it gives Insert mode, both lines
            // and the goods name.
            var draft = Call<IHashObject>(cb => proxy.SaveBuyBillDraft(Form(bound, BillKind.BuyDraft, 1, 2), cb));
            var loaded = Call<IHashObject>(cb => proxy.LoadDraftBill(draft.GetValue<ulong>("billid"), cb));
            Assert.Equal(BillMode.Insert, (BillMode)loaded["billmode"]);
            Assert.Equal(2, loaded.GetValue<IList>("details").Count);
            Assert.Equal("钢笔", ((IHashObject)loaded.GetValue<IList>("details")[0])["pfullname"]);
        }

        [Fact]
        public void ReturnBuyBillIsMadeFromAPostedBuyBill()
        {
            PostBuy(5);
            var proxy = new ReturnBuyBillServiceProxy();
            // Single throws unless the buy child list holds exactly one row: the bill PostBuy
            // made.
            var row = new BuyBillChildServerProxy().GetPagerData(new HashObject()).Single();
            IList lines = Call<IList>(cb => proxy.GetDetailEx(row.GetValue<ulong>("billid"), cb));
            // Employee 2 belongs to department 1, so the lookup returns that department's id and
            // name.
            var dept = Call<IHashObject>(cb => proxy.GetBTypeByETypeId(row["etypeid"].ToString(), cb));
            Assert.Equal("1", dept.GetValue<string>("deptid"));
            Assert.Equal("采购部", dept["dfullname"]);
            Assert.Null(row["billcode"]);

            // Setting New makes the return a separate bill, which the differing billid checks.
            row["billmode"] = BillMode.New;
            var bill = Form(row, BillKind.ReturnBuy);
            // Replaces Form's empty line list with the posted bill's own lines.
            bill["details"] = lines;
            var returned = Call<IHashObject>(cb => proxy.CreateBuyBill(bill, cb));
            Assert.NotEqual(row["billid"], returned["billid"]);
            Assert.Equal((int)BillKind.ReturnBuy, returned.GetValue<int>("billkind"));
            // Returning all 5 bought units brings Store1 back to 0, and the source buy bill's
            // state becomes 2.
            Assert.Equal(0m, Stock(Store1));
            Assert.Equal(2, State(row));

            // a buy bill saved without employee still gives an etypeid the page can ask about
            DbHelper.Execute("update billindex set etypeid = null");
            row = new BuyBillChildServerProxy().GetPagerData(new HashObject()).Single();
            Assert.Null(Call<IHashObject>(cb => proxy.GetBTypeByETypeId(row["etypeid"].ToString(), cb)));
        }

        [Fact]
        public void SaleBillTakesStockAndOpensFromTheList()
        {
            var proxy = new SaleBillServiceProxy();
            var posted = PostSale(3);
            // Selling 3 from an empty Store1 leaves -3, so stock is allowed to go negative.
            Assert.Equal(-3m, Stock(Store1));
            // Opening the posted bill in Show mode comes back as View, with the same code and its
            // single line.
            var opened = Context(proxy, "salebill", posted.GetValue<ulong>("billid"), BillMode.Show);
            Assert.Equal(BillMode.View, (BillMode)opened["billmode"]);
            Assert.Equal(posted["billcode"], opened["billcode"]);
            Assert.Single(opened.GetValue<IList>("details"));

            // A sale saved as a draft gets state 1, and LoadDraftBill returns the same bill id.
            var draft = Call<IHashObject>(cb => proxy.SaveDraft(Form(Context(proxy, "salebill"), BillKind.Sale, 1), cb));
            Assert.Equal(1, State(draft));
            Assert.Equal(draft["billid"], Call<IHashObject>(cb => proxy.LoadDraftBill(draft.GetValue<ulong>("billid"), cb))["billid"]);
        }

        [Fact]
        public void SaleBackBillIsMadeFromAPostedSaleBill()
        {
            PostSale(3);
            var proxy = new SaleBackBillServiceProxy();
            // Sale child rows already arrive in New mode, whereas the buy test sets the mode
            // itself.
            var row = new SaleBillChildServerProxy().GetPagerData(new HashObject()).Single();
            Assert.Equal(BillMode.New, (BillMode)row["billmode"]);
            var bill = Form(row, BillKind.SaleBackBill);
            // The sale-back takes the original lines, so posting it moves Store1 from -3 back to
            // 0.
            bill["details"] = Call<IList>(cb => proxy.GetDetailEx(row.GetValue<ulong>("billid"), cb));
            Assert.Equal("采购部", Call<IHashObject>(cb => proxy.GetBTypeByETypeId(row["etypeid"].ToString(), cb))["dfullname"]);
            var back = Call<IHashObject>(cb => proxy.CreateBill(bill, cb));
            // Form marks the bill SaleBackBill, but the saved billkind is SaleBack.
            Assert.Equal((int)BillKind.SaleBack, back.GetValue<int>("billkind"));
            Assert.Equal(0m, Stock(Store1));
            Assert.NotNull(Context(proxy, "salebackbill"));
        }

        [Fact]
        public void GatheringDraftListsWithItsHeaderAndPosts()
        {
            var proxy = new GatheringBillServiceProxy();
            // On an empty database the gathering context offers user code 0001 and a bill dated
            // today.
            var context = proxy.GetServerContext(new HashObject());
            Assert.Equal("0001", context["usercode"]);
            Assert.Equal(DateTime.Today, context.GetValue<IHashObject>("bill")["gatheringdate"]);
            var data = context.GetValue<IHashObject>("bill").Clone();
            data["btypeid"] = Unit;
            data["summary"] = "预收";
            data["details"] = new List<IHashObject> { new HashObject(new[] { "atypeid", "total" }, 7UL, 100m) };
            data["billkind"] = BillKind.收款单;
            Call(cb => proxy.SaveDraft(data, cb));

            // The draft list filtered to this kind holds only the draft just saved. It carries the
            // header's unit and summary, and sourceid 0 because no source bill was picked.
            var row = new DraftBillListServiceProxy().GetPagerData(new HashObject(new[] { "billKind" }, BillKind.收款单)).Single();
            Assert.Equal(Unit, row.GetValue<ulong>("btypeid"));
            Assert.Equal("预收", row["summary"]);
            Assert.Equal(0UL, row.GetValue<ulong>("sourceid"));
            var lines = Call<IList>(cb => proxy.GetDetailEx(row.GetValue<ulong>("billid"), cb));
            Assert.Equal(100m, ((IHashObject)lines[0]).GetValue<decimal>("total"));

            // Saving the listed row with its lines posts the draft: state becomes 2 and the next
            // user code moves to 0002.
            row["details"] = lines;
            row["billkind"] = BillKind.收款单;
            Call(cb => proxy.Save(row, cb));
            Assert.Equal(2, State(row));
            Assert.Equal("0002", Call<string>(proxy.GetNewUserCode));
        }

        [Fact]
        public void PaymentSettlesTheBuyBillPickedFromTheBillSelector()
        {
            var buy = PostBuy(2);
            PostSale(1);
            var proxy = new PaymentBillServiceProxy();
            var data = proxy.GetServerContext(new HashObject()).GetValue<IHashObject>("bill").Clone();
            // Both bills use Unit, yet the selector with billkind 2 must return exactly one row,
            // whose source code is the buy bill's.
            var picked = new BillSelectorServiceProxy().GetPagerData(new HashObject(new[] { "billkind", "btypeid" }, 2, Unit)).Single();
            Assert.Equal(buy["billcode"], Call<string>(cb => proxy.GetBillUserCode(picked.GetValue<ulong>("sourceid"), cb)));

            data["btypeid"] = Unit;
            data["sourceid"] = picked["sourceid"];
            data["details"] = new List<IHashObject> { new HashObject(new[] { "atypeid", "total" }, 7UL, 5m) };
            data["billkind"] = BillKind.PaymentBill;
            // Paying 5 against the picked bill sets the buy bill's state to 3, after which the
            // selector offers nothing for this unit.
            Call(cb => proxy.Save(data, cb));
            Assert.Equal(3, State(buy));
            Assert.Empty(new BillSelectorServiceProxy().GetPagerData(new HashObject(new[] { "billkind", "btypeid" }, 2, Unit)));
        }

        [Fact]
        public void BillListCopiesAsADraftAndDeletes()
        {
            var proxy = new BillListServiceProxy();
            // The bill list's context offers nine bill types, each with a value; CashTransfer's
            // entry also has a name.
            var types = proxy.GetServerContext(new HashObject()).GetValue<IHashObjectList>("billTypes");
            Assert.Equal(9, types.Count);
            Assert.Contains(types, t => t.GetValue<int>("value") == (int)BillKind.CashTransfer && t.ContainsKey("name"));

            var sale = PostSale(2);
            // Copying the posted sale adds a draft. The list then shows the posted bill (state 2)
            // and the copy (state 1), both sales, with distinct user codes, and the copy has one
            // detail line.
            Call(cb => proxy.CopyBill(sale.GetValue<ulong>("billid"), cb));
            var rows = proxy.GetPagerData(new HashObject());
            Assert.Equal(new[] { 2, 1 }, rows.Select(r => r.GetValue<int>("state")));
            Assert.All(rows, r => Assert.Equal((int)BillKind.Sale, r.GetValue<int>("billkind")));
            Assert.NotEqual(rows[0]["usercode"], rows[1]["usercode"]);
            Assert.Single(BillStoreLines(rows[1].GetValue<ulong>("id")));
            // Stock stays at -2, so the copied draft does not change stock.
            Assert.Equal(-2m, Stock(Store1));

            // Deleting the draft copy leaves only the posted sale in the list.
            Call(cb => proxy.DoDeleteBill(rows[1].GetValue<ulong>("id"), cb));
            Assert.Single(proxy.GetPagerData(new HashObject()));
        }

        /// <summary>
        /// Reads a bill's detail rows directly from billdetail, bypassing the services.
        /// </summary>
        static IHashObjectList BillStoreLines(ulong billid)
        {
            return DbHelper.Query("select id from billdetail where billid = @p0", billid);
        }
    }
}
