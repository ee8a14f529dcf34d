using System;
using System.Collections.Generic;
using System.Linq;
using PELDEBEX.Client.Access.Proxy;
using PELDEBEX.Client.Language;
using PELDEBEX.ServerCluster.Module;

namespace PELDEBEX.Library.SearchIndex
{
    /// <summary>
    /// Waybill Package Type IFormatProvider implementation.
    /// </summary>
    public class WaybillPackageTypeFormat : IFormatProvider, ICustomFormatter
    {
        /// <summary>
        /// Instance of the WaybillPackageTypeFormat class.
        /// </summary>
        private static WaybillPackageTypeFormat instance;

        /// <summary>
        /// WaybillPackageType Dictionary.
        /// </summary>
        private IDictionary<Guid, WaybillPackageType> WaybillPackageTypes;

        /// <summary>
        /// Default constructor.
        /// </summary>
        private WaybillPackageTypeFormat()
        {
        }

        /// <summary>
        /// Gets current instance of the WaybillPackageTypeFormat class.
        /// </summary>
        public static WaybillPackageTypeFormat Instance
        {
            get
            {
                // The single shared instance keeps the package type list so it is loaded only
                // once.
                return instance ?? (instance = new WaybillPackageTypeFormat());
            }
        }

        /// <summary>
        /// Formats the specified value as a caption.
        /// </summary>
        /// <param name="format">Value of the format</param>
        /// <param name="arg">Value of the argument</param>
        /// <param name="formatProvider">instance of format provider</param>
        /// <returns>Package Name</returns>
        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            if (WaybillPackageTypes == null)
            {
                // Package types are read from the server only on the first call; a repeated Id
                // makes ToDictionary throw.
                WaybillPackageTypes = ServerProvider.Server.WaybillPackageTypeDB.LoadAll().ToDictionary(p => p.Id);
            }

            // The argument's string form must be a Guid; null or any other text throws instead of
            // giving the none caption.
            var packageTypeId = new Guid(arg.ToString());
            WaybillPackageType type;
            // A package type that is not found gives the localized none caption, so the search
            // index always receives some text.
            return WaybillPackageTypes.TryGetValue(packageTypeId, out type) ? type.Name : LanguageService.GetString("LiteralNone");
        }

        /// <summary>
        /// Gets a value that indicates an object to manage the formatting of an specified type.
        /// </summary>
        public object GetFormat(Type formatType)
        {
            // Any requested type gets this same instance, so formatting always goes through
            // Format.
            return Instance;
        }
    }
}
