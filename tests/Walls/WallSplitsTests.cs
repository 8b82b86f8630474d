using Autodesk.Revit.DB;
using MeldaBex.Revit.Extentions.BID.WallJoins.Enums;
using MeldaBex.Revit.Extentions.BID.WallSplits;
using Xunit;

namespace MeldaBex.Tests.Walls
{
  public class WallSplitsTests
  {
    /// <summary>
    /// This records the same split at every end given. The original wall is always wall-404.
    /// </summary>
    private static WallSplitPersitInformation Split(string wall, string after, double gap, params WallEndType[] ends)
    {
      var info = new WallSplitPersitInformation();
      foreach (WallEndType end in ends)
        info.AddSplit(end, new WallSplitPersitInfo { OriginalWallUID = "wall-404", WallUID = wall, GapDistance = gap, SplittedWallAfterGapUID = after });
      return info;
    }

    [Fact]
    public void SplitData_IsStoredReadAndDeleted()
    {
      var uiApp = WallsModel.Open();
      Wall s1 = uiApp.Wall(404);
      uiApp.InTransaction(() => WallSplitPersistance.SetWallSplitsInformation(s1, Split("wall-404", "wall-405", 0.5, WallEndType.End)));
      WallSplitPersitInfo read = WallSplitPersistance.GetWallSplitsInformation(s1).WallEndsSplits[WallEndType.End];
      Assert.Equal(("wall-404", "wall-405", 0.5), (read.WallUID, read.SplittedWallAfterGapUID, read.GapDistance));
      uiApp.InTransaction(() => WallSplitPersistance.DeleteWallSplitsInformation(s1));
      // Once the information is deleted, no information object is returned at all.
      Assert.Null(WallSplitPersistance.GetWallSplitsInformation(s1));
    }

    /// <summary>S1 ends 0.5 before S2 starts. S1 takes half the change, or all of it once S2 records the new gap at both ends; the same when both are bent into a gentle arc (radius 1000).</summary>
    [Theory]
    [InlineData(false, 9.75, false)]
    [InlineData(true, 9.5, false)]
    [InlineData(false, 9.75, true)]
    public void ChangeGapDistanceBothEnds_MovesTheEndAgainstTheWallAfterTheGap(bool partnerRegapped, double expectedEndX, bool curved)
    {
      var uiApp = WallsModel.Open();
      Document doc = uiApp.ActiveUIDocument.Document;
      Wall s1 = uiApp.Wall(404), s2 = uiApp.Wall(405);
      WallSplitPersitInformation info = Split("wall-404", "wall-405", 0.5, WallEndType.End);
      uiApp.InTransaction(() =>
      {
        // With x = 10.25 + 1000·sin t, S1 spans X 0 to 10 and S2 spans 10.5 to 20, as in the
        // straight case.
        if (curved)
        {
          ((LocationCurve)s1.Location).Curve = Arc.Create(new XYZ(10.25, -970, 0), 1000, System.Math.Asin(-0.01025), System.Math.Asin(-0.00025), XYZ.BasisY, XYZ.BasisX);
          ((LocationCurve)s2.Location).Curve = Arc.Create(new XYZ(10.25, -970, 0), 1000, System.Math.Asin(0.00025), System.Math.Asin(0.00975), XYZ.BasisY, XYZ.BasisX);
        }
        // Once regapped, S2 already records 1.0 at both ends, so S1 takes the whole 0.5 change: 10
        // - 0.5 = 9.5. Otherwise it takes half: 9.75.
        WallSplitPersistance.SetWallSplitsInformation(s2, partnerRegapped ? Split("wall-405", "wall-404", 1.0, WallEndType.Start, WallEndType.End)
          : Split("wall-405", "wall-404", 0.5, WallEndType.Start));
        info.ChangeGapDistanceBothEnds(1.0, doc);
      });
      // On the arcs the end moves along the curve, so X is checked to three places only.
      Assert.Equal(expectedEndX, s1.End(1).X, curved ? 3 : 6);
      Assert.Equal(1.0, info.WallEndsSplits[WallEndType.End].GapDistance, 6);
    }

    /// <summary>S2 has S1 before its Start and no wall after its End: regapping S2 first moves it by half and records the new gap at both its ends, so S1 then closes the whole rest.</summary>
    [Fact]
    public void AnEndWithNoWallAfterTheGap_RecordsTheNewGapSoTheNeighbourTakesTheRest()
    {
      var uiApp = WallsModel.Open();
      Document doc = uiApp.ActiveUIDocument.Document;
      Wall s1 = uiApp.Wall(404), s2 = uiApp.Wall(405);
      WallSplitPersitInformation info1 = Split("wall-404", "wall-405", 0.5, WallEndType.End);
      WallSplitPersitInformation info2 = Split("wall-405", "wall-404", 0.5, WallEndType.Start);
      // An empty after-gap id marks S2's End as having no wall after the gap.
      info2.AddSplit(WallEndType.End, new WallSplitPersitInfo { OriginalWallUID = "wall-404", WallUID = "wall-405", GapDistance = 0.5, SplittedWallAfterGapUID = "" });
      uiApp.InTransaction(() =>
      {
        WallSplitPersistance.SetWallSplitsInformation(s1, info1);
        // S2's Start moves by half the change: 10.5 + 0.25 = 10.75.
        info2.ChangeGapDistanceBothEnds(1.0, doc);
        // This is stored after regapping, so S1's step reads 1.0 at both of S2's ends.
        WallSplitPersistance.SetWallSplitsInformation(s2, info2);
        info1.ChangeGapDistanceBothEnds(1.0, doc);
      });
      Assert.Equal(10.75, s2.End(0).X, 6);
      Assert.Equal(1.0, info2.WallEndsSplits[WallEndType.End].GapDistance, 6);
      // The gap is now 10.75 - 9.75 = 1.0.
      Assert.Equal(9.75, s1.End(1).X, 6);
    }
  }
}
