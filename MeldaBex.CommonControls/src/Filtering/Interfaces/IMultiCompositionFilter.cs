using System.Collections.Generic;

namespace MeldaBex.CommonControls.Filtering.Interfaces
{
    /// <summary>
    /// Interface of an composition filter that can have multiple filter compositions that are compared by and 
    /// </summary>
    public interface IMultiCompositionFilter<T>
    {
        string Name { get; set; }
        string Guid { get; set; }
        /// <summary>
        /// Unlike ICompositionFilter, this does not extend IFilter, so it cannot be nested as a
        /// filter.
        /// </summary>
        List<ICompositionFilter<T>> Filters { get; set; }
        bool Belongs(T item);
    }
}
