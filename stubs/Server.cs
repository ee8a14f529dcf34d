// Stand-in for the PELDEBEX server and the client's shared cache, which can't be had here.
// Each table is an in-memory list that the host program (the example, a test) fills with Add;
// LoadAll and ReadAll give a new list of what was put in. No table has rows of its own.
using System;
using System.Collections.Generic;
using System.Linq;
using PELDEBEX.Client.Framework.Business;
using PELDEBEX.ServerCluster.Calendar;
using PELDEBEX.ServerCluster.Entity;
using PELDEBEX.ServerCluster.MetaData;
using PELDEBEX.ServerCluster.Module;
using PELDEBEX.ServerCluster.Property;
using PELDEBEX.ServerCluster.Task;

namespace PELDEBEX.Client.Access.Proxy
{
    public static class ServerProvider
    {
        public static readonly ServerTables Server = new ServerTables();
    }

    public class ServerTables
    {
        public readonly ProjectPropertyTable ProjectPropertyDB = new ProjectPropertyTable();
        public readonly Table<ProjectCategory> ProjectCategoryDB = new Table<ProjectCategory>();
        public readonly Table<ProjectType> ProjectTypeDB = new Table<ProjectType>();
        public readonly Table<OpportunityStage> OpportunityStageDB = new Table<OpportunityStage>();
        public readonly Table<OpportunityType> OpportunityTypeDB = new Table<OpportunityType>();
        public readonly Table<Currency> CurrencyDB = new Table<Currency>();
        public readonly Table<PhoneStage> PhoneStageDB = new Table<PhoneStage>();
        public readonly Table<TaskPriority> TaskPriorityDB = new Table<TaskPriority>();
        public readonly Table<TaskStatus> TaskStatusDB = new Table<TaskStatus>();
        public readonly Table<TaskType> TaskTypeDB = new Table<TaskType>();
        public readonly Table<NoteType> NoteTypeDB = new Table<NoteType>();
        public readonly Table<InvoiceStatus> InvoiceStatusDB = new Table<InvoiceStatus>();
        public readonly Table<WaybillStatus> WaybillStatusDB = new Table<WaybillStatus>();
        public readonly Table<WaybillServiceType> WaybillServiceTypeDB = new Table<WaybillServiceType>();
        public readonly Table<WaybillPackageType> WaybillPackageTypeDB = new Table<WaybillPackageType>();
        public readonly Table<TicketStatus> TicketStatusDB = new Table<TicketStatus>();
        public readonly Table<TicketCategory> TicketCategoryDB = new Table<TicketCategory>();
        public readonly Table<ContactMeta> ContactMetaDB = new Table<ContactMeta>();
        public readonly Table<CompanyMeta> CompanyMetaDB = new Table<CompanyMeta>();
        public readonly Table<ProjectMeta> ProjectMetaDB = new Table<ProjectMeta>();
        public readonly Table<OpportunityMeta> OpportunityMetaDB = new Table<OpportunityMeta>();
        public readonly Table<TaskMeta> TaskMetaDB = new Table<TaskMeta>();
        public readonly ReadTable<CalendarCategory> CalendarCategoryDB = new ReadTable<CalendarCategory>();

        /// <summary>
        /// The task priority, status and type tables read together.
        /// </summary>
        public TaskPropertyTable TaskPropertyDB
        {
            get { return new TaskPropertyTable(this); }
        }
    }

    public class Table<T> : List<T>
    {
        public IList<T> LoadAll()
        {
            return new List<T>(this);
        }
    }

    public class ReadTable<T> : List<T>
    {
        public IList<T> ReadAll()
        {
            return new List<T>(this);
        }
    }

    public class ProjectPropertyTable : List<ProjectProperty>
    {
        public IDictionary<Guid, ProjectProperty> LoadAll()
        {
            return this.ToDictionary(p => p.Id);
        }
    }

    public class TaskPropertyTable
    {
        private readonly ServerTables server;

        public TaskPropertyTable(ServerTables server)
        {
            this.server = server;
        }

        public IList<TaskProperty> ReadAll()
        {
            return server.TaskPriorityDB.Cast<TaskProperty>().Concat(server.TaskStatusDB).Concat(server.TaskTypeDB).ToList();
        }
    }
}

namespace PELDEBEX.Client.Access.Cache
{
    public static class Shared
    {
        public static readonly Proxy.ReadTable<UserItem> UserDB = new Proxy.ReadTable<UserItem>();
    }
}
