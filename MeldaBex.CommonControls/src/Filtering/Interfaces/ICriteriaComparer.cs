/*
 * Decides whether a Revit element, read through a value provider, matches a criteria value of type
 * T.
 */
using System;
using Autodesk.Revit.DB;
using MeldaBex.CommonControls.ValueProviders.Interfaces;

namespace MeldaBex.CommonControls.Filtering.Interfaces
{
    public interface ICriteriaComparer<T>
    {
        string Guid { get; set; }
        string Name { get; set; }
        bool MeetsCriteria(Element e, IValueGeterAndSetter<Element, object> valueProvider, T criteria);
    }
}
