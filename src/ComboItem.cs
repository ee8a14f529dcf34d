using System;

namespace PELDEBEX.Library.SearchIndex
{
    /// <summary>
    /// Combo item class.
    /// </summary>
    public class ComboItem
    {
        /// <summary>
        /// Value of the item.
        /// </summary>
        private readonly Guid Value_;

        /// <summary>
        /// Caption of the item.
        /// </summary>
        private readonly string Caption_;

        /// <summary>
        /// Creates new instance of the ComboItem class.
        /// </summary>
        public ComboItem(Guid value, string caption)
        {
            // Both values are fixed at construction; the item has no setters, so a changed caption
            // needs a new item.
            Value_ = value;
            Caption_ = caption;
        }

        /// <summary>
        /// Gets value of the item.
        /// </summary>
        public Guid Value
        {
            get
            {
                return Value_;
            }
        }

        /// <summary>
        /// Gets caption of the item.
        /// </summary>
        public string Caption
        {
            get
            {
                return Caption_;
            }
        }

        /// <summary>
        /// Overrides default value of the ToString().
        /// </summary>
        public override string ToString()
        {
            // Returning the caption lets lists and combo boxes that call ToString show the
            // readable name instead of the identifier.
            return Caption;
        }
    }
}
