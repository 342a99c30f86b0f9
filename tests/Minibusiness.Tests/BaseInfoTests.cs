/*
 * Drives the base-info service proxies for accounts, units, warehouses, goods, employees,
 * departments and class trees through add, list, update and delete. It checks the rules each one
 * keeps: opening balances that add up on update, class filters and searches, and class nodes that
 * still hold records or children. Entity and Params build inputs the way a form hands them over,
 * as hashes whose keys are lower-case field names. Each proxy call reports through a callback that
 * writes a local, and the next line reads that local, so the assertions rely on the callback
 * having run before the call returns.
 */
using System.Collections.Generic;
using System.Linq;
using Carpa.Collections;
using Carpa.Common;
using MinibusinessWeb.BaseInfo.Proxy;
using MinibusinessWeb.DbHelp.ORMModel.Proxy;
using Xunit;

namespace Minibusiness.Tests
{
    public class BaseInfoTests : TestDatabase
    {
        /// <summary>What a form's SaveData&lt;T&gt;() hands over: an entity holding the keys given.</summary>
        internal static T Entity<T>(params object[] keysAndValues) where T : class, IHashObject
        {
            // For IHashObject this is a plain HashObject. For an entity interface it is an
            // EntityProxy, where a typed property such as IniPrice reads and writes the key
            // "iniprice", while the indexer used below goes straight to the hash.
            T entity = HashEntity.Create<T>();
            // Arguments alternate key and value, so ("fullname", "现金", "kind", 0) sets two keys,
            // and each key must be a string.
            for (int i = 0; i < keysAndValues.Length; i += 2)
                entity[(string)keysAndValues[i]] = keysAndValues[i + 1];
            return entity;
        }

        internal static IHashObject Params(params object[] keysAndValues)
        {
            // IHashObject takes the HashObject branch of HashEntity.Create, so query parameters
            // are a plain dictionary where a missing key reads as null.
            return Entity<IHashObject>(keysAndValues);
        }

        static List<string> Names(IHashObjectList rows)
        {
            // Row order is kept, so the assertions on this list check order as well as content.
            return rows.Select(r => r.GetValue<string>("fullname")).ToList();
        }

        /// <summary>
        /// Adds a class node at level 2 under parentId and returns what AddNode hands back, or null
        /// if its callback never runs.
        /// </summary>
        static IClass AddClass(ulong parentId, string name, ClassKind kind)
        {
            IClass added = null;
            new CTypeEditServiceProxy().AddNode(Entity<IClass>("fullname", name, "kind", kind, "parentid", parentId, "level", 2u), r => added = r);
            return added;
        }

        [Fact]
        public void AccountsAreAddedListedUpdatedAndDeleted()
        {
            var edit = new ATypeEditServiceProxy();
            var list = new ATypeListServiceProxy();
            IAType added = null, updated = null;
            // Values go in as a form would give them: kind as an int, the opening total as a
            // decimal.
            edit.AddAType(Entity<IAType>("fullname", "现金", "usercode", "1001", "kind", 0, "initotal", 100m, "isdeleted", false), r => added = r);
            ulong id = added.GetValue<ulong>("id");
            Assert.NotEqual(0ul, id);
            // GetValue converts on read, so the decimal 100 also reads as the ulong 100.
            Assert.Equal(100ul, added.GetValue<ulong>("initotal"));

            // Single throws unless exactly one account is listed, so the test expects no accounts
            // besides the one just added.
            IHashObject row = list.GetPagerData(Params()).Single();
            Assert.Equal(id, row.GetValue<ulong>("id"));
            // The update carries initotal 0, and the 100 expected after it shows the opening total
            // is added as a change, not replaced.
            edit.UpdateAType(Entity<IAType>("id", row["id"], "fullname", "库存现金", "initotal", 0m), r => updated = r);
            Assert.Equal("库存现金", updated.GetValue<string>("fullname"));
            Assert.Equal(100m, updated.GetValue<decimal>("initotal"));

            int? deleted = null;
            // Ids go to this delete as strings, and the callback gets the number of rows deleted.
            list.DeleteATypes(new List<string> { id.ToString() }, r => deleted = r);
            Assert.Equal(1, deleted);
            Assert.Empty(list.GetPagerData(Params()));
        }

