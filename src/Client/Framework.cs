using System;
using System.Collections.Generic;

namespace PELDEBEX.Client.Framework
{
    public static class ModuleInfoCollection
    {
        public static readonly ModuleInfo DefaultModule = new ModuleInfo();
    }

    /// <summary>
    /// Keeps the handlers of the events the client raises, such as a table changed on the server.
    /// </summary>
    public class ModuleInfo
    {
        private readonly Dictionary<string, List<Func<string, object, EventArgs, EventArgs>>> handlers = new Dictionary<string, List<Func<string, object, EventArgs, EventArgs>>>();

        public void AddSupportedEvent(string eventName, Func<string, object, EventArgs, EventArgs> handler, bool selected)
        {
            if (!handlers.ContainsKey(eventName))
                handlers[eventName] = new List<Func<string, object, EventArgs, EventArgs>>();
            handlers[eventName].Add(handler);
        }

        /// <summary>
        /// Runs the handlers kept under the event name.
        /// </summary>
        public void RaiseSupportedEvent(string eventName, object e, EventArgs ex)
        {
            List<Func<string, object, EventArgs, EventArgs>> list;
            if (handlers.TryGetValue(eventName, out list))
            {
                foreach (Func<string, object, EventArgs, EventArgs> handler in list)
                    handler(eventName, e, ex);
            }
        }
    }
}

namespace PELDEBEX.Client.Framework.Business
{
    public class UserItem
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
    }
}
