/*
 * Checks the login service against the test database. CheckLogin hashes the plain password with
 * MD5 before sending it and returns the callback's answer. The seeded admin operator logs in,
 * while a wrong password, an unknown name and an employee who is not an operator are all refused.
 */
using Carpa.Common;
using MinibusinessWeb.DbHelp;
using MinibusinessWeb.Login.Proxy;
using Xunit;

namespace Minibusiness.Tests
{
    public class LoginTests : TestDatabase
    {
        static bool CheckLogin(string userName, string password)
        {
            bool? answer = null;
            new LoginServiceProxy().CheckLogin(userName, StringUtils.MD5(password), result => answer = result);
            return answer.Value;
        }

        [Fact]
        public void SeededOperatorLogsInWithTheReadmePassword()
        {
            Assert.True(CheckLogin("admin", "admin"));
        }

        [Fact]
        public void WrongPasswordUnknownNameAndNonOperatorAreRefused()
        {
            DbHelper.Execute("insert into etype (usercode, fullname, password, isoperator) values (@p0, @p1, @p2, 0)",
                "clerk", "店员", StringUtils.MD5("clerk"));
            Assert.False(CheckLogin("admin", "wrong"));
            Assert.False(CheckLogin("nobody", "admin"));
            Assert.False(CheckLogin("clerk", "clerk"));
        }
    }
}
