/*
 * Renders a date as year-month-day text in the machine's local time zone, through one lazily
 * created instance that GetFormat returns for any type.
 */
using System;
using PELDEBEX.Utils.Common;

namespace PELDEBEX.Library.SearchIndex
{
    public class UtcDateTimeFormat : System.IFormatProvider, System.ICustomFormatter
    {
        #region Singleton Pattern
        private static PELDEBEX.Library.SearchIndex.UtcDateTimeFormat instance;
        private UtcDateTimeFormat() { }

        public static UtcDateTimeFormat Instance
        {
            get { return instance ?? (instance = new UtcDateTimeFormat()); }
        }
        #endregion

        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            DateTime date = (DateTime)arg;
            // Local values are left as they are, while Utc and Unspecified values are shifted as
            // if they were UTC.
            date = date.ToLocalTime();
            return date.ToString("yyyy-MM-dd");
        }

        public object GetFormat(Type formatType)
        {
            return Instance;
        }
    }
}