        [Fact]
        public void UnitsCarryTheirClassNameAndAreUpdatedAndDeleted()
        {
            var edit = new BTypeEditServiceProxy();
            var list = new BTypeListServiceProxy();
            IBType added = null, updated = null;
            // classid and kind are strings here, as a form's fields give them; kindlist is an
            // empty list of rows.
            edit.AddBType(Entity<IBType>("fullname", "华强公司", "classid", "2", "kind", "0", "iniartotal", 500m, "iniaptotal", 0m,
                "isdeleted", false, "kindlist", new HashObjectList()), r => added = r);
            // nodeid 0 lists units of every class.
            IHashObject row = list.GetPagerData(Params("nodeid", 0ul)).Single();
            Assert.Equal(added.GetValue<ulong>("id"), row.GetValue<ulong>("id"));
            // The listed row carries the name of its class, class 2, joined in.
            Assert.Equal("全部单位", row.GetValue<string>("classname"));
            Assert.Equal(500m, row.GetValue<decimal>("iniartotal"));

            // kind goes in as "1" and reads back as the int 1.
            edit.UpdateBType(Entity<IBType>("id", row["id"], "fullname", "华强有限公司", "kind", "1", "iniartotal", 0m, "iniaptotal", 0m), r => updated = r);
            Assert.Equal("华强有限公司", updated.GetValue<string>("fullname"));
            Assert.Equal(1, updated.GetValue<int>("kind"));

            bool? holds = null;
            // A class just added with nothing in it answers false.
            list.IsIncludeBtype(AddClass(2, "空类", ClassKind.BTypeClass).GetValue<ulong>("id"), r => holds = r);
            Assert.False(holds);
            bool done = false;
            // This delete reports through a callback that takes no result.
            list.DeleteBtype(row.GetValue<ulong>("id"), () => done = true);
            Assert.True(done);
            Assert.Empty(list.GetPagerData(Params()));
        }

        [Fact]
        public void WarehousesAreAddedListedUpdatedAndDeleted()
        {
            var edit = new KTypeEditServiceProxy();
            var list = new KTypeListServiceProxy();
            IKType added = null;
            edit.AddKType(Entity<IKType>("fullname", "一号库", "classid", "3", "isdeleted", false), r => added = r);
            // The added warehouse comes back with the name of class 3 filled in.
            Assert.Equal("全部仓库", added.GetValue<string>("classname"));
            bool updated = false;
            edit.UpdateKType(Entity<IKType>("id", added["id"], "fullname", "总库", "classid", "3"), () => updated = true);
            Assert.True(updated);
            // The list filter key is classId, in camel case, unlike the lower-case keys of a row.
            Assert.Equal(new[] { "总库" }, Names(list.GetPagerData(Params("classId", 3ul))));

            bool? holds = null;
            list.IsIncludeKtype(AddClass(3, "空类", ClassKind.KType).GetValue<ulong>("id"), r => holds = r);
            Assert.False(holds);
            // No callback is passed here; the empty list that follows shows the delete still ran.
            list.DeleteKtype(added.GetValue<ulong>("id"), null);
            Assert.Empty(list.GetPagerData(Params()));
        }

        [Fact]
        public void GoodsKeepOpeningPriceAndQuantityAsGiven()
        {
            var edit = new PTypeEditServiceProxy();
            var list = new PTypeListServiceProxy();
            IPType added = null, updated = null;
            IPType goods = Entity<IPType>("fullname", "铅笔", "pycode", "QB", "classid", "1", "isdeleted", false);
            // Set through the IPType properties, these values land under the keys iniprice and
            // iniqty.
            goods.IniPrice = 1.5m;
            goods.IniQty = 10;
            edit.AddGoods(goods, r => added = r);
            Assert.Equal(1.5m, added.IniPrice);
            Assert.Equal(10, added.IniQty);
            Assert.Equal("QB", added.GetValue<string>("pycode"));

            // Unlike the opening balances of accounts and units, goods' price and quantity are
            // replaced on update: 2 and 4 come back, not 3.5 and 14.
            IPType change = Entity<IPType>("id", added["id"], "fullname", "铅笔", "classid", "1", "pycode", "QBI");
            change.IniPrice = 2m;
            change.IniQty = 4;
            edit.UpdateGoods(change, r => updated = r);
            Assert.Equal(2m, updated.IniPrice);
            Assert.Equal(4, updated.IniQty);
            Assert.Equal("QBI", updated.GetValue<string>("pycode"));

            bool? holds = null;
            list.IsIncludeGoods(AddClass(1, "空类", ClassKind.Goods).GetValue<ulong>("id"), r => holds = r);
            Assert.False(holds);
            bool done = false;
            list.DeleteGoods(added.GetValue<ulong>("id"), () => done = true);
            Assert.True(done);
            // classId 0 lists goods of every class.
            Assert.Empty(list.GetPagerData(Params("classId", 0ul)));
        }

