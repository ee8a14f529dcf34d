/*
 * Wrappers that pair a project, opportunity or currency record with a value and a display caption,
 * each overriding ToString to return the caption so that controls showing an object through
 * ToString display the caption. ProjectCategoryFormat is a single shared formatter that turns a
 * category id into its category name, loading every category from the server on first use and
 * keeping them in a static list. FieldNameCaption takes a caption from IndexLib when none is
 * given.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;

using PELDEBEX.Client.Access.Proxy;
using PELDEBEX.ServerCluster.Common;
using PELDEBEX.ServerCluster.Search;
using PELDEBEX.ServerCluster.Entity;
using PELDEBEX.ServerCluster.Property;
using PELDEBEX.ServerCluster.Opportunity;
using PELDEBEX.Library.ControlLibrary;

namespace PELDEBEX.Library.SearchIndex
{
    /// <summary>
    /// The value is the property's Guid id, while the priority, type and stage items below use the
    /// property name as their value.
    /// </summary>
    public class ProjectStatusItem
    {
        public ProjectProperty Property { get; private set; }
        public Guid Value { get; private set; }
        public string Caption { get; private set; }

        public ProjectStatusItem(ProjectProperty property)
        {
            Property = property;
            Value = property.Id;
            Caption = property.Name;
        }

        public override string ToString()
        {
            return Caption;
        }
    }

    public class ProjectPriorityItem
    {
        public ProjectProperty Property { get; private set; }
        public string Value { get; private set; }
        public string Caption { get; private set; }

        /// <summary>
        /// Value and Caption are both the name, so two properties with the same name give equal
        /// values.
        /// </summary>
        public ProjectPriorityItem(ProjectProperty property)
        {
            Property = property;
            Value = property.Name;
            Caption = property.Name;
        }

        public override string ToString()
        {
            return Caption;
        }
    }

    public class OpportunityTypeItem
    {
        public OpportunityProperty Property { get; private set; }
        public string Value { get; private set; }
        public string Caption { get; private set; }

        public OpportunityTypeItem(OpportunityProperty property)
        {
            Property = property;
            Value = property.Name;
            Caption = property.Name;
        }

        public override string ToString()
        {
            return Caption;
        }
    }

    public class OpportunityCurrencyItem
    {
        public Currency Currency { get; private set; }
        public string Value { get; private set; }
        public string Caption { get; private set; }

        /// <summary>
        /// Value and Caption both come from the currency name.
        /// </summary>
        public OpportunityCurrencyItem(Currency currency)
        {
            Currency = currency;
            Value = currency.Name;
            Caption = currency.Name;
        }

        public override string ToString()
        {
            return Caption;
        }
    }

    public class ProjectCategoryItem
    {
        public ProjectCategory Category { get; private set; }
        public Guid Value { get; private set; }
        public string Caption { get; private set; }

        /// <summary>
        /// The value is the category Guid and the caption is its CategoryName.
        /// </summary>
        public ProjectCategoryItem(ProjectCategory category)
        {
            Category = category;
            Value = category.Id;
            Caption = category.CategoryName;
        }

        public override string ToString()
        {
            return Caption;
        }
    }

    public class ProjectCategoryFormat : ICustomFormatter, IFormatProvider
    {
        /// <summary>
        /// The instance is created lazily by the Instance getter, with no locking around it.
        /// </summary>
        private static ProjectCategoryFormat m_instance;
        /// <summary>
        /// Filled by the first Format call and shared by every later call; nothing shown here
        /// reloads it.
        /// </summary>
        private static IList<ProjectCategory> m_projectCategories;

        private ProjectCategoryFormat()
        {
        }

        public static ProjectCategoryFormat Instance
        {
            get
            {
                return m_instance ?? (m_instance = new ProjectCategoryFormat());
            }
        }

        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            // The first call asks the server for all categories, and later calls reuse that list.
            if (m_projectCategories == null)
                m_projectCategories = ServerProvider.Server.ProjectCategoryDB.LoadAll();

            // arg must print as Guid text; other text makes the Guid constructor throw
            // FormatException.
            var id = new Guid(arg.ToString());
            // If no category matches, the result is "None"; if two share the id, SingleOrDefault
            // throws InvalidOperationException.
            var entity = m_projectCategories.SingleOrDefault(e => e.Id == id);
            if (entity != null)
                return entity.CategoryName;

            return "None";
        }

        /// <summary>
        /// The singleton is returned whatever type is asked for, so every argument formatted with
        /// this provider goes through Format as a category id.
        /// </summary>
        public object GetFormat(Type formatType)
        {
            return Instance;
        }
    }

    public class FieldNameCaption
    {
        public ResultType Type { get; private set; }
        public string Field { get; private set; }
        public string Caption { get; private set; }

        /// <summary>
        /// A null or empty caption falls back to IndexLib.GetFieldCaption for this result type and
        /// field.
        /// </summary>
        public FieldNameCaption(ResultType type, string field, string caption = null)
        {
            Type = type;
            Field = field;
            if (String.IsNullOrEmpty(caption))
                Caption = IndexLib.GetFieldCaption(type, field);
            else
                Caption = caption;
        }

        public override string ToString()
        {
            return Caption;
        }
    }

    public class OpportunityStageItem
    {
        public OpportunityProperty Property { get; private set; }
        public string Value { get; private set; }
        public string Caption { get; private set; }

        /// <summary>
        /// Value and Caption both come from the property name, as in OpportunityTypeItem.
        /// </summary>
        public OpportunityStageItem(OpportunityProperty property)
        {
            Property = property;
            Value = property.Name;
            Caption = property.Name;
        }

        public override string ToString()
        {
            return Caption;
        }
    }
}
