// Stand-in for DevExpress XtraEditors, a commercial control suite that no registry here serves.
// Written from this library's calls alone: each editor is a plain WinForms control, and the
// Properties members that the library sets act on that control itself.
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Controls
{
    public enum TextEditStyles
    {
        Standard,
        DisableTextEditor
    }
}

namespace DevExpress.XtraEditors
{
    public class TextEdit : TextBox { }

    public class CheckEdit : CheckBox { }

    public class DateEdit : DateTimePicker { }

    public class TimeEdit : DateTimePicker
    {
        public TimeEdit()
        {
            Format = DateTimePickerFormat.Time;
            ShowUpDown = true;
        }
    }

    /// <summary>
    /// Numeric up-down, unbounded until Properties sets its bounds.
    /// </summary>
    public class SpinEdit : NumericUpDown
    {
        public SpinEdit()
        {
            Minimum = decimal.MinValue;
            Maximum = decimal.MaxValue;
            Properties = new SpinEditProperties(this);
        }

        public SpinEditProperties Properties { get; private set; }
    }

    public class SpinEditProperties
    {
        private readonly NumericUpDown owner;

        public SpinEditProperties(NumericUpDown owner)
        {
            this.owner = owner;
        }

        public decimal MinValue
        {
            get { return owner.Minimum; }
            set { owner.Minimum = value; }
        }

        public decimal MaxValue
        {
            get { return owner.Maximum; }
            set { owner.Maximum = value; }
        }

        /// <summary>
        /// A float value shows two decimals; otherwise only whole numbers.
        /// </summary>
        public bool IsFloatValue
        {
            get { return owner.DecimalPlaces > 0; }
            set { owner.DecimalPlaces = value ? 2 : 0; }
        }
    }

    public class ComboBoxEdit : ComboBox
    {
        public ComboBoxEdit()
        {
            Properties = new ComboBoxEditProperties(this);
        }

        public ComboBoxEditProperties Properties { get; private set; }
    }

    public class ComboBoxEditProperties
    {
        private readonly ComboBox owner;

        public ComboBoxEditProperties(ComboBox owner)
        {
            this.owner = owner;
        }

        public ComboBox.ObjectCollection Items
        {
            get { return owner.Items; }
        }

        /// <summary>
        /// DisableTextEditor makes the list pick-only.
        /// </summary>
        public TextEditStyles TextEditStyle
        {
            get { return owner.DropDownStyle == ComboBoxStyle.DropDownList ? TextEditStyles.DisableTextEditor : TextEditStyles.Standard; }
            set { owner.DropDownStyle = value == TextEditStyles.DisableTextEditor ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown; }
        }
    }
}
