/*
 * Maps a Guid-valued argument to the name of the task property with that Id, or to the localized
 * None text when no property matches. One lazily created instance acts as both format provider and
 * formatter. Its first Format call loads all task properties from the server into a dictionary
 * keyed by Id, and later calls reuse that dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PELDEBEX.ServerCluster.Task;
using PELDEBEX.ServerCluster.Common;
using PELDEBEX.Client.Access.Proxy;
using PELDEBEX.Client.Language;

namespace PELDEBEX.Library.SearchIndex
{
    public class TaskPropertyFormat : IFormatProvider, ICustomFormatter
    {
        #region Construction

        private static TaskPropertyFormat m_instance = null;

        private TaskPropertyFormat() { }

        #endregion Construction

        #region Data

        private IDictionary<Guid, TaskProperty> m_dictionary;

        #endregion Data

        #region Properties

        public static TaskPropertyFormat Instance
        {
            get { return (m_instance ?? (m_instance = new TaskPropertyFormat())); }
        }

        #endregion Properties

        #region Operations

        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            // The dictionary is filled once and not reloaded, so properties added on the server
            // afterwards format as None.
            if (m_dictionary == null)
                m_dictionary = ServerProvider.Server.TaskPropertyDB.ReadAll().ToDictionary(e => e.Id);

            // The argument's string form must parse as a Guid; otherwise the Guid constructor
            // throws a FormatException.
            Guid key = new Guid(arg.ToString());

            TaskProperty result;

            return (m_dictionary.TryGetValue(key, out result)
                ? result.Name
                : LanguageService.GetString(CommonTags.None));
        }

        public object GetFormat(Type formatType)
        {
            // Returns the shared instance for any requested type.
            return (Instance);
        }
        #endregion Operations
    }
}