        [Fact]
        public void EmployeesCarryTheirDepartmentName()
        {
            IDeptType dept = null;
            new DeptTypeEditServiceProxy().AddDept(Entity<IDeptType>("fullname", "销售部"), r => dept = r);
            var edit = new ETypeEditServiceProxy();
            var list = new ETypeListServiceProxy();
            IEType added = null;
            // deptid goes in as the department's id in string form.
            edit.AddEType(Entity<IEType>("fullname", "张三", "deptid", dept["id"].ToString(), "deptname", "销售部", "isdeleted", false), r => added = r);
            Assert.Equal("销售部", added.GetValue<string>("deptname"));
            bool updated = false;
            // Clearing the department with deptid 0 and an empty deptname leaves the listed row's
            // deptname null rather than empty.
            edit.UpdateEType(Entity<IEType>("id", added["id"], "fullname", "张三丰", "deptid", 0, "deptname", ""), () => updated = true);
            Assert.True(updated);
            IHashObject row = list.GetPagerData(Params()).Single(r => r.GetValue<ulong>("id") == added.GetValue<ulong>("id"));
            Assert.Equal("张三丰", row.GetValue<string>("fullname"));
            Assert.Null(row.GetValue<string>("deptname"));
            // Listed employee rows carry no password key.
            Assert.False(row.ContainsKey("password"));

            list.DeleteETypes(new List<string> { added["id"].ToString() }, r => { });
            // After the delete only the employee named 管理员 is listed, one this test did not add.
            Assert.Equal(new[] { "管理员" }, Names(list.GetPagerData(Params())));
        }

        [Fact]
        public void DepartmentsAreAddedUpdatedSearchedAndDeleted()
        {
            var edit = new DeptTypeEditServiceProxy();
            var list = new DeptTypeListServiceProxy();
            IDeptType added = null;
            edit.AddDept(Entity<IDeptType>("fullname", "采购部", "pycode", "CGB", "isdeleted", false), r => added = r);
            edit.AddDept(Entity<IDeptType>("fullname", "财务部", "pycode", "CWB"), r => { });
            bool updated = false;
            edit.UpdateDept(Entity<IDeptType>("id", added["id"], "fullname", "采购一部", "pycode", "CGYB"), () => updated = true);
            Assert.True(updated);
            // searchMode with an empty searchField is a quick search: "CG" matches the pycode CGYB
            // but not CWB, and the earlier code CGB was replaced by the update.
            Assert.Equal(new[] { "采购一部" }, Names(list.GetPagerData(Params("searchMode", true, "searchField", "", "searchText", "CG"))));

            list.DeleteDeptType(new[] { added["id"].ToString() }, r => { });
            // Ids go in as strings; the department not named in the delete is left listed.
            Assert.Equal(new[] { "财务部" }, Names(list.GetPagerData(Params())));
        }

