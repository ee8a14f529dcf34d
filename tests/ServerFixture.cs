/*
 * Loads one fixed set of lookup rows, users and custom field definitions into
 * ServerProvider.Server and Shared.UserDB. Every test class in the Server collection gets this
 * same data through xUnit's collection fixture, which xUnit builds once before the collection's
 * first test. Its Guid fields let tests name the rows they expect. Test parallelization is turned
 * off for the assembly, so tests that add and remove custom fields run apart from the tests
 * reading them.
 */
using System;
using System.Collections.Generic;
using PELDEBEX.Client.Access.Cache;
using PELDEBEX.Client.Access.Proxy;
using PELDEBEX.Client.Framework.Business;
using PELDEBEX.ServerCluster.Calendar;
using PELDEBEX.ServerCluster.Entity;
using PELDEBEX.ServerCluster.MetaData;
using PELDEBEX.ServerCluster.Module;
using PELDEBEX.ServerCluster.Property;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PELDEBEX.Library.SearchIndex.Tests
{
    /// <summary>
    /// Fills the server stand-in once for the whole run, as the client's host does before the
    /// search screen opens: the library caches what it loads for the life of the process.
    /// </summary>
    public class ServerFixture
    {
        /// <summary>
        /// The ids are generated anew each run, so tests must compare against these fields and not
        /// fixed values.
        /// </summary>
        public static readonly Guid ActiveStatus = Guid.NewGuid(), WonStatus = Guid.NewGuid(), InternalType = Guid.NewGuid(),
            Software = Guid.NewGuid(), NewBusiness = Guid.NewGuid(), Proposal = Guid.NewGuid(), Usd = Guid.NewGuid(), Eur = Guid.NewGuid(),
            FollowUpStage = Guid.NewGuid(), High = Guid.NewGuid(), Open = Guid.NewGuid(), Done = Guid.NewGuid(), CallTask = Guid.NewGuid(),
            MeetingNote = Guid.NewGuid(), CallNote = Guid.NewGuid(), SalesPaid = Guid.NewGuid(), PurchasePaid = Guid.NewGuid(),
            Shipped = Guid.NewGuid(), Express = Guid.NewGuid(), Parcel = Guid.NewGuid(), Holiday = Guid.NewGuid(), Ann = Guid.NewGuid(), Bob = Guid.NewGuid();

        public ServerFixture()
        {
            var server = ServerProvider.Server;
            // Won and Active share the ProjectProperty table and differ only in PropertyType,
            // which is why the Opportunity Status list shows Won and the Project Status list shows
            // Active.
            server.ProjectPropertyDB.Add(new ProjectProperty { Id = WonStatus, Name = "Won", PropertyType = ProjectPropertyType.OpportunityStatus });
            server.ProjectPropertyDB.Add(new ProjectProperty { Id = ActiveStatus, Name = "Active", PropertyType = ProjectPropertyType.ProjectStatus });
            server.ProjectTypeDB.Add(new ProjectType { Id = InternalType, Name = "Internal" });
            server.ProjectCategoryDB.Add(new ProjectCategory { Id = Software, CategoryName = "Software" });
            server.OpportunityTypeDB.Add(new OpportunityType { Id = NewBusiness, Name = "New business" });
            server.OpportunityStageDB.Add(new OpportunityStage { Id = Proposal, Name = "Proposal" });
            // USD is the default currency, and it supplies the symbol that InvoiceCurrencyFormat
            // shows.
            server.CurrencyDB.Add(new Currency { Id = Usd, Name = "Dollar", Code = "USD", Symbol = "$", IsDefault = true });
            server.CurrencyDB.Add(new Currency { Id = Eur, Name = "Euro", Code = "EUR", Symbol = "€" });
            server.PhoneStageDB.Add(new PhoneStage { Id = FollowUpStage, Name = "Follow-up" });
            server.TaskPriorityDB.Add(new TaskPriority { Id = High, Name = "High" });
            server.TaskStatusDB.Add(new TaskStatus { Id = Open, Name = "Open" });
            server.TaskStatusDB.Add(new TaskStatus { Id = Done, Name = "Done" });
            server.TaskTypeDB.Add(new TaskType { Id = CallTask, Name = "Call" });
            // Meeting is added before Call but has the higher OrderIndex, so the expected note
            // type order Call, Meeting can only come from OrderIndex.
            server.NoteTypeDB.Add(new NoteType { Id = MeetingNote, Name = "Meeting", OrderIndex = 2 });
            server.NoteTypeDB.Add(new NoteType { Id = CallNote, Name = "Call", OrderIndex = 1 });
            // Both invoice statuses are named Paid and differ only in Type, which the combo
            // captions use as a prefix to tell them apart.
            server.InvoiceStatusDB.Add(new InvoiceStatus { Id = PurchasePaid, Name = "Paid", Type = InvoiceType.Purchase });
            server.InvoiceStatusDB.Add(new InvoiceStatus { Id = SalesPaid, Name = "Paid", Type = InvoiceType.Sales });
            server.WaybillStatusDB.Add(new WaybillStatus { Id = Shipped, Name = "Shipped" });
            server.WaybillServiceTypeDB.Add(new WaybillServiceType { Id = Express, Name = "Express" });
            server.WaybillPackageTypeDB.Add(new WaybillPackageType { Id = Parcel, Name = "Parcel" });
            server.CalendarCategoryDB.Add(new CalendarCategory { Id = Holiday, Name = "Holiday" });
            Shared.UserDB.Add(new UserItem { Id = Ann, Name = "Ann" });
            Shared.UserDB.Add(new UserItem { Id = Bob, Name = "Bob" });
            // Region is the only contact custom field, and its Description is the caption the
            // tests expect.
            server.ContactMetaDB.Add(new ContactMeta { Name = "Region", Description = "Sales region", DataType = DataType.String });
            // Tier's values include padding and blank entries, which the editor test expects to be
            // trimmed and dropped. AllowMultipleSelect makes its combo multi-select.
            server.CompanyMetaDB.Add(new CompanyMeta { Name = "Tier", DataType = DataType.Option, AllowMultipleSelect = true, DataValues = new List<string> { " Gold ", "", "  ", "Silver" } });
            // These fields give tasks custom DateTime and Decimal fields and projects a Boolean
            // field, so the tests can check how custom data types map to field types and editors.
            server.TaskMetaDB.Add(new TaskMeta { Name = "FollowUp", DataType = DataType.DateTime });
            server.TaskMetaDB.Add(new TaskMeta { Name = "Budget", DataType = DataType.Decimal });
            server.ProjectMetaDB.Add(new ProjectMeta { Name = "Billable", DataType = DataType.Boolean });
        }
    }

    /// <summary>
    /// The collection definition attaches ServerFixture to every class marked with the Server
    /// collection, so its name must match those attributes.
    /// </summary>
    [CollectionDefinition("Server")]
    public class ServerCollection : ICollectionFixture<ServerFixture> { }
}
