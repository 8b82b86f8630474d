using System;
using System.IO;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace MeldaBex.Tests.Walls
{
  /// <summary>walls.xml opened anew as the active document: walls A (layered, with a window, base offset 0.5, up to Level 2 less 1), B and C in an L with A, the split walls S1 and S2, N, a curtain wall, a layered floor and two parts of A.</summary>
  internal static class WallsModel
  {
    public static UIApplication Open()
    {
      var uiApp = new UIApplication(new Autodesk.Revit.ApplicationServices.Application());
      uiApp.OpenAndActivateDocument(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Walls", "walls.xml"));
      return uiApp;
    }

    public static Wall Wall(this UIApplication uiApp, int id) => (Wall)uiApp.ActiveUIDocument.Document.GetElement(new ElementId(id));

    public static void InTransaction(this UIApplication uiApp, Action action)
    {
      using (var t = new Transaction(uiApp.ActiveUIDocument.Document, "test"))
      {
        t.Start();
        action();
        t.Commit();
      }
    }

    public static XYZ End(this Wall wall, int end) => ((LocationCurve)wall.Location).Curve.GetEndPoint(end);
  }
}
