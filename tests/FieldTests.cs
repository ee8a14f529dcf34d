/*
 * Checks how IndexLib merges built-in field tables with custom fields defined in the server's meta
 * tables. It covers field lists, captions, field types and the CLR types behind them. Two tests
 * change a meta table while running and raise that table's change event so the library picks up
 * the change. Each of them removes what it added and raises the event again, so later tests see
 * only the fixture's fields.
 */
using System;
using System.Collections.Generic;
using PELDEBEX.Client.Access.Proxy;
using PELDEBEX.Client.Framework;
using PELDEBEX.Library.ControlLibrary;
using PELDEBEX.ServerCluster.MetaData;
using PELDEBEX.ServerCluster.Search;
using Xunit;

namespace PELDEBEX.Library.SearchIndex.Tests
{
    [Collection("Server")]
    public class FieldTests
    {
        [Fact]
        public void SearchFieldsAreTheBuiltInOnesThenTheCustomOnes()
        {
            // Region is the only custom contact field in ServerFixture, and it comes last, after
            // the built-in ones.
            Assert.Equal(new[] { "Name", "Birthday", "Owner", "Region" }, IndexLib.GetSearchFields(ResultType.Contact));
        }

        [Fact]
        public void ResultFieldsOfNotesAreSortedAndOthersKeepTheirOrder()
        {
            // Note result fields are expected in name order. Task fields keep table order, with
            // the custom FollowUp and Budget appended after the built-in fields.
            Assert.Equal(new[] { "CreatedTime", "NoteType", "Subject" }, IndexLib.GetResultFields(ResultType.Note));
            Assert.Equal(new[] { "Subject", "Priority", "Status", "TaskType", "DueDate", "AssignedTo", "FollowUp", "Budget" }, IndexLib.GetResultFields(ResultType.Task));
        }

        [Fact]
        public void CaptionIsTheCustomDescriptionElseTheBuiltInCaption()
        {
            // Region's Description becomes its caption. Birthday has no custom entry, so the
            // built-in caption is used and GetFieldCaptionCustom returns null. An explicit third
            // argument overrides both.
            Assert.Equal("Sales region", new FieldNameCaption(ResultType.Contact, "Region").Caption);
            Assert.Equal("Birthday", new FieldNameCaption(ResultType.Contact, "Birthday").ToString());
            Assert.Equal("Born", new FieldNameCaption(ResultType.Contact, "Birthday", "Born").Caption);
            Assert.Null(IndexLib.GetFieldCaptionCustom(ResultType.Contact, "Birthday"));
        }

        [Fact]
        public void FieldTypeComesFromTheCustomFieldFirstThenTheBuiltInTable()
        {
            Assert.Equal(FieldType.Datetime, IndexLib.GetFieldType(ResultType.Task, "DueDate"));
            // Unknown and null field names fall back to Text rather than throwing, and the custom
            // Option field Tier also maps to Text.
            Assert.Equal(FieldType.Text, IndexLib.GetFieldType(ResultType.Task, "Unknown"));
            Assert.Equal(FieldType.Text, IndexLib.GetFieldType(ResultType.Task, null));
            Assert.Equal(FieldType.Text, IndexLib.GetFieldType(ResultType.Company, "Tier"));
            // The custom DateTime field FollowUp maps to Datetime0, not the Datetime that the
            // built-in DueDate gets.
            Assert.Equal(FieldType.Datetime0, IndexLib.GetFieldType(ResultType.Task, "FollowUp"));
            Assert.Equal(FieldType.Double, IndexLib.GetFieldType(ResultType.Task, "Budget"));
            Assert.Equal(FieldType.Boolean, IndexLib.GetFieldType(ResultType.Project, "Billable"));
        }

