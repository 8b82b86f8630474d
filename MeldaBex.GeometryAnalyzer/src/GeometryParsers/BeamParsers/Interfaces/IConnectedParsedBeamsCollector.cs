/*
 * Declares a query that returns the beams from a list that intersect one given parsed beam.
 */
using System.Collections.Generic;

namespace MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces
{
  public  interface IConnectedParsedBeamsCollector
    {
      System.Collections.Generic.List<IParsedBeam> GetBeamsIntersectingBeam(IParsedBeam beamM, 
            System.Collections.Generic.List<IParsedBeam> otherBeams);
    }
}
