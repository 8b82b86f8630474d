// Stand-in of the Revit API (GeometryCreationUtilities, Frame, CurveLoop, and solid containment and intersection): what the parts build and test solids with.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
  public class Frame
  {
    public Frame(XYZ origin, XYZ basisX, XYZ basisY, XYZ basisZ)
    {
      Origin = origin; BasisX = basisX; BasisY = basisY; BasisZ = basisZ;
    }

    public XYZ Origin { get; }
    public XYZ BasisX { get; }
    public XYZ BasisY { get; }
    public XYZ BasisZ { get; }
  }

  public class CurveLoop : IEnumerable<Curve>
  {
    private readonly List<Curve> _curves = new List<Curve>();
    public void Append(Curve curve) => _curves.Add(curve);
    public IEnumerator<Curve> GetEnumerator() => _curves.GetEnumerator();
    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
  }

  public static class GeometryCreationUtilities
  {
    private const int Steps = 16;

    /// <summary>
    /// The side faces swept by the loops' curves along the direction: a plane for a line, a cylinder
    /// for an arc swept along its normal. Only a loop of lines also gets its two caps.
    /// </summary>
    public static Solid CreateExtrusionGeometry(IList<CurveLoop> profileLoops, XYZ extrusionDir, double extrusionDist)
    {
      XYZ move = extrusionDir.Normalize() * extrusionDist;
      var faces = new List<Face>();
      foreach (CurveLoop loop in profileLoops)
      {
        foreach (Curve c in loop)
        {
          if (c is Line)
            faces.Add(new PlanarFace(new List<XYZ> { c.GetEndPoint(0), c.GetEndPoint(1), c.GetEndPoint(1) + move, c.GetEndPoint(0) + move }));
          else if (c is Arc arc && Math.Abs(Math.Abs(arc.Normal.DotProduct(extrusionDir.Normalize())) - 1) < 1e-9)
          {
            bool along = arc.Normal.DotProduct(extrusionDir) > 0;
            double s = arc.GetEndParameter(0), e = arc.GetEndParameter(1);
            faces.Add(along ? new CylindricalFace(arc.Center, arc.Normal, arc.XDirection, arc.Radius, s, e, 0, extrusionDist)
              : new CylindricalFace(arc.Center, arc.Normal.Negate(), arc.XDirection, arc.Radius, -e, -s, 0, extrusionDist));
          }
          else
            throw new NotSupportedException("Only lines and arcs swept along their normal are modelled.");
        }
        if (loop.All(c => c is Line))
        {
          List<XYZ> points = loop.Select(c => c.GetEndPoint(0)).ToList();
          faces.Add(new PlanarFace(points));
          faces.Add(new PlanarFace(points.Select(p => p + move).Reverse().ToList()));
        }
      }
      return new Solid(faces);
    }

    /// <summary>
    /// The profile loops (in the frame's XZ half-plane) turned about the frame's Z axis from the
    /// start to the end angle, as planar faces between the tessellated profile's points at
    /// 16 steps a turn; a partial turn is closed by the profile at both ends. Faces face away
    /// from the solid's middle, so the profile must give a convex solid.
    /// </summary>
    public static Solid CreateRevolvedGeometry(Frame coordinateFrame, IList<CurveLoop> profileLoops, double startAngle, double endAngle)
    {
      var faces = new List<List<XYZ>>();
      bool fullTurn = Math.Abs(endAngle - startAngle) >= 2 * Math.PI - 1e-9;
      int steps = Math.Max(1, (int)Math.Ceiling(Steps * Math.Abs(endAngle - startAngle) / (2 * Math.PI)));
      foreach (CurveLoop loop in profileLoops)
      {
        List<XYZ> profile = loop.SelectMany(c => c.Tessellate().Take(c.Tessellate().Count - 1)).ToList();
        Func<int, List<XYZ>> turned = i => profile.Select(p => Turn(coordinateFrame, p, startAngle + (endAngle - startAngle) * i / steps)).ToList();
        for (int i = 0; i < steps; i++)
        {
          List<XYZ> a = turned(i), b = turned(i + 1);
          for (int j = 0; j < profile.Count; j++)
          {
            int k = (j + 1) % profile.Count;
            faces.Add(Distinct(new List<XYZ> { a[j], b[j], b[k], a[k] }));
          }
        }
        if (!fullTurn)
        {
          faces.Add(turned(0));
          faces.Add(turned(steps));
        }
      }
      faces.RemoveAll(f => f.Count < 3);
      XYZ middle = faces.SelectMany(f => f).Aggregate(XYZ.Zero, (s, p) => s + p) / faces.Sum(f => f.Count);
      foreach (List<XYZ> f in faces)
      {
        XYZ n = XYZ.Zero;
        for (int i = 0; i < f.Count; i++)
          n += f[i].CrossProduct(f[(i + 1) % f.Count]);
        XYZ c = f.Aggregate(XYZ.Zero, (s, p) => s + p) / f.Count;
        if (n.DotProduct(c - middle) < 0)
          f.Reverse();
      }
      return new Solid(faces);
    }

    private static XYZ Turn(Frame frame, XYZ point, double angle)
    {
      return Transform.CreateRotationAtPoint(frame.BasisZ, angle, frame.Origin).OfPoint(point);
    }

    private static List<XYZ> Distinct(List<XYZ> points)
    {
      var result = new List<XYZ>();
      foreach (XYZ p in points)
        if (!result.Any(r => r.IsAlmostEqualTo(p)))
          result.Add(p);
      return result;
    }
  }

  public partial class Solid
  {
    private static readonly XYZ RayDirection = new XYZ(0.5773, 0.3141, 0.7539).Normalize();

    /// <summary>The point is inside or on the solid: a ray from it crosses the faces an odd number of times.</summary>
    internal bool Contains(XYZ point)
    {
      var faces = Faces.Cast<Face>().ToList();
      if (faces.Any(f => f.Project(point)?.Distance < 1e-9))
        return true;
      Line ray = Line.CreateBound(point, point + RayDirection * 1e5);
      int hits = 0;
      foreach (Face f in faces)
      {
        f.Intersect(ray, out IntersectionResultArray results);
        hits += results.Size;
      }
      return hits % 2 == 1;
    }

    /// <summary>The solids share volume or boundary: a vertex of one lies in the other, or an edge of one crosses a face of the other.</summary>
    internal bool Intersects(Solid other)
    {
      return Vertices().Any(other.Contains) || other.Vertices().Any(Contains) || EdgesCross(other) || other.EdgesCross(this);
    }

    private IEnumerable<XYZ> Vertices() => Edges.Cast<Edge>().Select(e => e.AsCurve().GetEndPoint(0));

    private bool EdgesCross(Solid other)
    {
      return Edges.Cast<Edge>().Any(e => other.Faces.Cast<Face>().Any(f =>
      {
        f.Intersect(e.AsCurve(), out IntersectionResultArray results);
        return !results.IsEmpty;
      }));
    }
  }
}