        [Fact]
        public void ClassTreesAreListedByKindEditedAndPicked()
        {
            var tree = new CTypeListServiceProxy();
            IClass added = AddClass(1, "文具", ClassKind.Goods);
            // The typed properties read the kind and parentid keys, converted to ClassKind and
            // ulong.
            Assert.Equal(ClassKind.Goods, added.Kind);
            Assert.Equal(1ul, added.ParentID);
            bool updated = false;
            // The update sets fullname and name apart: the tree lists fullname, and the selector
            // row below is checked by name.
            new CTypeEditServiceProxy().UpdateNode(Entity<IClass>("id", added["id"], "fullname", "办公文具", "name", "文具", "pycode", "BGWJ",
                "kind", ClassKind.Goods, "parentid", 1ul, "level", 2u), () => updated = true);
            Assert.True(updated);

            IHashObjectList nodes = null;
            // Nodes of the goods kind come root first, then its child.
            tree.GetNodes((int)ClassKind.Goods, 0, r => nodes = r);
            Assert.Equal(new[] { "全部商品", "办公文具" }, Names(nodes));
            Assert.Equal("BGWJ", nodes[1].GetValue<string>("pycode"));

            var selector = new ClassSelectorServiceProxy();
            // The selector's kind is a string; "1" gives the unit classes, of which only 全部单位
            // exists here.
            Assert.Equal(new[] { "全部单位" }, Names(selector.GetPagerData(Params("kind", "1"))));
            // queryField and queryValue pick by one field: "BG" matches the pycode BGWJ.
            IHashObject picked = selector.GetPagerData(Params("kind", "0", "queryField", "pycode", "queryValue", "BG")).Single();
            Assert.Equal("文具", picked.GetValue<string>("name"));

            // No callback is passed; the node list that follows shows the class gone.
            tree.DeleteNode(added.GetValue<ulong>("id"), null);
            tree.GetNodes((int)ClassKind.Goods, 0, r => nodes = r);
            Assert.Equal(new[] { "全部商品" }, Names(nodes));
        }

        [Fact]
        public void SearchByOneFieldOrQuicklyOverCodeNameAndPinyin()
        {
            var edit = new PTypeEditServiceProxy();
            edit.AddGoods(Entity<IPType>("usercode", "A1", "fullname", "红笔", "pycode", "HB", "model", "X1", "classid", 1), r => { });
            edit.AddGoods(Entity<IPType>("usercode", "HB9", "fullname", "蓝笔", "pycode", "LB", "model", "Y2", "classid", 1), r => { });
            var list = new PTypeListServiceProxy();
            // classId 99 names no class, yet in search mode both goods of class 1 come back, so
            // the search is not narrowed by the class filter.
            IHashObject stale = Params("classId", 99ul, "searchMode", true, "searchField", "", "searchText", "HB");
            // With searchField empty, "HB" is matched over code, name and pinyin: 红笔 by its pycode
            // HB, 蓝笔 by its usercode HB9.
            Assert.Equal(new[] { "红笔", "蓝笔" }, Names(list.GetPagerData(stale)));
            stale["searchField"] = "pycode";
            // Limited to pycode, the usercode HB9 no longer matches.
            Assert.Equal(new[] { "红笔" }, Names(list.GetPagerData(stale)));
            stale["searchField"] = "model";
            stale["searchText"] = "Y";
            // "Y" matches the model Y2 and not X1.
            Assert.Equal(new[] { "蓝笔" }, Names(list.GetPagerData(stale)));
            stale["searchField"] = "isdeleted";
            // A field outside those searched, here isdeleted, is refused with AbortException.
            Assert.Throws<AbortException>(() => list.GetPagerData(stale));
        }

        [Fact]
        public void ClassFilterZeroListsAllAndAClassListsItsOwnAndItsSubClasses()
        {
            // Two classes go under warehouse class 3, and a third goes one level down under north.
            IClass north = AddClass(3, "北区", ClassKind.KType);
            IClass south = AddClass(3, "南区", ClassKind.KType);
            IClass depot = AddClass(north.GetValue<ulong>("id"), "北区一库", ClassKind.KType);
            var edit = new KTypeEditServiceProxy();
            foreach (var pair in new[] { ("北仓", north), ("南仓", south), ("一仓", depot) })
                edit.AddKType(Entity<IKType>("fullname", pair.Item1, "classid", pair.Item2["id"]), r => { });
            var list = new KTypeListServiceProxy();
            // With searchMode false the searchText "北" is not applied, so classId 0 lists all
            // three, 南仓 included.
            Assert.Equal(new[] { "北仓", "南仓", "一仓" }, Names(list.GetPagerData(Params("searchMode", false, "classId", 0ul, "searchText", "北"))));
            // A class lists its own warehouses and those of its subclasses, since depot sits under
            // north.
            Assert.Equal(new[] { "北仓", "一仓" }, Names(list.GetPagerData(Params("searchMode", false, "classId", north["id"]))));
            // Without a searchMode key, the class filter still applies.
            Assert.Equal(new[] { "南仓" }, Names(list.GetPagerData(Params("classId", south.GetValue<ulong>("id")))));
        }

