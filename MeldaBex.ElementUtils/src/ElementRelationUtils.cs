using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace MeldaBex.ElementUtils
{
    /// <summary>The elements that cut, are hosted by, or lie around an element.</summary>
    public static class ElementRelationUtils
    {
        /// <summary>The elements whose solids cut the element's solids.</summary>
        public static IEnumerable<Element> GetSolidCuttingElements(this Element element)
        {
            return SolidSolidCutUtils.GetCuttingSolids(element).Select(element.Document.GetElement).Where(e => e != null);
        }

        /// <summary>The family instances whose voids cut the element.</summary>
        public static IEnumerable<Element> GetInstanceVoidCuttingElements(this Element element)
        {
            return InstanceVoidCutUtils.GetCuttingVoidInstances(element).Select(element.Document.GetElement).Where(e => e != null);
        }

        /// <summary>The family instances hosted by the element.</summary>
        public static IEnumerable<Element> GetHostedElements(this Element element)
        {
            return new FilteredElementCollector(element.Document).OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>()
                .Where(fi => fi.Host != null && fi.Host.Id == element.Id).Cast<Element>().ToList();
        }

        /// <summary>The elements whose bounding boxes meet the element's; the element itself left out when asked.</summary>
        public static List<Element> GetElementsByBoundingBoxXYZ(this Element element, bool excludeElement)
        {
            BoundingBoxXYZ box = element.get_BoundingBox(null);
            if (box == null)
                return new List<Element>();
            var elements = new FilteredElementCollector(element.Document).WherePasses(new BoundingBoxIntersectsFilter(new Outline(box.Min, box.Max))).ToList();
            if (excludeElement)
                elements.RemoveAll(e => e.Id == element.Id);
            return elements;
        }
    }

    public static class FilteredElementCollectorUtils
    {
        /// <summary>The elements among the ids whose bounding box, grown by the tolerance, holds the point.</summary>
        public static FilteredElementCollector GetFilteredElementCollectorByPointContains(Document doc, XYZ point, double tolerance, ICollection<ElementId> ids)
        {
            return new FilteredElementCollector(doc, ids).WherePasses(new BoundingBoxContainsPointFilter(point, tolerance));
        }
    }

    public static class GeneralUtils
    {
        public static ICollection<ElementId> ConvertToListOfIds(List<Element> elements)
        {
            return elements.Select(e => e.Id).ToList();
        }
    }
}
