/*
 * Maps a project type id to the type's name for String.Format. The list of types is fetched from
 * the server on the first Format call and kept in a static field. Each call then scans the list
 * for the matching id and returns a localized "Unknown" when none matches.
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
    public class ProjectTypeFormat : IFormatProvider, ICustomFormatter
    {
        #region build-in

        private static ProjectTypeFormat _Instance;
        private ProjectTypeFormat() { }
        public static ProjectTypeFormat Instance
        {
            get { return _Instance ?? (_Instance = new ProjectTypeFormat()); }
        }



        #endregion

        /// <summary>
        /// Static, unlike the other formatters' caches. Since the private constructor allows only
        /// the shared instance, it is still loaded once.
        /// </summary>
        private static IList<ProjectType> ProjectTypes;

        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            if (ProjectTypes == null)
                ProjectTypes = ServerProvider.Server.ProjectTypeDB.LoadAll();
            var id = new Guid(arg.ToString());
            // A linear scan. SingleOrDefault throws InvalidOperationException if two types share
            // the id and returns null when none do.
            var result = ProjectTypes.SingleOrDefault(e => e.Id == id);
            if (result != null)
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
