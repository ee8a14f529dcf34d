/*
 * Checks the icons of record types and the two-way mapping between operator and date-range enum
 * values and their display labels, including what an unknown label or value maps to.
 */
using System;
using System.Linq;
using PELDEBEX.Client.Icon;
using PELDEBEX.ServerCluster.Search;
using Xunit;

namespace PELDEBEX.Library.SearchIndex.Tests
{
    [Collection("Server")]
    public class LabelTests
    {
        [Fact]
        public void IconOfARecordType()
        {
            // Task has a 16-pixel icon. Scan has none, which shows as index -1 and a null image.
            Assert.Equal(16, IndexLib.GetTypeIcon(ResultType.Task).Width);
            Assert.Equal(ControlIconList.Roster, IndexLib.GetTypeIconIndex(ResultType.RosterMember));
            Assert.Equal(-1, IndexLib.GetTypeIconIndex(ResultType.Scan));
            Assert.Null(IndexLib.GetTypeIcon(ResultType.Scan));
        }

        [Fact]
        public void BinaryOperatorLabelsMapBackAndUnknownOnesGiveAnd()
        {
            Assert.Equal("or", IndexLib.GetBinaryOperatorName(BinaryOperator.Or));
            // Label lookup is case-sensitive: "Or" is not matched and, like any unknown label,
            // yields And.
            Assert.Equal(BinaryOperator.Or, IndexLib.GetBinaryOperatorEnum("or"));
            Assert.Equal(BinaryOperator.And, IndexLib.GetBinaryOperatorEnum("and"));
            Assert.Equal(BinaryOperator.And, IndexLib.GetBinaryOperatorEnum("Or"));
        }

        [Fact]
        public void EachComparisonHasItsOwnLabelThatMapsBack()
        {
            // Every RelationalOperator must have a label that maps back to it, and no two
            // operators may share a label. An unknown label such as like, or null, gives Contains.
            var operators = Enum.GetValues(typeof(RelationalOperator)).Cast<RelationalOperator>().ToList();
            foreach (var op in operators)
                Assert.Equal(op, IndexLib.GetRelationalOperatorEnum(IndexLib.GetRelationalOperatorName(op)));
            Assert.Equal(operators.Count, operators.Select(IndexLib.GetRelationalOperatorName).Distinct().Count());
            Assert.Equal(">", IndexLib.GetRelationalOperatorName(RelationalOperator.Greater));
            Assert.Equal("<", IndexLib.GetRelationalOperatorName(RelationalOperator.Less));
            Assert.Equal("Starts with", IndexLib.GetRelationalOperatorName(RelationalOperator.StartWith));
            Assert.Equal(RelationalOperator.Contains, IndexLib.GetRelationalOperatorEnum("like"));
            Assert.Equal(RelationalOperator.Contains, IndexLib.GetRelationalOperatorEnum(null));
        }

        [Fact]
        public void DateRangeLabelsMapBackAndUnknownOnesGiveToday()
        {
            // Every DateRange round-trips through its label. An unknown label gives Today, and a
            // value outside the enum gives a null label.
            foreach (DateRange range in Enum.GetValues(typeof(DateRange)))
                Assert.Equal(range, IndexLib.GetDateRange(IndexLib.GetDateRange(range)));
            Assert.Equal("Last month", IndexLib.GetDateRange(DateRange.LastMonth));
            Assert.Equal(DateRange.Today, IndexLib.GetDateRange("Someday"));
            Assert.Null(IndexLib.GetDateRange((DateRange)99));
        }
    }
}
