/*
 * Produces a provider that returns the document's structural framing beams already narrowed by the
 * rafter filter for one material type. The field starts as wood, but the only constructor always
 * replaces it with the caller's value. Each Construct call builds a new provider and a new filter
 * instance.
 */
using MeldaBex.CommonControls.Filtering.Implementations;
using MeldaBex.CommonControls.Filtering.Implementations.Filters.ParameterFilters;
using MeldaBex.CommonControls.ValueProviders;
using MeldaBex.CommonControls.ValueProviders.Interfaces;
using MeldaBex.CommonControls.ValueProviders.Implementations.Elements;
using MeldaBex.CommonControls.ValueProviders.Implementations.ElementValues;
using MeldaBex.GeometryAnalyzer.Analyzers.PositionAnalyzers.BeamPositionAnalyzer.AllRaftersByNama;
using MeldaBex.Repository.Data.Factory.Interfaces;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using System.Collections.Generic;

namespace MeldaBex.GeometryAnalyzer.Analyzers.PositionAnalyzers.RafterBeamsHostLookup
{
    public class RaftersProviderFactory : IFactory<IValueProvider<Document, List<Element>>>
    {
        private StructuralMaterialType _beamsMaterialType = StructuralMaterialType.Wood;
        public RaftersProviderFactory(StructuralMaterialType materialType)
        {
            _beamsMaterialType = materialType;
        }
        public IValueProvider<Document, List<Element>> Construct()
        {
            return new ElementsProviderWithFiler(new StructuralFramingBeamsProvider(), RaftersPositionAnalyzerFactory.ConstructRaftersFilter(_beamsMaterialType));
        }
    }
}
