/*
 * Tests the stock report, its class tree and the stock count pages against rows inserted directly.
 * Warehouse, GoodsClass and Goods add ktype, class and ptype rows, and Goods also gives each item
 * one goodsstock row. StockReport sends the stock list's pager params and returns the goods codes
 * in order. Counted builds inventory lines from count rows, and CreateOtherDraftBill splits them
 * into a gain draft and a loss draft.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Carpa.Collections;
using MinibusinessWeb.Bill.Proxy;
using MinibusinessWeb.DbHelp;
using MinibusinessWeb.DbHelp.ORMModel.Proxy;
using MinibusinessWeb.GoodsStock.Proxy;
using MinibusinessWeb.Report.Proxy;
using Xunit;

namespace Minibusiness.Tests
{
    public class ReportTests : TestDatabase
    {
        static ulong Warehouse(string name)
        {
            return DbHelper.Insert("ktype", new HashObject(new[] { "usercode", "fullname" }, name, name));
        }

        static ulong GoodsClass(string name, ulong parentId)
        {
            // Classes are inserted with kind 0 under parentId. Parent 1 acts as the top:
            // StockReport(1UL, 0) returns goods of every class.
            return DbHelper.Insert("class", new HashObject(new[] { "fullname", "parentid", "kind" }, name, parentId, 0));
        }

        static ulong Goods(string code, ulong classId, ulong ktypeId, decimal qty, decimal recentPrice = 0)
        {
            // Each goods starts with a single stock row of qty in ktypeId; tests that need more
            // stock rows insert them themselves.
            ulong id = DbHelper.Insert("ptype", new HashObject(new[] { "usercode", "fullname", "classid", "recentprice" }, code, "品" + code, classId, recentPrice));
            DbHelper.Insert("goodsstock", new HashObject(new[] { "ptypeid", "ktypeid", "qty" }, id, ktypeId, qty));
            return id;
        }

        // GoodsStockList refreshes its pager with the class id under "ptypeid" and the warehouse under "ktypeid".
        static string[] StockReport(object classId, object ktypeId)
        {
            // The tests pass the warehouse as either int 0 or ulong 0, and both mean no warehouse
            // filter.
            IHashObjectList rows = new GoodsStockListServiceProxy().GetPagerData(new HashObject(new[] { "nodeid", "ptypeid", "ktypeid" }, 0UL, classId, ktypeId));
            return rows.Select(r => r.GetValue<string>("pusercode")).ToArray();
        }

        [Fact]
        public void StockReportListsGoodsStockOfAllOrOneWarehouse()
        {
            ulong main = Warehouse("主仓"), branch = Warehouse("分仓");
            ulong pen = Goods("A01", 1, main, 5);
            DbHelper.Insert("goodsstock", new HashObject(new[] { "ptypeid", "ktypeid", "qty" }, pen, branch, 3m));

            // The first load takes the page params, which hold only "nodeid".
            IHashObjectList all = new GoodsStockListServiceProxy().GetPagerData(new HashObject(new[] { "nodeid" }, 0UL));
            // With no class or warehouse filter, every stock row of the goods comes back, in
            // warehouse insert order.
            Assert.Equal(new[] { "主仓", "分仓" }, all.Select(r => r.GetValue<string>("kfullname")));
            Assert.Equal("品A01", all[0].GetValue<string>("pfullname"));
            Assert.Equal(5m, all[0].GetValue<decimal>("qty"));

            // List_Click sends an int 0 for the class and the chosen warehouse id.
            IHashObjectList branchRows = new GoodsStockListServiceProxy().GetPagerData(new HashObject(new[] { "ptypeid", "ktypeid" }, 0, branch));
            // Filtered to the branch warehouse, only the 3 units stored there remain.
            Assert.Equal(3m, Assert.Single(branchRows).GetValue<decimal>("qty"));
        }

        [Fact]
        public void StockReportClassFilterTakesInSubClasses()
        {
            ulong store = Warehouse("主仓");
            ulong stationery = GoodsClass("文具", 1), pens = GoodsClass("笔", stationery), food = GoodsClass("食品", 1);
            Goods("P1", pens, store, 1);
            Goods("S1", stationery, store, 1);
            Goods("F1", food, store, 1);

            // A class takes in its subclasses. Stationery gives P1 from pens plus S1, food's F1
            // appears only under the top class 1, and a warehouse id with no stock yields nothing.
            Assert.Equal(new[] { "P1", "S1" }, StockReport(stationery, 0));
            Assert.Equal(new[] { "P1" }, StockReport(pens, 0UL));
            Assert.Equal(new[] { "F1", "P1", "S1" }, StockReport(1UL, 0));
            Assert.Empty(StockReport(pens, store + 1));
        }

        [Fact]
        public void StockReportTreeDeletesOnlyAClassWithoutGoods()
        {
            ulong pens = GoodsClass("笔", 1), empty = GoodsClass("空", 1);
            Goods("P1", pens, Warehouse("主仓"), 1);
            var proxy = new GoodsStockListServiceProxy();
            // GoodsStockList hands IsIncludeGoods to its tree as the check before a class is deleted.
            Assert.Throws<Carpa.Common.AbortException>(() => proxy.IsIncludeGoods(pens, result => { }));
            bool? answer = null;
            proxy.IsIncludeGoods(empty, result => answer = result);
            Assert.False(answer);
        }

        [Fact]
        public void StockCountListsTheWarehouseAtRecentPrices()
        {
            ulong main = Warehouse("主仓"), other = Warehouse("分仓");
            ulong pen = Goods("A01", 1, main, 10, 2.5m);
            Goods("B01", 1, other, 4, 1m);

            // The page params are KTypeCondition's data: the chosen warehouse under "ktypeid".
            IHashObject row = Assert.Single(new GoodsStockInventoryListServiceProxy().GetPagerData(new HashObject(new[] { "ktypeid" }, main)));
            Assert.True(row.GetValue<ulong>("id") > 0);
            Assert.Equal(pen, row.GetValue<ulong>("ptypeid"));
            Assert.Equal(main, row.GetValue<ulong>("ktypeid"));
            Assert.Equal(10m, row.GetValue<decimal>("qty"));
            Assert.Equal(2.5m, row.GetValue<decimal>("price"));
            Assert.Equal("A01", row.GetValue<string>("pusercode"));
            Assert.Equal("品A01", row.GetValue<string>("pfullname"));
        }

        // As GoodsStockInventoryList.SetSingleParam turns a counted row into an inventory line.
        static IGoodsStockInventory Counted(IHashObject row, decimal actual)
        {
            // E.g. qty 10 counted as 12 gives difference 2: a gain line of qty 2. Qty 6 counted as
            // 3 gives -3: a loss line of qty 3. A difference of 0 takes the loss kind with qty 0.
            decimal difference = actual - row.GetValue<decimal>("qty");
            IGoodsStockInventory item = HashEntity.Create<IGoodsStockInventory>();
            item.PTypeID = row.GetValue<ulong>("ptypeid");
            item.KTypeID = row.GetValue<ulong>("ktypeid");
            item.Qty = Math.Abs(difference);
            item.Price = row.GetValue<decimal>("price");
            // A fixed bill date, so the assertions can check its date part.
            item.BillDate = new DateTime(2026, 12, 14, 9, 30, 0);
            item.BillKind = difference > 0 ? BillKind.InventIncrease : BillKind.InventRreduce;
            return item;
        }

        [Fact]
        public void OneCountMakesAGainDraftAndALossDraft()
        {
            ulong store = Warehouse("主仓");
            Goods("A01", 1, store, 10, 2m);
            Goods("B01", 1, store, 6, 5m);
            IHashObjectList rows = new GoodsStockInventoryListServiceProxy().GetPagerData(new HashObject(new[] { "ktypeid" }, store));

            IHashObject param = HashEntity.Create<IHashObject>();
            // rows[0] is A01 and rows[1] is B01 in insert order; the ptypeid assertion below
            // relies on that order.
            param.Add("params", new List<IGoodsStockInventory> { Counted(rows[0], 12), Counted(rows[1], 3) });
            bool saved = false;
            new GoodsStockInventoryListServiceProxy().CreateOtherDraftBill(param, () => saved = true);

            Assert.True(saved);
            // Joins each draft to its lines. With one line per draft, this gives one row per bill.
            IHashObjectList bills = DbHelper.Query("select b.id, b.kind, b.date, b.state, b.ktypeid, b.total, d.billid, d.billkind, d.billdate, " +
                "d.ptypeid, d.ktypeid as dktypeid, d.qty, d.price, d.total as dtotal from billindex b join billdetail d on d.billid = b.id order by b.id");
            Assert.Equal(2, bills.Count);
            Assert.Equal(new[] { (int)BillKind.InventIncrease, (int)BillKind.InventRreduce }, bills.Select(b => b.GetValue<int>("kind")));
            Assert.Equal(new[] { 2m, 3m }, bills.Select(b => b.GetValue<decimal>("qty")));
            // The gain of 2 at price 2 totals 4; the loss of 3 at price 5 totals 15.
            Assert.Equal(new[] { 4m, 15m }, bills.Select(b => b.GetValue<decimal>("total")));
            Assert.All(bills, b =>
            {
                // Both bills are saved as drafts, state 1, in the counted warehouse.
                Assert.Equal(1, b.GetValue<int>("state"));
                // The header and line dates both keep only the date part of BillDate.
                Assert.Equal("2026-12-14", b.GetValue<string>("date"));
                Assert.Equal("2026-12-14", b.GetValue<string>("billdate"));
                Assert.Equal(b.GetValue<int>("kind"), b.GetValue<int>("billkind"));
                Assert.Equal(store, b.GetValue<ulong>("ktypeid"));
                Assert.Equal(store, b.GetValue<ulong>("dktypeid"));
                Assert.Equal(b.GetValue<decimal>("total"), b.GetValue<decimal>("dtotal"));
            });
            Assert.Equal(rows.Select(r => r.GetValue<ulong>("ptypeid")), bills.Select(b => b.GetValue<ulong>("ptypeid")));
            Assert.Equal(new[] { 2m, 5m }, bills.Select(b => b.GetValue<decimal>("price")));
        }
    }
}
