/*
 * Maps a project property id to its name for String.Format. All properties are loaded from the
 * server once, on the first Format call, and later calls are answered from that cached dictionary.
 */
using System;
using System.Collections.Generic;
using PELDEBEX.Client.Access.Proxy;
using PELDEBEX.Client.Language;
using PELDEBEX.ServerCluster.Entity;
using PELDEBEX.Utils.Common;

namespace PELDEBEX.Library.SearchIndex
{
    public class ProjectStatusFormat : IFormatProvider, ICustomFormatter
    {
        #region build-in

        private static ProjectStatusFormat _Instance;
        private ProjectStatusFormat() { }
        public static ProjectStatusFormat Instance
        {
            get { return _Instance ?? (_Instance = new ProjectStatusFormat()); }
        }

        /// <summary>
        /// Any requested format type gets the shared instance, which is how String.Format reaches
        /// Format.
        /// </summary>
        public object GetFormat(Type formatType)
        {
            return Instance;
        }

        #endregion

        /// <summary>
        /// Separate from ProjectPriorityFormat's cache, so each class loads the properties on its
        /// own. It is never refreshed once set.
        /// </summary>
        private IDictionary<Guid, ProjectProperty> dictProjectProperty;

        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            if (dictProjectProperty == null)
                dictProjectProperty = ServerProvider.Server.ProjectPropertyDB.LoadAll();
            // arg is parsed from its string form, so both a Guid and its text work; unparsable
            // text throws FormatException.
            var id = new Guid(arg.ToString());
            ProjectProperty result;
            if (dictProjectProperty.TryGetValue(id, out result))
                return result.Name;
            else
                return LanguageService.GetString("Unknown");
        }

    }
}
