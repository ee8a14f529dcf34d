/*
 * Formats a number of seconds as a duration string. When this class is passed as the provider to
 * String.Format, GetFormat returns the shared instance, and Format converts the argument to
 * seconds and passes it to FormatDuration.
 */
using System;
using PELDEBEX.Utils.Common;

namespace PELDEBEX.Library.SearchIndex
{
    public class DurationFormat : IFormatProvider, ICustomFormatter
    {
        //To use, FormatProvider param must be [DurationFormat.Instance]
        private static DurationFormat _Instance;

        /// <summary>
        /// Created on first access and then reused.
        /// </summary>
        public static DurationFormat Instance {
            get
            {
                if (_Instance == null)
                    _Instance = new DurationFormat();
                return _Instance;
            }
        }

        private DurationFormat() { }

        #region IFormatProvider Members

        public object GetFormat(Type formatType)
        {
            return Instance;
        }

        #endregion

        #region ICustomFormatter Members

        public string Format(String format, Object arg, IFormatProvider formatProvider)
        {
            // The format string and provider are ignored. A null arg becomes 0 seconds, and 90
            // becomes a TimeSpan of one minute thirty seconds.
            return PELDEBEX.Utils.Common.Format.FormatDuration(TimeSpan.FromSeconds(Convert.ToDouble(arg)));
        }

        #endregion
    }
}
