// Stand-in of the Revit API (wall geometry): a straight wall's solid follows its location line, width and height, with its inserts cut through.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
  public abstract partial class Face
  {
    /// <summary>The name a Reference gives this face by (for a wall: its exterior or interior side face); null for other faces.</summary>
    internal string referenceKey;
  }

  internal static class WallGeometry
  {
    /// <summary>
    /// The box from the location line's start to its end, half the width to either side, from the
    /// line's height plus the base offset up to the top level plus the top offset, or, without a top
    /// level, up by the unconnected height. Each insert (family instance or opening) is cut as a
    /// rectangular hole through both side faces, over the span of its box along the wall and in
    /// height; inserts that reach the wall's outline are not cut. Null for a wall that is not straight
    /// or has no width or height.
    /// </summary>
    internal static List<Solid> Solids(Wall wall)
    {
      if (!(wall.Location is LocationCurve lc) || !(lc.Curve is Line line) || wall.Width <= 0) return null;
      XYZ a = line.GetEndPoint(0), b = line.GetEndPoint(1);
      XYZ run = new XYZ(b.X - a.X, b.Y - a.Y, 0);
      XYZ dir = run.Normalize(), ext = wall.Orientation, up = XYZ.BasisZ;
      double length = run.GetLength(), half = wall.Width / 2;
      double bottom = a.Z + Value(wall, BuiltInParameter.WALL_BASE_OFFSET);
      Level topLevel = wall.Document.GetElement(wall.get_Parameter(BuiltInParameter.WALL_HEIGHT_TYPE)?.AsElementId()) as Level;
      double top = topLevel != null ? topLevel.Elevation + Value(wall, BuiltInParameter.WALL_TOP_OFFSET)
        : bottom + Value(wall, BuiltInParameter.WALL_USER_HEIGHT_PARAM);
      if (top - bottom <= 1e-9) return null;

      XYZ origin = new XYZ(a.X, a.Y, 0);
      XYZ P(double u, double s, double z) => origin + dir * u + ext * s + up * z;

      var holes = new List<double[]>();
      foreach (ElementId id in wall.FindInserts(true, false, false, false))
      {
        Element insert = wall.Document.GetElement(id);
        IList<XYZ> corners = insert is Opening o && o.IsRectBoundary ? o.BoundaryRect
          : insert.get_BoundingBox(null) is BoundingBoxXYZ box ? new List<XYZ> { box.Min, box.Max } : null;
        if (corners == null) continue;
        double u0 = corners.Min(p => (p - origin).DotProduct(dir)), u1 = corners.Max(p => (p - origin).DotProduct(dir));
        double z0 = corners.Min(p => p.Z), z1 = corners.Max(p => p.Z);
        if (u0 > 1e-9 && u1 < length - 1e-9 && z0 > bottom + 1e-9 && z1 < top - 1e-9 && u1 - u0 > 1e-9 && z1 - z0 > 1e-9)
          holes.Add(new[] { u0, u1, z0, z1 });
      }

      List<XYZ> Side(double s, double u0, double u1, double z0, double z1) => new List<XYZ> { P(u0, s, z0), P(u1, s, z0), P(u1, s, z1), P(u0, s, z1) };
      var faces = new List<Face>();
      foreach (double s in new[] { half, -half })
      {
        XYZ normal = ext * Math.Sign(s);
        var loops = new List<IList<XYZ>> { Oriented(Side(s, 0, length, bottom, top), normal) };
        loops.AddRange(holes.Select(h => Oriented(Side(s, h[0], h[1], h[2], h[3]), normal.Negate())));
        faces.Add(new PlanarFace(loops.ToArray()) { referenceKey = s > 0 ? ShellLayerType.Exterior.ToString() : ShellLayerType.Interior.ToString() });
      }
      XYZ[] Across(Func<double, XYZ> at) => new[] { at(half), at(-half) };
      faces.Add(Box(Across(s => P(0, s, bottom)).Concat(Across(s => P(0, s, top)).Reverse()), dir.Negate()));
      faces.Add(Box(Across(s => P(length, s, bottom)).Concat(Across(s => P(length, s, top)).Reverse()), dir));
      faces.Add(Box(Across(s => P(0, s, bottom)).Concat(Across(s => P(length, s, bottom)).Reverse()), up.Negate()));
      faces.Add(Box(Across(s => P(0, s, top)).Concat(Across(s => P(length, s, top)).Reverse()), up));
      foreach (double[] h in holes)
      {
        faces.Add(Box(Across(s => P(h[0], s, h[2])).Concat(Across(s => P(h[0], s, h[3])).Reverse()), dir));
        faces.Add(Box(Across(s => P(h[1], s, h[2])).Concat(Across(s => P(h[1], s, h[3])).Reverse()), dir.Negate()));
        faces.Add(Box(Across(s => P(h[0], s, h[2])).Concat(Across(s => P(h[1], s, h[2])).Reverse()), up));
        faces.Add(Box(Across(s => P(h[0], s, h[3])).Concat(Across(s => P(h[1], s, h[3])).Reverse()), up.Negate()));
      }
      return new List<Solid> { new Solid(faces) };
    }

    private static double Value(Wall wall, BuiltInParameter id) { return wall.get_Parameter(id)?.AsDouble() ?? 0; }

    private static PlanarFace Box(IEnumerable<XYZ> loop, XYZ normal) { return new PlanarFace(Oriented(loop.ToList(), normal)); }

    /// <summary>The loop, reversed when it does not run counterclockwise about the normal.</summary>
    private static IList<XYZ> Oriented(List<XYZ> loop, XYZ normal)
    {
      XYZ n = XYZ.Zero;
      for (int i = 0; i < loop.Count; i++) n += loop[i].CrossProduct(loop[(i + 1) % loop.Count]);
      if (n.DotProduct(normal) < 0) loop.Reverse();
      return loop;
    }
  }
}
