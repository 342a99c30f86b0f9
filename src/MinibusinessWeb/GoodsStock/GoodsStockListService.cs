using Carpa.Collections;
using MinibusinessWeb.BaseInfo;
using MinibusinessWeb.DbHelp;

namespace MinibusinessWeb.GoodsStock
{
    public class GoodsStockListService
    {
        /// <summary>The stock rows of the goods class "ptypeid" (its sub-classes too) in the warehouse "ktypeid"; 0 = all.</summary>
        public IHashObjectList GetPagerData(IHashObject queryParams)
        {
            return Stock(queryParams.GetValue<ulong>("ptypeid"), queryParams.GetValue<ulong>("ktypeid"));
        }

        /// <summary>The report's class tree deletes a class only when it holds no goods, as the goods list does.</summary>
        public bool IsIncludeGoods(ulong classId)
        {
            return new PTypeListService().IsIncludeGoods(classId);
        }

        /// <summary>Stock rows (id, ptypeid, ktypeid, qty) with the goods' recentprice as price, the goods' code and name and the warehouse's name.</summary>
        internal static IHashObjectList Stock(ulong classId, ulong ktypeId)
        {
            return DbHelper.Query(
                "with recursive sub(id) as (select @p0 union select c.id from class c join sub on c.parentid = sub.id) " +
                "select s.id, s.ptypeid, s.ktypeid, s.qty, p.recentprice as price, p.usercode as pusercode, p.fullname as pfullname, " +
                "k.fullname as kfullname from goodsstock s join ptype p on p.id = s.ptypeid " +
                "left join ktype k on k.id = s.ktypeid where (@p0 = 0 or p.classid in (select id from sub)) " +
                "and (@p1 = 0 or s.ktypeid = @p1) order by p.usercode, k.usercode", classId, ktypeId);
        }
    }
}
