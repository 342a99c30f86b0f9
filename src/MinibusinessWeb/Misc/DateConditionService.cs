using System;
using Carpa.Collections;

namespace MinibusinessWeb.Misc
{
    public class DateConditionService
    {
        /// <summary>"startDate" and "endDate": the range last saved, else the first of this month to today.</summary>
        public IHashObject GetServerContext(IHashObject pageParams)
        {
            DateTime today = DateTime.Today;
            return new HashObject(new[] { "startDate", "endDate" },
                Saved("startDate", new DateTime(today.Year, today.Month, 1)), Saved("endDate", today));
        }

        /// <summary>Keeps the range the dialog sends ("startDate", "endDate") as 'yyyy-MM-dd'; a date not given is kept as none.</summary>
        public void SaveDate(IHashObject data)
        {
            foreach (string name in new[] { "startDate", "endDate" })
                Settings.Save(name, data[name] == null ? null : data.GetValue<DateTime>(name).ToString("yyyy-MM-dd"));
        }

        static DateTime Saved(string name, DateTime otherwise)
        {
            string value = Settings.Get(name);
            return value == null ? otherwise : HashObject.Convert<DateTime>(value);
        }
    }
}