        [Fact]
        public void ClrTypeOfAFieldType()
        {
            // Each FieldType maps to the CLR type its values hold: sizes as long, durations as
            // int, lookup ids as Guid, user lists as IList<Guid>, Importance as the Enum base type
            // and TaskStatus as string.
            Assert.Equal(typeof(long), IndexLib.GetTypeFromFieldType(FieldType.Size));
            Assert.Equal(typeof(int), IndexLib.GetTypeFromFieldType(FieldType.Duration));
            Assert.Equal(typeof(DateTime), IndexLib.GetTypeFromFieldType(FieldType.Datetime0));
            Assert.Equal(typeof(Enum), IndexLib.GetTypeFromFieldType(FieldType.Importance));
            Assert.Equal(typeof(Guid), IndexLib.GetTypeFromFieldType(FieldType.ProjectType));
            Assert.Equal(typeof(IList<Guid>), IndexLib.GetTypeFromFieldType(FieldType.Users_RS));
            Assert.Equal(typeof(string), IndexLib.GetTypeFromFieldType(FieldType.TaskStatus));
        }

        [Fact]
        public void CustomFieldsChangedWhileRunningAreSeenAfterTheTableChangeEvent()
        {
            // The new Date field must stay invisible after an event for the contact meta table,
            // and appear only once the company table's event is raised.
            var since = new CompanyMeta { Name = "Since", Description = "Customer since", DataType = DataType.Date };
            Assert.Equal(new[] { "Name", "Tier" }, IndexLib.GetSearchFields(ResultType.Company));
            ServerProvider.Server.CompanyMetaDB.Add(since);
            ModuleInfoCollection.DefaultModule.RaiseSupportedEvent(TableName.ContactMetaTable, null, EventArgs.Empty);
            Assert.Equal(new[] { "Name", "Tier" }, IndexLib.GetSearchFields(ResultType.Company));

            ModuleInfoCollection.DefaultModule.RaiseSupportedEvent(TableName.CompanyMetaTable, null, EventArgs.Empty);
            Assert.Equal(new[] { "Name", "Tier", "Since" }, IndexLib.GetSearchFields(ResultType.Company));
            Assert.Equal(FieldType.Date, IndexLib.GetFieldType(ResultType.Company, "Since"));

            // Removing the field and raising the event again restores the fixture's list, which
            // other tests share.
            ServerProvider.Server.CompanyMetaDB.Remove(since);
            ModuleInfoCollection.DefaultModule.RaiseSupportedEvent(TableName.CompanyMetaTable, null, EventArgs.Empty);
            Assert.Equal(new[] { "Name", "Tier" }, IndexLib.GetSearchFields(ResultType.Company));
        }

        [Fact]
        public void CustomFieldNamedLikeABuiltInOneWinsWithItsOwnTypeAndEditor()
        {
            // A custom Int32 field named Amount hides the built-in Amount, so its type, spin
            // editor and caption all come from the custom definition.
            var amount = new OpportunityMeta { Name = "Amount", Description = "Amount in units", DataType = DataType.Int32 };
            ServerProvider.Server.OpportunityMetaDB.Add(amount);
            ModuleInfoCollection.DefaultModule.RaiseSupportedEvent(TableName.OpportunityMetaTable, null, EventArgs.Empty);
            Assert.Equal(FieldType.Int, IndexLib.GetFieldType(ResultType.Opportunity, "Amount"));
            Assert.IsType<SpinEditCustom<int>>(IndexLib.GetFieldValueEditor(ResultType.Opportunity, "Amount"));
            Assert.Equal("Amount in units", IndexLib.GetFieldCaption(ResultType.Opportunity, "Amount"));

            // Once the custom Amount is removed and the event is raised, the built-in Double type
            // comes back.
            ServerProvider.Server.OpportunityMetaDB.Remove(amount);
            ModuleInfoCollection.DefaultModule.RaiseSupportedEvent(TableName.OpportunityMetaTable, null, EventArgs.Empty);
            Assert.Equal(FieldType.Double, IndexLib.GetFieldType(ResultType.Opportunity, "Amount"));
        }
    }
}
