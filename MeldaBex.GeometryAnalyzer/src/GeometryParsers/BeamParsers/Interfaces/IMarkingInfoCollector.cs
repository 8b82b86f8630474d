/*
 * Declares computing the MarkingInfo list for one parsed beam.
 */
using System.Collections.Generic;
using MeldaBex.GeometryAnalyzer.Models;

namespace MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces
{
    public interface IMarkingInfoCollector
    {
        List<MarkingInfo> CalculateBeamMarkings(IParsedBeam beamM);
    }
}
