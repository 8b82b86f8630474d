// Stand-in of the Revit API (Autodesk.Revit.DB.FamilyInstance): a placed family, with the points rooms are found by.
using System.Collections.Generic;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Structure;

namespace Autodesk.Revit.DB
{
  public class FamilyInstance : Element
  {
    internal XYZ calculationPoint;
    internal IList<XYZ> fromToPoints;
    /// <summary>The solids before the instance's cuts; null when the model file gives none.</summary>
    internal List<Solid> originalSolids;

    public FamilySymbol Symbol => Document.GetElement(GetTypeId()) as FamilySymbol;
    public Element Host => RefElement("host");
    public XYZ FacingOrientation { get; internal set; }
    public XYZ HandOrientation { get; internal set; }
    public StructuralMaterialType StructuralMaterialType { get; internal set; }

    /// <summary>The family's geometry before cuts: the model file's solids before cuts, else the current solids.</summary>
    public GeometryElement GetOriginalGeometry(Options options) { return originalSolids == null ? get_Geometry(options) : new GeometryElement(originalSolids); }

    /// <summary>Placed at the location point (else the origin), X along the hand, Y along the facing.</summary>
    public Transform GetTransform()
    {
      XYZ x = HandOrientation ?? XYZ.BasisX, y = FacingOrientation ?? XYZ.BasisY;
      return new Transform(Transform.Identity) { Origin = (Location as LocationPoint)?.Point ?? XYZ.Zero, BasisX = x, BasisY = y, BasisZ = x.CrossProduct(y) };
    }

    public bool HasSpatialElementCalculationPoint => calculationPoint != null;
    public XYZ GetSpatialElementCalculationPoint() { return calculationPoint; }
    public bool HasSpatialElementFromToCalculationPoints => fromToPoints != null;
    /// <summary>Two points: the "from" side first, then the "to" side.</summary>
    public IList<XYZ> GetSpatialElementFromToCalculationPoints() { return fromToPoints; }

    public Room get_FromRoom(Phase phase) { return fromToPoints == null ? null : Document.GetRoomAtPoint(fromToPoints[0]); }
    public Room get_ToRoom(Phase phase) { return fromToPoints == null ? null : Document.GetRoomAtPoint(fromToPoints[1]); }

    /// <summary>The space at the calculation point, else at the location point.</summary>
    public Mechanical.Space Space
    {
      get
      {
        XYZ p = calculationPoint ?? (Location as LocationPoint)?.Point;
        return p == null ? null : Document.GetSpaceAtPoint(p);
      }
    }
  }
}

namespace Autodesk.Revit.DB.Structure
{
  public class RebarShape : ElementType { }

  public class Rebar : Element
  {
    /// <summary>The shape named by the REBAR_SHAPE parameter.</summary>
    public ElementId GetShapeId() { return get_Parameter(BuiltInParameter.REBAR_SHAPE)?.AsElementId() ?? ElementId.InvalidElementId; }
  }
}
