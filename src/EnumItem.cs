/*
 * Wraps an enum value as a pair of its name and its description text, and shows the description
 * when the item is displayed.
 */
using System;
using PELDEBEX.Utils.Common;
using PELDEBEX.Client.Language;

namespace PELDEBEX.Library.SearchIndex
{
    public class EnumItem
    {
        public string Value { get; private set; }

        public string Text { get; private set; }

        public EnumItem(Enum value)
        {
            // Enum.ToString gives the member name, or a comma-separated list for a flags
            // combination.
            Value = value.ToString();
            Text = PELDEBEX.Utils.Common.Format.GetDescription(value);
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
