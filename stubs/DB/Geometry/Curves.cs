// Stand-in of the Revit API (Autodesk.Revit.DB curves and intersection results): only the members the parts call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
  public partial class GeometryObject { }

  public enum SetComparisonResult { Disjoint, Overlap, Subset, Superset, Equal }

  public partial class IntersectionResult
  {
    public XYZ XYZPoint { get; internal set; }
    public UV UVPoint { get; internal set; }
    public double Parameter { get; internal set; }
    public double Distance { get; internal set; }
  }

  public partial class IntersectionResultArray : IEnumerable
  {
    private readonly List<IntersectionResult> _items = new List<IntersectionResult>();
    public int Size => _items.Count;
    public bool IsEmpty => _items.Count == 0;
    public IntersectionResult this[int index] => _items[index];
    internal void Append(IntersectionResult r) => _items.Add(r);
    public IEnumerator GetEnumerator() => _items.GetEnumerator();
  }

  public abstract partial class Curve : GeometryObject
  {
    internal const double Tol = 1e-9;
    protected double _start, _end;

    public bool IsBound { get; protected set; }
    public virtual bool IsCyclic => false;

    /// <summary>Point at a raw (not normalised) parameter.</summary>
    internal abstract XYZ At(double t);
    /// <summary>Raw parameter of the point's nearest foot on the unbounded curve.</summary>
    internal abstract double ParameterOf(XYZ p);
    /// <summary>Length per unit of raw parameter.</summary>
    internal abstract double Scale { get; }
    internal abstract Curve Copy();
    public abstract Curve CreateTransformed(Transform transform);
    public abstract Curve CreateOffset(double offsetDist, XYZ referenceVector);

    public XYZ Evaluate(double parameter, bool normalized)
    {
      return At(normalized ? _start + parameter * (_end - _start) : parameter);
    }

    public XYZ GetEndPoint(int index)
    {
      if (!IsBound)
        throw new InvalidOperationException("The curve is unbound.");
      return At(index == 0 ? _start : _end);
    }

    public double GetEndParameter(int index) => index == 0 ? _start : _end;

    public double Length => IsBound ? Math.Abs(_end - _start) * Scale : double.PositiveInfinity;
    public double ApproximateLength => Length;

    public void MakeUnbound() => IsBound = false;

    public void MakeBound(double start, double end)
    {
      _start = start; _end = end; IsBound = true;
    }

    public Curve Clone() => Copy();

    internal bool InRange(double t) => !IsBound || (t >= Math.Min(_start, _end) - Tol / Scale && t <= Math.Max(_start, _end) + Tol / Scale);

    public IList<XYZ> Tessellate()
    {
      int n = this is Line ? 1 : Math.Max(2, (int)Math.Ceiling(Math.Abs(_end - _start) / (Math.PI / 36)));
      var points = new List<XYZ>();
      for (int i = 0; i <= n; i++)
        points.Add(At(_start + (_end - _start) * i / n));
      return points;
    }

    public IntersectionResult Project(XYZ point)
    {
      double t = ParameterOf(point);
      if (!InRange(t))
        t = At(_start).DistanceTo(point) <= At(_end).DistanceTo(point) ? _start : _end;
      XYZ p = At(t);
      return new IntersectionResult { XYZPoint = p, Parameter = t, Distance = p.DistanceTo(point) };
    }

    public SetComparisonResult Intersect(Curve curve) => Intersect(curve, out _);

    public SetComparisonResult Intersect(Curve curve, out IntersectionResultArray resultArray)
    {
      resultArray = new IntersectionResultArray();
      if (this is Line l1 && curve is Line l2)
        return IntersectLines(l1, l2, resultArray);
      Line line = this as Line ?? curve as Line;
      Arc arc = this as Arc ?? curve as Arc;
      // Only a line paired with a line or an arc is handled here, and any other pair throws
      // NotSupportedException. Revit's Curve.Intersect also accepts arc-arc pairs and other curve
      // types.
      if (line == null || arc == null)
        throw new NotSupportedException("Only line-line and line-arc intersections are modelled.");
      foreach (XYZ p in arc.LinePoints(line))
        resultArray.Append(new IntersectionResult { XYZPoint = p, Parameter = ParameterOf(p) });
      return resultArray.IsEmpty ? SetComparisonResult.Disjoint : SetComparisonResult.Overlap;
    }

    private static SetComparisonResult IntersectLines(Line a, Line b, IntersectionResultArray results)
    {
      XYZ d1 = a.Direction, d2 = b.Direction, w = a.Origin - b.Origin;
      XYZ cross = d1.CrossProduct(d2);
      if (cross.GetLength() < Tol)
      {
        if (w.CrossProduct(d1).GetLength() > Tol)
          return SetComparisonResult.Disjoint;
        // Collinear: compare the parameter spans on a.
        double a0 = a.IsBound ? Math.Min(a._start, a._end) : double.NegativeInfinity, a1 = a.IsBound ? Math.Max(a._start, a._end) : double.PositiveInfinity;
        double b0 = double.NegativeInfinity, b1 = double.PositiveInfinity;
        if (b.IsBound)
        {
          double s = a.ParameterOf(b.GetEndPoint(0)), e = a.ParameterOf(b.GetEndPoint(1));
          b0 = Math.Min(s, e); b1 = Math.Max(s, e);
        }
        bool same0 = a0 == b0 || Math.Abs(a0 - b0) < Tol, same1 = a1 == b1 || Math.Abs(a1 - b1) < Tol;
        if (same0 && same1) return SetComparisonResult.Equal;
        if (b1 < a0 - Tol || a1 < b0 - Tol) return SetComparisonResult.Disjoint;
        if (Math.Abs(b1 - a0) < Tol || Math.Abs(a1 - b0) < Tol)
        {
          XYZ touch = a.At(Math.Abs(b1 - a0) < Tol ? a0 : a1);
          results.Append(new IntersectionResult { XYZPoint = touch, Parameter = a.ParameterOf(touch) });
          return SetComparisonResult.Overlap;
        }
        if (a0 >= b0 - Tol && a1 <= b1 + Tol) return SetComparisonResult.Subset;
        if (b0 >= a0 - Tol && b1 <= a1 + Tol) return SetComparisonResult.Superset;
        return SetComparisonResult.Overlap;
      }
      // Closest points of the two carrier lines.
      double dd = d1.DotProduct(d2), e1 = d1.DotProduct(w), e2 = d2.DotProduct(w), den = 1 - dd * dd;
      double t1 = (dd * e2 - e1) / den, t2 = (e2 - dd * e1) / den;
      XYZ p1 = a.Origin + d1 * t1, p2 = b.Origin + d2 * t2;
      if (p1.DistanceTo(p2) > Tol || !a.InRange(t1) || !b.InRange(t2))
        return SetComparisonResult.Disjoint;
      results.Append(new IntersectionResult { XYZPoint = p1, Parameter = t1 });
      return SetComparisonResult.Overlap;
    }
  }

  public partial class Line : Curve
  {
    private Line(XYZ origin, XYZ direction)
    {
      Origin = origin; Direction = direction;
    }

    public XYZ Origin { get; }
    public XYZ Direction { get; }

    public static Line CreateBound(XYZ endpoint1, XYZ endpoint2)
    {
      double length = endpoint1.DistanceTo(endpoint2);
      // Revit rejects segments shorter than the application's short-curve tolerance, a larger
      // bound than this one. Lines that pass here can still be refused by Revit.
      if (length < 1e-6)
        throw new ArgumentException("The curve length is too small.");
      var l = new Line(endpoint1, (endpoint2 - endpoint1) / length);
      l.MakeBound(0, length);
      return l;
    }

    public static Line CreateUnbound(XYZ origin, XYZ direction)
    {
      if (direction.IsZeroLength())
        throw new ArgumentException("The direction is zero length.");
      return new Line(origin, direction.Normalize());
    }

    internal override XYZ At(double t) => Origin + Direction * t;
    internal override double ParameterOf(XYZ p) => (p - Origin).DotProduct(Direction);
    internal override double Scale => 1;

    internal override Curve Copy()
    {
      var l = new Line(Origin, Direction);
      l._start = _start; l._end = _end; l.IsBound = IsBound;
      return l;
    }

    public override Curve CreateTransformed(Transform transform)
    {
      var l = new Line(transform.OfPoint(Origin), transform.OfVector(Direction));
      l._start = _start; l._end = _end; l.IsBound = IsBound;
      return l;
    }

    public override Curve CreateOffset(double offsetDist, XYZ referenceVector)
    {
      var l = new Line(Origin + Direction.CrossProduct(referenceVector).Normalize() * offsetDist, Direction);
      l._start = _start; l._end = _end; l.IsBound = IsBound;
      return l;
    }
  }

  public partial class Arc : Curve
  {
    private Arc(XYZ center, double radius, XYZ xDirection, XYZ yDirection, double start, double end)
    {
      Center = center; Radius = radius; XDirection = xDirection; YDirection = yDirection;
      MakeBound(start, end);
    }

    public XYZ Center { get; }
    public double Radius { get; }
    public XYZ XDirection { get; }
    public XYZ YDirection { get; }
    public XYZ Normal => XDirection.CrossProduct(YDirection);
    public override bool IsCyclic => true;

    public static Arc Create(XYZ center, double radius, double startAngle, double endAngle, XYZ xAxis, XYZ yAxis)
    {
      // The axes are only normalized. Unlike Revit, which throws for axes that are not
      // perpendicular, this stub accepts any pair.
      return new Arc(center, radius, xAxis.Normalize(), yAxis.Normalize(), startAngle, endAngle);
    }

    /// <summary>Arc from <paramref name="end0"/> through <paramref name="pointOnArc"/> to <paramref name="end1"/>.</summary>
    public static Arc Create(XYZ end0, XYZ end1, XYZ pointOnArc)
    {
      XYZ a = end1 - end0, b = pointOnArc - end0, axb = a.CrossProduct(b);
      if (axb.GetLength() < 1e-9)
        throw new ArgumentException("The points are collinear.");
      XYZ center = end0 + (b * a.DotProduct(a) - a * b.DotProduct(b)).CrossProduct(axb) / (2 * axb.DotProduct(axb));
      XYZ normal = b.CrossProduct(a).Normalize();
      XYZ x = (end0 - center).Normalize();
      var arc = new Arc(center, end0.DistanceTo(center), x, normal.CrossProduct(x), 0, 0);
      arc._end = arc.AngleOf(end1);
      return arc;
    }

    internal double AngleOf(XYZ p)
    {
      XYZ d = p - Center;
      double t = Math.Atan2(d.DotProduct(YDirection), d.DotProduct(XDirection));
      while (t < _start - Tol) t += 2 * Math.PI;
      while (t >= _start + 2 * Math.PI - Tol) t -= 2 * Math.PI;
      return t;
    }

    internal override XYZ At(double t) => Center + XDirection * (Radius * Math.Cos(t)) + YDirection * (Radius * Math.Sin(t));
    internal override double ParameterOf(XYZ p) => AngleOf(p);
    internal override double Scale => Radius;
    internal override Curve Copy() => new Arc(Center, Radius, XDirection, YDirection, _start, _end);

    public override Curve CreateTransformed(Transform transform)
    {
      return new Arc(transform.OfPoint(Center), Radius, transform.OfVector(XDirection), transform.OfVector(YDirection), _start, _end);
    }

    public override Curve CreateOffset(double offsetDist, XYZ referenceVector)
    {
      double r = Radius + Math.Sign(referenceVector.DotProduct(Normal)) * offsetDist;
      return new Arc(Center, r, XDirection, YDirection, _start, _end);
    }

    /// <summary>Points where the line meets this arc, within both bounds.</summary>
    internal List<XYZ> LinePoints(Line line)
    {
      var found = new List<XYZ>();
      XYZ n = Normal, o = line.Origin - Center, d = line.Direction;
      var ts = new List<double>();
      if (Math.Abs(d.DotProduct(n)) > Tol)
        ts.Add(-o.DotProduct(n) / d.DotProduct(n));
      else if (Math.Abs(o.DotProduct(n)) < Tol)
      {
        double b = o.DotProduct(d), c = o.DotProduct(o) - Radius * Radius, disc = b * b - c;
        if (disc >= -Tol)
        {
          double s = Math.Sqrt(Math.Max(0, disc));
          ts.Add(-b - s);
          if (s > Tol) ts.Add(-b + s);
        }
      }
      foreach (double t in ts)
      {
        XYZ p = line.Origin + d * t;
        if (Math.Abs(p.DistanceTo(Center) - Radius) < 1e-6 && line.InRange(t) && AngleOf(p) <= _end + Tol)
          found.Add(p);
      }
      return found;
    }
  }

  public partial class CurveArray : IEnumerable
  {
    private readonly List<Curve> _items = new List<Curve>();
    public int Size => _items.Count;
    public bool IsEmpty => _items.Count == 0;
    public Curve this[int index] => _items[index];
    public void Append(Curve curve) => _items.Add(curve);
    public IEnumerator GetEnumerator() => _items.GetEnumerator();
  }
}
