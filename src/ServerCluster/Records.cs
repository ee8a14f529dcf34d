using System;
using System.Collections.Generic;
using System.ComponentModel;
using PELDEBEX.ServerCluster.Opportunity;
using PELDEBEX.ServerCluster.Task;

namespace PELDEBEX.ServerCluster.Entity
{
    public class ProjectProperty
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public int IconIndex { get; set; }
        /// <summary>
        /// Project and opportunity statuses share one class; this tells them apart, and the tests
        /// expect separate lists for each.
        /// </summary>
        public ProjectPropertyType PropertyType { get; set; }
    }

    public enum ProjectPropertyType
    {
        ProjectStatus,
        OpportunityStatus
    }

    public class ProjectCategory
    {
        public Guid Id { get; set; }
        public string CategoryName { get; set; }
    }
}

namespace PELDEBEX.ServerCluster.Property
{
    public class Currency
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Code { get; set; }
        public string Symbol { get; set; }
        public bool IsDefault { get; set; }
    }
}

namespace PELDEBEX.ServerCluster.Opportunity
{
    /// <summary>
    /// Base of the opportunity types and stages, as the list items show them.
    /// </summary>
    public class OpportunityProperty
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
    }
}

namespace PELDEBEX.ServerCluster.Task
{
    /// <summary>
    /// Base of the task priorities, statuses and types, as the list items show them.
    /// </summary>
    public class TaskProperty
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
    }
}

namespace PELDEBEX.ServerCluster.Module
{
    /// <summary>
    /// Types and stages are told apart only by subclass, since both derive from
    /// OpportunityProperty.
    /// </summary>
    public class OpportunityType : OpportunityProperty { }

    public class OpportunityStage : OpportunityProperty { }

    /// <summary>
    /// Priorities, statuses and types come back from one read as TaskProperty. Only the subclass
    /// says which list a row joins, so each must stay its own class.
    /// </summary>
    public class TaskPriority : TaskProperty { }

    public class TaskStatus : TaskProperty { }

    public class TaskType : TaskProperty { }

    public class PhoneStage
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
    }

    public class TicketStatus
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
    }

    public class TicketCategory
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
    }

    public class NoteType
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public int OrderIndex { get; set; }
    }

    public class WaybillStatus
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public int OrderIndex { get; set; }
    }

    public class WaybillServiceType
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public int OrderIndex { get; set; }
    }

    public class WaybillPackageType
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public int OrderIndex { get; set; }
    }

    public class ProjectType
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public int IconIndex { get; set; }
    }

    public class InvoiceStatus
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Statuses of both invoice types live together; the tests expect the type as a prefix, as
        /// in "[Sales] Paid", so two "Paid" rows stay apart.
        /// </summary>
        public InvoiceType Type { get; set; }
    }

    public enum InvoiceType
    {
        Sales,
        Purchase
    }

    public enum PhoneStatus
    {
        Planned,
        Held,
        /// <summary>
        /// This text, not the member name, is what the value editor shows; the tests expect "Not
        /// Held".
        /// </summary>
        [Description("Not Held")]
        NotHeld
    }
}

namespace PELDEBEX.ServerCluster.Calendar
{
    public class CalendarCategory
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
    }

    public enum CalendarType
    {
        Appointment,
        Meeting
    }

    public enum MeetingStatus
    {
        Planned,
        Held,
        Canceled
    }
}

namespace PELDEBEX.ServerCluster.Email
{
    public enum Importance
    {
        Low,
        Normal,
        High
    }

    public enum ItemDirection
    {
        Incoming,
        Outgoing
    }
}

namespace PELDEBEX.ServerCluster.Scan
{
    public enum ScanType
    {
        Document,
        /// <summary>
        /// The tests expect the editor to show "Business Card" from this attribute.
        /// </summary>
        [Description("Business Card")]
        BusinessCard
    }
}

namespace PELDEBEX.ServerCluster.Object
{
    public enum EntityType
    {
        Contact,
        Company
    }
}

namespace PELDEBEX.ServerCluster.MetaData
{
    /// <summary>
    /// A custom field of a record type, as the meta tables hold it.
    /// </summary>
    public class FieldMeta
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public DataType DataType { get; set; }
        /// <summary>
        /// The choices of an Option field; the tests expect them trimmed.
        /// </summary>
        public IList<string> DataValues { get; set; }
        public bool AllowMultipleSelect { get; set; }
    }

    public class ContactMeta : FieldMeta { }

    public class CompanyMeta : FieldMeta { }

    public class ProjectMeta : FieldMeta { }

    public class OpportunityMeta : FieldMeta { }

    public class TaskMeta : FieldMeta { }

    public enum DataType
    {
        Int16,
        Int32,
        Int64,
        Double,
        Money,
        Decimal,
        String,
        Text,
        Email,
        Boolean,
        Check,
        Date,
        Time,
        DateTime0,
        DateTime,
        Option
    }

    /// <summary>
    /// Names of the meta tables, as the server reports a changed table.
    /// </summary>
    public static class TableName
    {
        /// <summary>
        /// Each value is the name of its meta class; keep the two in step when renaming.
        /// </summary>
        public const string ContactMetaTable = "ContactMeta";
        public const string CompanyMetaTable = "CompanyMeta";
        public const string ProjectMetaTable = "ProjectMeta";
        public const string TaskMetaTable = "TaskMeta";
        public const string OpportunityMetaTable = "OpportunityMeta";
    }
}

namespace PELDEBEX.ServerCluster.Common
{
    public static class CommonTags
    {
        public const string None = "LiteralNone";
    }
}
