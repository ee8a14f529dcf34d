using System;
using System.Collections.Generic;
using System.Linq;
using PELDEBEX.Client.Access.Proxy;
using PELDEBEX.Client.Language;
using PELDEBEX.ServerCluster.Module;

namespace PELDEBEX.Library.SearchIndex
{
    /// <summary>
    /// Opportunity Type IFormatProvider implementation.
    /// </summary>
    public class OpportunityTypeFormat : IFormatProvider, ICustomFormatter
    {
        /// <summary>
        /// Instance of the OpportunityTypeFormat class.
        /// </summary>
        private static OpportunityTypeFormat instance;

        /// <summary>
        /// OpportunityType IDictionary.
        /// </summary>
        private IDictionary<Guid, OpportunityType> OpportunityTypes;

        /// <summary>
        /// Default constructor.
        /// </summary>
        private OpportunityTypeFormat()
        {
        }

        /// <summary>
        /// Gets current instance of the OpportunityTypeFormat class.
        /// </summary>
        public static OpportunityTypeFormat Instance
        {
            get
            {
                // The shared instance holds the opportunity type list for every caller.
                return instance ?? (instance = new OpportunityTypeFormat());
            }
        }

        /// <summary>
        /// Formats the specified value as a caption.
        /// </summary>
        /// <param name="format">Value of the format</param>
        /// <param name="arg">Value of the argument</param>
        /// <param name="formatProvider">instance of format provider</param>
        /// <returns>Type Name</returns>
        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            if (OpportunityTypes == null)
            {
                // Opportunity types are read from the server once; types added later are not seen,
                // and a duplicate Id makes ToDictionary throw.
                OpportunityTypes = ServerProvider.Server.OpportunityTypeDB.LoadAll().ToDictionary(p => p.Id);
            }

            // The argument must parse as a Guid through its string form; null or invalid text
            // throws rather than returning the none caption.
            var typeId = new Guid(arg.ToString());
            OpportunityType opportunityType;
            // An unknown opportunity type gives the localized none caption, so the index never
            // receives an empty value.
            return OpportunityTypes.TryGetValue(typeId, out opportunityType) ? opportunityType.Name : LanguageService.GetString("LiteralNone");
        }

        /// <summary>
        /// Gets a value that indicates an object to manage the formatting of an specified type.
        /// </summary>
        public object GetFormat(Type formatType)
        {
            // The shared instance is returned for any type, so Format handles all calls.
            return Instance;
        }
    }
}
