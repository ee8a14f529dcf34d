using System.Collections.Generic;

namespace PELDEBEX.ServerCluster.Search
{
    /// <summary>
    /// These values do not match the ControlIconList indexes: Contact is 0 here but 2 there, and
    /// RosterMember has no icon constant.
    /// </summary>
    public enum ResultType
    {
        Contact,
        Company,
        Category,
        Project,
        Email,
        Document,
        Calendar,
        Note,
        Phone,
        Scan,
        Task,
        BulkEmail,
        Opportunity,
        Roster,
        Gathering,
        RosterMember,
        Invoice,
        Waybill,
        Ticket,
        SMS
    }

    public enum FieldType
    {
        None,
        Text,
        Int,
        Long,
        Double,
        Size,
        Duration,
        Date,
        Time,
        /// <summary>
        /// Datetime and Datetime0 both give a DateTimeEditCustom in the tests.
        /// </summary>
        Datetime,
        Datetime0,
        Boolean,
        Guid,
        ProjectProperty,
        OpportunityProperty,
        ProjectType,
        OpportunityType,
        OpportunityStage,
        Currency,
        /// <summary>
        /// Users, Operator and Users_RS all list the shared user table in the tests.
        /// </summary>
        Users,
        Operator,
        Users_RS,
        PhoneStage,
        PhoneStatus,
        TaskPriority,
        TaskStatus,
        TaskType,
        NoteType,
        InvoiceType,
        InvoiceStatus,
        WaybillStatus,
        WaybillServiceType,
        WaybillPackageType,
        TicketStatus,
        TicketCategory,
        Category,
        Importance,
        CalendarType,
        ItemDirection,
        MeetingStatus,
        ScanType,
        EntityType
    }

    public enum BinaryOperator
    {
        And,
        Or
    }

    /// <summary>
    /// Display order differs from this order: text fields offer Contains, Starts with, Equals, Not
    /// equal.
    /// </summary>
    public enum RelationalOperator
    {
        Contains,
        Equals,
        NotEquals,
        StartWith,
        Greater,
        GreaterEquals,
        Less,
        LessEquals
    }

    /// <summary>
    /// Names match the LanguageHandle keys Today to ThisYear one for one.
    /// </summary>
    public enum DateRange
    {
        Today,
        Yesterday,
        Tomorrow,
        ThisWeek,
        LastWeek,
        NextWeek,
        ThisMonth,
        LastMonth,
        NextMonth,
        ThisYear
    }

    public class SearchRequest
    {
        public bool IsAdvancedSearch { get; set; }
        public AdvancedSearch AdvancedSearch { get; set; }
    }

    public class AdvancedSearch
    {
        public IList<Condition> Conditions { get; set; }
    }

    /// <summary>
    /// A leaf compares Field with Value; a group condition holds GroupConditions instead.
    /// </summary>
    public class Condition
    {
        public ResultType Type { get; set; }
        public string Field { get; set; }
        public object Value { get; set; }
        public bool IsGroupCondition { get; set; }
        public IList<Condition> GroupConditions { get; set; }
    }

