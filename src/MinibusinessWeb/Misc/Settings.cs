using Carpa.Collections;
using MinibusinessWeb.DbHelp;

namespace MinibusinessWeb.Misc
{
    /// <summary>What the condition dialogs keep, by name, in the table setting.</summary>
    static class Settings
    {
        /// <summary>The value kept under name, or null.</summary>
        public static string Get(string name)
        {
            IHashObject row = DbHelper.QueryRow("select value from setting where name = @p0", name);
            return row == null ? null : row.GetValue<string>("value");
        }

        public static void Save(string name, object value)
        {
            DbHelper.Execute("insert or replace into setting (name, value) values (@p0, @p1)", name, value);
        }
    }
}
