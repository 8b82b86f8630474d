using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Serialization;
using Ac.Mui;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using MeldaBex.Revit.Extentions.Common.Controls.SortMark.Controls;

namespace MeldaBex.Revit.Extentions.Common.Controls.SortMark.Config
{
    /// <summary>
    /// One saved SortMark setting for a category: what to group, number, sub-number and sort by,
    /// the filters, the mark recipe and the parameter written to. Stored as XML, one file each.
    /// </summary>
    public class SMConfig
    {
        /// <summary>The text shared parameter that keeps per-element SortMark data.</summary>
        public const string ElementDataParameterName = "SortMarkElementData";

        private UIApplication _uiApp;
        // True until SetSortByLines says otherwise: Sort collects the parameters before it sets this.
        private bool _sortByLines = true;

        public SMConfig()
        {
        }

        /// <summary>A new setting writing into parameterName, with three empty filter rows.</summary>
        public SMConfig(Category category, string parameterName)
        {
            CategoryId = category.Id.IntegerValue;
            CategoryName = category.Name;
            PredefinedParameters.ParameterSortMark.InternalName = parameterName;
            ConfigurationParameter = PredefinedParameters.ParameterSortMark;
            ElementsFilter = new List<SMFilter> { new SMFilter(), new SMFilter(), new SMFilter() };
        }

        public string ConfigurationName { get; set; }
        public string ConfigurationGUID { get; set; }
        public int CategoryId { get; set; }
        public string CategoryName { get; set; }
        public SMParameter ConfigurationParameter { get; set; }
        public SMPredefinedParameters PredefinedParameters { get; set; } = new SMPredefinedParameters();

        public SMParameters ParamsGroupBy { get; set; } = new SMParameters();
        public SMParameters ParamsNumberBy { get; set; } = new SMParameters();
        public SMParameters ParamsSubNumberBy { get; set; } = new SMParameters();
        public SMParameters ParamsSortBy { get; set; } = new SMParameters();

        /// <summary>Sort values, in display units, that differ by no more than this sort as equal.</summary>
        public double SortTolerance { get; set; }
        public bool DescendingSort { get; set; }
        public bool DoNotNumberTheOnlyItemInGroup { get; set; }
        public bool DoNotSubNumberTheOnlyItemInGroup { get; set; }
        public bool NonCompactSorting { get; set; }
        public bool UseProjectUnitRounding { get; set; }
        public bool ExcludeVoidElements { get; set; }

        public List<SMFilter> ElementsFilter { get; set; } = new List<SMFilter>();
        public SMEnums Enums { get; set; } = new SMEnums();
        public SMMark Mark { get; set; } = new SMMark();

        /// <summary>Null offers every storage type, else only the one with this StorageType number.</summary>
        public int? FilterParameterTypes { get; set; }
        /// <summary>Null offers all, true only built-in, false only other parameters.</summary>
        public bool? FilterBuiltInParameters { get; set; }
        /// <summary>Null offers all, true only read-only, false only editable parameters.</summary>
        public bool? FilterReadonlyParameters { get; set; }
        /// <summary>Offers only parameters whose display name holds every character of it.</summary>
        public string FilterString { get; set; }

        [XmlIgnore]
        public bool EnableSubNumbering { get; set; }
        [XmlIgnore]
        public bool EnableEnums { get; set; }
        /// <summary>The model lines picked to sort by in this run; null until picked.</summary>
        [XmlIgnore]
        public List<SortCurvesData> SortCurves { get; set; }

        public void SetData(UIApplication uiApp)
        {
            _uiApp = uiApp;
        }

        /// <summary>Offers the model-line position for sorting, or takes it out of the sort.</summary>
        public void SetSortByLines(bool sortByLines)
        {
            _sortByLines = sortByLines;
            if (!sortByLines)
                ParamsSortBy.Remove(PredefinedParameters.ParameterByModelLines);
        }

        /// <summary>
        /// Puts the matching entries of available in place of the chosen parameters and drops those
        /// the elements do not have.
        /// </summary>
        public void FixAndRemoveNonAvailableParams(SMParameters available)
        {
            foreach (SMParameters list in new[] { ParamsGroupBy, ParamsNumberBy, ParamsSubNumberBy, ParamsSortBy })
            {
                var kept = list.Select(p => available.Find(a => a == p)).Where(p => p != null).ToList();
                list.Clear();
                list.AddRange(kept);
            }
            Mark.RemoveAll(x => x.Type == SMMarkPart.PartType.Parameter && !available.Contains(x.Parameter));
            foreach (SMMarkPart part in Mark.Where(x => x.Type == SMMarkPart.PartType.Parameter))
                part.Parameter = available.Find(a => a == part.Parameter);
        }

        /// <summary>The setting's own built-in and calculated parameters (the same instances each call).</summary>
        public SMParameters GetBuildInParameters()
        {
            var p = PredefinedParameters;
            var parameters = new SMParameters
            {
                p.ParameterStructuralMaterialType,
                p.ParameterPositionX, p.ParameterPositionMinusX, p.ParameterPositionY,
                p.ParameterPositionMinusY, p.ParameterPositionZ, p.ParameterPositionMinusZ,
                p.ParameterHostLevel, p.ParameterLevelName, p.ParameterLevelNumber, p.ParameterLevelElevation,
                p.ParameterElementUniqueId,
            };
            if (_sortByLines)
                parameters.Add(p.ParameterByModelLines);
            return parameters;
        }