    /// <summary>
    /// Built-in searchable fields of each result type.
    /// </summary>
    public static class SearchFields
    {
        public static readonly string[] ContactSearchFields = { "Name", "Birthday", "Owner" };
        public static readonly string[] CompanySearchFields = { "Name" };
        public static readonly string[] CategorySearchFields = { "Name" };
        /// <summary>
        /// "Status" means a different type per result type: ProjectProperty here, TaskStatus for
        /// tasks, InvoiceStatus for invoices. A field name alone never fixes the type.
        /// </summary>
        public static readonly string[] ProjectSearchFields = { "Name", "Status", "ProjectType" };
        public static readonly string[] EmailSearchFields = { "Subject", "ReceivedTime", "Size", "Importance", "Direction" };
        public static readonly string[] DocumentSearchFields = { "Name", "Size", "Locked" };
        public static readonly string[] CalendarSearchFields = { "Subject", "Category", "CalendarType", "MeetingStatus", "ReminderTime" };
        public static readonly string[] NoteSearchFields = { "Subject", "NoteType", "CreatedTime" };
        public static readonly string[] PhoneSearchFields = { "Subject", "Stage", "Status", "Duration" };
        public static readonly string[] ScanSearchFields = { "Name", "ScanType", "PageCount" };
        public static readonly string[] TaskSearchFields = { "Subject", "Priority", "Status", "TaskType", "DueDate", "AssignedTo" };
        public static readonly string[] BulkEmailSearchFields = { "Subject", "Operator", "RecipientCount" };
        public static readonly string[] OpportunitySearchFields = { "Name", "OpportunityType", "Stage", "Status", "Currency", "Amount" };
        public static readonly string[] RosterSearchFields = { "Name" };
        public static readonly string[] RosterMemberSearchFields = { "Name" };
        public static readonly string[] GatheringSearchFields = { "Subject", "StartTime", "Organizers" };
        public static readonly string[] InvoiceSearchFields = { "Number", "InvoiceType", "Status" };
        public static readonly string[] WaybillSearchFields = { "Number", "Status", "ServiceType", "PackageType" };
        public static readonly string[] TicketSearchFields = { "Subject", "Status", "Category" };
        public static readonly string[] SMSSearchFields = { "Content", "SentTime" };
    }

    /// <summary>
    /// Built-in displayable fields of each result type; they are the searchable ones.
    /// </summary>
    public static class ResultFields
    {
        public static readonly string[] ContactResultFields = SearchFields.ContactSearchFields;
        public static readonly string[] CompanyResultFields = SearchFields.CompanySearchFields;
        public static readonly string[] CategoryResultFields = SearchFields.CategorySearchFields;
        public static readonly string[] ProjectResultFields = SearchFields.ProjectSearchFields;
        public static readonly string[] EmailResultFields = SearchFields.EmailSearchFields;
        public static readonly string[] DocumentResultFields = SearchFields.DocumentSearchFields;
        public static readonly string[] CalendarResultFields = SearchFields.CalendarSearchFields;
        public static readonly string[] NoteResultFields = SearchFields.NoteSearchFields;
        public static readonly string[] PhoneResultFields = SearchFields.PhoneSearchFields;
        public static readonly string[] ScanResultFields = SearchFields.ScanSearchFields;
        public static readonly string[] TaskResultFields = SearchFields.TaskSearchFields;
        public static readonly string[] BulkEmailResultFields = SearchFields.BulkEmailSearchFields;
        public static readonly string[] OpportunityResultFields = SearchFields.OpportunitySearchFields;
        public static readonly string[] RosterResultFields = SearchFields.RosterSearchFields;
        public static readonly string[] RosterMemberResultFields = SearchFields.RosterMemberSearchFields;
        public static readonly string[] GatheringResultFields = SearchFields.GatheringSearchFields;
        public static readonly string[] InvoiceResultFields = SearchFields.InvoiceSearchFields;
        public static readonly string[] WaybillResultFields = SearchFields.WaybillSearchFields;
        public static readonly string[] TicketResultFields = SearchFields.TicketSearchFields;
        public static readonly string[] SMSResultFields = SearchFields.SMSSearchFields;
    }

