using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;

namespace MeldaBex.ElementUtils
{
    /// <summary>
    /// Where an element sits: its host, its space, its level, and the room it is in.
    /// </summary>
    public class ElementInfoCS
    {
        private readonly Element _element;
        private readonly bool _spaceAtLocation;

        public ElementInfoCS(Element element) : this(element, false)
        {
        }

        /// <summary>With spaceAtLocation, an element that is not a family instance finds its space at its location point.</summary>
        public ElementInfoCS(Element element, bool spaceAtLocation)
        {
            _element = element;
            _spaceAtLocation = spaceAtLocation;
        }

        /// <summary>The host of a family instance or an opening, else null.</summary>
        public Element HostElement
        {
            get
            {
                if (_element is FamilyInstance familyInstance) return familyInstance.Host;
                if (_element is Opening opening) return opening.Host;
                return null;
            }
        }

        public Space Space
        {
            get
            {
                if (_element is FamilyInstance familyInstance) return familyInstance.Space;
                XYZ point = GetPoint(_element);
                return _spaceAtLocation && point != null ? _element.Document.GetSpaceAtPoint(point) : null;
            }
        }

        /// <summary>The name of the element's level, or null.</summary>
        public object Level
        {
            get { return LevelUtils.GetLevelName(_element); }
        }

        public static ElementInfoCS GetHostData(Element element)
        {
            return new ElementInfoCS(element);
        }

        public static Element GetHostElement(Element element)
        {
            return new ElementInfoCS(element).HostElement;
        }

        /// <summary>
        /// The room at the element's calculation or location point, in its own document and then
        /// in the linked documents (those only when onlyOwnDocument is false); a room is its own room.
        /// </summary>
        public static Room GetRoom(Element element, List<Document> linkedDocuments, bool onlyOwnDocument)
        {
            if (element is Room room) return room;
            XYZ point = (element as FamilyInstance)?.GetSpatialElementCalculationPoint() ?? GetPoint(element);
            if (point == null) return null;
            room = element.Document.GetRoomAtPoint(point);
            if (room != null || onlyOwnDocument || linkedDocuments == null) return room;
            foreach (Document document in linkedDocuments)
            {
                room = document.GetRoomAtPoint(point);
                if (room != null) return room;
            }
            return null;
        }

        /// <summary>The location point, or the middle of the location curve.</summary>
        private static XYZ GetPoint(Element element)
        {
            if (element.Location is LocationPoint locationPoint) return locationPoint.Point;
            if (element.Location is LocationCurve locationCurve) return locationCurve.Curve.Evaluate(0.5, true);
            return null;
        }
    }
}
