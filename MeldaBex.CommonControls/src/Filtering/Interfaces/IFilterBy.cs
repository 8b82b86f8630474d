using System;
using System.Collections.Generic;
using MeldaBex.CommonControls.ValueProviders.Interfaces;
using MeldaBex.CommonControls.ValueConverter.Interfaces;
using MeldaBex.CommonControls.ValueChecking.Interfaces;

namespace MeldaBex.CommonControls.Filtering.Interfaces
{
    /// <summary>
    /// Elements that belong to another functionality that is not listed here
    /// Name it will be the name of the functionality so it can be named in the object that uses it
    /// </summary>
    public interface IFilterBy<T, TValue>
    {
        string Name { get; set; }
        string Guid { get; set; }
        IValueGeterAndSetter<T, TValue> ValueProvider { get; set; }
        List<ICriteriaComparer<TValue>> Criterias { get; set; }
        /// <summary>
        /// Checks a criteria value before it is used; the checker's message says why a value fails.
        /// </summary>
        IValueCheck<TValue> CriteriaValueChecker { get; set; }
        /// <summary>
        /// These two converters take and return the same type, so they only change the criteria
        /// value between user and API form.
        /// </summary>
        IValueConverter<TValue, TValue> CriteriaValueConverterToApi { get; set; }
        IValueConverter<TValue, TValue> CriteriaValueConverterFromApi { get; set; }
    }
}
