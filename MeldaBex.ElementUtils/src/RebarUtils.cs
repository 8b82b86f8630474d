using Autodesk.Revit.DB.Structure;

namespace MeldaBex.ElementUtils
{
    public static class RebarUtils
    {
        /// <summary>The rebar's shape, or null.</summary>
        public static RebarShape GetRebarShape(Rebar rebar)
        {
            return rebar.Document.GetElement(rebar.GetShapeId()) as RebarShape;
        }
    }
}
