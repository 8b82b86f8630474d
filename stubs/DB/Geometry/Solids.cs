// Stand-in of the Revit API (Autodesk.Revit.DB edges, faces, solids and geometry containers): only the members the parts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
  public enum ViewDetailLevel { Undefined, Coarse, Medium, Fine }

  public partial class Options
  {
    public bool ComputeReferences { get; set; }
    public bool IncludeNonVisibleObjects { get; set; }
    public ViewDetailLevel DetailLevel { get; set; }
  }

  public partial class Edge : GeometryObject
  {
    private readonly Curve _curve;
    public Edge(Curve curve) { _curve = curve; }
    public Curve AsCurve() => _curve.Clone();
    public double ApproximateLength => _curve.Length;
  }

  /// <summary>Shared list behaviour of the Revit arrays (non-generic enumeration, Size, indexer).</summary>
  public abstract partial class GeometryArray<T> : IEnumerable
  {
    private readonly List<T> _items = new List<T>();
    public int Size => _items.Count;
    public bool IsEmpty => _items.Count == 0;
    public T this[int index] => _items[index];
    public void Append(T item) => _items.Add(item);
    public IEnumerator GetEnumerator() => _items.GetEnumerator();
  }

  public partial class EdgeArray : GeometryArray<Edge> { }
  public partial class EdgeArrayArray : GeometryArray<EdgeArray> { }
  public partial class FaceArray : GeometryArray<Face> { }

  public abstract partial class Face : GeometryObject
  {
    public EdgeArrayArray EdgeLoops { get; } = new EdgeArrayArray();
    public abstract double Area { get; }
    public abstract XYZ Evaluate(UV params0);
    public abstract bool IsInside(UV point);
    public abstract XYZ ComputeNormal(UV point);
    /// <summary>Surface coordinates of the nearest surface point, ignoring the boundary.</summary>
    internal abstract UV ToUV(XYZ point);
    /// <summary>Parameters on the line where it meets the unbounded surface, or null when the line lies in it.</summary>
    internal abstract List<double> LineHits(Line line);

    protected void AddLoop(IEnumerable<Curve> curves)
    {
      var loop = new EdgeArray();
      foreach (Curve c in curves)
        loop.Append(new Edge(c));
      EdgeLoops.Append(loop);
    }

    public IntersectionResult Project(XYZ point)
    {
      UV uv = ToUV(point);
      if (!IsInside(uv))
        return null;
      XYZ p = Evaluate(uv);
      return new IntersectionResult { XYZPoint = p, UVPoint = uv, Distance = p.DistanceTo(point) };
    }

    public SetComparisonResult Intersect(Curve curve) => Intersect(curve, out _);

    /// <summary>Lines exactly; other curves through their tessellation. A curve lying in the face is a Subset when all of it is inside.</summary>
    public SetComparisonResult Intersect(Curve curve, out IntersectionResultArray results)
    {
      results = new IntersectionResultArray();
      var lines = new List<Line>();
      if (curve is Line line)
        lines.Add(line);
      else
      {
        IList<XYZ> pts = curve.Tessellate();
        for (int i = 1; i < pts.Count; i++)
          lines.Add(Line.CreateBound(pts[i - 1], pts[i]));
      }
      bool lying = false, allInside = true;
      foreach (Line l in lines)
      {
        List<double> hits = LineHits(l);
        if (hits == null)
        {
          lying = true;
          if (!l.IsBound)
            return SetComparisonResult.Overlap;
          for (int i = 0; i <= 8; i++)
            allInside &= IsInside(ToUV(l.Evaluate(i / 8.0, true)));
          continue;
        }
        foreach (double t in hits.Where(l.InRange))
        {
          XYZ p = l.Evaluate(t, false);
          UV uv = ToUV(p);
          if (IsInside(uv) && !results.Cast<IntersectionResult>().Any(r => r.XYZPoint.IsAlmostEqualTo(p, 1e-6)))
            results.Append(new IntersectionResult { XYZPoint = p, UVPoint = uv, Parameter = curve.ParameterOf(p) });
        }
      }
      if (lying && allInside)
        return SetComparisonResult.Subset;
      return results.IsEmpty && !lying ? SetComparisonResult.Disjoint : SetComparisonResult.Overlap;
    }
  }

  public partial class PlanarFace : Face
  {
    /// <summary>A planar face bounded by closed polygons: the first is the outer loop (counterclockwise about the normal), any further ones are holes.</summary>
    public PlanarFace(params IList<XYZ>[] loops)
    {
      IList<XYZ> outer = loops[0];
      XYZ n = XYZ.Zero;
      for (int i = 0; i < outer.Count; i++)
        n += outer[i].CrossProduct(outer[(i + 1) % outer.Count]);
      FaceNormal = n.Normalize();
      Origin = outer[0];
      XVector = (outer[1] - outer[0]).Normalize();
      YVector = FaceNormal.CrossProduct(XVector);
      foreach (IList<XYZ> loop in loops)
        AddLoop(loop.Select((p, i) => (Curve)Line.CreateBound(p, loop[(i + 1) % loop.Count])));
    }

    public XYZ FaceNormal { get; }
    public XYZ Origin { get; }
    public XYZ XVector { get; }
    public XYZ YVector { get; }

    private IEnumerable<List<UV>> Polygons()
    {
      foreach (EdgeArray loop in EdgeLoops)
        yield return loop.Cast<Edge>().Select(e => ToUV(e.AsCurve().GetEndPoint(0))).ToList();
    }

    public override double Area => Math.Abs(Polygons().Sum(poly =>
      poly.Select((p, i) => p.U * poly[(i + 1) % poly.Count].V - poly[(i + 1) % poly.Count].U * p.V).Sum() / 2));

    public override XYZ Evaluate(UV params0) => Origin + XVector * params0.U + YVector * params0.V;
    public override XYZ ComputeNormal(UV point) => FaceNormal;

    internal override UV ToUV(XYZ point)
    {
      XYZ d = point - Origin;
      return new UV(d.DotProduct(XVector), d.DotProduct(YVector));
    }

    /// <summary>Even-odd test over all loops; points on the boundary count as inside.</summary>
    public override bool IsInside(UV point)
    {
      bool inside = false;
      foreach (List<UV> poly in Polygons())
      {
        for (int i = 0, j = poly.Count - 1; i < poly.Count; j = i++)
        {
          UV a = poly[j], b = poly[i];
          double cross = (b.U - a.U) * (point.V - a.V) - (b.V - a.V) * (point.U - a.U);
          double dot = (point.U - a.U) * (b.U - a.U) + (point.V - a.V) * (b.V - a.V);
          double len2 = (b.U - a.U) * (b.U - a.U) + (b.V - a.V) * (b.V - a.V);
          if (Math.Abs(cross) <= 1e-9 * Math.Max(1, Math.Sqrt(len2)) && dot >= -1e-9 && dot <= len2 + 1e-9)
            return true;
          if ((a.V > point.V) != (b.V > point.V) && point.U < a.U + (point.V - a.V) * (b.U - a.U) / (b.V - a.V))
            inside = !inside;
        }
      }
      return inside;
    }

    internal override List<double> LineHits(Line line)
    {
      double dn = line.Direction.DotProduct(FaceNormal), dist = (Origin - line.Origin).DotProduct(FaceNormal);
      if (Math.Abs(dn) < 1e-9)
        return Math.Abs(dist) < 1e-9 ? null : new List<double>();
      return new List<double> { dist / dn };
    }
  }

  public partial class CylindricalFace : Face
  {
    private readonly double _radius, _a0, _a1, _h0, _h1;
    private readonly XYZ _x, _y;

    /// <summary>The part of the cylinder about <paramref name="axis"/> through <paramref name="origin"/> between the angles (from <paramref name="xDirection"/>, counterclockwise about the axis) and the heights along the axis.</summary>
    public CylindricalFace(XYZ origin, XYZ axis, XYZ xDirection, double radius, double startAngle, double endAngle, double bottom, double top)
    {
      Origin = origin; Axis = axis.Normalize(); _x = xDirection.Normalize(); _y = Axis.CrossProduct(_x);
      _radius = radius; _a0 = startAngle; _a1 = endAngle; _h0 = bottom; _h1 = top;
      XYZ P(double a, double h) => Evaluate(new UV(a, h));
      double mid = (_a0 + _a1) / 2;
      AddLoop(new Curve[]
      {
        Arc.Create(P(_a0, _h0), P(_a1, _h0), P(mid, _h0)),
        Line.CreateBound(P(_a1, _h0), P(_a1, _h1)),
        Arc.Create(P(_a1, _h1), P(_a0, _h1), P(mid, _h1)),
        Line.CreateBound(P(_a0, _h1), P(_a0, _h0)),
      });
    }

    public XYZ Origin { get; }
    public XYZ Axis { get; }
    /// <summary>Radius vectors: index 0 along the x direction, 1 along the y direction.</summary>
    public XYZ get_Radius(int index) => (index == 0 ? _x : _y) * _radius;

    public override double Area => _radius * (_a1 - _a0) * (_h1 - _h0);

    public override XYZ Evaluate(UV params0) => Origin + _x * (_radius * Math.Cos(params0.U)) + _y * (_radius * Math.Sin(params0.U)) + Axis * params0.V;
    public override XYZ ComputeNormal(UV point) => _x * Math.Cos(point.U) + _y * Math.Sin(point.U);

    internal override UV ToUV(XYZ point)
    {
      XYZ d = point - Origin;
      double a = Math.Atan2(d.DotProduct(_y), d.DotProduct(_x));
      while (a < _a0 - 1e-9) a += 2 * Math.PI;
      return new UV(a, d.DotProduct(Axis));
    }

    public override bool IsInside(UV point)
    {
      return point.U >= _a0 - 1e-9 && point.U <= _a1 + 1e-9 && point.V >= _h0 - 1e-9 && point.V <= _h1 + 1e-9;
    }

    internal override List<double> LineHits(Line line)
    {
      XYZ o = line.Origin - Origin, d = line.Direction;
      double px = o.DotProduct(_x), py = o.DotProduct(_y), dx = d.DotProduct(_x), dy = d.DotProduct(_y);
      double a = dx * dx + dy * dy, b = px * dx + py * dy, c = px * px + py * py - _radius * _radius;
      if (a < 1e-12)
        return Math.Abs(c) < 1e-9 ? null : new List<double>();
      double disc = b * b - a * c;
      if (disc < 0)
        return new List<double>();
      double s = Math.Sqrt(disc);
      return new List<double> { (-b - s) / a, (-b + s) / a };
    }
  }

  public abstract partial class HermiteFace : Face { }
  public abstract partial class RuledFace : Face { }

  public partial class Solid : GeometryObject
  {
    /// <summary>A closed solid bounded by planar faces whose normals point outward.</summary>
    public Solid(IEnumerable<Face> faces)
    {
      // Revit offers no public Solid constructor. There, solids come from element geometry or from
      // GeometryCreationUtilities.
      foreach (Face f in faces)
        Faces.Append(f);
      foreach (Face f in faces)
        foreach (EdgeArray loop in f.EdgeLoops)
          foreach (Edge e in loop)
          {
            Curve c = e.AsCurve();
            if (!Edges.Cast<Edge>().Any(x => SameEnds(x.AsCurve(), c)))
              Edges.Append(e);
          }
    }

    public FaceArray Faces { get; } = new FaceArray();
    public EdgeArray Edges { get; } = new EdgeArray();

    public double Volume => Tetrahedra().Sum(t => t.Item1);
    public double SurfaceArea => Faces.Cast<Face>().Sum(f => f.Area);

    public XYZ ComputeCentroid()
    {
      var tets = Tetrahedra().ToList();
      XYZ sum = XYZ.Zero;
      foreach (var t in tets)
        sum += t.Item2 * t.Item1;
      return sum / tets.Sum(t => t.Item1);
    }

    private static bool SameEnds(Curve a, Curve b)
    {
      XYZ a0 = a.GetEndPoint(0), a1 = a.GetEndPoint(1), b0 = b.GetEndPoint(0), b1 = b.GetEndPoint(1);
      return (a0.IsAlmostEqualTo(b0) && a1.IsAlmostEqualTo(b1)) || (a0.IsAlmostEqualTo(b1) && a1.IsAlmostEqualTo(b0));
    }

    /// <summary>Signed volume and centroid of the tetrahedra from the world origin to each loop's fan triangles.</summary>
    private IEnumerable<Tuple<double, XYZ>> Tetrahedra()
    {
      foreach (Face f in Faces)
        foreach (EdgeArray loop in f.EdgeLoops)
        {
          List<XYZ> pts = loop.Cast<Edge>().SelectMany(e => e.AsCurve().Tessellate().Take(e.AsCurve().Tessellate().Count - 1)).ToList();
          for (int i = 1; i + 1 < pts.Count; i++)
            yield return Tuple.Create(pts[0].DotProduct(pts[i].CrossProduct(pts[i + 1])) / 6, (pts[0] + pts[i] + pts[i + 1]) / 4);
        }
    }
  }

  public static partial class SolidUtils
  {
    /// <summary>A copy of the solid moved by the transform; the stand-in moves solids of planar faces only.</summary>
    public static Solid CreateTransformed(Solid solid, Transform transform)
    {
      // A solid with any non-planar face throws here. Revit's SolidUtils.CreateTransformed accepts
      // solids whatever their face types.
      return new Solid(solid.Faces.Cast<Face>().Select(f => f is PlanarFace
        ? (Face)new PlanarFace(f.EdgeLoops.Cast<EdgeArray>().Select(l => (IList<XYZ>)l.Cast<Edge>().Select(e => transform.OfPoint(e.AsCurve().GetEndPoint(0))).ToList()).ToArray())
        : throw new NotSupportedException("The stand-in transforms planar faces only.")).ToList());
    }
  }

  public partial class GeometryElement : IEnumerable<GeometryObject>
  {
    private readonly List<GeometryObject> _objects;
    /// <summary>
    /// Revit exposes no public constructor for GeometryElement or GeometryInstance. In Revit, both
    /// are obtained from an element's geometry.
    /// </summary>
    public GeometryElement(IEnumerable<GeometryObject> objects) { _objects = objects.ToList(); }
    public IEnumerator<GeometryObject> GetEnumerator() => _objects.GetEnumerator();
    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
  }

  public partial class GeometryInstance : GeometryObject
  {
    private readonly GeometryElement _symbolGeometry;

    public GeometryInstance(GeometryElement symbolGeometry, Transform transform)
    {
      _symbolGeometry = symbolGeometry; Transform = transform;
    }

    public Transform Transform { get; }
    public GeometryElement GetSymbolGeometry() => _symbolGeometry;
  }
}
