/*
 * Pages non-deleted btype rows with their class fullname as classname, guards the deletion of a
 * class and marks a single btype row deleted.
 */
using Carpa.Collections;

namespace MinibusinessWeb.BaseInfo
{
    public class BTypeListService
    {
        internal const string Select = "select t.*, c.fullname as classname from btype t left join class c on c.id = t.classid where t.isdeleted = 0";

        public IHashObjectList GetPagerData(IHashObject queryParams)
        {
            return BaseData.Page(Select, queryParams);
        }

        public bool IsIncludeBtype(ulong classId)
        {
            // Returns false or throws AbortException, never true, so a class still holding btype
            // rows shows up only as the exception.
            return BaseData.CheckClassEmpty("btype", classId, "往来单位");
        }

        public void DeleteBtype(ulong id)
        {
            BaseData.Delete("btype", new object[] { id });
        }
    }
}
