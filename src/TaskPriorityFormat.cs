/*
 * Maps a task priority id to its display name during string formatting, through one shared
 * instance that GetFormat returns for every type. The priority list is fetched from the server on
 * the first Format call and held in a dictionary for later calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PELDEBEX.Client.Access.Proxy;
using PELDEBEX.Client.Language;
using PELDEBEX.ServerCluster.Module;

namespace PELDEBEX.Library.SearchIndex
{
    public class TaskPriorityFormat : System.IFormatProvider, System.ICustomFormatter
    {
        #region Singleton Pattern
        
        private static TaskPriorityFormat instance;
        private TaskPriorityFormat() { }

        public static TaskPriorityFormat Instance
        {
            get { return instance ?? (instance = new TaskPriorityFormat()); }
        }
        #endregion

        private IDictionary<Guid, TaskPriority> priorities;

        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            if (priorities == null)
                priorities = ServerProvider.Server.TaskPriorityDB.LoadAll().ToDictionary(e => e.Id);
            var id = new Guid(arg.ToString());
            TaskPriority priority;
            // An id with no matching entry yields the localized unknown text rather than an
            // exception, and the format string is ignored.
            return priorities.TryGetValue(id, out priority) ? priority.Name : LanguageService.GetString(LanguageKeys.Unknown);
        }

        public object GetFormat(Type formatType)
        {
            return Instance;
        }
    }
}
