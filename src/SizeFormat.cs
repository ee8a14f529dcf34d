/*
 * Formats a byte count as readable size text through a shared library helper, using one lazily
 * created instance that GetFormat returns for any requested type.
 */
using System;
using PELDEBEX.Utils.Common;

namespace PELDEBEX.Library.SearchIndex
{
    public class SizeFormat : System.IFormatProvider, System.ICustomFormatter
    {
        #region Singleton Pattern
        private static PELDEBEX.Library.SearchIndex.SizeFormat instance;
        private SizeFormat() { }
        
        public static SizeFormat Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new SizeFormat();
                }
                return instance;
            }
        }

        #endregion

        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            // The unboxing cast needs a boxed long, so a boxed int or a null argument throws
            // instead of being formatted.
            return PELDEBEX.Utils.Common.Format.FormatSize((long)arg);
        }

        public object GetFormat(Type formatType)
        {
            return Instance;
        }
    }
}
