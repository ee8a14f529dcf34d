using System;
using System.Collections.Generic;
using System.Linq;
using PELDEBEX.Client.Access.Proxy;
using PELDEBEX.Client.Language;
using PELDEBEX.ServerCluster.Property;

namespace PELDEBEX.Library.SearchIndex
{
    /// <summary>
    /// Opportunity IFormatProvider implementation.
    /// </summary>
    public class OpportunityCurrencyFormat : IFormatProvider, ICustomFormatter
    {
        /// <summary>
        /// Instance of the OpportunityCurrencyFormat class.
        /// </summary>
        private static OpportunityCurrencyFormat instance;

        /// <summary>
        /// Opportunity Currency IDictionary.
        /// </summary>
        private IDictionary<Guid, Currency> Currencies;

        /// <summary>
        /// Default constructor.
        /// </summary>
        private OpportunityCurrencyFormat()
        {
        }

        /// <summary>
        /// Gets current instance of the OpportunityCurrencyFormat class.
        /// </summary>
        public static OpportunityCurrencyFormat Instance
        {
            get
            {
                // The one shared instance caches all currencies, so they are loaded once.
                return instance ?? (instance = new OpportunityCurrencyFormat());
            }
        }

        /// <summary>
        /// Formats the specified value as a caption.
        /// </summary>
        /// <param name="format">Value of the format</param>
        /// <param name="arg">Value of the argument</param>
        /// <param name="formatProvider">instance of format provider</param>
        /// <returns>Currency Name</returns>
        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            if (Currencies == null)
            {
                // Every currency is loaded, not only the default one, so any currency identifier
                // on a record can be resolved.
                Currencies = ServerProvider.Server.CurrencyDB.LoadAll().ToDictionary(p => p.Id);
            }

            // The argument must be a Guid in string form; null or other text throws.
            var currencyId = new Guid(arg.ToString());
            Currency item;
            // This returns the currency code rather than a name or symbol; an unknown identifier
            // gives the localized none caption.
            return Currencies.TryGetValue(currencyId, out item) ? item.Code : LanguageService.GetString("LiteralNone");
        }

        /// <summary>
        /// Gets a value that indicates an object to manage the formatting of an specified type.
        /// </summary>
        public object GetFormat(Type formatType)
        {
            // The shared instance is returned for any type, so Format receives every call.
            return Instance;
        }
    }
}
