/*
 * Holds one filter condition for Revit elements. The criterion is XML-serializable and kept both
 * as entered and in an API form, next to runtime-only helpers that read an element's value and
 * compare it. MeetsFilter lets an element through unless both a value provider and a comparer are
 * assigned. The join operation links this filter to the next one in a sequence of filters.
 */
using MeldaBex.CommonControls.Filtering.Interfaces;
using MeldaBex.CommonControls.Model;
using MeldaBex.CommonControls.ValueConverter.Interfaces;
using MeldaBex.CommonControls.ValueProviders.Interfaces;
using Autodesk.Revit.DB;
using System.Xml.Serialization;

namespace MeldaBex.Revit.Extentions.Common.Controls.SortMark.Config
{
    public class SMFilter
    {
        private string _criteriaApi;
        private string _criteria;

        public string FilterByGuid { get; set; }

        public string FilterCriteriaGuid { get; set; }

        public string CriteriaApi
        {
            get { return _criteriaApi; }
            set { _criteriaApi = value; }
        }

        /// <summary>
        /// Reading prefers the stored API value converted back through the from-API converter and
        /// falls back to the entered text. Setting stores the text and, when a to-API converter is
        /// present, refreshes CriteriaApi as well.
        /// </summary>
        public string Criteria
        {
            get
            {
                if (this._criteriaApi != null && this.CriteriaValueConverterFromApi != null)
                    return this.CriteriaValueConverterFromApi.Convert(_criteriaApi)?.ToString();
                return this._criteria;
            }
            set
            {
                this._criteria = value;
                if (this.CriteriaValueConverterToApi != null)
                    this.CriteriaApi = this.CriteriaValueConverterToApi.Convert(_criteria)?.ToString();
            }
        }

        public FilterBooleanOperation NextFilterJoinOperation { get; set; }

        /// <summary>
        /// The four helpers below are not serialized, so a deserialized filter passes every element
        /// until a provider and a comparer are assigned again.
        /// </summary>
        [XmlIgnore]
        public IValueGeterAndSetter<Autodesk.Revit.DB.Element, object> ValueProvider { get; set; }
        [XmlIgnore]
        public ICriteriaComparer<object> CriteriaComparer { get; set; }
        [XmlIgnore]
        public IValueConverter<object, object> CriteriaValueConverterToApi { get; set; }
        [XmlIgnore]
        public IValueConverter<object, object> CriteriaValueConverterFromApi { get; set; }

        public SMFilter()
        {
        }

        public bool MeetsFilter(Element element)
        {
            if (this.ValueProvider == null || this.CriteriaComparer == null)
                return true;

            // Uses the stored API criterion when present and otherwise converts Criteria on the
            // fly. With no to-API converter the comparer receives null as the criterion.
            var criteria = this._criteriaApi == null ?
                this.CriteriaValueConverterToApi?.Convert(this.Criteria) : this._criteriaApi;

            return this.CriteriaComparer?.MeetsCriteria(element, this.ValueProvider, criteria) ?? true;
        }
    }
}
