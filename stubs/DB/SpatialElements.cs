// Stand-in of the Revit API (rooms, spaces and zones): a spatial element holds the points inside its solid.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
  public class SpatialElement : Element
  {
    public string Number => get_Parameter(BuiltInParameter.ROOM_NUMBER)?.AsString();
    public Level Level => Document.GetElement(LevelId) as Level;

    /// <summary>
    /// Even-odd count of the solid's faces crossed by a ray going up from the point (points on
    /// the floor face count as inside).
    /// </summary>
    internal bool Contains(XYZ p)
    {
      int crossings = 0;
      foreach (List<XYZ> loop in solids.SelectMany(s => s.FaceLoops))
      {
        double nx = 0, ny = 0, nz = 0;
        for (int i = 0; i < loop.Count; i++)
        {
          XYZ a = loop[i], b = loop[(i + 1) % loop.Count];
          nx += (a.Y - b.Y) * (a.Z + b.Z);
          ny += (a.Z - b.Z) * (a.X + b.X);
          nz += (a.X - b.X) * (a.Y + b.Y);
        }
        if (Math.Abs(nz) < 1e-9) continue;
        double z = loop[0].Z - (nx * (p.X - loop[0].X) + ny * (p.Y - loop[0].Y)) / nz;
        if (z > p.Z && InPlan(loop, p)) crossings++;
      }
      return crossings % 2 == 1;
    }

    private static bool InPlan(List<XYZ> loop, XYZ p)
    {
      bool inside = false;
      for (int i = 0, j = loop.Count - 1; i < loop.Count; j = i++)
      {
        XYZ a = loop[i], b = loop[j];
        if ((a.Y > p.Y) != (b.Y > p.Y) && p.X < (b.X - a.X) * (p.Y - a.Y) / (b.Y - a.Y) + a.X) inside = !inside;
      }
      return inside;
    }
  }

  public class Area : SpatialElement { }
}

namespace Autodesk.Revit.DB.Architecture
{
  public class Room : SpatialElement { }
}

namespace Autodesk.Revit.DB.Mechanical
{
  public class Space : SpatialElement
  {
    public Zone Zone => RefElement("zone") as Zone;
    /// <summary>The room at the space's location point.</summary>
    public Architecture.Room Room => Location is LocationPoint lp ? Document.GetRoomAtPoint(lp.Point) : null;
  }

  public class Zone : Element { }
}
