// Stand-in of the Revit API (Autodesk.Revit.DB geometry: points, vectors, transforms, planes, boxes): only the members the parts call.
using System;

namespace Autodesk.Revit.DB
{
  public partial class XYZ
  {
    internal const double Tolerance = 1e-9;

    public XYZ() : this(0, 0, 0) { }

    public XYZ(double x, double y, double z)
    {
      X = x; Y = y; Z = z;
    }

    public double X { get; }
    public double Y { get; }
    public double Z { get; }

    public static XYZ Zero => new XYZ(0, 0, 0);
    public static XYZ BasisX => new XYZ(1, 0, 0);
    public static XYZ BasisY => new XYZ(0, 1, 0);
    public static XYZ BasisZ => new XYZ(0, 0, 1);

    public static XYZ operator +(XYZ a, XYZ b) => new XYZ(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
    public static XYZ operator -(XYZ a, XYZ b) => new XYZ(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
    public static XYZ operator -(XYZ a) => new XYZ(-a.X, -a.Y, -a.Z);
    public static XYZ operator *(XYZ a, double d) => new XYZ(a.X * d, a.Y * d, a.Z * d);
    public static XYZ operator *(double d, XYZ a) => a * d;
    public static XYZ operator /(XYZ a, double d) => new XYZ(a.X / d, a.Y / d, a.Z / d);

    public XYZ Add(XYZ v) => this + v;
    public XYZ Multiply(double d) => this * d;
    public XYZ Negate() => -this;
    public double DotProduct(XYZ v) => X * v.X + Y * v.Y + Z * v.Z;
    public XYZ CrossProduct(XYZ v) => new XYZ(Y * v.Z - Z * v.Y, Z * v.X - X * v.Z, X * v.Y - Y * v.X);
    public double GetLength() => Math.Sqrt(DotProduct(this));
    public bool IsZeroLength() => GetLength() < Tolerance;
    public double DistanceTo(XYZ p) => (this - p).GetLength();

    public XYZ Normalize()
    {
      double l = GetLength();
      return l < Tolerance ? Zero : this / l;
    }

    public bool IsAlmostEqualTo(XYZ p) => IsAlmostEqualTo(p, Tolerance);

    public bool IsAlmostEqualTo(XYZ p, double tolerance)
    {
      return Math.Abs(X - p.X) <= tolerance && Math.Abs(Y - p.Y) <= tolerance && Math.Abs(Z - p.Z) <= tolerance;
    }

    /// <summary>Unsigned angle in [0, PI].</summary>
    public double AngleTo(XYZ v)
    {
      double c = Normalize().DotProduct(v.Normalize());
      return Math.Acos(Math.Max(-1, Math.Min(1, c)));
    }

    /// <summary>Angle from this vector to <paramref name="right"/>, counterclockwise about <paramref name="normal"/>, in [0, 2PI).</summary>
    public double AngleOnPlaneTo(XYZ right, XYZ normal)
    {
      XYZ n = normal.Normalize();
      XYZ a = this - n * DotProduct(n);
      XYZ b = right - n * right.DotProduct(n);
      double angle = Math.Atan2(n.DotProduct(a.CrossProduct(b)), a.DotProduct(b));
      return angle < 0 ? angle + 2 * Math.PI : angle;
    }

    public override string ToString() => $"({X:F9}, {Y:F9}, {Z:F9})";
  }

  public partial class UV
  {
    public UV(double u, double v)
    {
      U = u; V = v;
    }

    public double U { get; }
    public double V { get; }
  }

  public partial class Transform
  {
    public Transform(Transform source)
    {
      Origin = source.Origin; BasisX = source.BasisX; BasisY = source.BasisY; BasisZ = source.BasisZ;
    }

    private Transform(XYZ origin, XYZ x, XYZ y, XYZ z)
    {
      Origin = origin; BasisX = x; BasisY = y; BasisZ = z;
    }

    public XYZ Origin { get; set; }
    public XYZ BasisX { get; set; }
    public XYZ BasisY { get; set; }
    public XYZ BasisZ { get; set; }

    public static Transform Identity => new Transform(XYZ.Zero, XYZ.BasisX, XYZ.BasisY, XYZ.BasisZ);

    public static Transform CreateTranslation(XYZ v) => new Transform(v, XYZ.BasisX, XYZ.BasisY, XYZ.BasisZ);

    /// <summary>Rotation by <paramref name="angle"/> (right-hand rule) about the axis through <paramref name="point"/>.</summary>
    public static Transform CreateRotationAtPoint(XYZ axis, double angle, XYZ point)
    {
      XYZ k = axis.Normalize();
      Func<XYZ, XYZ> rot = v => v * Math.Cos(angle) + k.CrossProduct(v) * Math.Sin(angle) + k * (k.DotProduct(v) * (1 - Math.Cos(angle)));
      var t = new Transform(XYZ.Zero, rot(XYZ.BasisX), rot(XYZ.BasisY), rot(XYZ.BasisZ));
      t.Origin = point - t.OfVector(point);
      return t;
    }

    public XYZ OfVector(XYZ v) => BasisX * v.X + BasisY * v.Y + BasisZ * v.Z;

    public XYZ OfPoint(XYZ p) => Origin + OfVector(p);
  }

  public partial class Plane
  {
    private Plane(XYZ normal, XYZ origin, XYZ xVec)
    {
      Normal = normal; Origin = origin; XVec = xVec; YVec = normal.CrossProduct(xVec);
    }

    public XYZ Normal { get; }
    public XYZ Origin { get; }
    public XYZ XVec { get; }
    public XYZ YVec { get; }

    public static Plane CreateByNormalAndOrigin(XYZ normal, XYZ origin)
    {
      XYZ n = normal.Normalize();
      if (n.IsZeroLength())
        throw new ArgumentException("The normal is zero length.");
      XYZ helper = Math.Abs(n.Z) < 0.9 ? XYZ.BasisZ : XYZ.BasisX;
      return new Plane(n, origin, helper.CrossProduct(n).Normalize());
    }
  }

  public partial class Outline
  {
    public Outline(XYZ minimumPoint, XYZ maximumPoint)
    {
      MinimumPoint = minimumPoint; MaximumPoint = maximumPoint;
    }

    public XYZ MinimumPoint { get; set; }
    public XYZ MaximumPoint { get; set; }
    public double GetDiagonalLength() => MinimumPoint.DistanceTo(MaximumPoint);
  }

  public partial class BoundingBoxXYZ
  {
    public XYZ Min { get; set; }
    public XYZ Max { get; set; }
    public Transform Transform { get; set; } = Transform.Identity;
  }
}
