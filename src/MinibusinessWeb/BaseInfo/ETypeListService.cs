/*
 * Pages non-deleted etype rows, each with the joined dept row's fullname as deptname, and marks
 * chosen ids deleted.
 */
using System.Collections.Generic;
using Carpa.Collections;

namespace MinibusinessWeb.BaseInfo
{
    public class ETypeListService
    {
        /// <summary>
        /// Names its columns instead of t.*, so only these etype columns reach the grid and the
        /// edit read-back.
        /// </summary>
        internal const string Select = "select t.id, t.usercode, t.fullname, t.name, t.pycode, t.comment, t.deptid, t.isoperator, t.isdeleted,"
            + " d.fullname as deptname from etype t left join dept d on d.id = t.deptid where t.isdeleted = 0";

        public IHashObjectList GetPagerData(IHashObject queryParams)
        {
            return BaseData.Page(Select, queryParams);
        }

        public int DeleteETypes(List<string> ids)
        {
            return BaseData.Delete("etype", ids);
        }
    }
}
