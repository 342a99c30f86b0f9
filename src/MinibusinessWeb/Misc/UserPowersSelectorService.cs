/*
 * Lists the operators a picker offers, the same rows UserPowersService gives its own grid.
 */
using Carpa.Collections;

namespace MinibusinessWeb.Misc
{
    public class UserPowersSelectorService
    {
        /// <summary>The operators to pick from.</summary>
        public IHashObjectList GetPagerData(IHashObject queryParams)
        {
            return UserPowersService.Employees(true);
        }
    }
}
