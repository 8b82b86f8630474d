using System.Collections.Generic;

namespace MeldaBex.CommonControls.Filtering.Interfaces
{
    /// <summary>
    /// Interface of an object that filters by a collection of IFilters with 
    /// boolean conditions
    /// </summary>
    public interface ICompositionFilter<T>: IFilter<T>
    {
        /// <summary>
        /// A composite filter is itself an IFilter, so composites can be nested inside other
        /// composites.
        /// </summary>
        List <IFilter<T>> Filters { get; set; }
    }
}
