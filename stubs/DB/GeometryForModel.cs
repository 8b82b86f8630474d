// Stand-in of the Revit API (Autodesk.Revit.DB geometry): the few members the element model and the model file need.
// The geometry types are written in full under stubs/DB/Geometry/; these partial declarations are reconciled with them.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
  public partial class XYZ
  {
    public XYZ(double x, double y, double z) { X = x; Y = y; Z = z; }
    public double X { get; }
    public double Y { get; }
    public double Z { get; }
  }

  public abstract partial class GeometryObject { }

  public abstract partial class Curve : GeometryObject
  {
    internal XYZ[] ends;
    public XYZ GetEndPoint(int index) { return ends[index]; }
  }

  public partial class Line : Curve
  {
    public static Line CreateBound(XYZ endpoint1, XYZ endpoint2) { return new Line { ends = new[] { endpoint1, endpoint2 } }; }
  }

  /// <summary>A closed solid given by its planar faces, each an outer loop of points.</summary>
  public partial class Solid : GeometryObject
  {
    internal Solid(List<List<XYZ>> faceLoops) { FaceLoops = faceLoops; }
    internal List<List<XYZ>> FaceLoops { get; }
  }

  public partial class GeometryElement : GeometryObject, IEnumerable<GeometryObject>
  {
    private readonly List<GeometryObject> objects;
    internal GeometryElement(IEnumerable<GeometryObject> objects) { this.objects = objects.ToList(); }
    public IEnumerator<GeometryObject> GetEnumerator() { return objects.GetEnumerator(); }
    IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
  }

  public partial class Options { }

  public partial class BoundingBoxXYZ
  {
    public XYZ Min { get; set; }
    public XYZ Max { get; set; }
  }
}
