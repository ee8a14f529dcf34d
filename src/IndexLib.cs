/*
 * Supplies the search UI with per-result-type metadata: searchable and result fields, each field's
 * value type, the editor control for a value, the operators that editor allows, icons, and
 * localized operator and date-range names that map back to enum values. Built-in fields come from
 * static tables; custom fields come from server meta records held in name-keyed dictionaries, and
 * a custom definition takes precedence for field type and editor. Lookup lists and meta
 * dictionaries are cached in static fields on first use. Only the meta dictionaries are cleared,
 * by change events registered in the static constructor, and the next access reloads them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Text;
using PELDEBEX.Client.Access.Proxy;
using PELDEBEX.Client.Icon;
using PELDEBEX.Client.Language;
using PELDEBEX.ServerCluster.Search;
using PELDEBEX.Client.Access.Cache;
using PELDEBEX.ServerCluster.Entity;
using PELDEBEX.ServerCluster.Property;
using PELDEBEX.Library.ControlLibrary;
using PELDEBEX.ServerCluster.Module;
using PELDEBEX.Client.Framework.Business;
using PELDEBEX.ServerCluster.MetaData;
using PELDEBEX.ServerCluster.Email;
using PELDEBEX.ServerCluster.Calendar;
using PELDEBEX.ServerCluster.Object;
using PELDEBEX.ServerCluster.Scan;
using DevExpress.XtraEditors;
using PELDEBEX.Client.Framework;

namespace PELDEBEX.Library.SearchIndex
{
    public class IndexLib
    {
        /// <summary>
        /// Lookup caches for the combo editors below, filled from the server on first use and kept
        /// for the life of the process; nothing in this class clears them, so later server-side
        /// changes to these lists are not seen until restart. projectProperties is shared by the
        /// project and opportunity property editors, which filter it by PropertyType.
        /// </summary>
        static IDictionary<Guid, ProjectProperty> projectProperties;
        static IList<OpportunityType> opportunityTypes;
        static IList<OpportunityStage> opportunityStages;
        static IList<PhoneStage> phoneStages;
        static IList<Currency> currencies;
        static IList<TaskPriority> taskPriorities;
        static IList<TaskStatus> taskStatuses;
        static IList<TaskType> taskTypes;
        /// <summary>
        /// Shared by GetUserValueEditor, GetOperatorValueEditor and GetUsersRSValueEditor;
        /// whichever runs first loads it from the client-side user cache rather than the server.
        /// </summary>
        static IList<UserItem> users;
        static IList<NoteType> noteTypes;
        static IList<ProjectType> projectTypes;
        static IList<InvoiceStatus> invoiceStatuses;
        static IList<WaybillStatus> waybillStatuses;
        static IList<WaybillServiceType> waybillServiceTypes;
        static IList<WaybillPackageType> waybillPackageTypes;
        static IList<TicketStatus> ticketStatuses;
        static IList<TicketCategory> ticketCategories;
        static IList<CalendarCategory> calendarCategories;

        /// <summary>
        /// Custom-field definitions per entity type, keyed by meta Name, which is also the field
        /// name used in search conditions. Read them only through the matching properties further
        /// down, which reload them when null; the change handlers set them back to null.
        /// </summary>
        static Dictionary<string, ContactMeta> contactMetas;
        static Dictionary<string, CompanyMeta> companyMetas;
        static Dictionary<string, ProjectMeta> projectMetas;
        static Dictionary<string, OpportunityMeta> opportunityMetas;
        static Dictionary<string, TaskMeta> taskMetas;

        /// <summary>
        /// Runs once, before the first use of any static member, and subscribes a handler for each
        /// of the five meta tables so that an edited custom-field definition invalidates the
        /// matching cached dictionary.
        /// </summary>
        static IndexLib()
        {
            Client.Framework.ModuleInfoCollection.DefaultModule.AddSupportedEvent(TableName.ContactMetaTable, ContactMetaTableSupportedChanged, false);
            Client.Framework.ModuleInfoCollection.DefaultModule.AddSupportedEvent(TableName.CompanyMetaTable, CompanyMetaTableSupportedChanged, false);
            Client.Framework.ModuleInfoCollection.DefaultModule.AddSupportedEvent(TableName.ProjectMetaTable, ProjectMetaTableSupportedChanged, false);
            Client.Framework.ModuleInfoCollection.DefaultModule.AddSupportedEvent(TableName.TaskMetaTable, TaskMetaTableSupportedChanged, false);
            Client.Framework.ModuleInfoCollection.DefaultModule.AddSupportedEvent(TableName.OpportunityMetaTable, OpportunityMetaTableSupportedChanged, false);
        }
        /// <summary>
        /// Invalidates only the cache; the reload is lazy, happening on the next read of
        /// OpportunityMetas. The event arguments are ignored and an empty EventArgs is returned.
        /// </summary>
        private static EventArgs OpportunityMetaTableSupportedChanged(string eventName, object e, EventArgs ex)
        {
            IndexLib.opportunityMetas = null;
            return EventArgs.Empty;
        }

        private static EventArgs TaskMetaTableSupportedChanged(string eventName, object e, EventArgs ex)
        {
            IndexLib.taskMetas = null;
            return EventArgs.Empty;
        }

        private static EventArgs ProjectMetaTableSupportedChanged(string eventName, object e, EventArgs ex)
        {
            IndexLib.projectMetas = null;
            return EventArgs.Empty;
        }

        private static EventArgs CompanyMetaTableSupportedChanged(string eventName, object e, EventArgs ex)
        {
            IndexLib.companyMetas = null;
            return EventArgs.Empty;
        }

        private static EventArgs ContactMetaTableSupportedChanged(string eventName, object e, EventArgs ex)
        {
            IndexLib.contactMetas = null;
            return EventArgs.Empty;
        }

        /// <summary>
        /// Builds a fresh list each call, so callers may modify it. Built-in fields come first, in
        /// the order SearchFields defines them, followed by custom field names. A type without a
        /// case here contributes no built-in fields, and GetCustomFieldList returns nothing for it
        /// either, so the result is empty.
        /// </summary>
        public static IList<string> GetSearchFields(ResultType type)
        {
            List<string> fieldList = new List<string>();
            switch (type)
            {
                case ResultType.Contact:
                    fieldList.AddRange(SearchFields.ContactSearchFields);
                    break;
                case ResultType.Company:
                    fieldList.AddRange(SearchFields.CompanySearchFields);
                    break;
                case ResultType.Category:
                    fieldList.AddRange(SearchFields.CategorySearchFields);
                    break;
                case ResultType.Project:
                    fieldList.AddRange(SearchFields.ProjectSearchFields);
                    break;
                case ResultType.Email:
                    fieldList.AddRange(SearchFields.EmailSearchFields);
                    break;
                case ResultType.Document:
                    fieldList.AddRange(SearchFields.DocumentSearchFields);
                    break;
                case ResultType.Calendar:
                    fieldList.AddRange(SearchFields.CalendarSearchFields);
                    break;
                case ResultType.Note:
                    fieldList.AddRange(SearchFields.NoteSearchFields);
                    break;
                case ResultType.Phone:
                    fieldList.AddRange(SearchFields.PhoneSearchFields);
                    break;
                case ResultType.Scan:
                    fieldList.AddRange(SearchFields.ScanSearchFields);
                    break;
                case ResultType.Task:
                    fieldList.AddRange(SearchFields.TaskSearchFields);
                    break;
                case ResultType.BulkEmail:
                    fieldList.AddRange(SearchFields.BulkEmailSearchFields);
                    break;
                case ResultType.Opportunity:
                    fieldList.AddRange(SearchFields.OpportunitySearchFields);
                    break;
                case ResultType.Roster:
                    fieldList.AddRange(SearchFields.RosterSearchFields);
                    break;
                case ResultType.Gathering:
                    fieldList.AddRange(SearchFields.GatheringSearchFields);
                    break;
                case ResultType.RosterMember:
                    fieldList.AddRange(SearchFields.RosterMemberSearchFields);
                    break;
                case ResultType.Invoice:
                    fieldList.AddRange(SearchFields.InvoiceSearchFields);
                    break;
                case ResultType.Waybill:
                    fieldList.AddRange(SearchFields.WaybillSearchFields);
                    break;
                case ResultType.Ticket:
                    fieldList.AddRange(SearchFields.TicketSearchFields);
                    break;
                case ResultType.SMS:
                    fieldList.AddRange(SearchFields.SMSSearchFields);
                    break;
            }
            // For Contact, Company, Project, Opportunity and Task this reads the meta dictionary,
            // which loads it from the server if it has not been loaded or was invalidated.
            fieldList.AddRange(GetCustomFieldList(type));
            return fieldList;
        }

        /// <summary>
        /// Same shape as GetSearchFields but draws from ResultFields: the built-in result columns,
        /// then custom field names appended after them.
        /// </summary>
        public static IList<string> GetResultFields(ResultType type)
        {
            List<string> fieldList = new List<string>();
            switch (type)
            {
                case ResultType.Contact:
                    fieldList.AddRange(ResultFields.ContactResultFields);
                    break;
                case ResultType.Company:
                    fieldList.AddRange(ResultFields.CompanyResultFields);
                    break;
                case ResultType.Category:
                    fieldList.AddRange(ResultFields.CategoryResultFields);
                    break;
                case ResultType.Project:
                    fieldList.AddRange(ResultFields.ProjectResultFields);
                    break;
                case ResultType.Email:
                    fieldList.AddRange(ResultFields.EmailResultFields);
                    break;
                case ResultType.Document:
                    fieldList.AddRange(ResultFields.DocumentResultFields);
                    break;
                case ResultType.Calendar:
                    fieldList.AddRange(ResultFields.CalendarResultFields);
                    break;
                case ResultType.Note:
                    // Note result fields alone are sorted, using the default string comparer for
                    // the current culture; every other type keeps its declared order.
                    fieldList.AddRange(ResultFields.NoteResultFields.OrderBy(t => t));
                    break;
                case ResultType.Phone:
                    fieldList.AddRange(ResultFields.PhoneResultFields);
                    break;
                case ResultType.Scan:
                    fieldList.AddRange(ResultFields.ScanResultFields);
                    break;
                case ResultType.Task:
                    fieldList.AddRange(ResultFields.TaskResultFields);
                    break;
                case ResultType.BulkEmail:
                    fieldList.AddRange(ResultFields.BulkEmailResultFields);
                    break;
                case ResultType.Opportunity:
                    fieldList.AddRange(ResultFields.OpportunityResultFields);
                    break;
                case ResultType.Roster:
                    fieldList.AddRange(ResultFields.RosterResultFields);
                    break;
                case ResultType.RosterMember:
                    fieldList.AddRange(ResultFields.RosterMemberResultFields);
                    break;
                case ResultType.Gathering:
                    fieldList.AddRange(ResultFields.GatheringResultFields);
                    break;
                case ResultType.Invoice:
                    fieldList.AddRange(ResultFields.InvoiceResultFields);
                    break;
                case ResultType.Waybill:
                    fieldList.AddRange(ResultFields.WaybillResultFields);
                    break;
                case ResultType.Ticket:
                    fieldList.AddRange(ResultFields.TicketResultFields);
                    break;
                case ResultType.SMS:
                    fieldList.AddRange(ResultFields.SMSResultFields);
                    break;
            }
            fieldList.AddRange(GetCustomFieldList(type));
            return fieldList;
        }

        /// <summary>
        /// Resolves the icon through GetTypeIconIndex and indexes the shared control image list
        /// with it; a type with no icon gives null rather than throwing, so callers must handle a
        /// null image.
        /// </summary>
        public static Image GetTypeIcon(ResultType type)
        {
            int index = GetTypeIconIndex(type);
            if (index == -1) return null;
            return ControlIconList.ImageList.Images[index];
        }

        /// <summary>
        /// Maps a result type to its position in ControlIconList.ImageList. Types without a case
        /// here, Scan among them, return -1, which GetTypeIcon turns into null.
        /// </summary>
        public static int GetTypeIconIndex(ResultType type)
        {
            switch (type)
            {
                case ResultType.Category:
                    return ControlIconList.CategoryNode;
                case ResultType.Company:
                    return ControlIconList.Company;
                case ResultType.Contact:
                    return ControlIconList.Contact;
                case ResultType.Project:
                    return ControlIconList.Project;
                case ResultType.Email:
                    return ControlIconList.Email;
                case ResultType.Calendar:
                    return ControlIconList.Calendar;
                case ResultType.Document:
                    return ControlIconList.MyFiles;
                case ResultType.Note:
                    return ControlIconList.Note;
                case ResultType.Phone:
                    return ControlIconList.PhoneCall;
                case ResultType.Task:
                    return ControlIconList.Task;
                case ResultType.BulkEmail:
                    return ControlIconList.BulkEmail;
                case ResultType.Opportunity:
                    return ControlIconList.Opportunity;
                case ResultType.Roster:
                    return ControlIconList.Roster;
                // RosterMember reuses the Roster icon, so the two types look alike in result
                // lists.
                case ResultType.RosterMember:
                    return ControlIconList.Roster;
                case ResultType.Gathering:
                    return ControlIconList.Gathering;
                case ResultType.Invoice:
                    return ControlIconList.Invoice;
                case ResultType.Waybill:
                    return ControlIconList.Waybill;
                case ResultType.Ticket:
                    return ControlIconList.Ticket;
                case ResultType.SMS:
                    return ControlIconList.SMS;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Returns the localized word for the operator in lower case; this exact string is what
        /// GetBinaryOperatorEnum compares against, so both must keep the same casing.
        /// </summary>
        public static string GetBinaryOperatorName(BinaryOperator op)
        {
            switch (op)
            {
                case BinaryOperator.And:
                    return LanguageService.GetString(LanguageHandle.And).ToLower();//与
                case BinaryOperator.Or:
                    return LanguageService.GetString(LanguageHandle.Or).ToLower();//或
            }
            // Any operator value without a case here is displayed as And.
            return LanguageService.GetString(LanguageHandle.And).ToLower();
        }

        /// <summary>
        /// Reverse of GetBinaryOperatorName: it renders every enum value, in ascending order of
        /// underlying value, and returns the first whose name equals op exactly (ordinal,
        /// case-sensitive). Passing the string produced for Or returns Or; any unmatched string,
        /// including null or an upper-case variant, falls back to And.
        /// </summary>
        public static BinaryOperator GetBinaryOperatorEnum(string op)
        {
            foreach (BinaryOperator value in Enum.GetValues(typeof(BinaryOperator)))
            {
                if (GetBinaryOperatorName(value) == op)
                {
                    return value;
                }
            }
            return BinaryOperator.And;
        }

        /// <summary>
        /// Localized display name of a comparison operator; the four ordering operators use fixed
        /// symbols rather than language strings, so their names do not change with the UI language.
        /// GetFieldOperators fills operator lists with these strings and GetRelationalOperatorEnum
        /// parses them back.
        /// </summary>
        public static string GetRelationalOperatorName(RelationalOperator op)
        {
            switch (op)
            {
                case RelationalOperator.Contains:
                    return LanguageService.GetString(LanguageHandle.Condition_Contains); //包含
                case RelationalOperator.Equals:
                    return LanguageService.GetString(LanguageHandle.Condition_Equals); //等于
                case RelationalOperator.Greater:
                    return ">";
                case RelationalOperator.GreaterEquals:
                    return "≮";
                case RelationalOperator.Less:
                    return "<";
                case RelationalOperator.LessEquals:
                    return "≤";
                case RelationalOperator.StartWith:
                    return LanguageService.GetString(LanguageHandle.Condition_StartWith);//始于
                case RelationalOperator.NotEquals:
                    return LanguageService.GetString(LanguageHandle.Condition_NotEqual); //不等于
            }
            // An operator without a case here shows as Contains, which is also the fallback of the
            // reverse lookup.
            return LanguageService.GetString(LanguageHandle.Condition_Contains);
        }

        /// <summary>
        /// Finds the enum value whose display name equals op, checking values in ascending order of
        /// their underlying numbers; if two values render the same text the lower one wins.
        /// Unrecognized text yields Contains.
        /// </summary>
        public static RelationalOperator GetRelationalOperatorEnum(string op)
        {
            foreach (RelationalOperator value in Enum.GetValues(typeof(RelationalOperator)))
            {
                if (GetRelationalOperatorName(value) == op)
                {
                    return value;
                }
            }
            return RelationalOperator.Contains;
        }

        /// <summary>
        /// Resolves a field's value type in three steps: a null field is Text; a custom meta
        /// definition for the type and field takes precedence; otherwise the built-in FieldTypes
        /// table for the result type is consulted, and a field missing from it is Text. For
        /// example, a Contact field whose meta DataType is Int64 comes back as Long even if
        /// ContactFieldTypes lists the same name.
        /// </summary>
        public static FieldType GetFieldType(ResultType type, string field)
        {
            if (field == null)
                return FieldType.Text;
            // FieldType.None is the signal from GetFieldTypeCustom that the field is not custom or
            // its DataType has no mapping, so only then is the built-in table used.
            FieldType metaFieldType = GetFieldTypeCustom(type, field);
            if (metaFieldType != FieldType.None)
                return metaFieldType;
            FieldType fieldType = FieldType.Text;
            switch (type)
            {
                case ResultType.Calendar:
                    if (FieldTypes.CalendarFieldTypes.ContainsKey(field))
                        fieldType = FieldTypes.CalendarFieldTypes[field];
                    break;
                case ResultType.Category:
                    if (FieldTypes.CategoryFieldTypes.ContainsKey(field))
                        fieldType = FieldTypes.CategoryFieldTypes[field];
                    break;
                case ResultType.Company:
                    if (FieldTypes.CompanyFieldTypes.ContainsKey(field))
                        fieldType = FieldTypes.CompanyFieldTypes[field];
                    break;
                case ResultType.Contact:
                    if (FieldTypes.ContactFieldTypes.ContainsKey(field))
                        fieldType = FieldTypes.ContactFieldTypes[field];
                    break;
                case ResultType.Document:
                    if (FieldTypes.DocumentFieldTypes.ContainsKey(field))
                        fieldType = FieldTypes.DocumentFieldTypes[field];
                    break;
                case ResultType.Email:
                    if (FieldTypes.EmailFieldTypes.ContainsKey(field))
                        fieldType = FieldTypes.EmailFieldTypes[field];
                    break;
                case ResultType.Project:
                    if (FieldTypes.ProjectFieldTypes.ContainsKey(field))
                        fieldType = FieldTypes.ProjectFieldTypes[field];
                    break;
                case ResultType.Note:
                    if (FieldTypes.NoteFieldTypes.ContainsKey(field))
                        fieldType = FieldTypes.NoteFieldTypes[field];
                    break;
                case ResultType.Scan:
                    if (FieldTypes.ScanFieldTypes.ContainsKey(field))
                        fieldType = FieldTypes.ScanFieldTypes[field];
                    break;
                case ResultType.Phone:
                    if (FieldTypes.PhoneFieldTypes.ContainsKey(field))
                        fieldType = FieldTypes.PhoneFieldTypes[field];
                    break;
                case ResultType.Task:
                    if (FieldTypes.TaskFieldTypes.ContainsKey(field))
                        fieldType = FieldTypes.TaskFieldTypes[field];
                    break;
                case ResultType.BulkEmail:
                    if (FieldTypes.BulkEmailFieldTypes.ContainsKey(field))
                        fieldType = FieldTypes.BulkEmailFieldTypes[field];
                    break;
                case ResultType.Opportunity:
                    if (FieldTypes.OpportunityFieldTypes.ContainsKey(field))
                        fieldType = FieldTypes.OpportunityFieldTypes[field];
                    break;
                case ResultType.Roster:
                    if (FieldTypes.RosterFieldTypes.ContainsKey(field))
                        fieldType = FieldTypes.RosterFieldTypes[field];
                    break;
                case ResultType.RosterMember:
                    if (FieldTypes.RosterMemberFieldTypes.ContainsKey(field))
                        fieldType = FieldTypes.RosterMemberFieldTypes[field];
                    break;
                case ResultType.Gathering:
                    if (FieldTypes.GatheringFieldTypes.ContainsKey(field))
                        fieldType = FieldTypes.GatheringFieldTypes[field];
                    break;
                case ResultType.Invoice:
                    if (FieldTypes.InvoiceFieldTypes.ContainsKey(field))
                        fieldType = FieldTypes.InvoiceFieldTypes[field];
                    break;
                case ResultType.Waybill:
                    if (FieldTypes.WaybillFieldTypes.ContainsKey(field))
                        fieldType = FieldTypes.WaybillFieldTypes[field];
                    break;
                case ResultType.Ticket:
                    if (FieldTypes.TicketFieldTypes.ContainsKey(field))
                        fieldType = FieldTypes.TicketFieldTypes[field];
                    break;
                case ResultType.SMS:
                    if (FieldTypes.SMSFieldTypes.ContainsKey(field))
                        fieldType = FieldTypes.SMSFieldTypes[field];
                    break;
                default:
                    fieldType = FieldType.Text;
                    break;
            }
            return fieldType;
        }

        public static IValueEditor GetFieldValueEditor(ResultType type, string field)
        {
            // A custom field's editor takes precedence. CreateValueEditor returns null for a
            // DataType it does not map, and the built-in path below is then used; GetFieldType
            // also skips such a field's custom type, because GetFieldTypeCustom returns None for
            // it.
            IValueEditor fieldValueEditorCustom = GetFieldValueEditorCustom(type, field);
            if (fieldValueEditorCustom != null)
                return fieldValueEditorCustom;
            FieldType valueType = GetFieldType(type, field);
            switch (valueType)
            {
                case FieldType.Text:
                    return new TextEditCustom();
                case FieldType.Duration:
                    return new DurationEditCustom();//时间范围编辑器
                // Whole-number spinners are bounded to 0 up to the type's maximum, so negative
                // values cannot be entered for built-in Int and Long fields.
                case FieldType.Int:
                    SpinEditCustom<int> intEdit = new SpinEditCustom<int>();
                    intEdit.Properties.MinValue = 0;
                    intEdit.Properties.MaxValue = int.MaxValue;
                    intEdit.Properties.IsFloatValue = false;
                    return intEdit;
                case FieldType.Size:
                    return new SizeEditCustom();//文件大小输入框
                case FieldType.Long:
                    SpinEditCustom<long> longEdit = new SpinEditCustom<long>();
                    longEdit.Properties.MinValue = 0;//最小值
                    longEdit.Properties.MaxValue = long.MaxValue;//最大值
                    longEdit.Properties.IsFloatValue = false;//是否是浮点数
                    return longEdit;
                // Only a lower bound of 0 is set for doubles; the upper bound keeps the control's
                // default.
                case FieldType.Double:
                    SpinEditCustom<double> doubleEdit = new SpinEditCustom<double>();
                    doubleEdit.Properties.MinValue = 0;
                    doubleEdit.Properties.IsFloatValue = true;
                    return doubleEdit;
                case FieldType.Date:
                    return new DateEditCustom();
                case FieldType.Time:
                    return new TimeEditCustom();
                case FieldType.Datetime:
                case FieldType.Datetime0:
                    return new DateTimeEditCustom();
                // Boolean fields use a checkbox that starts unchecked and is captioned with the
                // Lock language string, whatever the field is.
                case FieldType.Boolean:
                    CheckEditCustom checkEdit = new CheckEditCustom();
                    checkEdit.Checked = false;
                    checkEdit.Text = LanguageService.GetString(LanguageHandle.Lock); //锁定
                    return checkEdit;
                // The cases from here to Users_RS build combo boxes from server or cache lookup
                // lists; each call creates a new control, but the underlying list is loaded only
                // once and then reused.
                case FieldType.ProjectProperty:
                    return GetProjectPropertyValueEditor();
                case FieldType.OpportunityProperty:
                    return GetOpportunityPropertyValueEditor();
                case FieldType.ProjectType:
                    return GetProjectTypeValueEditor();
                case FieldType.OpportunityType:
                    return GetOpportunityTypeValueEditor();
                case FieldType.OpportunityStage:
                    return GetOpportunityStageValueEditor();
                case FieldType.Currency:
                    return GetCurrencyValueEditor();
                case FieldType.Users:
                    return GetUserValueEditor();
                case FieldType.PhoneStage:
                    return GetPhoneStageValueEditor();
                case FieldType.TaskPriority:
                    return GetTaskPriorityValueEditor();
                case FieldType.TaskStatus:
                    return GetTaskStatusValueEditor();
                case FieldType.TaskType:
                    return GetTaskTypeValueEditor();
                case FieldType.NoteType:
                    return GetNoteTypeValueEditor();
                // InvoiceType and the enum-backed types further down share GetEnumValueEditor,
                // which fills the combo with that enum's values.
                case FieldType.InvoiceType:
                    return GetEnumValueEditor(valueType);
                case FieldType.InvoiceStatus:
                    return GetInvoiceStatusValueEditor();
                case FieldType.WaybillStatus:
                    return GetWaybillStatusValueEditor();
                case FieldType.WaybillServiceType:
                    return GetWaybillServiceTypeValueEditor();
                case FieldType.WaybillPackageType:
                    return GetWaybillPackageTypeValueEditor();
                case FieldType.TicketStatus:
                    return GetTicketStatusValueEditor();
                case FieldType.TicketCategory:
                    return GetTicketCategoryValueEditor();
                case FieldType.Category:
                    return GetCategoryValueEditor();
                case FieldType.Operator:
                    return GetOperatorValueEditor();
                case FieldType.Users_RS:
                    return GetUsersRSValueEditor();
                case FieldType.PhoneStatus:
                case FieldType.Importance:
                case FieldType.CalendarType:
                case FieldType.ItemDirection:
                case FieldType.MeetingStatus:
                case FieldType.ScanType:
                    return GetEnumValueEditor(valueType);
                default:
                    return new TextEditCustom();
            }
        }

        /// <summary>
        /// Creates a read-only combo listing every value of the enum matching valueType, wrapped in
        /// EnumItem, in ascending order of underlying value. The text editor is disabled so only
        /// listed values can be chosen.
        /// </summary>
        private static IValueEditor GetEnumValueEditor(FieldType valueType)
        {
            ComboBoxEditCustom comboBox = new ComboBoxEditCustom();
            comboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            Type enumType = null;
            switch (valueType)
            {
                case FieldType.PhoneStatus:
                    enumType = typeof(PhoneStatus);
                    break;
                case FieldType.Importance:
                    enumType = typeof(Importance);
                    break;
                case FieldType.CalendarType:
                    enumType = typeof(CalendarType);
                    break;
                case FieldType.ItemDirection:
                    enumType = typeof(ItemDirection);
                    break;
                case FieldType.MeetingStatus:
                    enumType = typeof(MeetingStatus);
                    break;
                case FieldType.ScanType:
                    enumType = typeof(ScanType);
                    break;
                case FieldType.EntityType:
                    enumType = typeof(EntityType);
                    break;
                case FieldType.InvoiceType:
                    enumType = typeof(InvoiceType);
                    break;
            }
            // A FieldType with no enum mapping gets an empty combo rather than null, so callers
            // always receive a usable control.
            if (enumType == null)
            {
                return comboBox;
            }
            // EntityType is mapped above, but GetFieldValueEditor has no EntityType case, so that
            // path is reached only for the types it does forward.
            foreach (Enum value in Enum.GetValues(enumType))
            {
                comboBox.Properties.Items.Add(new EnumItem(value));
            }
            return comboBox;
        }

        /// <summary>
        /// Combo of project status properties: a None entry with Guid.Empty comes first, then every
        /// cached property of type ProjectStatus sorted by Name. Each item pairs the property Id
        /// with its display name, so the chosen value is an Id and None selects Guid.Empty.
        /// </summary>
        private static ComboBoxEditCustom GetProjectPropertyValueEditor()
        {
            ComboBoxEditCustom comboBox = new ComboBoxEditCustom();
            comboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // Shares the projectProperties cache with GetOpportunityPropertyValueEditor; whichever
            // runs first loads all properties of both kinds, and each editor filters by
            // PropertyType.
            if (projectProperties == null)
                projectProperties = ServerProvider.Server.ProjectPropertyDB.LoadAll();
            // This placeholder is never stored; only its Id and Name go into the combo item.
            ProjectProperty emptyValue = new ProjectProperty { Id = Guid.Empty, Name = LanguageService.GetString(LanguageHandle.None), IconIndex = -1, PropertyType = ProjectPropertyType.ProjectStatus };
            comboBox.Properties.Items.Add(new ComboItem(emptyValue.Id, emptyValue.Name));
            foreach (ProjectProperty item in (from t in projectProperties.Values orderby t.Name select t))
            {
                if (item.PropertyType == ProjectPropertyType.ProjectStatus)
                    comboBox.Properties.Items.Add(new ComboItem(item.Id, item.Name));
            }
            return comboBox;
        }

        /// <summary>
        /// Same as the project property editor but keeps OpportunityStatus properties, again with a
        /// leading None entry carrying Guid.Empty.
        /// </summary>
        private static ComboBoxEditCustom GetOpportunityPropertyValueEditor()
        {
            ComboBoxEditCustom comboBox = new ComboBoxEditCustom();
            comboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            if (projectProperties == null)
                projectProperties = ServerProvider.Server.ProjectPropertyDB.LoadAll();
            ProjectProperty emptyValue = new ProjectProperty { Id = Guid.Empty, Name = LanguageService.GetString(LanguageHandle.None), IconIndex = -1, PropertyType = ProjectPropertyType.OpportunityStatus };
            comboBox.Properties.Items.Add(new ComboItem(emptyValue.Id, emptyValue.Name));
            foreach (ProjectProperty item in (from t in projectProperties.Values orderby t.Name select t))
            {
                if (item.PropertyType == ProjectPropertyType.OpportunityStatus)
                    comboBox.Properties.Items.Add(new ComboItem(item.Id, item.Name));
            }
            return comboBox;
        }

        /// <summary>
        /// Leading None entry with Guid.Empty, then every cached project type sorted by Name on
        /// each call; the cache itself stays in load order.
        /// </summary>
        private static ComboBoxEditCustom GetProjectTypeValueEditor()
        {
            ComboBoxEditCustom comboBox = new ComboBoxEditCustom();
            comboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            if (projectTypes == null)
                projectTypes = ServerProvider.Server.ProjectTypeDB.LoadAll();
            ProjectType emptyValue = new ProjectType { Id = Guid.Empty, Name = LanguageService.GetString(LanguageHandle.None), IconIndex = -1 };
            comboBox.Properties.Items.Add(new ComboItem(emptyValue.Id, emptyValue.Name));
            foreach (ProjectType item in (from t in projectTypes orderby t.Name select t))
            {
                comboBox.Properties.Items.Add(new ComboItem(item.Id, item.Name));
            }
            return comboBox;
        }

        /// <summary>
        /// Opportunity stages, with a leading None entry (Guid.Empty) and then stages sorted by
        /// Name each time the editor is built.
        /// </summary>
        private static ComboBoxEditCustom GetOpportunityStageValueEditor()
        {
            ComboBoxEditCustom comboBox = new ComboBoxEditCustom();
            comboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            if (opportunityStages == null)
                opportunityStages = ServerProvider.Server.OpportunityStageDB.LoadAll();
            OpportunityStage emptyValue = new OpportunityStage { Id = Guid.Empty, Name = LanguageService.GetString(LanguageHandle.None) };
            comboBox.Properties.Items.Add(new ComboItem(emptyValue.Id, emptyValue.Name));
            foreach (OpportunityStage item in (from t in opportunityStages orderby t.Name select t))
            {
                comboBox.Properties.Items.Add(new ComboItem(item.Id, item.Name));
            }
            return comboBox;
        }

        /// <summary>
        /// Opportunity types, built the same way: None with Guid.Empty first, then types sorted by
        /// Name.
        /// </summary>
        private static ComboBoxEditCustom GetOpportunityTypeValueEditor()
        {
            ComboBoxEditCustom comboBox = new ComboBoxEditCustom();
            comboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            if (opportunityTypes == null)
                opportunityTypes = ServerProvider.Server.OpportunityTypeDB.LoadAll();
            OpportunityType emptyValue = new OpportunityType { Id = Guid.Empty, Name = LanguageService.GetString(LanguageHandle.None) };
            comboBox.Properties.Items.Add(new ComboItem(emptyValue.Id, emptyValue.Name));
            foreach (OpportunityType item in (from t in opportunityTypes orderby t.Name select t))
            {
                comboBox.Properties.Items.Add(new ComboItem(item.Id, item.Name));
            }
            return comboBox;
        }

        /// <summary>
        /// Currencies are shown by Code rather than by name and sorted by Code. Unlike most combos
        /// here there is no None entry, so the choice is always a real currency Id.
        /// </summary>
        private static IValueEditor GetCurrencyValueEditor()
        {
            ComboBoxEditCustom comboBox = new ComboBoxEditCustom();
            comboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            if (currencies == null)
                currencies = ServerProvider.Server.CurrencyDB.LoadAll();
            foreach (Currency item in (from t in currencies orderby t.Code select t))
            {
                comboBox.Properties.Items.Add(new ComboItem(item.Id, item.Code));
            }
            return comboBox;
        }

        /// <summary>
        /// Users appear in the order the user cache returns them, without sorting and without a
        /// None entry; each item pairs the user Id with the Name.
        /// </summary>
        private static IValueEditor GetUserValueEditor()
        {
            ComboBoxEditCustom comboBox = new ComboBoxEditCustom();
            comboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            if (users == null)
                users = Client.Access.Cache.Shared.UserDB.ReadAll();
            foreach (UserItem item in users)
            {
                comboBox.Properties.Items.Add(new ComboItem(item.Id, item.Name));
            }
            return comboBox;
        }

        /// <summary>
        /// Phone stages with a leading None entry (Guid.Empty), then sorted by Name.
        /// </summary>
        private static IValueEditor GetPhoneStageValueEditor()
        {
            ComboBoxEditCustom comboBox = new ComboBoxEditCustom();
            comboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            if (phoneStages == null)
                phoneStages = ServerProvider.Server.PhoneStageDB.LoadAll();
            PhoneStage emptyValue = new PhoneStage { Id = Guid.Empty, Name = LanguageService.GetString(LanguageHandle.None) };
            comboBox.Properties.Items.Add(new ComboItem(emptyValue.Id, emptyValue.Name));
            foreach (PhoneStage item in (from t in phoneStages orderby t.Name select t))
            {
                comboBox.Properties.Items.Add(new ComboItem(item.Id, item.Name));
            }
            return comboBox;
        }

        /// <summary>
        /// The list is sorted by Name once, when it is loaded, and the sorted copy is cached, so
        /// later calls iterate it directly. There is no None entry.
        /// </summary>
        private static IValueEditor GetTaskPriorityValueEditor()
        {
            ComboBoxEditCustom comboBox = new ComboBoxEditCustom();
            comboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            if (taskPriorities == null)
                taskPriorities = (from t in ServerProvider.Server.TaskPriorityDB.LoadAll() orderby t.Name select t).ToList();
            foreach (TaskPriority item in taskPriorities)
            {
                comboBox.Properties.Items.Add(new ComboItem(item.Id, item.Name));
            }
            return comboBox;
        }

        /// <summary>
        /// Task types, sorted once by Name at load time and cached in that order; no None entry.
        /// </summary>
        private static IValueEditor GetTaskTypeValueEditor()
        {
            ComboBoxEditCustom comboBox = new ComboBoxEditCustom();
            comboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            if (taskTypes == null)
                taskTypes = (from t in ServerProvider.Server.TaskTypeDB.LoadAll() orderby t.Name select t).ToList();
            foreach (TaskType item in taskTypes)
            {
                comboBox.Properties.Items.Add(new ComboItem(item.Id, item.Name));
            }
            return comboBox;
        }

        /// <summary>
        /// Task statuses, loaded and sorted by Name once, then reused in that order; no None entry.
        /// </summary>
        private static IValueEditor GetTaskStatusValueEditor()
        {
            ComboBoxEditCustom comboBox = new ComboBoxEditCustom();
            comboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            if (taskStatuses == null)
                taskStatuses = (from t in ServerProvider.Server.TaskStatusDB.LoadAll() orderby t.Name select t).ToList();
            foreach (TaskStatus item in taskStatuses)
            {
                comboBox.Properties.Items.Add(new ComboItem(item.Id, item.Name));
            }
            return comboBox;
        }

        /// <summary>
        /// Builds the same user combo as GetUserValueEditor from the shared users cache; it serves
        /// fields of type Operator.
        /// </summary>
        private static IValueEditor GetOperatorValueEditor()
        {
            ComboBoxEditCustom comboBox = new ComboBoxEditCustom();
            comboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            if (users == null)
                users = Client.Access.Cache.Shared.UserDB.ReadAll();
            foreach (UserItem item in users)
            {
                comboBox.Properties.Items.Add(new ComboItem(item.Id, item.Name));
            }
            return comboBox;
        }

        /// <summary>
        /// Same user combo again, for Users_RS fields, reusing the shared users cache.
        /// </summary>
        private static IValueEditor GetUsersRSValueEditor()
        {
            ComboBoxEditCustom comboBox = new ComboBoxEditCustom();
            comboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            if (users == null)
                users = Client.Access.Cache.Shared.UserDB.ReadAll();
            foreach (UserItem item in users)
            {
                comboBox.Properties.Items.Add(new ComboItem(item.Id, item.Name));
            }
            return comboBox;
        }

        /// <summary>
        /// Note types are ordered by OrderIndex instead of Name, after a leading None entry with
        /// Guid.Empty; ties keep load order because OrderBy is a stable sort.
        /// </summary>
        private static IValueEditor GetNoteTypeValueEditor()
        {
            ComboBoxEditCustom comboBox = new ComboBoxEditCustom();
            comboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            if (noteTypes == null)
                noteTypes = ServerProvider.Server.NoteTypeDB.LoadAll();
            NoteType emptyValue = new NoteType { Id = Guid.Empty, Name = LanguageService.GetString(LanguageHandle.None) };
            comboBox.Properties.Items.Add(new ComboItem(emptyValue.Id, emptyValue.Name));
            foreach (NoteType item in (from t in noteTypes orderby t.OrderIndex select t))
            {
                comboBox.Properties.Items.Add(new ComboItem(item.Id, item.Name));
            }
            return comboBox;
        }

        /// <summary>
        /// Statuses are grouped by their Type through the sort, and each label carries that type in
        /// brackets. For a status whose Type formats as A and whose Name is Open, the combo shows
        /// "[A] Open". There is no None entry.
        /// </summary>
        private static IValueEditor GetInvoiceStatusValueEditor()
        {
            ComboBoxEditCustom comboBox = new ComboBoxEditCustom();
            comboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            if (invoiceStatuses == null)
                invoiceStatuses = ServerProvider.Server.InvoiceStatusDB.LoadAll();
            foreach (InvoiceStatus item in (from t in invoiceStatuses orderby t.Type select t))
            {
                comboBox.Properties.Items.Add(new ComboItem(item.Id, string.Format("[{0}] {1}", item.Type, item.Name)));
            }
            return comboBox;
        }

        /// <summary>
        /// Waybill statuses ordered by OrderIndex, labelled with Name; no None entry.
        /// </summary>
        private static IValueEditor GetWaybillStatusValueEditor()
        {
            ComboBoxEditCustom comboBox = new ComboBoxEditCustom();
            comboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            if (waybillStatuses == null)
                waybillStatuses = ServerProvider.Server.WaybillStatusDB.LoadAll();
            foreach (WaybillStatus item in (from t in waybillStatuses orderby t.OrderIndex select t))
            {
                comboBox.Properties.Items.Add(new ComboItem(item.Id, item.Name));
            }
            return comboBox;
        }

        /// <summary>
        /// Waybill service types ordered by OrderIndex, labelled with Name; no None entry.
        /// </summary>
        private static IValueEditor GetWaybillServiceTypeValueEditor()
        {
            ComboBoxEditCustom comboBox = new ComboBoxEditCustom();
            comboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            if (waybillServiceTypes == null)
                waybillServiceTypes = ServerProvider.Server.WaybillServiceTypeDB.LoadAll();
            foreach (WaybillServiceType item in (from t in waybillServiceTypes orderby t.OrderIndex select t))
            {
                comboBox.Properties.Items.Add(new ComboItem(item.Id, item.Name));
            }
            return comboBox;
        }

        /// <summary>
        /// Waybill package types ordered by OrderIndex, labelled with Name; no None entry.
        /// </summary>
        private static IValueEditor GetWaybillPackageTypeValueEditor()
        {
            ComboBoxEditCustom comboBox = new ComboBoxEditCustom();
            comboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            if (waybillPackageTypes == null)
                waybillPackageTypes = ServerProvider.Server.WaybillPackageTypeDB.LoadAll();
            foreach (WaybillPackageType item in (from t in waybillPackageTypes orderby t.OrderIndex select t))
            {
                comboBox.Properties.Items.Add(new ComboItem(item.Id, item.Name));
            }
            return comboBox;
        }

        /// <summary>
        /// Ticket statuses appear in the order the server returned them; the query applies no
        /// ordering and there is no None entry.
        /// </summary>
        private static IValueEditor GetTicketStatusValueEditor()
        {
            ComboBoxEditCustom comboBox = new ComboBoxEditCustom();
            comboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            if (ticketStatuses == null)
                ticketStatuses = ServerProvider.Server.TicketStatusDB.LoadAll();
            foreach (TicketStatus item in (from t in ticketStatuses select t))
            {
                comboBox.Properties.Items.Add(new ComboItem(item.Id, item.Name));
            }
            return comboBox;
        }

        /// <summary>
        /// Ticket categories, likewise in server order and without a None entry.
        /// </summary>
        private static IValueEditor GetTicketCategoryValueEditor()
        {
            ComboBoxEditCustom comboBox = new ComboBoxEditCustom();
            comboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            if (ticketCategories == null)
                ticketCategories = ServerProvider.Server.TicketCategoryDB.LoadAll();
            foreach (TicketCategory item in (from t in ticketCategories select t))
            {
                comboBox.Properties.Items.Add(new ComboItem(item.Id, item.Name));
            }
            return comboBox;
        }

        /// <summary>
        /// Serves FieldType.Category from calendar categories, read once, sorted by Name and cached
        /// in that order.
        /// </summary>
        private static IValueEditor GetCategoryValueEditor()
        {
            ComboBoxEditCustom comboBox = new ComboBoxEditCustom();
            comboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            if (calendarCategories == null)
                calendarCategories = (from t in ServerProvider.Server.CalendarCategoryDB.ReadAll() orderby t.Name select t).ToList();
            foreach (CalendarCategory item in calendarCategories)
            {
                comboBox.Properties.Items.Add(new ComboItem(item.Id, item.Name));
            }
            return comboBox;
        }

        /// <summary>
        /// 获取字段的数据类型
        /// </summary>
        /// <param name="fieldType"></param>
        /// <returns></returns>
        public static Type GetTypeFromFieldType(FieldType fieldType)
        {
            // Enum-backed field types report typeof(Enum) rather than the concrete enum type. The
            // user-list types report IList<Guid>, and any type without a case, including most
            // lookup types such as TaskStatus, reports string.
            switch (fieldType)
            {
                case FieldType.Text:
                    return typeof(string);
                case FieldType.Int:
                    return typeof(int);
                case FieldType.Long:
                    return typeof(long);
                case FieldType.Double:
                    return typeof(double);
                case FieldType.Datetime0:
                case FieldType.Datetime:
                case FieldType.Date:
                case FieldType.Time:
                    return typeof(DateTime);
                case FieldType.Boolean:
                    return typeof(bool);
                case FieldType.Size:
                    return typeof(long);
                case FieldType.Duration:
                    return typeof(int);
                case FieldType.PhoneStatus:
                case FieldType.Importance:
                case FieldType.CalendarType:
                case FieldType.ItemDirection:
                case FieldType.MeetingStatus:
                case FieldType.ScanType:
                case FieldType.EntityType:
                case FieldType.InvoiceType:
                    return typeof(Enum);
                case FieldType.OpportunityProperty:
                case FieldType.ProjectProperty:
                    return typeof(string);
                case FieldType.ProjectType:
                    return typeof(Guid);
                case FieldType.Guid:
                    return typeof(Guid);
                case FieldType.Users:
                case FieldType.Operator:
                case FieldType.Users_RS:
                    return typeof(IList<Guid>);
                default:
                    return typeof(string);
            }
        }

        /// <summary>
        /// 获取字段支持的操作符
        /// </summary>
        /// <param name="resultType"></param>
        /// <param name="field"></param>
        /// <param name="valueEditor"></param>
        /// <returns></returns>
        public static IList<string> GetFieldOperators(ResultType resultType, string field, IValueEditor valueEditor)
        {
            // The checks use exact runtime type equality, not "is", so a subclass of any listed
            // editor falls through and receives an empty list. A null valueEditor throws here.
            // resultType and field are not consulted; the operators depend only on the editor.
            Type editorType = valueEditor.GetType();
            List<string> operators = new List<string>();
            // Free text gets substring, prefix and (in)equality tests; the strings are the
            // localized names, so callers can turn a selection back into an enum with
            // GetRelationalOperatorEnum.
            if (editorType == typeof(TextEditCustom))
            {
                operators.Add(GetRelationalOperatorName(RelationalOperator.Contains));
                operators.Add(GetRelationalOperatorName(RelationalOperator.StartWith));
                operators.Add(GetRelationalOperatorName(RelationalOperator.Equals));
                operators.Add(GetRelationalOperatorName(RelationalOperator.NotEquals));
            }
            else if (editorType == typeof(DateTimeEditCustom) || editorType == typeof(DateEditCustom) || editorType == typeof(SpinEditCustom<int>) || editorType == typeof(SpinEditCustom<long>) || editorType == typeof(SpinEditCustom<double>) || editorType == typeof(SpinEditCustom<short>) || editorType == typeof(SizeEditCustom) || editorType == typeof(DurationEditCustom))
            {
                // Numeric, size, duration and date editors get the full ordering set.
                // TimeEditCustom is not in this list, so a Time field's editor gets no operators.
                operators.Add(GetRelationalOperatorName(RelationalOperator.Equals));
                operators.Add(GetRelationalOperatorName(RelationalOperator.NotEquals));

                operators.Add(GetRelationalOperatorName(RelationalOperator.Greater));
                operators.Add(GetRelationalOperatorName(RelationalOperator.GreaterEquals));

                operators.Add(GetRelationalOperatorName(RelationalOperator.Less));
                operators.Add(GetRelationalOperatorName(RelationalOperator.LessEquals));
            }
            else if (editorType == typeof(ComboBoxEditCustom))
            {
                // Combo selections support only equality and inequality, which also covers custom
                // Option fields, because their editor is a ComboBoxEditCustom.
                operators.Add(GetRelationalOperatorName(RelationalOperator.Equals));
                operators.Add(GetRelationalOperatorName(RelationalOperator.NotEquals));
            }
            else if (editorType == typeof(CheckEditCustom))
            {
                // A checkbox allows equality only; the checked state is the value compared.
                operators.Add(GetRelationalOperatorName(RelationalOperator.Equals));
            }
            // Empty when the editor type matched none of the branches above.
            return operators;
        }

        /// <summary>
        /// Localized label for a relative date range, as shown in the UI.
        /// </summary>
        public static string GetDateRange(DateRange range)
        {
            switch (range)
            {
                case DateRange.Today:
                    return LanguageService.GetString(LanguageHandle.Today);//今天
                case DateRange.Yesterday:
                    return LanguageService.GetString(LanguageHandle.Yesterday);//昨天
                case DateRange.Tomorrow:
                    return LanguageService.GetString(LanguageHandle.Tomorrow);//明天
                case DateRange.ThisWeek:
                    return LanguageService.GetString(LanguageHandle.ThisWeek);//本周
                case DateRange.LastWeek:
                    return LanguageService.GetString(LanguageHandle.LastWeek);//上周
                case DateRange.NextWeek:
                    return LanguageService.GetString(LanguageHandle.NextWeek);//下周
                case DateRange.ThisMonth:
                    return LanguageService.GetString(LanguageHandle.ThisMonth);//这个月
                case DateRange.LastMonth:
                    return LanguageService.GetString(LanguageHandle.LastMonth);//上个月
                case DateRange.NextMonth:
                    return LanguageService.GetString(LanguageHandle.NextMonth);//下个月
                case DateRange.ThisYear:
                    return LanguageService.GetString(LanguageHandle.ThisYear);
            }
            // Ranges without a case here have no label and yield null.
            return null;
        }

        /// <summary>
        /// Reverse lookup, matching the label text exactly against each DateRange value in
        /// ascending order. A null argument would match the first value that has no label, if there
        /// is one; unmatched text falls back to Today.
        /// </summary>
        public static DateRange GetDateRange(string range)
        {
            foreach (DateRange item in Enum.GetValues(typeof(DateRange)))
            {
                if (GetDateRange(item) == range) return item;
            }
            return DateRange.Today;
        }

        /// <summary>
        /// Preprocess the SearchRequest, convert DateTime value to UTC
        /// </summary>
        /// <param name="searchRequest"></param>
        public static void PreProcess(SearchRequest searchRequest)
        {
            // Only advanced searches carry condition trees; a simple search is left unchanged. The
            // request is modified in place.
            if (!searchRequest.IsAdvancedSearch) return;
            // Each top-level group fixes the result type for its whole subtree, so nested
            // conditions are typed by the outermost group and never by any type of their own.
            foreach (Condition group in searchRequest.AdvancedSearch.Conditions)
            {
                ResultType resultType = group.Type;

                //深度搜索
                Stack<Condition> stack = new Stack<Condition>();
                // An explicit stack walks the tree depth-first without recursion. Children pop in
                // reverse order, which is harmless because each leaf is converted independently of
                // the others.
                stack.Push(group);
                while (stack.Count > 0)
                {
                    Condition condition = stack.Pop();
                    if (!condition.IsGroupCondition)
                    {
                        // Only FieldType.Datetime is converted. Custom DateTime fields map to
                        // Datetime0 in GetFieldTypeCustom, and Date and Time fields are different
                        // types, so their values are sent as entered.
                        if (GetFieldType(resultType, condition.Field) == FieldType.Datetime)
                        {
                            // The value must be a boxed DateTime; any other type throws
                            // InvalidCastException and null throws NullReferenceException. A Local
                            // or Unspecified value is shifted by the machine's offset, for example
                            // 09:00 at UTC+8 becomes 01:00, and its Kind becomes Utc, so running
                            // PreProcess again on the same request leaves it unchanged.
                            condition.Value = ((DateTime)condition.Value).ToUniversalTime();
                        }
                    }
                    else
                    {
                        foreach (Condition childCondition in condition.GroupConditions)
                        {
                            stack.Push(childCondition);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Lazy accessor for contact custom fields: loads every definition from the server when the
        /// cache is null and indexes it by Name. ToDictionary throws if two definitions share a
        /// name or a name is null. After ContactMetaTableSupportedChanged clears the field, the
        /// next read reloads it.
        /// </summary>
        static Dictionary<string, ContactMeta> ContactMetas
        {
            get
            {
                if (contactMetas == null)
                {
                    contactMetas = ServerProvider.Server.ContactMetaDB.LoadAll().ToDictionary(t => t.Name);
                }
                return contactMetas;
            }
        }

        /// <summary>
        /// Same lazy load for company custom fields, reloaded after
        /// CompanyMetaTableSupportedChanged.
        /// </summary>
        static Dictionary<string, CompanyMeta> CompanyMetas
        {
            get
            {
                if (companyMetas == null)
                {
                    companyMetas = ServerProvider.Server.CompanyMetaDB.LoadAll().ToDictionary(t => t.Name);
                }
                return companyMetas;
            }
        }

        /// <summary>
        /// Same lazy load for project custom fields, reloaded after
        /// ProjectMetaTableSupportedChanged.
        /// </summary>
        static Dictionary<string, ProjectMeta> ProjectMetas
        {
            get
            {
                if (projectMetas == null)
                {
                    projectMetas = ServerProvider.Server.ProjectMetaDB.LoadAll().ToDictionary(t => t.Name);
                }
                return projectMetas;
            }
        }

        /// <summary>
        /// Same lazy load for opportunity custom fields, reloaded after
        /// OpportunityMetaTableSupportedChanged.
        /// </summary>
        static Dictionary<string, OpportunityMeta> OpportunityMetas
        {
            get
            {
                if (opportunityMetas == null)
                {
                    opportunityMetas = ServerProvider.Server.OpportunityMetaDB.LoadAll().ToDictionary(t => t.Name);
                }
                return opportunityMetas;
            }
        }

        /// <summary>
        /// Same lazy load for task custom fields, reloaded after TaskMetaTableSupportedChanged.
        /// </summary>
        static Dictionary<string, TaskMeta> TaskMetas
        {
            get
            {
                if (taskMetas == null)
                {
                    taskMetas = ServerProvider.Server.TaskMetaDB.LoadAll().ToDictionary(t => t.Name);
                }
                return taskMetas;
            }
        }

        /// <summary>
        /// Custom field names for the five entity types that have meta tables, in dictionary
        /// enumeration order; every other type yields an empty list. Reading the Keys forces a load
        /// if the dictionary is not cached.
        /// </summary>
        static IEnumerable<string> GetCustomFieldList(ResultType resultType)
        {
            List<string> list = new List<string>();
            switch (resultType)
            {
                case ResultType.Contact:
                    list.AddRange(ContactMetas.Keys);
                    break;
                case ResultType.Company:
                    list.AddRange(CompanyMetas.Keys);
                    break;
                case ResultType.Project:
                    list.AddRange(ProjectMetas.Keys);
                    break;
                case ResultType.Opportunity:
                    list.AddRange(OpportunityMetas.Keys);
                    break;
                case ResultType.Task:
                    list.AddRange(TaskMetas.Keys);
                    break;
                default:
                    break;
            }

            return list;
        }

        /// <summary>
        /// Returns the Description of a custom field, or null when the type has no meta table or
        /// the field is not custom. A null field throws from ContainsKey for the five meta-backed
        /// types.
        /// </summary>
        public static string GetFieldCaptionCustom(ResultType type, string field)
        {
            switch (type)
            {
                case ResultType.Contact:
                    if (ContactMetas.ContainsKey(field))
                        return ContactMetas[field].Description;
                    break;
                case ResultType.Company:
                    if (CompanyMetas.ContainsKey(field))
                        return CompanyMetas[field].Description;
                    break;
                case ResultType.Project:
                    if (ProjectMetas.ContainsKey(field))
                        return ProjectMetas[field].Description;
                    break;
                case ResultType.Opportunity:
                    if (OpportunityMetas.ContainsKey(field))
                        return OpportunityMetas[field].Description;
                    break;
                case ResultType.Task:
                    if (TaskMetas.ContainsKey(field))
                        return TaskMetas[field].Description;
                    break;
            }
            return null;
        }

        /// <summary>
        /// Caption of a field: the custom field's description, else the built-in field's caption.
        /// </summary>
        public static string GetFieldCaption(ResultType type, string field)
        {
            // A built-in field's name is itself used as the language key for its caption.
            return GetFieldCaptionCustom(type, field) ?? LanguageService.GetString(field);
        }

        /// <summary>
        /// Returns null for a null field, for result types without a meta table, and for fields not
        /// defined there; otherwise it builds an editor from the meta's DataType, option values and
        /// multi-select flag.
        /// </summary>
        static IValueEditor GetFieldValueEditorCustom(ResultType type, string field)
        {
            if (field == null)
                return null;
            switch (type)
            {
                case ResultType.Company:
                    if (CompanyMetas.ContainsKey(field))
                        return CreateValueEditor(CompanyMetas[field].DataType, CompanyMetas[field].DataValues, CompanyMetas[field].AllowMultipleSelect);
                    break;
                case ResultType.Contact:
                    if (ContactMetas.ContainsKey(field))
                        return CreateValueEditor(ContactMetas[field].DataType, ContactMetas[field].DataValues, ContactMetas[field].AllowMultipleSelect);
                    break;
                case ResultType.Project:
                    if (ProjectMetas.ContainsKey(field))
                        return CreateValueEditor(ProjectMetas[field].DataType, ProjectMetas[field].DataValues, ProjectMetas[field].AllowMultipleSelect);
                    break;
                case ResultType.Opportunity:
                    if (OpportunityMetas.ContainsKey(field))
                        return CreateValueEditor(OpportunityMetas[field].DataType, OpportunityMetas[field].DataValues, OpportunityMetas[field].AllowMultipleSelect);
                    break;
                case ResultType.Task:
                    if (TaskMetas.ContainsKey(field))
                        return CreateValueEditor(TaskMetas[field].DataType, TaskMetas[field].DataValues, TaskMetas[field].AllowMultipleSelect);
                    break;
            }
            return null;
        }

        /// <summary>
        /// Editors for custom fields. Unlike the built-in editors, the spinners get no bounds here,
        /// so they keep the control defaults. A DataType without a case returns null, which sends
        /// GetFieldValueEditor to its built-in path.
        /// </summary>
        static IValueEditor CreateValueEditor(DataType dataType, IList<string> dataValue, bool allowMultiSelect)
        {
            IValueEditor editor = null;
            switch (dataType)
            {
                case DataType.Int16:
                    editor = new SpinEditCustom<short>();
                    break;
                case DataType.Int32:
                    editor = new SpinEditCustom<int>();
                    break;
                case DataType.Int64:
                    editor = new SpinEditCustom<long>();
                    break;
                case DataType.Double:
                case DataType.Money:
                case DataType.Decimal:
                    editor = new SpinEditCustom<double>();
                    break;
                case DataType.String:
                case DataType.Text:
                case DataType.Email:
                    editor = new TextEditCustom();
                    break;
                case DataType.Boolean:
                // Checkbox fields match the built-in Boolean editor: unchecked at start and
                // captioned with the Lock string.
                case DataType.Check:
                    editor = new CheckEditCustom();
                    ((CheckEditCustom)editor).Checked = false;
                    ((CheckEditCustom)editor).Text = LanguageService.GetString(LanguageHandle.Lock); //锁定
                    break;
                case DataType.Date:
                    editor = new DateEditCustom();
                    break;
                case DataType.Time:
                    editor = new TimeEditCustom();
                    break;
                case DataType.DateTime0:
                case DataType.DateTime:
                    editor = new DateTimeEditCustom();
                    break;
                case DataType.Option:
                    // Option fields become a read-only combo whose items are the meta's option
                    // strings, with multi-selection taken from the meta definition.
                    editor = new ComboBoxEditCustom() { IsMultiSelect = allowMultiSelect };
                    ((ComboBoxEditCustom)editor).Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
                    // A null option list yields an empty combo instead of throwing.
                    foreach (string item in dataValue ?? new List<string>())
                    {
                        // Options are trimmed and blank ones skipped, but duplicates are kept. For
                        // " Red ", "", "  " and "Blue" the items are "Red" and "Blue".
                        if (!string.IsNullOrEmpty(item) && !string.IsNullOrEmpty(item.Trim()))
                        {
                            ((ComboBoxEditCustom)editor).Properties.Items.Add(item.Trim());
                        }
                    }
                    break;
            }
            return editor;
        }

        /// <summary>
        /// Maps a custom field's DataType to a FieldType. None means either the field is not custom
        /// for this type or its DataType has no mapping, and GetFieldType then falls back to the
        /// built-in tables.
        /// </summary>
        static FieldType GetFieldTypeCustom(ResultType type, string field)
        {
            // Guards the dictionary lookups below, which would throw on a null key.
            if (field == null)
                return FieldType.None;
            DataType datatype;
            switch (type)
            {
                case ResultType.Company:
                    if (CompanyMetas.ContainsKey(field))
                    {
                        datatype = CompanyMetas[field].DataType;
                    }
                    else
                    {
                        return FieldType.None;
                    }
                    break;
                case ResultType.Contact:
                    if (ContactMetas.ContainsKey(field))
                    {
                        datatype = ContactMetas[field].DataType;
                    }
                    else
                    {
                        return FieldType.None;
                    }
                    break;
                case ResultType.Project:
                    if (ProjectMetas.ContainsKey(field))
                    {
                        datatype = ProjectMetas[field].DataType;
                    }
                    else
                    {
                        return FieldType.None;
                    }
                    break;
                case ResultType.Opportunity:
                    if (OpportunityMetas.ContainsKey(field))
                    {
                        datatype = OpportunityMetas[field].DataType;
                    }
                    else
                    {
                        return FieldType.None;
                    }
                    break;
                case ResultType.Task:
                    if (TaskMetas.ContainsKey(field))
                    {
                        datatype = TaskMetas[field].DataType;
                    }
                    else
                    {
                        return FieldType.None;
                    }
                    break;
                default:
                    return FieldType.None;
            }

            // The second switch runs only when a meta definition was found, so datatype is always
            // assigned by this point.
            switch (datatype)
            {
                case DataType.String:
                case DataType.Text:
                case DataType.Email:
                // Option maps to Text even though its editor is a combo; GetFieldOperators decides
                // operators by editor type, so Option fields still get only Equals and NotEquals.
                case DataType.Option:
                    return FieldType.Text;
                case DataType.Date:
                    return FieldType.Date;
                case DataType.DateTime0:
                case DataType.DateTime:
                    // Both custom date-time kinds map to Datetime0, not Datetime, so PreProcess
                    // does not convert their values to UTC.
                    return FieldType.Datetime0;
                case DataType.Time:
                    return FieldType.Time;
                case DataType.Boolean:
                case DataType.Check:
                    return FieldType.Boolean;
                // Int16 and Int32 share FieldType.Int, while CreateValueEditor still gives Int16 a
                // short spinner.
                case DataType.Int16:
                case DataType.Int32:
                    return FieldType.Int;
                case DataType.Int64:
                    return FieldType.Long;
                case DataType.Double:
                case DataType.Money:
                case DataType.Decimal:
                    return FieldType.Double;
                default:
                    return FieldType.None;
            }
        }
    }
}
