using Carpa.Collections;
using MinibusinessWeb.DbHelp;

namespace MinibusinessWeb.Misc
{
    public class UserPasswordService
    {
        /// <summary>Stores the MD5 "password" the form sends for the employee of the row.</summary>
        public void UpdatePS(IHashObject data)
        {
            DbHelper.Execute("update etype set password = @p0 where id = @p1", data.GetValue<string>("password"), data.GetValue<ulong>(UserPowersModel.ID));
        }
    }
}
