using Carpa.Collections;
using MinibusinessWeb.DbHelp;

namespace MinibusinessWeb.Misc
{
    public class UserPrivilegeService
    {
        /// <summary>"list": the rights, one row (name, page) a page of the main menu.</summary>
        public IHashObject GetServerContext(IHashObject pageParams)
        {
            return new HashObject(new[] { "list" }, DbHelper.Query("select name, page from privilege order by id"));
        }
    }
}
