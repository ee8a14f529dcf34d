/*
 * Maps a project property id to its name for String.Format. The properties are loaded from the
 * server on the first Format call and kept by the shared instance. Ids not found give the
 * localized "Unknown" text.
 */
using System;
using System.Collections.Generic;
using PELDEBEX.Client.Access.Proxy;
using PELDEBEX.Client.Language;
using PELDEBEX.ServerCluster.Entity;
using PELDEBEX.Utils.Common;

namespace PELDEBEX.Library.SearchIndex
{
    public class ProjectPriorityFormat : IFormatProvider, ICustomFormatter
    {
        #region build-in

        private static ProjectPriorityFormat _Instance;
        private ProjectPriorityFormat() { }
        public static ProjectPriorityFormat Instance
        {
            get { return _Instance ?? (_Instance = new ProjectPriorityFormat()); }
        }



        #endregion

        private IDictionary<Guid, ProjectProperty> dictProjectProperty;

        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            if (dictProjectProperty == null)
                dictProjectProperty = ServerProvider.Server.ProjectPropertyDB.LoadAll();
            // A null arg (NullReferenceException) and text that is not a Guid (FormatException)
            // both throw here rather than fall back to "Unknown".
            var id = new Guid(arg.ToString());
            ProjectProperty result;
            if (dictProjectProperty.TryGetValue(id, out result))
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
