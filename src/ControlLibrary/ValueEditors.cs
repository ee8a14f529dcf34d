using DevExpress.XtraEditors;
using System.Windows.Forms;

namespace PELDEBEX.Library.ControlLibrary
{
    /// <summary>
    /// An editor of a search condition's value.
    /// </summary>
    public interface IValueEditor { }

    public class TextEditCustom : TextEdit, IValueEditor { }

    public class CheckEditCustom : CheckEdit, IValueEditor { }

    public class DateEditCustom : DateEdit, IValueEditor { }

    public class DateTimeEditCustom : DateEdit, IValueEditor
    {
        public DateTimeEditCustom()
        {
            Format = DateTimePickerFormat.Custom;
            CustomFormat = "yyyy-MM-dd HH:mm:ss";
        }
    }

    public class TimeEditCustom : TimeEdit, IValueEditor { }

    /// <summary>
    /// Spin editor of a T value.
    /// </summary>
    public class SpinEditCustom<T> : SpinEdit, IValueEditor { }

    /// <summary>
    /// Whole seconds.
    /// </summary>
    public class DurationEditCustom : SpinEdit, IValueEditor { }

    /// <summary>
    /// Bytes.
    /// </summary>
    public class SizeEditCustom : SpinEdit, IValueEditor { }

    public class ComboBoxEditCustom : ComboBoxEdit, IValueEditor
    {
        public bool IsMultiSelect { get; set; }
    }
}
