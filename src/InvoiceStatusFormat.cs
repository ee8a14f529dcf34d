/*
 * Turns an invoice status id into its display name during string formatting, using one shared
 * instance whose GetFormat always returns itself. Statuses are fetched from the server once, on
 * the first Format call, and kept in a dictionary keyed by id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PELDEBEX.Client.Access.Proxy;
using PELDEBEX.Client.Language;
using PELDEBEX.ServerCluster.Module;

namespace PELDEBEX.Library.SearchIndex
{
    public class InvoiceStatusFormat : System.IFormatProvider, System.ICustomFormatter
    {
        #region Singleton Pattern
        private static PELDEBEX.Library.SearchIndex.InvoiceStatusFormat instance;
        private InvoiceStatusFormat() { }

        public static InvoiceStatusFormat Instance
        {
            get { return instance ?? (instance = new InvoiceStatusFormat()); }
        }
        #endregion

        private IDictionary<Guid, InvoiceStatus> statusDatas;

        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            if (statusDatas == null)
                statusDatas = ServerProvider.Server.InvoiceStatusDB.LoadAll().ToDictionary(e => e.Id);
            // The argument's string form must parse as a Guid, so a null argument or non-Guid text
            // throws instead of reaching the unknown-text fallback.
            var id = new Guid(arg.ToString());
            InvoiceStatus status;
            return statusDatas.TryGetValue(id, out status) ? status.Name : LanguageService.GetString(LanguageKeys.Unknown);
        }

        public object GetFormat(Type formatType)
        {
            return Instance;
        }
    }
}
