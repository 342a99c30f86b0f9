/*
 * Tests the miscellaneous page services: the date and warehouse condition dialogs, which keep
 * their choices in the database, and the operator pages that list, add, remove and set passwords
 * for employees. Employee inserts etype rows directly. Operators and Candidates read back the two
 * lists, so each test compares user codes in order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Carpa.Collections;
using Carpa.Common;
using MinibusinessWeb.DbHelp;
using MinibusinessWeb.Misc.Proxy;
using Xunit;

namespace Minibusiness.Tests
{
    public class MiscTests : TestDatabase
    {
        /// <summary>
        /// The full name is built from the code. deptId 0 means no department, and isDeleted keeps
        /// the row out of both lists.
        /// </summary>
        static ulong Employee(string code, bool isOperator, ulong deptId = 0, bool isDeleted = false)
        {
            return DbHelper.Insert("etype", new HashObject(new[] { "usercode", "fullname", "deptid", "isoperator", "isdeleted" },
                code, "员" + code, deptId, isOperator, isDeleted));
        }

        static string[] Codes(IHashObjectList rows)
        {
            return rows.Select(r => r.GetValue<string>("usercode")).ToArray();
        }

        static IHashObjectList Operators()
        {
            return new UserPowersServiceProxy().GetPagerData(new HashObject());
        }

        static IHashObjectList Candidates()
        {
            return new UserPowersAddServiceProxy().GetPagerData(new HashObject());
        }

        static IHashObject Row(IHashObjectList rows, string code)
        {
            // Single throws unless exactly one row has the code. Tests edit the returned clone and
            // send it back.
            return rows.Single(r => r.GetValue<string>("usercode") == code).Clone();
        }

        static void SaveDate(DateTime start, DateTime? end)
        {
            bool saved = false;
            // A null end date is sent as null; SavedDateRangeComesBack shows the dialog then falls
            // back to today.
            new DateConditionServiceProxy().SaveDate(new HashObject(new[] { "startDate", "endDate" }, start, end), () => saved = true);
            Assert.True(saved);
        }

        [Fact]
        public void DateConditionOffersThisMonthUntilARangeIsSaved()
        {
            IHashObject context = new DateConditionServiceProxy().GetServerContext(new HashObject());
            DateTime today = DateTime.Today;
            // With nothing saved, the range runs from the first of the current month to today.
            Assert.Equal(new DateTime(today.Year, today.Month, 1), context.GetValue<DateTime>("startDate"));
            Assert.Equal(today, context.GetValue<DateTime>("endDate"));
        }

        [Fact]
        public void SavedDateRangeComesBack()
        {
            SaveDate(new DateTime(2026, 3, 1), new DateTime(2026, 3, 31));
            // The second save replaces the first, so only the latest range comes back.
            SaveDate(new DateTime(2026, 4, 2), new DateTime(2026, 5, 6));

            IHashObject context = new DateConditionServiceProxy().GetServerContext(new HashObject());
            Assert.Equal(new DateTime(2026, 4, 2), context.GetValue<DateTime>("startDate"));
            Assert.Equal(new DateTime(2026, 5, 6), context.GetValue<DateTime>("endDate"));

            // A cleared date is not kept: the dialog offers its default again.
            SaveDate(new DateTime(2026, 4, 2), null);
            context = new DateConditionServiceProxy().GetServerContext(new HashObject());
            Assert.Equal(DateTime.Today, context.GetValue<DateTime>("endDate"));
        }

        [Fact]
        public void KTypeConditionKeepsTheChosenWarehouse()
        {
            bool saved = false;
            new KTypeConditionServiceProxy().SaveKtype(new HashObject(new[] { "ktypeid" }, 7UL), () => saved = true);
            Assert.True(saved);
            // The chosen warehouse is stored as the setting row named ktypeid.
            Assert.Equal(7UL, DbHelper.QueryRow("select value from setting where name = @p0", "ktypeid").GetValue<ulong>("value"));
        }

        [Fact]
        public void UserPowersListsOperatorsAndDeleteLeavesTheEmployee()
        {
            ulong dept = DbHelper.Insert("dept", new HashObject(new[] { "fullname" }, "销售部"));
            ulong clerk = Employee("clerk", true, dept);
            Employee("helper", false);
            Employee("gone", true, 0, true);

            // The seeded admin comes first. The non-operator helper and the deleted operator gone
            // are both left out, and the clerk's row carries its department's name under deptname.
            Assert.Equal(new[] { "admin", "clerk" }, Codes(Operators()));
            Assert.Equal("销售部", Row(Operators(), "clerk").GetValue<string>("deptname"));

            int removed = 0;
            // DeleteETypes takes ids as strings and reports how many it changed. The employee row
            // stays, with isoperator set to 0.
            new UserPowersServiceProxy().DeleteETypes(new List<string> { clerk.ToString() }, result => removed = result);
            Assert.Equal(1, removed);
            Assert.Equal(new[] { "admin" }, Codes(Operators()));
            Assert.Equal(0, DbHelper.QueryRow("select isoperator from etype where id = @p0", clerk).GetValue<int>("isoperator"));
        }

        [Fact]
        public void UserPowersAddListsTheOthersAndMakesTheChosenOneAnOperator()
        {
            Employee("clerk", true);
            Employee("helper", false);
            Employee("gone", false, 0, true);
            // Only active non-operators are candidates: clerk is already an operator and gone is
            // deleted.
            Assert.Equal(new[] { "helper" }, Codes(Candidates()));

            bool added = false;
            // Adding helper removes it from the candidates and appends it to the operators.
            new UserPowersAddServiceProxy().AddEType(Row(Candidates(), "helper"), () => added = true);
            Assert.True(added);
            Assert.Empty(Candidates());
            Assert.Equal(new[] { "admin", "clerk", "helper" }, Codes(Operators()));
        }

        [Fact]
        public void UserPasswordStoresTheMd5TheFormSends()
        {
            ulong clerk = Employee("clerk", true);
            IHashObject row = Row(Operators(), "clerk");
            // The form sends the MD5 hash, and the service stores that value unchanged.
            row["password"] = StringUtils.MD5("secret");
            bool stored = false;
            new UserPasswordServiceProxy().UpdatePS(row, () => stored = true);
            Assert.True(stored);
            Assert.Equal(StringUtils.MD5("secret"), DbHelper.QueryRow("select password from etype where id = @p0", clerk).GetValue<string>("password"));
            // The admin row's password is left untouched by the update.
            Assert.Equal("21116c86a1014b6bfdd29734201ca434", DbHelper.QueryRow("select password from etype where id = 1").GetValue<string>("password"));
        }

        [Fact]
        public void UserPrivilegeListsAPageOfTheMainMenuARow()
        {
            IList list = new UserPrivilegeServiceProxy().GetServerContext(new HashObject())["list"] as IList;
            string[] pages = list.Cast<IHashObject>().Select(r => r.GetValue<string>("page")).ToArray();
            // The privilege page lists 19 menu pages, each with a non-empty name.
            Assert.Equal(19, pages.Length);
            Assert.Contains("Misc/UserPowers.xaml", pages);
            Assert.Contains("Bill/BuyBill.xaml", pages);
            Assert.All(list.Cast<IHashObject>(), r => Assert.False(string.IsNullOrEmpty(r.GetValue<string>("name"))));
        }

        [Fact]
        public void UserPowersSelectorListsTheOperators()
        {
            Employee("clerk", true);
            Employee("helper", false);
            // The selector returns the same operators as UserPowers, without the non-operator
            // helper.
            Assert.Equal(new[] { "admin", "clerk" }, Codes(new UserPowersSelectorServiceProxy().GetPagerData(new HashObject())));
        }
    }
}
