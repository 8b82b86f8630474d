using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using MeldaBex.Revit.Extentions.Common.Controls.SortMark.Config;
using MeldaBex.Revit.Extentions.Common.Controls.SortMark.Controllers;
using Xunit;
using static MeldaBex.Tests.SortMark.SortMarkModel;
using ST = MeldaBex.Revit.Extentions.Common.Controls.SortMark.Config.SMParameter.ParameterStorageType;

namespace MeldaBex.Tests.SortMark
{
  public class SMNumberingTests
  {
    // Zone A: 102 and 103 lie 6 mm apart in X, within the 10 mm tolerance, so they keep their
    // order; 102 and 101 have the same length and share number 1, told apart by their marks.
    private static readonly Column[] Columns =
    {
      new Column("A", 1.0, 10, "m1"), new Column("A", 5.0, 10, "m2"), new Column("A", 5.02, 5, "m3"),
      new Column("B", 2.0, 10, "m4"), new Column("B", 8.0, 5, "m5"), new Column("C", 3.0, 10, "m6"),
    };

    /// <summary>
    /// Six ids starting at FirstColumn, one per column.
    /// </summary>
    private static List<Element> All(Document doc) => Enumerable.Range(FirstColumn, 6).Select(id => Get(doc, id)).ToList();

    private static string Mark(Document doc, int id) => Get(doc, id).LookupParameter("SortMark").AsString();

    [Theory]
    [InlineData(true, true, "A-1-1", "A-2-", "B-1-", "C--")]
    [InlineData(false, false, "A-1-1", "A-2-1", "B-1-1", "C-1-1")]
    public void NumbersGroupsSortedDescendingWithSubNumbersAndARecipe(bool doNotNumberOnly, bool doNotSubNumberOnly,
      string mark102, string mark103, string mark105, string mark106)
    {
      Document doc = Open(Columns);
      SMConfig config = Config(doc);
      SMParameter zone = Param("Zone", ST.String);
      config.ParamsGroupBy.Add(zone);
      config.ParamsSortBy.Add(config.PredefinedParameters.ParameterPositionX);
      config.DescendingSort = true;
      config.SortTolerance = 10;
      config.ParamsNumberBy.Add(Param("Length", ST.Double));
      config.EnableSubNumbering = true;
      config.ParamsSubNumberBy.Add(Param("Mark", ST.String));
      config.DoNotNumberTheOnlyItemInGroup = doNotNumberOnly;
      config.DoNotSubNumberTheOnlyItemInGroup = doNotSubNumberOnly;
      config.Mark.Add(new SMMarkPart { Type = SMMarkPart.PartType.Parameter, Parameter = zone });
      config.Mark.Add(new SMMarkPart { Type = SMMarkPart.PartType.Text, Text = "-" });
      config.Mark.Add(new SMMarkPart { Type = SMMarkPart.PartType.Number });
      config.Mark.Add(new SMMarkPart { Type = SMMarkPart.PartType.Text, Text = "-" });
      config.Mark.Add(new SMMarkPart { Type = SMMarkPart.PartType.SubNumber });

      SMNumbering.SortMarkElements(All(doc), config, out List<Element> sorted);

      // Groups run A, B, C; within B, 105 comes before 104 in descending X.
      Assert.Equal(new[] { 102, 103, 101, 105, 104, 106 }, sorted.Select(x => x.Id.IntegerValue));
      // 102 and 101 share number 1 with subnumbers 1 and 2; 104 is not checked. With both flags
      // on, an only item drops its number or subnumber: "A-2-", "C--".
      Assert.Equal(new[] { mark102, mark103, "A-1-2", mark105, mark106 }, new[] { 102, 103, 101, 105, 106 }.Select(id => Mark(doc, id)));
      Assert.False(doc.IsModifiable);   // the transaction is closed
    }

    [Fact]
    public void WithoutNumberByEveryElementGetsItsOwnNumber()
    {
      Document doc = Open(Columns);
      SMConfig config = Config(doc);
      config.ParamsSortBy.Add(config.PredefinedParameters.ParameterPositionX);

      SMNumbering.SortMarkElements(All(doc), config, out List<Element> sorted);

      // With nothing grouping, all six sort by X ascending and each takes the next number.
      Assert.Equal(new[] { 101, 104, 106, 102, 103, 105 }, sorted.Select(x => x.Id.IntegerValue));
      Assert.Equal(new[] { "1", "2", "3", "4", "5", "6" }, sorted.Select(x => Mark(doc, x.Id.IntegerValue)));
    }

    [Fact]
    public void NonCompactNumberingKeepsTheUsedNumbers()
    {
      Document doc = Open(
        new Column("A", 1, 10, "m1", "3"), new Column("A", 2, 10, "m2", "1"), new Column("A", 3, 10, "m3", "1"),  // 103 is a copy of 102
        new Column("A", 4, 10, "m4"), new Column("A", 5, 10, "m5", "x"), new Column("A", 6, 10, "m6", "7"));
      SMConfig config = Config(doc);
      config.NonCompactSorting = true;

      SMNumbering.SortMarkElements(All(doc), config, out List<Element> sorted);

      // Kept numbers stay; the repeated 1 on 103, the blank and the "x" take the lowest unused
      // numbers, 2, 4 and 5.
      Assert.Equal(new[] { "3", "1", "2", "4", "5", "7" }, Enumerable.Range(FirstColumn, 6).Select(id => Mark(doc, id)));
      // Sorted by the resulting numbers: 1, 2, 3, 4, 5, 7.
      Assert.Equal(new[] { 102, 103, 101, 104, 105, 106 }, sorted.Select(x => x.Id.IntegerValue));
    }
  }
}
