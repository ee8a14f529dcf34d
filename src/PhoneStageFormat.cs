using System;
using System.Collections.Generic;
using System.Linq;
using PELDEBEX.Client.Access.Proxy;
using PELDEBEX.Client.Language;
using PELDEBEX.ServerCluster.Module;

namespace PELDEBEX.Library.SearchIndex
{
    /// <summary>
    /// PhoneStage IFormatProvider implementation.
    /// </summary>
    public class PhoneStageFormat : IFormatProvider, ICustomFormatter
    {
        /// <summary>
        /// Instance of the PhoneStageFormat class.
        /// </summary>
        private static PhoneStageFormat Instance_;

        /// <summary>
        /// Dictionary of phone stages.
        /// </summary>
        private IDictionary<Guid, PhoneStage> PhoneStages;

        /// <summary>
        /// Default constructor.
        /// </summary>
        private PhoneStageFormat()
        {
        }

        /// <summary>
        /// Gets current instance of the PhoneStageFormat class.
        /// </summary>
        public static PhoneStageFormat Instance
        {
            get
            {
                // The single shared instance holds the phone stage list, so every caller reuses
                // the same loaded data.
                return Instance_ ?? (Instance_ = new PhoneStageFormat());
            }
        }

        /// <summary>
        /// Formats the specified value as a caption.
        /// </summary>
        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            if (PhoneStages == null)
            {
                // The stages are loaded on first use only; ToDictionary throws if two stages share
                // an Id.
                PhoneStages = ServerProvider.Server.PhoneStageDB.LoadAll().ToDictionary(e => e.Id);
            }

            // A value that is null or not a Guid string throws here instead of returning the none
            // caption.
            var stageId = new Guid(arg.ToString());
            PhoneStage phoneStage;
            // An unknown stage identifier gives the localized none caption.
            return PhoneStages.TryGetValue(stageId, out phoneStage) ? phoneStage.Name : LanguageService.GetString("LiteralNone");
        }

        /// <summary>
        /// Gets a value that indicates an object to manage the formatting of an specified type.
        /// </summary>
        public object GetFormat(Type formatType)
        {
            // Every request returns this formatter, so calls always end in Format.
            return Instance;
        }
    }
}
