/*
 * Holds one beam's parse result. The settable parts are the source element, transform, position
 * vectors, bounding planes and faces, face list, cut candidates and connected beams. The read-only
 * parts are a curve and three doubles, all suffixed by_Solids. IParsedBeamWithCuts pairs a parsed
 * beam with typed ICut objects rather than raw CutInfo records.
 */
using System.Collections.Generic;
using MeldaBex.GeometryAnalyzer.GeometryParsers.Cuts;
using MeldaBex.GeometryAnalyzer.Models;
using MeldaBex.GeometryAnalyzer.ValueObjects;
using Autodesk.Revit.DB;

namespace MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces
{
    public interface IParsedBeam
    {
        Element Beam { get; set; }

        Transform T { get; set; }

        PositionVectors PV { get; set; }

        MeldaBex.GeometryAnalyzer.ValueObjects.BoundingPlanes BP { get; set; }

        MeldaBex.GeometryAnalyzer.ValueObjects.BoundingFaces BF { get; set; }
        
        List<FaceInfo> Faces { get; set; }

        List<CutInfo> Cuts { get; set; }
        List<IParsedBeam> ConnectedBeams { get; set; }
        
        Curve LC_by_Solids { get;  }

        double L_by_Solids { get;  }
        
        double W_by_Solids { get;  }
        
        double H_by_Solids { get;  }

       /// <summary>
       /// A string-keyed bag for extra values kept with the beam. Callers must agree on the keys
       /// and cast the stored objects back themselves.
       /// </summary>
       Dictionary<string, object> AdditionalCachedProperties { get; set; }


    }

    public interface IParsedBeamWithCuts
    {
        IParsedBeam ParsedBeam { get; set; }

        List<GeometryAnalyzer.GeometryParsers.Cuts.CutTypes.ICut> Cuts { get; set; }
    }


}
