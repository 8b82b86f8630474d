// Stand-in of the Revit API (element locations): a point or a curve, moved inside a transaction.
namespace Autodesk.Revit.DB
{
  public class Location
  {
    internal Element element;

    /// <summary>False when the location cannot be moved.</summary>
    public virtual bool Move(XYZ translation) { return false; }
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
      Point = point + translation;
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

    /// <summary>
    /// The other walls joined at this wall's end (0 or 1): those the end point lies on (within half
    /// their width of their location line), when this wall allows a join there, and, when the point
    /// is at one of the other wall's ends, that wall allows a join at that end too.
    /// </summary>
    public ElementArray get_ElementsAtJoin(int end)
    {
      var joined = new System.Collections.Generic.List<Element>();
      if (element is Wall wall && wall.joinAllowed[end])
      {
        XYZ p = curve.GetEndPoint(end);
        foreach (Element e in element.Document.elements.Values)
        {
          if (!(e is Wall other) || other.Id == wall.Id || !(other.Location is LocationCurve olc)) continue;
          XYZ foot = olc.Curve.Project(p).XYZPoint;
          if (foot.DistanceTo(p) > other.Width / 2 + 1e-6) continue;
          int otherEnd = foot.IsAlmostEqualTo(olc.Curve.GetEndPoint(0), 1e-6) ? 0 : foot.IsAlmostEqualTo(olc.Curve.GetEndPoint(1), 1e-6) ? 1 : -1;
          if (otherEnd < 0 || other.joinAllowed[otherEnd]) joined.Add(other);
        }
      }
      return new ElementArray(joined);
    }

    /// <summary>Moves a straight location; other curves are not moved.</summary>
    public override bool Move(XYZ translation)
    {
      if (!(curve is Line)) return false;
      Curve = Line.CreateBound(curve.GetEndPoint(0) + translation, curve.GetEndPoint(1) + translation);
      return true;
    }
  }
}
