// Stand-in of the Revit API (Autodesk.Revit.DB geometry): what the element model and the model file need of a solid.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
  public partial class Solid
  {
    /// <summary>A closed solid given by its planar faces, each an outer loop of points.</summary>
    internal Solid(List<List<XYZ>> faceLoops) : this(faceLoops.Select(l => (Face)new PlanarFace(l)).ToList()) { }

    /// <summary>The outer loop of each face, as points.</summary>
    internal IEnumerable<List<XYZ>> FaceLoops =>
      Faces.Cast<Face>().Select(f => ((EdgeArray)f.EdgeLoops[0]).Cast<Edge>().Select(e => e.AsCurve().GetEndPoint(0)).ToList());
  }
}
