/*
 * Pairs a Revit element with a face, a material name and an optional point on that face, and
 * gathers such records in a list.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;

namespace MeldaBex.Revit.Extentions.Common.Controls.RoomData.HellperClasses
{
    public class ElementFaceList
    {
        public List<ElementFace> ElementFaces;
        public ElementFaceList()
        {
            ElementFaces = new List<ElementFace>();
        }
        public void Add(ElementFace ef)
        {
            ElementFaces.Add(ef);
        }
        /// <summary>
        /// Builds the record with no point, so pointOnFace stays null; pass a prepared ElementFace
        /// to the other overload to keep one.
        /// </summary>
        public void Add(Element element, Face face, string materialName)
        {
            ElementFaces.Add(new ElementFace(element, face, materialName, null));
        }
    }

    public class ElementFace
    {
        public Face face;
        public Element element;
        public string materialName;
        public XYZ pointOnFace;
        public ElementFace(Element element, Face face, string materialName, XYZ pointOnFace = null)
        {
            this.element = element;
            this.face = face;
            this.materialName = materialName;
            this.pointOnFace = pointOnFace;
        }
    }
}
