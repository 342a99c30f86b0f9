/*
 * Pages non-deleted dept rows and marks the given ids deleted; DeptTypeEditService reads stored
 * rows back through Select.
 */
using Carpa.Collections;

namespace MinibusinessWeb.BaseInfo
{
    public class DeptTypeListService
    {
        internal const string Select = "select t.* from dept t where t.isdeleted = 0";

        public IHashObjectList GetPagerData(IHashObject queryParams)
        {
            return BaseData.Page(Select, queryParams);
        }

        public int DeleteDeptType(string[] ids)
        {
            return BaseData.Delete("dept", ids);
        }
    }
}
