/*
 * Pages non-deleted atype rows and marks chosen ones deleted; ATypeEditService reuses Select to
 * read back the rows it stores.
 */
using System.Collections.Generic;
using Carpa.Collections;

namespace MinibusinessWeb.BaseInfo
{
    public class ATypeListService
    {
        internal const string Select = "select t.* from atype t where t.isdeleted = 0";

        public IHashObjectList GetPagerData(IHashObject queryParams)
        {
            return BaseData.Page(Select, queryParams);
        }

        public int DeleteATypes(List<string> ids)
        {
            return BaseData.Delete("atype", ids);
        }
    }
}
