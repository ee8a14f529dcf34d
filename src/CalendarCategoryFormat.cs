using System;
using System.Collections.Generic;
using System.Linq;
using PELDEBEX.Client.Access.Proxy;
using PELDEBEX.Client.Language;
using PELDEBEX.ServerCluster.Calendar;

namespace PELDEBEX.Library.SearchIndex
{
    /// <summary>
    /// CalendarCategory IFormatProvider implementation.
    /// </summary>
    public class CalendarCategoryFormat : IFormatProvider, ICustomFormatter
    {
        /// <summary>
        /// Instance of the CalendarCategoryFormat class.
        /// </summary>
        private static CalendarCategoryFormat Instance_;

        /// <summary>
        /// Dictionary of CalendarCategorys.
        /// </summary>
        private IDictionary<Guid, CalendarCategory> CalendarCategories;

        /// <summary>
        /// Default constructor.
        /// </summary>
        private CalendarCategoryFormat()
        {
        }

        /// <summary>
        /// Gets current instance of the CalendarCategoryFormat class.
        /// </summary>
        public static CalendarCategoryFormat Instance
        {
            get
            {
                // The instance is created on first access and reused afterwards, so the category
                // list it caches is shared by every caller.
                return Instance_ ?? (Instance_ = new CalendarCategoryFormat());
            }
        }

        /// <summary>
        /// Formats the specified value as a caption.
        /// </summary>
        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            // The categories are read from the server only on the first call; later additions or
            // renames are not seen by this instance.
            if (CalendarCategories == null)
            {
                CalendarCategories = ServerProvider.Server.CalendarCategoryDB.ReadAll().ToDictionary(e => e.Id);
            }

            // The argument's string form must parse as a Guid; a null argument or a string that is
            // not a Guid throws here rather than falling back to the none caption.
            var categoryId = new Guid(arg.ToString());
            CalendarCategory calendarCategory;
            // An identifier with no matching category gives the localized none caption instead of
            // an empty string.
            return CalendarCategories.TryGetValue(categoryId, out calendarCategory) ? calendarCategory.Name : LanguageService.GetString("LiteralNone");
        }

        /// <summary>
        /// Gets a value that indicates an object to manage the formatting of an specified type.
        /// </summary>
        public object GetFormat(Type formatType)
        {
            // Whatever type is requested, the shared instance is returned, so string formatting
            // always routes back to Format above.
            return Instance;
        }
    }
}
