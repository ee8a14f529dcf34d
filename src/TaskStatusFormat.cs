using System;
using System.Collections.Generic;
using System.Linq;
using PELDEBEX.Client.Access.Proxy;
using PELDEBEX.Client.Language;
using PELDEBEX.ServerCluster.Module;

namespace PELDEBEX.Library.SearchIndex
{
    /// <summary>
    /// TaskStatus IFormatProvider implementation.
    /// </summary>
    public class TaskStatusFormat : IFormatProvider, ICustomFormatter
    {
        /// <summary>
        /// Instance of the TaskStatusFormat class.
        /// </summary>
        private static TaskStatusFormat instance;

        /// <summary>
        /// Gets cached TaskStatus.
        /// </summary>
        private IDictionary<Guid, TaskStatus> TaskStatuses;

        /// <summary>
        /// Default constructor.
        /// </summary>
        private TaskStatusFormat()
        {
        }

        /// <summary>
        /// Gets current instance of the TaskStatusFormat class.
        /// </summary>
        public static TaskStatusFormat Instance
        {
            get
            {
                // One shared instance holds the task status list for all callers.
                return instance ?? (instance = new TaskStatusFormat());
            }
        }

        /// <summary>
        /// Format the Task status.
        /// </summary>
        /// <param name="format">Value of the format</param>
        /// <param name="arg">Value of the argument</param>
        /// <param name="formatProvider">instance of format provider</param>
        /// <returns>Status</returns>
        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            if (TaskStatuses == null)
            {
                // Statuses are loaded once on the first call; later changes on the server are not
                // picked up, and a repeated Id makes ToDictionary throw.
                TaskStatuses = ServerProvider.Server.TaskStatusDB.LoadAll().ToDictionary(e => e.Id);
            }

            // The argument must parse as a Guid through its string form; null or other text
            // throws.
            var statusId = new Guid(arg.ToString());
            TaskStatus taskStatus;
            // An unknown status identifier gives the localized none caption.
            return TaskStatuses.TryGetValue(statusId, out taskStatus) ? taskStatus.Name : LanguageService.GetString("LiteralNone");
        }

        /// <summary>
        /// Gets a value that indicates an object to manage the formatting of an specified type.
        /// </summary>
        public object GetFormat(Type formatType)
        {
            // The shared instance is returned for any type, so formatting is always handled by
            // Format.
            return Instance;
        }
    }
}
