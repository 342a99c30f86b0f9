using Carpa.Collections;
using MinibusinessWeb.DbHelp;

namespace MinibusinessWeb.Misc
{
    public class UserPowersAddService
    {
        /// <summary>The employees who are not operators.</summary>
        public IHashObjectList GetPagerData(IHashObject queryParams)
        {
            return UserPowersService.Employees(false);
        }

        /// <summary>Makes the employee of the row an operator.</summary>
        public void AddEType(IHashObject row)
        {
            DbHelper.Execute("update etype set isoperator = 1 where id = @p0", row.GetValue<ulong>(UserPowersModel.ID));
        }
    }
}
