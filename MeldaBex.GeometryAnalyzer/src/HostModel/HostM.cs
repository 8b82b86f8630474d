using Autodesk.Revit.DB;

namespace MeldaBex.GeometryAnalyzer.HostModel
{
    /// <summary>A host element (wall, floor or roof) whose faces are modelled.</summary>
    public class HostM
    {
        public Element HostElement { get; set; }
    }
}
