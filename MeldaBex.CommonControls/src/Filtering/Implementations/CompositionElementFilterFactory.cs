/*
 * Maps a boolean join operation to a new composition filter for elements; And and Or give the
 * matching composite, and any other value gives one that accepts everything.
 */
using Autodesk.Revit.DB;
using MeldaBex.CommonControls.Filtering.Interfaces;

namespace MeldaBex.CommonControls.Filtering.Implementations
{
    public class CompositionElementFilterFactory : Repository.Data.Factory.Interfaces.IFactory<ICompositionFilter<Element>, Model.FilterBooleanOperation>
    {
        public ICompositionFilter<Element> Construct(Model.FilterBooleanOperation joinOperation)
        {
            switch (joinOperation)
            {
                case Model.FilterBooleanOperation.And:
                    // Each call returns a fresh instance, so filters built by separate calls never
                    // share a Filters list.
                    return new CompositeElementAndFilter();
                case Model.FilterBooleanOperation.Or:
                    return new CompositeElementOrFilter();
                // Values outside And and Or, such as an integer cast to the enum, fall back to
                // accept-all.
                default:
                    return new CompositeElementEmptyFilter();
            }
        }
    }
}
