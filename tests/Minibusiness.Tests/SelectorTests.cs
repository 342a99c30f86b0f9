/*
 * Seeds one department, employee, account, unit, store and two goods rows through the edit
 * proxies, deleting the second goods row, then queries each selector proxy and checks the field
 * names and values of what comes back. Results arrive through callbacks, so `dept` and `deleted`
 * are captured before later steps read them. Each lookup goes through `Pick`, whose `Single` fails
 * unless exactly one row matches.
 */
using System.Linq;
using Carpa.Collections;
using MinibusinessWeb.BaseInfo.Proxy;
using MinibusinessWeb.DbHelp.ORMModel.Proxy;
using MinibusinessWeb.Selectors.Proxy;
using Xunit;
using static Minibusiness.Tests.BaseInfoTests;

namespace Minibusiness.Tests
{
    /// <summary>
    /// The `TestDatabase` base gives each test its own database file, so the seeded rows here are
    /// the ones the selectors can find.
    /// </summary>
    public class SelectorTests : TestDatabase
    {
        [Fact]
        public void PickersServeRowsKeyedAsTheBillPagesReadThem()
        {
            IDeptType dept = null;
            new DeptTypeEditServiceProxy().AddDept(Entity<IDeptType>("fullname", "销售部", "usercode", "D1"), r => dept = r);
            new ETypeEditServiceProxy().AddEType(Entity<IEType>("fullname", "李四", "usercode", "E1", "deptid", dept["id"]), r => { });
            new ATypeEditServiceProxy().AddAType(Entity<IAType>("fullname", "现金", "usercode", "A1", "kind", 0), r => { });
            new BTypeEditServiceProxy().AddBType(Entity<IBType>("fullname", "客户甲", "usercode", "B1", "area", "上海", "classid", 2), r => { });
            new KTypeEditServiceProxy().AddKType(Entity<IKType>("fullname", "一号库", "usercode", "K1", "classid", 3), r => { });
            IPType deleted = null;
            new PTypeEditServiceProxy().AddGoods(Entity<IPType>("fullname", "铅笔", "usercode", "P1", "model", "HB", "classid", 1,
                "recentprice", 1.2m, "preprice", 2m), r => { });
            new PTypeEditServiceProxy().AddGoods(Entity<IPType>("fullname", "旧笔", "usercode", "P2", "classid", 1), r => deleted = r);
            new PTypeListServiceProxy().DeleteGoods(deleted.GetValue<ulong>("id"), null);

            // The filter goes in as a `queryField`/`queryValue` pair, and a null field or value is
            // passed as is.
            IHashObject Pick(Carpa.Net.WebServiceProxy proxy, string field, string value) =>
                proxy.GetPagerData(new HashObject(new[] { "queryField", "queryValue" }, field, value)).Single();

            IHashObject employee = Pick(new EtypeSelectorServiceProxy(), "usercode", "E1");
            Assert.Equal("李四", employee.GetValue<string>("efullname"));
            Assert.Equal(dept.GetValue<ulong>("id"), employee.GetValue<ulong>("deptid"));
            Assert.Equal("销售部", employee.GetValue<string>("dfullname"));
            Assert.Equal("D1", Pick(new DeptSelectorServiceProxy(), null, "销售").GetValue<string>("dusercode"));
            // The account selector is filtered by `kind` instead of the query pair.
            Assert.Equal("现金", new ATypeSelectorServiceProxy().GetPagerData(new HashObject(new[] { "kind" }, "Account")).Single().GetValue<string>("afullname"));
            Assert.Equal("客户甲", Pick(new BTypeSelectorServiceProxy(), "area", "上海").GetValue<string>("bfullname"));
            Assert.Equal("一号库", Pick(new KtypeSelectorServiceProxy(), null, "K").GetValue<string>("kfullname"));
            IHashObject second = Pick(new KtypeSelectorService2Proxy(), "fullname", "一号");
            Assert.Equal("一号库", second.GetValue<string>("kfullname2"));
            // The second store selector names its name field `kfullname2` and leaves out
            // `ktypeid`.
            Assert.False(second.ContainsKey("ktypeid"));

            // With no filter, `Single` only passes if the deleted P2 is left out.
            IHashObject goods = Pick(new PtypeSelectorServiceProxy(), null, null);
            // Compared as arrays, so key order matters too.
            Assert.Equal(new[] { "ptypeid", "pusercode", "pfullname", "standard", "model", "area", "recentprice", "preprice" }, goods.Keys.ToArray());
            Assert.Equal("铅笔", goods.GetValue<string>("pfullname"));
            Assert.Equal(1.2m, goods.GetValue<decimal>("recentprice"));
            Assert.Equal(2m, goods.GetValue<decimal>("preprice"));
        }
    }
}
