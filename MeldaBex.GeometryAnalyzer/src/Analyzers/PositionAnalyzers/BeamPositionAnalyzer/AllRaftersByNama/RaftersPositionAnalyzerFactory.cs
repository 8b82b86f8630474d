/*
 * Builds a beam position analyzer set up for rafters. Construct puts the parts together. The
 * analyzer gets the structural framing beams provider and a two-level filter that keeps non-empty
 * beams of the given material whose names pass the name-start rafter test. It also gets a parser
 * that fills in only position vectors and line-based marking points, a collector for beams
 * connected at their ends, and a string accessor for the "CNC Part Position" parameter.
 */
using System;
using System.Collections.Generic;
using MeldaBex.CommonControls.Filtering;
using MeldaBex.CommonControls.Filtering.FilterComponents;
using MeldaBex.CommonControls.Filtering.Implementations;
using MeldaBex.CommonControls.Filtering.Implementations.Filters;
using MeldaBex.CommonControls.Filtering.Interfaces;
using MeldaBex.CommonControls.ValueProviders;
using MeldaBex.CommonControls.ValueProviders.Implementations.ElementValues;
using MeldaBex.CommonControls.ValueProviders.Interfaces;
using MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Implementations;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace MeldaBex.GeometryAnalyzer.Analyzers.PositionAnalyzers.BeamPositionAnalyzer.AllRaftersByNama
{
    public class RaftersPositionAnalyzerFactory
    {
        /// <summary>
        /// The material defaults to wood. It is passed only to the non-empty beam test, so other
        /// materials change which beams pass the filter.
        /// </summary>
        public static IBeamsPositionAnalyzer Construct(Document doc,
            StructuralMaterialType
                beamsMaterialType = StructuralMaterialType
                    .Wood)
        {
            // The object initializer assigns these properties after the constructor returns, so
            // any code in the BeamsPositionAnalyzer constructor still sees them unset.
            return new BeamsPositionAnalyzer(doc)
            {
                BeamsProvider = ConstructStructuralFramingInstancesProvider(doc),
                MultiFilter = ConstructRaftersFilter(beamsMaterialType),
                BeamsParser = new BeamParserOnlyPositionVectors()
                {
                    PositionVectorsCalculator = new BeamPositionVectorsCalculator(),
                    MarkingCollector = new MarkingInfoPointCollectorLineBased()
                },
                ConnectedBeamsCollector = new ConnectedParsedBeamsCollectorByLocationLineIntersectionsAtEndsAndProjectionOnHorizontalPlane(),
                PostionParameterProvider = ConstructParameterProvider()
            };
        }

        private static IValueProvider<Document, List<Element>> ConstructStructuralFramingInstancesProvider(
            Document doc)
        {
            return new StructuralFramingBeamsProvider();
        }

        /// <summary>
        /// This method is public, so other callers can reuse the same rafter filter without
        /// building a whole analyzer.
        /// </summary>
        public static IMultiCompositionFilter<Element> ConstructRaftersFilter(StructuralMaterialType materialType)
        {
            IFilter<Element> isRafter = new IsRafterByNameStart();
            IFilter<Element> isNonEmptyBeam = new IsNonEmptyBeam(materialType);

            // The inner and outer filters share the Name "Project Rafters" but carry different
            // Guids, so only the Guid tells them apart.
            ICompositionFilter<Element> raftersFilter = new CompositeElementAndFilter
            {
                Name = "Project Rafters",
                Guid = "D6CC88F0-4793-4C70-A6BD-3FE40F5EF32F"
            };
            // Both tests go into the same composite, the material and emptiness test first and the
            // name test second.
            raftersFilter.Filters.Add(isNonEmptyBeam);
            raftersFilter.Filters.Add(isRafter);

            MultiCompositeElementFilter filter = new MultiCompositeElementFilter
            {
                Name = "Project Rafters",
                Guid = "09938FE1-B393-4A53-8B66-8AEFDE92AF24"
            };
            // The outer multi filter holds exactly one composite, the rafter composite built
            // above.
            filter.Filters.Add(raftersFilter);

            return filter;
        }

        private static IValueGeterAndSetter<Element, object> ConstructParameterProvider()
        {
            // The position is read and written as a string through the parameter found by the name
            // "CNC Part Position".
            return new MeldaBex.CommonControls.ValueProviders.StringByParamValueProvider(new ParameterByParameterNameProvider("CNC Part Position"));
        }
    }
}
