/*
 * Pages non-deleted ptype rows with their class fullname as classname, guards the deletion of a
 * class and marks a single ptype row deleted.
 */
using Carpa.Collections;

namespace MinibusinessWeb.BaseInfo
{
    public class PTypeListService
    {
        internal const string Select = "select t.*, c.fullname as classname from ptype t left join class c on c.id = t.classid where t.isdeleted = 0";

        public IHashObjectList GetPagerData(IHashObject queryParams)
        {
            return BaseData.Page(Select, queryParams);
        }

        public bool IsIncludeGoods(ulong classId)
        {
            // Deleted ptype rows do not count; a class with any live ptype row throws
            // AbortException, and otherwise the answer is false.
            return BaseData.CheckClassEmpty("ptype", classId, "商品");
        }

        public void DeleteGoods(ulong id)
        {
            BaseData.Delete("ptype", new object[] { id });
        }
    }
}