        public SMParameters AvailableParametersForGroupBy(SMParameters all)
        {
            return WithoutSortMark(all);
        }

        public SMParameters AvailableParametersForNumberBy(SMParameters all)
        {
            return WithoutSortMark(all);
        }

        public SMParameters AvailableParametersForSortBy(SMParameters all)
        {
            return WithoutSortMark(all);
        }

        /// <summary>With onlyUsed, only the parameters chosen to group, number, sub-number or sort by.</summary>
        public SMParameters AvailableParametersForMark(SMParameters all, bool onlyUsed)
        {
            if (!onlyUsed)
                return WithoutSortMark(all);
            var used = new SMParameters();
            foreach (SMParameters list in new[] { ParamsGroupBy, ParamsNumberBy, ParamsSubNumberBy, ParamsSortBy })
                used.AddRangeIfNotContains(list);
            return used;
        }

        private SMParameters WithoutSortMark(SMParameters all)
        {
            var parameters = new SMParameters();
            parameters.AddRange(all.Where(x => x != PredefinedParameters.ParameterSortMark
                && (_sortByLines || x != PredefinedParameters.ParameterByModelLines)));
            return parameters;
        }

        /// <summary>
        /// Shows the sort tolerance in the collector's tolerance field (when the collector has one)
        /// and takes back into SortTolerance what the user types there, when it reads as a number.
        /// </summary>
        public void SetTolerationText(ref SMParameterCollector collector)
        {
            collector.TolerationVisible = collector.HaveToleration;
            collector.TolerationText = SortTolerance.ToString(CultureInfo.CurrentCulture);
            collector.TolerationChanged = text =>
            {
                if (double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out double tolerance) && tolerance >= 0)
                    SortTolerance = tolerance;
            };
        }

        /// <summary>True when enums are on and the parameter has a mark table.</summary>
        public bool IsConfigurableParameter(SMParameter parameter)
        {
            return EnableEnums && Enums.Contains(parameter.ID());
        }

        /// <summary>
        /// Lets the user pick model lines one after another until Esc; each element then belongs
        /// to its nearest line and gets a mark that sorts by line, then by position along it.
        /// </summary>
        public void PickSortCurves(List<Element> elements)
        {
            SortCurves = new List<SortCurvesData>();
            UIDocument uidoc = _uiApp?.ActiveUIDocument;
            if (uidoc == null)
                return;
            try
            {
                while (true)
                {
                    Reference reference = uidoc.Selection.PickObject(ObjectType.Element, new SMModelCurvesFilter(this),
                        Localization.GetString("SortMark_PickSortCurves", "Pick model lines in sort order, Esc to finish"));
                    if (uidoc.Document.GetElement(reference.ElementId) is ModelCurve curve)
                        SortCurves.Add(new SortCurvesData { Curve = curve, Elements = new List<ElementData>() });
                }
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
            }
            if (SortCurves.Count == 0)
                return;

            foreach (Element element in elements)
            {
                XYZ point = GetPoint(element);
                if (point != null)
                    SortCurves.OrderBy(x => x.Curve.GeometryCurve.Project(point).Distance).First()
                        .Elements.Add(new ElementData { Element = element, ElementUID = element.UniqueId });
            }
            for (int i = 0; i < SortCurves.Count; i++)
            {
                Curve curve = SortCurves[i].Curve.GeometryCurve;
                SortCurves[i].Elements = SortCurves[i].Elements.OrderBy(x => curve.Project(GetPoint(x.Element)).Parameter).ToList();
                for (int j = 0; j < SortCurves[i].Elements.Count; j++)
                    SortCurves[i].Elements[j].SMmark = (i + 1).ToString("D4") + "." + (j + 1).ToString("D6");
            }
        }

        private static XYZ GetPoint(Element element)
        {
            if (element.Location is LocationPoint locationPoint) return locationPoint.Point;
            if (element.Location is LocationCurve locationCurve) return locationCurve.Curve.GetEndPoint(0);
            return null;
        }

        /// <summary>The element's model-line mark, or null when it is on no picked line.</summary>
        public string GetPickSortCurvesDataMark(Element element)
        {
            return SortCurves?.SelectMany(x => x.Elements).FirstOrDefault(x => x.Element.Id == element.Id)?.SMmark;
        }

        /// <summary>The picked line's data, or null when the line has not been picked.</summary>
        public SortCurvesData GetPickSortCurvesDataItem(Element modelCurve)
        {
            return SortCurves?.FirstOrDefault(x => x.Curve.Id == modelCurve.Id);
        }

        /// <summary>Writes the setting to the file, replacing it.</summary>
        public void Save(string fullPath)
        {
            MeldaBex.Utilities.SerializationUtils.Serializer.SerializeXml(this, fullPath);
        }

        public string GetConfigurationFileName()
        {
            return GetConfigurationFileName(ConfigurationName);
        }

        public string GetConfigurationFileName(string name)
        {
            return name + ".xml";
        }
    }
}
