using Autodesk.Revit.DB;
using MeldaBex.Revit.Extentions.BID.WallJoins.Enums;
using MeldaBex.Revit.Extentions.BID.WallSplits;
using Xunit;

namespace MeldaBex.Tests.Walls
{
  public class WallSplitsTests
  {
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
      Assert.Null(WallSplitPersistance.GetWallSplitsInformation(s1));
    }

    /// <summary>S1 ends 0.5 before S2 starts. S1 takes half the change, or all of it once S2 records the new gap at both ends.</summary>
    [Theory]
    [InlineData(false, 9.75)]
    [InlineData(true, 9.5)]
    public void ChangeGapDistanceBothEnds_MovesTheEndAgainstTheWallAfterTheGap(bool partnerRegapped, double expectedEndX)
    {
      var uiApp = WallsModel.Open();
      Document doc = uiApp.ActiveUIDocument.Document;
      Wall s1 = uiApp.Wall(404), s2 = uiApp.Wall(405);
      WallSplitPersitInformation info = Split("wall-404", "wall-405", 0.5, WallEndType.End);
      uiApp.InTransaction(() =>
      {
        WallSplitPersistance.SetWallSplitsInformation(s2, partnerRegapped ? Split("wall-405", "wall-404", 1.0, WallEndType.Start, WallEndType.End)
          : Split("wall-405", "wall-404", 0.5, WallEndType.Start));
        info.ChangeGapDistanceBothEnds(1.0, doc);
      });
      Assert.Equal(expectedEndX, s1.End(1).X, 6);
      Assert.Equal(1.0, info.WallEndsSplits[WallEndType.End].GapDistance, 6);
    }
  }
}
