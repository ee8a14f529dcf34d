/*
 * Maps an opportunity stage id to the stage's name for String.Format. The first Format call loads
 * every stage from the server into a dictionary keyed by id. The shared instance keeps that
 * dictionary, so later calls do no loading. Unknown ids give the localized "Unknown" text.
 */
using System;
using System.Collections.Generic;
using PELDEBEX.Client.Access.Proxy;
using PELDEBEX.Client.Language;
using PELDEBEX.ServerCluster.Module;
using System.Linq;
using PELDEBEX.Utils.Common;

namespace PELDEBEX.Library.SearchIndex
{
    public class OpportunityStageFormat : IFormatProvider, ICustomFormatter
    {
        #region build-in

        private static OpportunityStageFormat _Instance;
        private OpportunityStageFormat() { }
        public static OpportunityStageFormat Instance
        {
            get { return _Instance ?? (_Instance = new OpportunityStageFormat()); }
        }



        #endregion

        /// <summary>
        /// Null until the first Format call and never reloaded after that, so stages added later
        /// show as unknown.
        /// </summary>
        private IDictionary<Guid, OpportunityStage> dictOpportunityStage;

        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            if (dictOpportunityStage == null)
                dictOpportunityStage = ServerProvider.Server.OpportunityStageDB.LoadAll().ToDictionary(e => e.Id);
            // arg must print as a Guid. A null arg throws NullReferenceException, and other text
            // throws FormatException.
            var id = new Guid(arg.ToString());
            OpportunityStage result;
            if (dictOpportunityStage.TryGetValue(id, out result))
                return result.Name;
            else
                return LanguageService.GetString("Unknown");
        }

        public object GetFormat(Type formatType)
        {
            return Instance;
        }
    }
}
