using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using MeldaBex.Geometry;
using Xunit;

namespace MeldaBex.Tests.Geometry
{
  public class LineComparerTests
  {
    /// <summary>
    /// All lines lie in z = 0, so only x and y matter.
    /// </summary>
    private static Line L(double x0, double y0, double x1, double y1) => Line.CreateBound(new XYZ(x0, y0, 0), new XYZ(x1, y1, 0));

    [Theory]
    [InlineData(0, 0, 1, 0, true)]    // equal line
    [InlineData(1, 0, 0, 0, false)]   // same line reversed: another line, and another hash
    [InlineData(0, 0, 0, 1, false)]   // different line
    public void ComparesLinesByTheirEndPointsInOrder(double x0, double y0, double x1, double y1, bool equal)
    {
      var comparer = new LineComparer();
      Line a = L(0, 0, 1, 0), b = L(x0, y0, x1, y1);

      Assert.Equal(equal, comparer.Equals(a, b));
      // Equal lines must hash alike for Distinct and dictionaries to work. The reversed line is
      // expected to hash differently as well.
      Assert.Equal(equal, comparer.GetHashCode(a) == comparer.GetHashCode(b));
    }

    [Fact]
    public void DistinctDropsOnlyRepeatedLines()
    {
      var lines = new List<Line> { L(0, 0, 1, 0), L(0, 0, 1, 0), L(1, 0, 0, 0), L(0, 0, 0, 1) };

      // Of four lines one is an exact repeat, so three remain; the reversed line is kept.
      Assert.Equal(3, lines.Distinct(new LineComparer()).Count());
    }
  }
}
