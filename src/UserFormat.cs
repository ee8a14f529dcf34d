using System;
using System.Collections.Generic;
using System.Linq;
using PELDEBEX.Client.Access.Cache;
using PELDEBEX.Client.Framework.Business;
using PELDEBEX.Client.Language;

namespace PELDEBEX.Library.SearchIndex
{
    /// <summary>
    /// User IFormatProvider implementation.
    /// </summary>
    public class UserFormat : IFormatProvider, ICustomFormatter
    {
        /// <summary>
        /// Instance of the UserFormat class.
        /// </summary>
        private static UserFormat instance;

        /// <summary>
        /// Gets cached User.
        /// </summary>
        private IDictionary<Guid, UserItem> Users;

        /// <summary>
        /// Default constructor.
        /// </summary>
        private UserFormat()
        {
        }

        /// <summary>
        /// Gets current instance of the UserFormat class.
        /// </summary>
        public static UserFormat Instance
        {
            get
            {
                // The one shared instance keeps the user dictionary for all callers.
                return instance ?? (instance = new UserFormat());
            }
        }

        /// <summary>
        /// Format the User.
        /// </summary>
        /// <param name="format">Format of data</param>
        /// <param name="arg">User ids as argument</param>
        /// <param name="formatProvider">instance of Format Provide</param>
        /// <returns>User Name</returns>
        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            if (Users == null)
            {
                // Users come from the shared cache, not the server proxy, and are read once on the
                // first call.
                this.Users = Shared.UserDB.ReadAll().ToDictionary(e => e.Id);
            }

            // The argument must be a list of Guids; any other type throws an invalid cast.
            IList<Guid> userIds = (IList<Guid>)arg;
            System.Text.StringBuilder strings = new System.Text.StringBuilder();
            foreach (Guid id in userIds)
            {
                UserItem u;
                // Identifiers with no matching user are skipped silently, so they leave no gap or
                // marker in the output.
                if (Users.TryGetValue(id, out u))
                {
                    strings.Append(u.Name);
                    strings.Append(", ");
                }
            }

            // Every name adds a trailing ", ", so any non-empty result is at least two characters
            // long.
            if (strings.Length > 1)
            {
                // The last two characters are cut off to drop the final separator. Example: users
                // Ann and Bob build "Ann, Bob, ", which becomes "Ann, Bob".
                return strings.ToString(0, strings.Length - 2);
            }

            // An empty list, or one in which no identifier matches, gives the localized none
            // caption.
            return LanguageService.GetString("LiteralNone");
        }

        /// <summary>
        /// Gets a value that indicates an object to manage the formatting of an specified type.
        /// </summary>
        public object GetFormat(Type formatType)
        {
            return Instance;
        }
    }
}
