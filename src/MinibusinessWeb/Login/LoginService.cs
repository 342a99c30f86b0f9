using MinibusinessWeb.DbHelp;

namespace MinibusinessWeb.Login
{
    public class LoginService
    {
        /// <summary>True for an operator whose usercode is userName and whose stored password is the MD5 the form sends.</summary>
        public bool CheckLogin(string userName, string password)
        {
            return DbHelper.QueryRow("select id from etype where usercode = @p0 and password = @p1 and isoperator = 1 and isdeleted = 0",
                userName, password) != null;
        }
    }
}
