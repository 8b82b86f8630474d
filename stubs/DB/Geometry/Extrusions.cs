// Stand-in of the Revit API (curve loops and extrusions): only the members the parts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
  public class CurveLoop : IEnumerable<Curve>
  {
    private readonly List<Curve> curves;
    private CurveLoop(IEnumerable<Curve> curves) { this.curves = curves.ToList(); }

    /// <summary>The curves must meet end to start, the last back at the first.</summary>
    public static CurveLoop Create(IList<Curve> curves)
    {
      for (int i = 0; i < curves.Count; i++)
        if (!curves[i].GetEndPoint(1).IsAlmostEqualTo(curves[(i + 1) % curves.Count].GetEndPoint(0), 1e-6))
          throw new ArgumentException("The curves do not form a closed loop.");
      return new CurveLoop(curves);
    }

    public IEnumerator<Curve> GetEnumerator() { return curves.GetEnumerator(); }
    IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
  }

  public static class GeometryCreationUtilities
  {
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
  }
}
