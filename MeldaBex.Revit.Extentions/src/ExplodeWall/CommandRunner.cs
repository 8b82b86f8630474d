using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace MeldaBex.Revit.Extentions.ExplodeWall
{
    /// <summary>The explode-wall run on the active document.</summary>
    public class CommandRunner
    {
        public CommandRunner(UIApplication uiApp)
        {
            UiApp = uiApp;
        }

        public UIApplication UiApp { get; }
        public Document Document => UiApp.ActiveUIDocument.Document;

        /// <summary>
        /// The wall type of that name, or else a copy of the original type under that name whose
        /// structure is the one layer (areChanges tells it was made). Null when the copy cannot be
        /// made. Making one needs an open transaction.
        /// </summary>
        public WallType GetNewWallType(CompoundStructureLayer layer, string typeName, WallType originalType, out bool areChanges)
        {
            areChanges = false;
            WallType existing = new FilteredElementCollector(Document).OfClass(typeof(WallType)).Cast<WallType>().FirstOrDefault(t => t.Name == typeName);
            if (existing != null)
            {
                return existing;
            }
            try
            {
                WallType newType = originalType.Duplicate(typeName) as WallType;
                newType.SetCompoundStructure(CompoundStructure.CreateSingleLayerCompoundStructure(layer.Function, layer.Width, layer.MaterialId));
                areChanges = true;
                return newType;
            }
            catch
            {
                return null;
            }
        }
    }
}
