/*
 * Checks which value editor IndexLib.GetFieldValueEditor builds for a record type and field, and
 * which comparison labels GetFieldOperators offers for that editor. Lookup fields must come back
 * as pick-only combos whose captions match the rows ServerFixture put on the server. Enum fields
 * must come back as combos of descriptions. Plain fields must get typed text, date, spin, size,
 * duration or check editors. Every class here joins the Server collection, so it reads the data
 * the fixture loaded once, and the tests run one after another.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using PELDEBEX.Library.ControlLibrary;
using PELDEBEX.ServerCluster.Search;
using Xunit;

namespace PELDEBEX.Library.SearchIndex.Tests
{
    /// <summary>
    /// Joining the Server collection ties this class to ServerFixture, the source of every expected
    /// caption and id below.
    /// </summary>
    [Collection("Server")]
    public class EditorTests
    {
        /// <summary>
        /// Fails unless the editor is a ComboBoxEditCustom in DropDownList style, which lets the
        /// user pick only listed values. It then returns each item's ToString text in list order,
        /// so a wrong editor type fails here and not in the caller's comparison.
        /// </summary>
        static string[] Items(ResultType type, string field)
        {
            var combo = Assert.IsType<ComboBoxEditCustom>(IndexLib.GetFieldValueEditor(type, field));
            Assert.Equal(ComboBoxStyle.DropDownList, combo.DropDownStyle);
            return combo.Items.Cast<object>().Select(item => item.ToString()).ToArray();
        }

        [Fact]
        public void LookupEditorListsTheRowsLoadedFromTheServer()
        {
            // The fixture adds Open before Done, so this expected order shows the list does not
            // follow insertion order.
            Assert.Equal(new[] { "Done", "Open" }, Items(ResultType.Task, "Status"));
            // Item 1 is the Open entry, and its Value must be the row's Id from the fixture rather
            // than its caption.
            var item = (ComboItem)((ComboBoxEditCustom)IndexLib.GetFieldValueEditor(ResultType.Task, "Status")).Properties.Items[1];
            Assert.Equal(ServerFixture.Open, item.Value);
        }

        [Fact]
        public void EachLookupListHasItsOwnOrderAndNoneEntry()
        {
            // Most lookup lists start with a None entry for an unset value, but the task,
            // currency, invoice, waybill and calendar lists below have none.
            Assert.Equal(new[] { "None", "Active" }, Items(ResultType.Project, "Status"));
            Assert.Equal(new[] { "None", "Won" }, Items(ResultType.Opportunity, "Status"));
            Assert.Equal(new[] { "None", "Internal" }, Items(ResultType.Project, "ProjectType"));
            Assert.Equal(new[] { "None", "New business" }, Items(ResultType.Opportunity, "OpportunityType"));
            Assert.Equal(new[] { "None", "Proposal" }, Items(ResultType.Opportunity, "Stage"));
            // The fixture adds USD before EUR, yet EUR is listed first.
            Assert.Equal(new[] { "EUR", "USD" }, Items(ResultType.Opportunity, "Currency"));
            Assert.Equal(new[] { "None", "Follow-up" }, Items(ResultType.Phone, "Stage"));
            Assert.Equal(new[] { "High" }, Items(ResultType.Task, "Priority"));
            Assert.Equal(new[] { "Call" }, Items(ResultType.Task, "TaskType"));
            // Note types follow OrderIndex: Call has 1 and Meeting has 2, so Call comes first even
            // though Meeting was added first.
            Assert.Equal(new[] { "None", "Call", "Meeting" }, Items(ResultType.Note, "NoteType"));
            // Both invoice statuses are named Paid, so each caption is prefixed with its
            // InvoiceType in brackets. Sales comes first even though the Purchase row was added
            // first.
            Assert.Equal(new[] { "[Sales] Paid", "[Purchase] Paid" }, Items(ResultType.Invoice, "Status"));
            Assert.Equal(new[] { "Shipped" }, Items(ResultType.Waybill, "Status"));
            Assert.Equal(new[] { "Express" }, Items(ResultType.Waybill, "ServiceType"));
            Assert.Equal(new[] { "Parcel" }, Items(ResultType.Waybill, "PackageType"));
            Assert.Equal(new[] { "Holiday" }, Items(ResultType.Calendar, "Category"));
            // The fixture adds no ticket statuses, so this combo has no items at all, not even
            // None.
            Assert.Empty(Items(ResultType.Ticket, "Status"));
            // User-valued fields of three different record types all list the users from
            // Shared.UserDB.
            Assert.Equal(new[] { "Ann", "Bob" }, Items(ResultType.Contact, "Owner"));
            Assert.Equal(new[] { "Ann", "Bob" }, Items(ResultType.BulkEmail, "Operator"));
            Assert.Equal(new[] { "Ann", "Bob" }, Items(ResultType.Gathering, "Organizers"));
        }

        [Fact]
        public void EnumEditorShowsTheDescriptions()
        {
            // Enum editors show descriptions, not member names, so NotHeld appears as Not Held and
            // BusinessCard as Business Card.
            Assert.Equal(new[] { "Planned", "Held", "Not Held" }, Items(ResultType.Phone, "Status"));
            Assert.Equal(new[] { "Document", "Business Card" }, Items(ResultType.Scan, "ScanType"));
            Assert.Equal(new[] { "Sales", "Purchase" }, Items(ResultType.Invoice, "InvoiceType"));
        }

        /// <summary>
        /// Region, FollowUp and Budget are custom fields from ServerFixture, so these rows check
        /// that a custom data type picks the editor. String gives a text editor, DateTime gives a
        /// date-time editor and Decimal gives a double spin editor.
        /// </summary>
        [Theory]
        [InlineData(ResultType.Contact, "Name", typeof(TextEditCustom))]
        [InlineData(ResultType.Contact, "Birthday", typeof(DateEditCustom))]
        [InlineData(ResultType.Email, "ReceivedTime", typeof(DateTimeEditCustom))]
        [InlineData(ResultType.Gathering, "StartTime", typeof(DateTimeEditCustom))]
        [InlineData(ResultType.Calendar, "ReminderTime", typeof(TimeEditCustom))]
        [InlineData(ResultType.Email, "Size", typeof(SizeEditCustom))]
        [InlineData(ResultType.Phone, "Duration", typeof(DurationEditCustom))]
        [InlineData(ResultType.Task, "Budget", typeof(SpinEditCustom<double>))]
        [InlineData(ResultType.Task, "FollowUp", typeof(DateTimeEditCustom))]
        [InlineData(ResultType.Contact, "Region", typeof(TextEditCustom))]
        public void EditorOfAPlainField(ResultType type, string field, Type editor)
        {
            Assert.IsType(editor, IndexLib.GetFieldValueEditor(type, field));
        }

        [Fact]
        public void BuiltInEditorsCarryTheirBoundsAndCaption()
        {
            // Page counts accept every non-negative int with no decimals, and recipient counts run
            // up to long.MaxValue.
            var pages = Assert.IsType<SpinEditCustom<int>>(IndexLib.GetFieldValueEditor(ResultType.Scan, "PageCount"));
            Assert.Equal(0, pages.Minimum);
            Assert.Equal(int.MaxValue, pages.Maximum);
            Assert.Equal(0, pages.DecimalPlaces);
            var count = Assert.IsType<SpinEditCustom<long>>(IndexLib.GetFieldValueEditor(ResultType.BulkEmail, "RecipientCount"));
            Assert.Equal(long.MaxValue, count.Maximum);
            // Amounts start at zero and take two decimal places.
            var amount = Assert.IsType<SpinEditCustom<double>>(IndexLib.GetFieldValueEditor(ResultType.Opportunity, "Amount"));
            Assert.Equal(0, amount.Minimum);
            Assert.Equal(2, amount.DecimalPlaces);
            // A Boolean field gives a check box that starts unchecked and is captioned with the
            // field name.
            var locked = Assert.IsType<CheckEditCustom>(IndexLib.GetFieldValueEditor(ResultType.Document, "Locked"));
            Assert.False(locked.Checked);
            Assert.Equal("Locked", locked.Text);
        }

        [Fact]
        public void OptionFieldGivesAPickOnlyComboOfItsTrimmedValues()
        {
            // Tier's option values are " Gold ", two blank strings and "Silver". The expected list
            // shows them trimmed, with the blank ones dropped, and the field's AllowMultipleSelect
            // carries over to IsMultiSelect.
            Assert.Equal(new[] { "Gold", "Silver" }, Items(ResultType.Company, "Tier"));
            Assert.True(((ComboBoxEditCustom)IndexLib.GetFieldValueEditor(ResultType.Company, "Tier")).IsMultiSelect);
        }

        [Fact]
        public void ComparisonsOfferedForAnEditor()
        {
            // The offered comparisons depend on the editor: a lookup combo allows only equality,
            // and a text editor adds Contains and Starts with.
            Assert.Equal(new[] { "Equals", "Not equal" }, IndexLib.GetFieldOperators(ResultType.Task, "Status", IndexLib.GetFieldValueEditor(ResultType.Task, "Status")));
            Assert.Equal(new[] { "Contains", "Starts with", "Equals", "Not equal" }, IndexLib.GetFieldOperators(ResultType.Task, "Subject", new TextEditCustom()));
            // A size editor adds the ordering labels and a check box offers only Equals.
            Assert.Equal(new[] { "Equals", "Not equal", ">", "≮", "<", "≤" }, IndexLib.GetFieldOperators(ResultType.Email, "Size", new SizeEditCustom()));
            Assert.Equal(new[] { "Equals" }, IndexLib.GetFieldOperators(ResultType.Document, "Locked", new CheckEditCustom()));
            // A time editor offers no comparisons at all.
            Assert.Empty(IndexLib.GetFieldOperators(ResultType.Calendar, "ReminderTime", new TimeEditCustom()));
        }
    }
}