        [Fact]
        public void OpeningBalancesArriveAsChangesOnUpdate()
        {
            IAType account = null;
            new ATypeEditServiceProxy().AddAType(Entity<IAType>("fullname", "银行存款", "initotal", 100m), r => account = r);
            // The update's initotal of 50 is added to the 100 given on add, giving 150.
            new ATypeEditServiceProxy().UpdateAType(Entity<IAType>("id", account["id"], "fullname", "银行存款", "initotal", 50m), r => account = r);
            Assert.Equal(150m, account.GetValue<decimal>("initotal"));

            IBType unit = null;
            var edit = new BTypeEditServiceProxy();
            edit.AddBType(Entity<IBType>("fullname", "客户甲", "classid", 2, "iniartotal", 500m, "iniaptotal", 80m), r => unit = r);
            // Receivable 500 plus 300 gives 800, and payable 80 plus -80 gives 0.
            edit.UpdateBType(Entity<IBType>("id", unit["id"], "fullname", "客户甲", "iniartotal", 300m, "iniaptotal", -80m), r => unit = r);
            Assert.Equal(800m, unit.GetValue<decimal>("iniartotal"));
            Assert.Equal(0m, unit.GetValue<decimal>("iniaptotal"));
        }

        [Fact]
        public void AClassStillHoldingRecordsIsNotLetGo()
        {
            IClass stationery = AddClass(1, "文具", ClassKind.Goods);
            IPType pen = null;
            new PTypeEditServiceProxy().AddGoods(Entity<IPType>("fullname", "钢笔", "classid", stationery["id"]), r => pen = r);
            var list = new PTypeListServiceProxy();
            bool? answer = null;
            // A class that still holds goods makes the check throw rather than answer, so the
            // callback never runs and answer stays null.
            var error = Assert.Throws<AbortException>(() => list.IsIncludeGoods(stationery.GetValue<ulong>("id"), r => answer = r));
            // The message names the kind of record held, 商品.
            Assert.Contains("商品", error.Message);
            Assert.Null(answer);

            list.DeleteGoods(pen.GetValue<ulong>("id"), null);
            // With the pen deleted, the class holds nothing and the answer is false.
            list.IsIncludeGoods(stationery.GetValue<ulong>("id"), r => answer = r);
            Assert.False(answer);
        }

        [Fact]
        public void ParentSonNumFollowsAddAndDelete()
        {
            IClass parent = AddClass(2, "批发客户", ClassKind.BTypeClass);
            ulong parentId = parent.GetValue<ulong>("id");
            IClass first = AddClass(parentId, "华东", ClassKind.BTypeClass);
            AddClass(parentId, "华南", ClassKind.BTypeClass);
            var tree = new CTypeListServiceProxy();
            IHashObjectList nodes = null;
            tree.GetNodes((int)ClassKind.BTypeClass, 0, r => nodes = r);
            // Class 2 has one child at this point, the class just added, since the next two went
            // under parentId.
            Assert.Equal(1, nodes.Single(n => n.GetValue<ulong>("id") == 2).GetValue<int>("sonnum"));
            // sonnum counts direct children: 华东 and 华南.
            Assert.Equal(2, nodes.Single(n => n.GetValue<ulong>("id") == parentId).GetValue<int>("sonnum"));

            // A sibling added from a copy of a node that has children starts with none.
            IClass copy = null;
            new CTypeEditServiceProxy().AddNode(Entity<IClass>("fullname", "华北", "kind", ClassKind.BTypeClass, "parentid", 2ul, "sonnum", 2), r => copy = r);
            Assert.Equal(0, copy.GetValue<int>("sonnum"));

            // Deleting the same node twice takes only one child off the parent's count, so 2
            // becomes 1, not 0.
            tree.DeleteNode(first.GetValue<ulong>("id"), null);
            tree.DeleteNode(first.GetValue<ulong>("id"), null);
            tree.GetNodes((int)ClassKind.BTypeClass, 0, r => nodes = r);
            Assert.Equal(1, nodes.Single(n => n.GetValue<ulong>("id") == parentId).GetValue<int>("sonnum"));
        }
    }
}
