/*
 * Checks three rules the numbering rests on: natural ordering of point names, replacing a name's
 * prefix, and finding a layer entry by its typed command regardless of case.
 */
using System.Collections.Generic;
using System.Linq;
using ValdaRex.algorithm;
using ValdaRex.Comparer;
using ValdaRex.model;
using ValdaRex.util;
using Xunit;

namespace ValdaRex.Tests
{
    /// <summary>The rules the numbering jobs rest on.</summary>
    public class RuleTests
    {
        [Fact]
        public void NaturalOrderComparesDigitRunsAsNumbersThenLength()
        {
            var names = new List<MeasurePoint>();
            foreach (string n in new[] { "P10", "P01", "P2", "P", "P1", "Q1" }) names.Add(new MeasurePoint(null, n));
            // Digit runs compare by value, so P2 precedes P10, and equal values compare by length,
            // so P1 precedes P01. The bare P comes first.
            names.Sort(new MeasurePointComparer());
            Assert.Equal(new[] { "P", "P1", "P01", "P2", "P10", "Q1" }, names.Select(m => m.Name));
        }

        [Fact]
        public void PrefixChangeKeepsFromFirstDigitAndSkipsEmptyNames()
        {
            var alert = new MyAlertNamePre("P");
            // Everything before the first digit becomes P, and a name without digits becomes just
            // P. An empty name stays empty and is not counted, so the count is 2.
            Assert.Equal(new[] { "P12A", "P", "" }, new[] { "K12A", "ABC", "" }.Select(alert.GetNewName));
            Assert.Equal(2, alert.getCount());
        }

        [Fact]
        public void CommandLookupIgnoresCaseAndNeverMatchesBlank()
        {
            PublicData.Pub_AllLayerNameLst[5].Cmd2 = "sw";
            Assert.Same(PublicData.Pub_AllLayerNameLst[5], SkLayerHelper.GetLayerPropertyByCmd(PublicData.Pub_AllLayerNameLst, "SW"));
            // Cmd2 is cleared before the blank lookup, which must find no entry.
            PublicData.Pub_AllLayerNameLst[5].Cmd2 = "";
            Assert.Null(SkLayerHelper.GetLayerPropertyByCmd(PublicData.Pub_AllLayerNameLst, " "));
        }
    }
}
