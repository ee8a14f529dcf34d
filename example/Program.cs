using System;
using System.Collections.Generic;
using PELDEBEX.Client.Access.Cache;
using PELDEBEX.Client.Access.Proxy;
using PELDEBEX.Client.Framework.Business;
using PELDEBEX.Library.ControlLibrary;
using PELDEBEX.Library.SearchIndex;
using PELDEBEX.ServerCluster.MetaData;
using PELDEBEX.ServerCluster.Module;
using PELDEBEX.ServerCluster.Search;

namespace PELDEBEX.Library.SearchIndex.Example
{
    /// <summary>
    /// Does the host's part: fills the server stand-in, then calls the library as the search screen does.
    /// </summary>
    class Program
    {
        /// <summary>
        /// The server tables start empty, so every row the calls below show is added first; the
        /// library is asked only after that.
        /// </summary>
        static void Main()
        {
            var open = new TaskStatus { Id = Guid.NewGuid(), Name = "Open" };
            ServerProvider.Server.TaskStatusDB.Add(open);
            ServerProvider.Server.TaskStatusDB.Add(new TaskStatus { Id = Guid.NewGuid(), Name = "Done" });
            var ann = new UserItem { Id = Guid.NewGuid(), Name = "Ann" };
            var bob = new UserItem { Id = Guid.NewGuid(), Name = "Bob" };
            Shared.UserDB.Add(ann);
            Shared.UserDB.Add(bob);
            // Region is in no built-in field list; it exists only as a row in the contact meta
            // table.
            ServerProvider.Server.ContactMetaDB.Add(new ContactMeta { Name = "Region", Description = "Sales region", DataType = DataType.String });

            Console.WriteLine("Contact search fields: " + string.Join(", ", IndexLib.GetSearchFields(ResultType.Contact)));
            // The cast holds because a task Status gets a combo editor; the tests check the same.
            var editor = (ComboBoxEditCustom)IndexLib.GetFieldValueEditor(ResultType.Task, "Status");
            var items = new List<string>();
            foreach (object item in editor.Properties.Items)
                items.Add(item.ToString());
            Console.WriteLine("Task status editor: " + string.Join(", ", items));
            Console.WriteLine("Its comparisons: " + string.Join(", ", IndexLib.GetFieldOperators(ResultType.Task, "Status", editor)));
            Console.WriteLine("Task status " + open.Id + ": " + string.Format(TaskStatusFormat.Instance, "{0}", open.Id));
            Console.WriteLine("Users: " + string.Format(UserFormat.Instance, "{0}", new List<Guid> { ann.Id, bob.Id }));
        }
    }
}
