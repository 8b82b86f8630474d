/*
 * Plain data pairing a picked model curve with the elements assigned to it, each carrying its mark
 * text and unique id.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;

namespace MeldaBex.Revit.Extentions.Common.Controls.SortMark.Config
{
    public class SortCurvesData
    {
        public ModelCurve Curve;
        public List<ElementData> Elements;
    }

    public class ElementData
    {
        public Element Element;
        public string SMmark;
        public string ElementUID;
    }
}
