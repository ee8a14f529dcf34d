/*
 * Checks that IndexLib.PreProcess converts the local DateTime values of advanced-search conditions
 * to UTC, and which conditions it leaves unchanged.
 */
using System;
using System.Collections.Generic;
using PELDEBEX.ServerCluster.Search;
using Xunit;

namespace PELDEBEX.Library.SearchIndex.Tests
{
    [Collection("Server")]
    public class PreProcessTests
    {
        /// <summary>
        /// Local has DateTimeKind.Unspecified, so ToUniversalTime treats it as local time. The Kind
        /// of each value afterwards shows whether PreProcess converted it.
        /// </summary>
        static readonly DateTime Local = new DateTime(2026, 12, 14, 10, 0, 0);

        static Condition Leaf(string field)
        {
            return new Condition { Type = ResultType.Task, Field = field, Value = Local };
        }

        [Fact]
        public void AdvancedSearchDateTimesTurnToUtcInNestedGroupsToo()
        {
            var due = Leaf("DueDate");
            // The DueDate leaf sits two group levels down, under an inner group with no Type set,
            // so the conversion must reach leaves through nested groups.
            var nested = new Condition { Type = ResultType.Task, IsGroupCondition = true, GroupConditions = new List<Condition> { new Condition { IsGroupCondition = true, GroupConditions = new List<Condition> { due } } } };
            IndexLib.PreProcess(new SearchRequest { IsAdvancedSearch = true, AdvancedSearch = new AdvancedSearch { Conditions = new List<Condition> { nested } } });
            Assert.Equal(DateTimeKind.Utc, ((DateTime)due.Value).Kind);
            Assert.Equal(Local.ToUniversalTime(), due.Value);
        }

        [Fact]
        public void OnlyBuiltInDatetimeFieldsOfAnAdvancedSearchAreConverted()
        {
            var followUp = Leaf("FollowUp");
            var subject = new Condition { Type = ResultType.Task, Field = "Subject", Value = "Call" };
            IndexLib.PreProcess(new SearchRequest { IsAdvancedSearch = true, AdvancedSearch = new AdvancedSearch { Conditions = new List<Condition> { followUp, subject } } });
            // The custom DateTime field FollowUp stays Unspecified, and non-date values are left
            // unchanged.
            Assert.Equal(DateTimeKind.Unspecified, ((DateTime)followUp.Value).Kind);
            Assert.Equal("Call", subject.Value);

            var due = Leaf("DueDate");
            // A request not marked as advanced is not converted, even though it carries
            // conditions.
            IndexLib.PreProcess(new SearchRequest { IsAdvancedSearch = false, AdvancedSearch = new AdvancedSearch { Conditions = new List<Condition> { due } } });
            Assert.Equal(DateTimeKind.Unspecified, ((DateTime)due.Value).Kind);
        }
    }
}
