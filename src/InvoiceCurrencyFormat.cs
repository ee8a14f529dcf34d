using System;
using System.Linq;
using PELDEBEX.Client.Access.Proxy;
using PELDEBEX.Client.Language;
using PELDEBEX.ServerCluster.Property;

namespace PELDEBEX.Library.SearchIndex
{
    /// <summary>
    /// InvoiceCurrency IFormatProvider implementation.
    /// </summary>
    public class InvoiceCurrencyFormat : IFormatProvider, ICustomFormatter
    {
        /// <summary>
        /// Instance of the InvoiceCurrencyFormat class.
        /// </summary>
        private static InvoiceCurrencyFormat Instance_;

        /// <summary>
        /// Default invoice currency.
        /// </summary>
        private Currency InvoiceCurrency;

        /// <summary>
        /// Default constructor.
        /// </summary>
        private InvoiceCurrencyFormat()
        {
        }

        /// <summary>
        /// Gets current instance of the InvoiceCurrencyFormat class.
        /// </summary>
        public static InvoiceCurrencyFormat Instance
        {
            get
            {
                return Instance_ ?? (Instance_ = new InvoiceCurrencyFormat());
            }
        }

        /// <summary>
        /// Formats the specified value as a caption.
        /// </summary>
        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            // The default currency is looked up once and kept; if no currency is marked default
            // the field stays null and the lookup repeats on every call.
            if (InvoiceCurrency == null)
            {
                // When several currencies are marked default, the first one returned by the server
                // is used.
                InvoiceCurrency =
                    ServerProvider.Server.CurrencyDB.LoadAll().Where(c => c.IsDefault).FirstOrDefault();
            }

            // The argument must convert to a decimal through its string form, under the current
            // culture.
            decimal value = Convert.ToDecimal(arg.ToString());
            // With no default currency the symbol is dropped and only the number is shown.
            // Example: 1234.5 with symbol "$" gives "$1,234.50".
            return InvoiceCurrency?.Symbol + value.ToString("#,0.00");
        }

        /// <summary>
        /// Gets a value that indicates an object to manage the formatting of an specified type.
        /// </summary>
        public object GetFormat(Type formatType)
        {
            return Instance;
        }
    }
}
