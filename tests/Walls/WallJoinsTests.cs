using System.Linq;
using Autodesk.Revit.DB;
using MeldaBex.Revit.Extentions.BID.WallJoins;
using MeldaBex.Revit.Extentions.BID.WallJoins.Enums;
using MeldaBex.Revit.Extentions.Common.Controls.Modify2MenuCommands;
using Xunit;

namespace MeldaBex.Tests.Walls
{
  public class WallJoinsTests
  {
    [Fact]
    public void DisjoinedEnd_IsRegappedReversedAndRestored()
    {
      var uiApp = WallsModel.Open();
      Wall a = uiApp.Wall(401), b = uiApp.Wall(402);
      // A's end meets B's start at (20, 0); B's side faces are at x = 19.5 and 20.5.
      uiApp.InTransaction(() => new WallJoinsManager(uiApp).DisallowWallJoinsToOneEnd(a, 0.2, WallShorteningType.ShorthenOneEnd, WallEndType.End, false, true));
      Assert.Equal(19.3, a.End(1).X, 6);
      Assert.False(WallUtils.IsWallJoinAllowedAtEnd(a, 1));
      WallEnds ends = WallJoinsPersistance.GetWallJoinInformation(a);
      WallEndInformation info = ends.wallEnds[WallEndType.End];
      Assert.True(info.Shortened);
      Assert.Equal(0.2, info.GapDistance, 6);
      Assert.Equal((402, WallEndType.Start), info.JoinsTo.Select(j => (j.IdInt, j.EndType)).Single());

      uiApp.InTransaction(() => ends.ChangeGapDistanceBothEnds(0.5, uiApp));
      Assert.Equal(19.0, a.End(1).X, 6);
      Assert.Equal(0.5, ends.wallEnds[WallEndType.End].GapDistance, 6);

      // Reverse restores the joined end, then lengthens it to B's far face.
      ends.Reverse(WallEndType.End, uiApp);
      Assert.Equal(20.5, a.End(1).X, 6);
      Assert.True(WallJoinsPersistance.GetWallJoinInformation(a).wallEnds[WallEndType.End].Lengthened);

      WallJoinsPersistance.GetWallJoinInformation(a).ResoreToOriginalState(WallEndType.End, uiApp, a);
      Assert.Equal(20.0, a.End(1).X, 3);
      Assert.True(WallUtils.IsWallJoinAllowedAtEnd(a, 1));
      Assert.Contains(b.Id, ((LocationCurve)a.Location).get_ElementsAtJoin(1).Cast<Element>().Select(e => e.Id));
    }

    /// <summary>A's end is bent into a gentle arc (radius 1000) that meets B square, so its gaps come out as a straight wall's; once B is deleted the gap is left as it is.</summary>
    [Fact]
    public void GapOfACurvedEnd_IsChangedAndLeftWhenTheJoinedWallIsDeleted()
    {
      var uiApp = WallsModel.Open();
      Document doc = uiApp.ActiveUIDocument.Document;
      Wall a = uiApp.Wall(401);
      uiApp.InTransaction(() =>
      {
        ((LocationCurve)a.Location).Curve = Arc.Create(new XYZ(20, -1000, 0), 1000, -0.02, 0, XYZ.BasisY, XYZ.BasisX);
        new WallJoinsManager(uiApp).DisallowWallJoinsToOneEnd(a, 0.2, WallShorteningType.ShorthenOneEnd, WallEndType.End, false, true);
      });
      Assert.Equal(19.3, a.End(1).X, 3);
      WallEnds ends = WallJoinsPersistance.GetWallJoinInformation(a);

      uiApp.InTransaction(() => ends.ChangeGapDistanceBothEnds(0.5, uiApp));
      Assert.Equal(19.0, a.End(1).X, 3);
      Assert.Equal(0.5, ends.wallEnds[WallEndType.End].GapDistance, 6);

      uiApp.InTransaction(() =>
      {
        doc.Delete(new ElementId(402));
        ends.ChangeGapDistanceBothEnds(0.8, uiApp);
      });
      Assert.Equal(19.0, a.End(1).X, 3);
      Assert.Equal(0.5, ends.wallEnds[WallEndType.End].GapDistance, 6);
    }
  }
}