    /// <summary>
    /// Type of each built-in field that is not text; a field missing here is Text.
    /// </summary>
    public static class FieldTypes
    {
        public static readonly Dictionary<string, FieldType> ContactFieldTypes = new Dictionary<string, FieldType> { { "Birthday", FieldType.Date }, { "Owner", FieldType.Users } };
        public static readonly Dictionary<string, FieldType> CompanyFieldTypes = new Dictionary<string, FieldType>();
        public static readonly Dictionary<string, FieldType> CategoryFieldTypes = new Dictionary<string, FieldType>();
        public static readonly Dictionary<string, FieldType> ProjectFieldTypes = new Dictionary<string, FieldType> { { "Status", FieldType.ProjectProperty }, { "ProjectType", FieldType.ProjectType } };
        public static readonly Dictionary<string, FieldType> EmailFieldTypes = new Dictionary<string, FieldType> { { "ReceivedTime", FieldType.Datetime }, { "Size", FieldType.Size }, { "Importance", FieldType.Importance }, { "Direction", FieldType.ItemDirection } };
        public static readonly Dictionary<string, FieldType> DocumentFieldTypes = new Dictionary<string, FieldType> { { "Size", FieldType.Size }, { "Locked", FieldType.Boolean } };
        public static readonly Dictionary<string, FieldType> CalendarFieldTypes = new Dictionary<string, FieldType> { { "Category", FieldType.Category }, { "CalendarType", FieldType.CalendarType }, { "MeetingStatus", FieldType.MeetingStatus }, { "ReminderTime", FieldType.Time } };
        public static readonly Dictionary<string, FieldType> NoteFieldTypes = new Dictionary<string, FieldType> { { "NoteType", FieldType.NoteType }, { "CreatedTime", FieldType.Datetime } };
        public static readonly Dictionary<string, FieldType> PhoneFieldTypes = new Dictionary<string, FieldType> { { "Stage", FieldType.PhoneStage }, { "Status", FieldType.PhoneStatus }, { "Duration", FieldType.Duration } };
        public static readonly Dictionary<string, FieldType> ScanFieldTypes = new Dictionary<string, FieldType> { { "ScanType", FieldType.ScanType }, { "PageCount", FieldType.Int } };
        public static readonly Dictionary<string, FieldType> TaskFieldTypes = new Dictionary<string, FieldType> { { "Priority", FieldType.TaskPriority }, { "Status", FieldType.TaskStatus }, { "TaskType", FieldType.TaskType }, { "DueDate", FieldType.Datetime }, { "AssignedTo", FieldType.Users } };
        public static readonly Dictionary<string, FieldType> BulkEmailFieldTypes = new Dictionary<string, FieldType> { { "Operator", FieldType.Operator }, { "RecipientCount", FieldType.Long } };
        /// <summary>
        /// Status here is OpportunityProperty, not OpportunityStage; Stage is its own list.
        /// </summary>
        public static readonly Dictionary<string, FieldType> OpportunityFieldTypes = new Dictionary<string, FieldType> { { "OpportunityType", FieldType.OpportunityType }, { "Stage", FieldType.OpportunityStage }, { "Status", FieldType.OpportunityProperty }, { "Currency", FieldType.Currency }, { "Amount", FieldType.Double } };
        public static readonly Dictionary<string, FieldType> RosterFieldTypes = new Dictionary<string, FieldType>();
        public static readonly Dictionary<string, FieldType> RosterMemberFieldTypes = new Dictionary<string, FieldType>();
        /// <summary>
        /// StartTime is Datetime0, unlike the other time fields, which are Datetime.
        /// </summary>
        public static readonly Dictionary<string, FieldType> GatheringFieldTypes = new Dictionary<string, FieldType> { { "StartTime", FieldType.Datetime0 }, { "Organizers", FieldType.Users_RS } };
        public static readonly Dictionary<string, FieldType> InvoiceFieldTypes = new Dictionary<string, FieldType> { { "InvoiceType", FieldType.InvoiceType }, { "Status", FieldType.InvoiceStatus } };
        public static readonly Dictionary<string, FieldType> WaybillFieldTypes = new Dictionary<string, FieldType> { { "Status", FieldType.WaybillStatus }, { "ServiceType", FieldType.WaybillServiceType }, { "PackageType", FieldType.WaybillPackageType } };
        public static readonly Dictionary<string, FieldType> TicketFieldTypes = new Dictionary<string, FieldType> { { "Status", FieldType.TicketStatus }, { "Category", FieldType.TicketCategory } };
        public static readonly Dictionary<string, FieldType> SMSFieldTypes = new Dictionary<string, FieldType> { { "SentTime", FieldType.Datetime } };
    }
}
