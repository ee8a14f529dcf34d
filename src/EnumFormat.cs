/*
 * Turns an enum value into its description text. String.Format gets the shared instance through
 * GetFormat, then Format passes each value to GetDescription.
 */
using System;
using PELDEBEX.Utils.Common;

namespace PELDEBEX.Library.SearchIndex
{
    public class EnumFormat : IFormatProvider, ICustomFormatter
    {
        //To use, FormatProvider param must be [EnumFormat.Instance]

        private static EnumFormat _Instance;

        public static EnumFormat Instance
        {
            get
            {
                if (_Instance == null)
                    _Instance = new EnumFormat();
                return _Instance;
            }
        }

        private EnumFormat() { }

        #region IFormatProvider Members

        /// <summary>
        /// Returns the shared instance for any requested type, including ICustomFormatter, which is
        /// how each argument reaches Format.
        /// </summary>
        public object GetFormat(Type formatType)
        {
            return Instance;
        }

        #endregion

        #region ICustomFormatter Members

        public string Format(String format, Object arg, IFormatProvider formatProvider)
        {
            // Every non-null argument must be an enum; any other type throws InvalidCastException
            // at the cast.
            return PELDEBEX.Utils.Common.Format.GetDescription((Enum)arg);
        }

        #endregion
    }
}
