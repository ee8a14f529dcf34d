using System;
using System.Collections.Generic;
using System.Linq;
using PELDEBEX.Client.Access.Proxy;
using PELDEBEX.Client.Language;
using PELDEBEX.ServerCluster.Module;

namespace PELDEBEX.Library.SearchIndex
{
    /// <summary>
    /// Waybill Status IFormatProvider implementation.
    /// </summary>
    public class WaybillStatusFormat : IFormatProvider, ICustomFormatter
    {
        /// <summary>
        /// Instance of the WaybillStatusFormat class.
        /// </summary>
        private static WaybillStatusFormat instance;

        /// <summary>
        /// WaybillStatus IDictionary.
        /// </summary>
        private IDictionary<Guid, WaybillStatus> WaybillStatuses;

        /// <summary>
        /// Default constructor.
        /// </summary>
        private WaybillStatusFormat()
        {
        }

        /// <summary>
        /// Gets current instance of the WaybillStatusFormat class.
        /// </summary>
        public static WaybillStatusFormat Instance
        {
            get
            {
                // One shared instance holds the waybill status list for all callers.
                return instance ?? (instance = new WaybillStatusFormat());
            }
        }

        /// <summary>
        /// Formats the specified value as a caption.
        /// </summary>
        /// <param name="format">Value of the format</param>
        /// <param name="arg">Value of the argument</param>
        /// <param name="formatProvider">instance of format provider</param>
        /// <returns>Status Name</returns>
        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            if (WaybillStatuses == null)
            {
                // Statuses are read once on the first call; a status added later stays unknown,
                // and a duplicate Id makes ToDictionary throw.
                WaybillStatuses = ServerProvider.Server.WaybillStatusDB.LoadAll().ToDictionary(p => p.Id);
            }

            // The value must parse as a Guid from its string form; null or other text throws.
            var statusId = new Guid(arg.ToString());
            WaybillStatus waybillStatus;
            // An unknown status gives the localized none caption, so indexed entries always carry
            // readable text.
            return WaybillStatuses.TryGetValue(statusId, out waybillStatus) ? waybillStatus.Name : LanguageService.GetString("LiteralNone");
        }

        /// <summary>
        /// Gets a value that indicates an object to manage the formatting of an specified type.
        /// </summary>
        public object GetFormat(Type formatType)
        {
            // Every request for a formatter returns this instance, so calls always end in Format.
            return Instance;
        }
    }
}
