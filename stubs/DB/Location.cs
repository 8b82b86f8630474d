// Stand-in of the Revit API (element locations): a point or a curve, moved inside a transaction.
namespace Autodesk.Revit.DB
{
  public class Location
  {
    internal Element element;

    /// <summary>False when the location cannot be moved.</summary>
    public virtual bool Move(XYZ translation) { return false; }

    internal static XYZ Add(XYZ a, XYZ b) { return new XYZ(a.X + b.X, a.Y + b.Y, a.Z + b.Z); }
  }

  public class LocationPoint : Location
  {
    private XYZ point;
    internal LocationPoint(XYZ point) { this.point = point; }

    public XYZ Point
    {
      get => point;
      set
      {
        XYZ old = point;
        element.Document.Changed(() => point = old);
        point = value;
      }
    }

    public override bool Move(XYZ translation)
    {
      Point = Add(point, translation);
      return true;
    }
  }

  public class LocationCurve : Location
  {
    private Curve curve;
    internal LocationCurve(Curve curve) { this.curve = curve; }

    public Curve Curve
    {
      get => curve;
      set
      {
        Curve old = curve;
        element.Document.Changed(() => curve = old);
        curve = value;
      }
    }

    /// <summary>Moves a straight location; other curves are not moved.</summary>
    public override bool Move(XYZ translation)
    {
      if (!(curve is Line)) return false;
      Curve = Line.CreateBound(Add(curve.GetEndPoint(0), translation), Add(curve.GetEndPoint(1), translation));
      return true;
    }
  }
}
