/*
 * Pages non-deleted ktype rows with their class fullname as classname, guards the deletion of a
 * class and marks a single ktype row deleted.
 */
using Carpa.Collections;

namespace MinibusinessWeb.BaseInfo
{
    public class KTypeListService
    {
        internal const string Select = "select t.*, c.fullname as classname from ktype t left join class c on c.id = t.classid where t.isdeleted = 0";

        public IHashObjectList GetPagerData(IHashObject queryParams)
        {
            return BaseData.Page(Select, queryParams);
        }

        public bool IsIncludeKtype(ulong classId)
        {
            // Only non-deleted ktype rows block the class; false is the only value returned, and a
            // blocked class throws AbortException.
            return BaseData.CheckClassEmpty("ktype", classId, "仓库");
        }

        public void DeleteKtype(ulong id)
        {
            BaseData.Delete("ktype", new object[] { id });
        }
    }
}
