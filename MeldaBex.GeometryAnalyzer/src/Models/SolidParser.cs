using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using MeldaBex.GeometryAnalyzer.Enums;
using MeldaBex.GeometryAnalyzer.GeometryParsers.BoundaryParser;
using MeldaBex.GeometryAnalyzer.ValueObjects;

namespace MeldaBex.GeometryAnalyzer.Models
{
    /// <summary>
    /// Analyses the faces of a beam: its bounding planes and faces through the boundary parser,
    /// and the faces left over, grouped by adjacency, as candidate cuts.
    /// </summary>
    public class SolidParser
    {
        public Document Doc { get; set; }
        public PositionVectors PV { get; set; }
        public List<FaceInfo> FacesAll { get; set; }
        public ISolidBoundaryParser BoundaryParser { get; set; }
        public BoundingFaces BF { get; set; }
        public BoundingPlanes BP { get; set; }
        public List<CutInfo> Cuts { get; set; }

        public SolidParser(Document doc, PositionVectors pv, List<FaceInfo> facesAll, ISolidBoundaryParser boundaryParser)
        {
            Doc = doc;
            PV = pv;
            FacesAll = facesAll;
            BoundaryParser = boundaryParser;
        }

        public void AnalyzeBoundingPlanes(Line locationLine)
        {
            BoundaryParser.CalculateBoundingPlanes(FacesAll, locationLine);
            BP = BoundaryParser.BP;
        }

        public void AnalyzeBoundingPlanesAndFaces()
        {
            BoundaryParser.CalculateBoundingPlanes(FacesAll);
            BoundaryParser.CalculateBoundingFaces(FacesAll);
            BP = BoundaryParser.BP;
            BF = BoundaryParser.BF;
        }

        /// <summary>
        /// One cut per group of joined faces that lie on no bounding plane. Its position is the
        /// first side it opens to whose opposite side it does not reach, the side it is sunk into
        /// (else the first side it opens to); its main face is a face of that side that it joins.
        /// </summary>
        public void AnalyzeCuts()
        {
            AnalyzeBoundingPlanesAndFaces();
            Cuts = new List<CutInfo>();
            List<FaceInfo> left = FacesAll.FindAll(f => !BF.Contains(f));
            while (left.Count > 0)
            {
                var group = new List<FaceInfo> { left[0] };
                left.RemoveAt(0);
                for (int i = 0; i < group.Count; i++)
                {
                    List<FaceInfo> joined = left.FindAll(f => group[i].JoinedFaces.Any(j => j.JoinedFace.GUID == f.GUID));
                    group.AddRange(joined);
                    left.RemoveAll(joined.Contains);
                }
                List<CutPosition> positions = BF.FindCutPositions(group);
                CutPosition position = positions.Find(p => !positions.Contains(CutInfo.GetOpositePosition(p)));
                if (position == CutPosition.None && positions.Count > 0)
                    position = positions[0];
                var cut = new CutInfo { CutFaces = group, Position = position };
                if (position != CutPosition.None)
                    cut.MainFace = BF.GetFacesByPosition(position).Find(f => group.Any(c => c.JoinedFaces.Any(j => j.JoinedFace.GUID == f.GUID)));
                Cuts.Add(cut);
            }
        }
    }
}
