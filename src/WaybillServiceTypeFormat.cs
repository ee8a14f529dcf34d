using System;
using System.Collections.Generic;
using System.Linq;
using PELDEBEX.Client.Access.Proxy;
using PELDEBEX.Client.Language;
using PELDEBEX.ServerCluster.Module;

namespace PELDEBEX.Library.SearchIndex
{
    /// <summary>
    /// Waybill Service Type IFormatProvider implementation.
    /// </summary>
    public class WaybillServiceTypeFormat : IFormatProvider, ICustomFormatter
    {
        /// <summary>
        /// Instance of the WaybillServiceTypeFormat class.
        /// </summary>
        private static WaybillServiceTypeFormat instance;

        /// <summary>
        /// WaybillServiceType Dictionary.
        /// </summary>
        private IDictionary<Guid, WaybillServiceType> WaybillServiceTypes;

        /// <summary>
        /// Default constructor.
        /// </summary>
        private WaybillServiceTypeFormat()
        {
        }

        /// <summary>
        /// Gets current instance of the WaybillServiceTypeFormat class.
        /// </summary>
        public static WaybillServiceTypeFormat Instance => instance ?? (instance = new WaybillServiceTypeFormat());

        /// <summary>
        /// Formats the specified value as a caption.
        /// </summary>
        /// <param name="format">Value of the format</param>
        /// <param name="arg">Value of the argument</param>
        /// <param name="formatProvider">instance of format provider</param>
        /// <returns>Service Name</returns>
        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            // Service types are loaded on first use only; later server changes are not seen and a
            // duplicate Id makes ToDictionary throw.
            if (WaybillServiceTypes == null)
            {
                WaybillServiceTypes = ServerProvider.Server.WaybillServiceTypeDB.LoadAll().ToDictionary(p => p.Id);
            }

            // The argument must be a Guid in string form; null or invalid text throws here rather
            // than falling back.
            var serviceTypeId = new Guid(arg.ToString());
            WaybillServiceType type;
            // A missing service type gives the localized none caption instead of an empty result.
            return WaybillServiceTypes.TryGetValue(serviceTypeId, out type) ? type.Name : LanguageService.GetString("LiteralNone");
        }

        /// <summary>
        /// Gets a value that indicates an object to manage the formatting of an specified type.
        /// </summary>
        public object GetFormat(Type formatType)
        {
            // The shared instance is returned whatever type is asked for, so Format handles every
            // call.
            return Instance;
        }
    }
}
