using System;
using System.Collections.Generic;
using System.Linq;
using PELDEBEX.Client.Access.Proxy;
using PELDEBEX.Client.Language;
using PELDEBEX.ServerCluster.Module;

namespace PELDEBEX.Library.SearchIndex
{
    /// <summary>
    /// TaskType IFormatProvider implementation.
    /// </summary>
    public class TaskTypeFormat : IFormatProvider, ICustomFormatter
    {
        /// <summary>
        /// Instance of the TaskTypeFormat class.
        /// </summary>
        private static TaskTypeFormat instance;

        /// <summary>
        /// Gets cached TaskType.
        /// </summary>
        private IDictionary<Guid, TaskType> TaskTypes;

        /// <summary>
        /// Default constructor.
        /// </summary>
        private TaskTypeFormat()
        {
        }

        /// <summary>
        /// Gets current instance of the TaskTypeFormat class.
        /// </summary>
        public static TaskTypeFormat Instance
        {
            get
            {
                // The shared instance keeps the task type list, so it is loaded once for all
                // callers.
                return instance ?? (instance = new TaskTypeFormat());
            }
        }

        /// <summary>
        /// Format the task type.
        /// </summary>
        /// <param name="format">Value of the format</param>
        /// <param name="arg">Value of the argument.</param>
        /// <param name="formatProvider">instance or format provider</param>
        /// <returns>TaskType name</returns>
        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            if (TaskTypes == null)
            {
                // Task types are read from the server on first use only; an Id shared by two types
                // makes ToDictionary throw.
                TaskTypes = ServerProvider.Server.TaskTypeDB.LoadAll().ToDictionary(e => e.Id);
            }

            // The argument is read through its string form and must be a Guid; null or any other
            // text throws.
            var typeId = new Guid(arg.ToString());
            TaskType taskType;
            // A task type that is not found gives the localized none caption rather than an empty
            // string.
            return TaskTypes.TryGetValue(typeId, out taskType) ? taskType.Name : LanguageService.GetString("LiteralNone");
        }

        /// <summary>
        /// Gets a value that indicates an object to manage the formatting of an specified type.
        /// </summary>
        public object GetFormat(Type formatType)
        {
            // The same instance is returned for any requested type, so formatting always reaches
            // Format.
            return Instance;
        }
    }
}
