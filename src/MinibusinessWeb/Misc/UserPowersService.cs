using System.Collections.Generic;
using System.Linq;
using Carpa.Collections;
using MinibusinessWeb.DbHelp;

namespace MinibusinessWeb.Misc
{
    public class UserPowersService
    {
        /// <summary>The operators.</summary>
        public IHashObjectList GetPagerData(IHashObject queryParams)
        {
            return Employees(true);
        }

        /// <summary>Takes the operator flag from the employees of ids (the employees stay); returns how many lost it.</summary>
        public int DeleteETypes(List<string> ids)
        {
            return ids.Sum(id => DbHelper.Execute("update etype set isoperator = 0 where id = @p0", HashObject.Convert<ulong>(id)));
        }

        /// <summary>The employees (not deleted) who are operators, or who are not, with the keys of UserPowersModel.</summary>
        internal static IHashObjectList Employees(bool operators)
        {
            return DbHelper.Query("select e.id, e.usercode, e.fullname, e.name, e.pycode, e.comment, e.deptid, e.isoperator, e.isdeleted, " +
                "d.fullname as deptname from etype e left join dept d on d.id = e.deptid where e.isoperator = @p0 and e.isdeleted = 0 " +
                "order by e.usercode", operators);
        }
    }
}
