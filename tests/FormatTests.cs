/*
 * Checks the IFormatProvider classes that turn stored values into display text, driving each one
 * through string.Format with a single placeholder. Lookup ids resolve to the row names
 * ServerFixture loaded, and user id lists join the user names. Currency, duration, size, date and
 * enum formats must render fixed text under the invariant culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using PELDEBEX.ServerCluster.Calendar;
using PELDEBEX.ServerCluster.Entity;
using PELDEBEX.ServerCluster.Module;
using PELDEBEX.ServerCluster.Property;
using PELDEBEX.ServerCluster.Scan;
using Xunit;

namespace PELDEBEX.Library.SearchIndex.Tests
{
    [Collection("Server")]
    public class FormatTests
    {
        /// <summary>
        /// string.Format asks the provider for an ICustomFormatter, so each format class is reached
        /// through its IFormatProvider side and not called directly.
        /// </summary>
        static string Show(IFormatProvider format, object value)
        {
            return string.Format(format, "{0}", value);
        }

        /// <summary>
        /// Each row gives a format, an id the fixture added, the name that id must show, and the
        /// text expected for an id with no row. That text is None for some formats and Unknown for
        /// others.
        /// </summary>
        public static IEnumerable<object[]> IdFormats()
        {
            yield return new object[] { CalendarCategoryFormat.Instance, ServerFixture.Holiday, "Holiday", "None" };
            yield return new object[] { InvoiceStatusFormat.Instance, ServerFixture.SalesPaid, "Paid", "Unknown" };
            yield return new object[] { NoteTypeFormat.Instance, ServerFixture.MeetingNote, "Meeting", "None" };
            yield return new object[] { OpportunityCurrencyFormat.Instance, ServerFixture.Eur, "EUR", "None" };
            yield return new object[] { OpportunityStageFormat.Instance, ServerFixture.Proposal, "Proposal", "Unknown" };
            yield return new object[] { OpportunityTypeFormat.Instance, ServerFixture.NewBusiness, "New business", "None" };
            yield return new object[] { PhoneStageFormat.Instance, ServerFixture.FollowUpStage, "Follow-up", "None" };
            yield return new object[] { ProjectPriorityFormat.Instance, ServerFixture.WonStatus, "Won", "Unknown" };
            yield return new object[] { ProjectStatusFormat.Instance, ServerFixture.ActiveStatus, "Active", "Unknown" };
            yield return new object[] { ProjectTypeFormat.Instance, ServerFixture.InternalType, "Internal", "Unknown" };
            yield return new object[] { ProjectCategoryFormat.Instance, ServerFixture.Software, "Software", "None" };
            yield return new object[] { TaskPriorityFormat.Instance, ServerFixture.High, "High", "Unknown" };
            yield return new object[] { TaskPropertyFormat.Instance, ServerFixture.CallTask, "Call", "None" };
            yield return new object[] { TaskStatusFormat.Instance, ServerFixture.Done, "Done", "None" };
            yield return new object[] { TaskTypeFormat.Instance, ServerFixture.CallTask, "Call", "None" };
            yield return new object[] { WaybillPackageTypeFormat.Instance, ServerFixture.Parcel, "Parcel", "None" };
            yield return new object[] { WaybillServiceTypeFormat.Instance, ServerFixture.Express, "Express", "None" };
            yield return new object[] { WaybillStatusFormat.Instance, ServerFixture.Shipped, "Shipped", "None" };
        }

        [Theory]
        [MemberData(nameof(IdFormats))]
        public void StoredIdShowsAsItsNameOrTheNoneOrUnknownText(IFormatProvider format, Guid id, string name, string missing)
        {
            // A Guid and its string form must show the same name, and an unknown Guid gives the
            // missing text. A string that is not a Guid throws FormatException instead.
            Assert.Equal(name, Show(format, id));
            Assert.Equal(name, Show(format, id.ToString()));
            Assert.Equal(missing, Show(format, Guid.NewGuid()));
            Assert.Throws<FormatException>(() => Show(format, "not an id"));
        }

        [Fact]
        public void UserIdsShowAsTheirNamesOrTheNoneText()
        {
            // Unknown ids are skipped and the known names are joined with a comma and a space. A
            // list with no known id, including an empty list, shows None.
            Assert.Equal("Ann, Bob", Show(UserFormat.Instance, new List<Guid> { ServerFixture.Ann, Guid.NewGuid(), ServerFixture.Bob }));
            Assert.Equal("None", Show(UserFormat.Instance, new List<Guid> { Guid.NewGuid() }));
            Assert.Equal("None", Show(UserFormat.Instance, new List<Guid>()));
        }

        [Fact]
        public void AmountShowsTheDefaultCurrencySymbol()
        {
            // The invariant culture fixes the group and decimal separators. The $ comes from the
            // Dollar currency the fixture marks IsDefault, since the invariant culture's own
            // currency symbol is not $.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            Assert.Equal("$1,234.50", Show(InvoiceCurrencyFormat.Instance, 1234.5m));
        }

        [Fact]
        public void DurationSizeDateAndEnumFormats()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            // Durations are seconds shown as hours, minutes and seconds, with hours allowed past
            // 24: 90 gives 00:01:30 and 90000 (25 × 3600) gives 25:00:00.
            Assert.Equal("00:01:30", Show(DurationFormat.Instance, 90));
            Assert.Equal("25:00:00", Show(DurationFormat.Instance, 90000));
            // Sizes use binary units: 1536 / 1024 gives 1.5 KB, and 3 << 30 is exactly 3 GB, shown
            // without decimals.
            Assert.Equal("512 B", Show(SizeFormat.Instance, 512L));
            Assert.Equal("1.5 KB", Show(SizeFormat.Instance, 1536L));
            Assert.Equal("3 GB", Show(SizeFormat.Instance, 3L << 30));
            // The expected text is the local-time date of the UTC value, so the assertion holds in
            // any time zone, even where the local date differs from the UTC date.
            var utc = new DateTime(2026, 12, 14, 23, 30, 0, DateTimeKind.Utc);
            Assert.Equal(utc.ToLocalTime().ToString("yyyy-MM-dd"), Show(UtcDateTimeFormat.Instance, utc));
            Assert.Equal("Not Held", Show(EnumFormat.Instance, PhoneStatus.NotHeld));
            Assert.Equal("Held", Show(EnumFormat.Instance, PhoneStatus.Held));
            // EnumItem keeps the member name as its Value and shows the description as its text.
            var item = new EnumItem(ScanType.BusinessCard);
            Assert.Equal("BusinessCard", item.Value);
            Assert.Equal("Business Card", item.ToString());
        }

        [Fact]
        public void ListItemsShowTheirCaption()
        {
            // Each list item's ToString returns the row's Name, or CategoryName for project
            // categories. The currency item shows Name, not Code.
            var id = Guid.NewGuid();
            Assert.Equal("Open", new ComboItem(id, "Open").ToString());
            Assert.Equal("Open", new TaskPropertyItem(new TaskStatus { Name = "Open" }).ToString());
            Assert.Equal("Active", new ProjectStatusItem(new ProjectProperty { Id = id, Name = "Active" }).ToString());
            Assert.Equal("High", new ProjectPriorityItem(new ProjectProperty { Name = "High" }).ToString());
            Assert.Equal("New business", new OpportunityTypeItem(new OpportunityType { Name = "New business" }).ToString());
            Assert.Equal("Proposal", new OpportunityStageItem(new OpportunityStage { Name = "Proposal" }).ToString());
            Assert.Equal("Euro", new OpportunityCurrencyItem(new Currency { Name = "Euro" }).ToString());
            Assert.Equal("Software", new ProjectCategoryItem(new ProjectCategory { Id = id, CategoryName = "Software" }).ToString());
        }
    }
}
