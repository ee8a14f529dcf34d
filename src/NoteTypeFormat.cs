using System;
using System.Collections.Generic;
using System.Linq;
using PELDEBEX.Client.Access.Proxy;
using PELDEBEX.Client.Language;
using PELDEBEX.ServerCluster.Module;

namespace PELDEBEX.Library.SearchIndex
{
    /// <summary>
    /// Note Type IFormatProvider implementation.
    /// </summary>
    public class NoteTypeFormat : IFormatProvider, ICustomFormatter
    {
        /// <summary>
        /// Instance of the NoteTypeFormat class.
        /// </summary>
        private static NoteTypeFormat Instance_;

        /// <summary>
        /// Dictionary of NoteTypes.
        /// </summary>
        private IDictionary<Guid, NoteType> NoteTypes;

        /// <summary>
        /// Default constructor.
        /// </summary>
        private NoteTypeFormat()
        {
        }

        /// <summary>
        /// Gets current instance of the NoteTypeFormat class.
        /// </summary>
        public static NoteTypeFormat Instance
        {
            get
            {
                // The single shared instance keeps the note type list once it is loaded.
                return Instance_ ?? (Instance_ = new NoteTypeFormat());
            }
        }

        /// <summary>
        /// Formats the specified value as a caption.
        /// </summary>
        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            if (NoteTypes == null)
            {
                // Note types are loaded on first use only; a duplicate Id makes ToDictionary
                // throw.
                NoteTypes = ServerProvider.Server.NoteTypeDB.LoadAll().ToDictionary(e => e.Id);
            }

            // The argument's string form must be a Guid; null or other text throws.
            var typeId = new Guid(arg.ToString());
            NoteType noteType;
            // A missing note type gives the localized none caption.
            return NoteTypes.TryGetValue(typeId, out noteType) ? noteType.Name : LanguageService.GetString("LiteralNone");
        }

        /// <summary>
        /// Gets a value that indicates an object to manage the formatting of an specified type.
        /// </summary>
        public object GetFormat(Type formatType)
        {
            // Any requested type gets this instance, so formatting always reaches Format.
            return Instance;
        }
    }
}
