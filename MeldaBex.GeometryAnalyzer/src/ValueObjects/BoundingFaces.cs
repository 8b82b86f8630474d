/*
 * Sorts a solid's bounding faces into six named side lists plus a bucket for faces with no side,
 * and answers membership, cut-position, on-face, plane and normal queries against them. Most
 * queries walk the lists in a fixed order and return at the first hit, so when a face could match
 * several sides that order decides which side is reported. The Side1 to Side4, Start and End
 * properties are aliases over the same lists, so reading or writing through either name touches
 * the same data. No member here fills the lists; they are populated through the public fields or
 * aliases.
 */
using MeldaBex.Geometry;
using MeldaBex.GeometryAnalyzer.Enums;
using MeldaBex.GeometryAnalyzer.Models;
using MeldaBex.Utilities;
using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;

namespace MeldaBex.GeometryAnalyzer.ValueObjects
{
    public class BoundingFaces
    {
        /// <summary>
        /// Every list starts empty rather than null, but as public fields they can be replaced,
        /// which is why most methods test them with IsNullOrEmptyIList before use.
        /// </summary>
        public List<FaceInfo> FrontFaces = new List<FaceInfo>();
        public List<FaceInfo> BackFaces = new List<FaceInfo>();
        public List<FaceInfo> TopFaces = new List<FaceInfo>();
        public List<FaceInfo> BottomFaces = new List<FaceInfo>();
        public List<FaceInfo> LeftFaces = new List<FaceInfo>();
        public List<FaceInfo> RightFaces = new List<FaceInfo>();
        /// <summary>
        /// Read only by AllBoundingFaces and Contains; the side-based queries below never look at
        /// it.
        /// </summary>
        public List<FaceInfo> UndefinedSideBoundingFaces = new List<FaceInfo>();

        /// <summary>
        /// Alias mapping: Side1 is Front, Side2 is Bottom, Side3 is Back, Side4 is Top, Start is
        /// Left and End is Right; a set replaces the underlying field itself.
        /// </summary>
        public List<FaceInfo> Side1Faces { get { return FrontFaces; } set { FrontFaces = value; } }
        public List<FaceInfo> Side3Faces { get { return BackFaces; } set { BackFaces = value; } }
        public List<FaceInfo> Side4Faces { get { return TopFaces; } set { TopFaces = value; } }
        public List<FaceInfo> Side2Faces { get { return BottomFaces; } set { BottomFaces = value; } }
        public List<FaceInfo> StartFaces { get { return LeftFaces; } set { LeftFaces = value; } }
        public List<FaceInfo> EndFaces { get { return RightFaces; } set { RightFaces = value; } }

        /// <summary>
        /// Builds a new list on every call in the order bottom, top, back, front, left, right,
        /// undefined; changing the returned list leaves the fields alone, though the FaceInfo
        /// objects are shared, and a face stored in two lists appears twice.
        /// </summary>
        public List<FaceInfo> AllBoundingFaces
        {
            get
            {
                var allBoundingFaces = new List<FaceInfo>();

                if (!CollectionUtils.IsNullOrEmptyIList(BottomFaces))
                {
                    allBoundingFaces.AddRange(BottomFaces);
                }
                if (!CollectionUtils.IsNullOrEmptyIList(TopFaces))
                {
                    allBoundingFaces.AddRange(TopFaces);
                }
                if (!CollectionUtils.IsNullOrEmptyIList(BackFaces))
                {
                    allBoundingFaces.AddRange(BackFaces);
                }
                if (!CollectionUtils.IsNullOrEmptyIList(FrontFaces))
                {
                    allBoundingFaces.AddRange(FrontFaces);
                }
                if (!CollectionUtils.IsNullOrEmptyIList(LeftFaces))
                {
                    allBoundingFaces.AddRange(LeftFaces);
                }
                if (!CollectionUtils.IsNullOrEmptyIList(RightFaces))
                {
                    allBoundingFaces.AddRange(RightFaces);
                }
                if (!CollectionUtils.IsNullOrEmptyIList(UndefinedSideBoundingFaces))
                {
                    allBoundingFaces.AddRange(UndefinedSideBoundingFaces);
                }

                return allBoundingFaces;
            }
        }

        /// <summary>
        /// Matches by GUID rather than by reference, so a separate FaceInfo carrying the same GUID
        /// as a stored face counts as contained; all seven lists are searched, including the
        /// undefined bucket.
        /// </summary>
        public bool Contains(FaceInfo faceInfo)
        {
            if (!(CollectionUtils.IsNullOrEmptyIList(FrontFaces)) && FrontFaces.Any(x => x.GUID == faceInfo.GUID)) return true;
            if (!(CollectionUtils.IsNullOrEmptyIList(BackFaces)) && BackFaces.Any(x => x.GUID == faceInfo.GUID)) return true;
            if (!(CollectionUtils.IsNullOrEmptyIList(BottomFaces)) && BottomFaces.Any(x => x.GUID == faceInfo.GUID)) return true;
            if (!(CollectionUtils.IsNullOrEmptyIList(TopFaces)) && TopFaces.Any(x => x.GUID == faceInfo.GUID)) return true;
            if (!(CollectionUtils.IsNullOrEmptyIList(LeftFaces)) && LeftFaces.Any(x => x.GUID == faceInfo.GUID)) return true;
            if (!(CollectionUtils.IsNullOrEmptyIList(RightFaces)) && RightFaces.Any(x => x.GUID == faceInfo.GUID)) return true;
            if (!(CollectionUtils.IsNullOrEmptyIList(UndefinedSideBoundingFaces)) && UndefinedSideBoundingFaces.Any(x => x.GUID == faceInfo.GUID)) return true;

            return false;
        }

        /// <summary>
        /// A side is reported when any cut face has any joined face whose GUID equals a face on
        /// that side; for example a cut joined to one TopFaces face and one LeftFaces face gives
        /// [Top, Left]. Each position appears at most once, in the order front, back, bottom, top,
        /// left, right, the undefined bucket never yields a position, and a null or empty cutFaces
        /// gives an empty list.
        /// </summary>
        public List<CutPosition> FindCutPositions(List<FaceInfo> cutFaces)
        {
            var positions = new List<CutPosition>();

            if (!CollectionUtils.IsNullOrEmptyIList(cutFaces))
            {
                if (!(CollectionUtils.IsNullOrEmptyIList(FrontFaces)) && cutFaces.Any(cf => cf.JoinedFaces.Any(cfj => FrontFaces.Any(x => x.GUID == cfj.JoinedFace.GUID))) )
                {
                    positions.Add(CutPosition.Front);
                }
                if (!(CollectionUtils.IsNullOrEmptyIList(BackFaces)) && cutFaces.Any(cf => cf.JoinedFaces.Any(cfj => BackFaces.Any(x => x.GUID == cfj.JoinedFace.GUID))) )
                {
                    positions.Add(CutPosition.Back);
                }
                if (!(CollectionUtils.IsNullOrEmptyIList(BottomFaces)) && cutFaces.Any(cf => cf.JoinedFaces.Any(cfj => BottomFaces.Any(x => x.GUID == cfj.JoinedFace.GUID))) )
                {
                    positions.Add(CutPosition.Bottom);
                }
                if (!(CollectionUtils.IsNullOrEmptyIList(TopFaces)) && cutFaces.Any(cf => cf.JoinedFaces.Any(cfj => TopFaces.Any(x => x.GUID == cfj.JoinedFace.GUID))) )
                {
                    positions.Add(CutPosition.Top);
                }
                if (!(CollectionUtils.IsNullOrEmptyIList(LeftFaces)) && cutFaces.Any(cf => cf.JoinedFaces.Any(cfj => LeftFaces.Any(x => x.GUID == cfj.JoinedFace.GUID))) )
                {
                    positions.Add(CutPosition.Left);
                }
                if (!(CollectionUtils.IsNullOrEmptyIList(RightFaces)) && cutFaces.Any(cf => cf.JoinedFaces.Any(cfj => RightFaces.Any(x => x.GUID == cfj.JoinedFace.GUID))) )
                {
                    positions.Add(CutPosition.Right);
                }
            }

            return positions;
        }

        /// <summary>
        /// Tests only bottom, top, back and front, in that order; left and right faces are never
        /// considered. On success fI is the first element of faces lying on any face of the first
        /// side with a hit; on failure fI is null and position is None.
        /// </summary>
        public bool FaceIsOnSideFace(List<FaceInfo> faces, out FaceInfo fI, out CutPosition position)
        {
            fI = null;
            position = CutPosition.None;

            if (!CollectionUtils.IsNullOrEmptyIList(BottomFaces))
            {
                // Find keeps the order of faces, so the earliest matching candidate wins, and
                // returns null when none lies on a bottom face, letting the search fall through to
                // the next side.
                fI = faces.Find(x => BottomFaces.Any(f => FaceUtils.IsOnFace(f.F, x.F)));
                if (fI != null)
                {
                    position = CutPosition.Bottom;
                    return true;
                }
            }

            if (!CollectionUtils.IsNullOrEmptyIList(TopFaces))
            {
                fI = faces.Find(x => TopFaces.Any(f => FaceUtils.IsOnFace(f.F, x.F)));
                if (fI != null)
                {
                    position = CutPosition.Top;
                    return true;
                }
            }

            if (!CollectionUtils.IsNullOrEmptyIList(BackFaces))
            {
                fI = faces.Find(x => BackFaces.Any(f => FaceUtils.IsOnFace(f.F, x.F)));
                if (fI != null)
                {
                    position = CutPosition.Back;
                    return true;
                }
            }

            if (!CollectionUtils.IsNullOrEmptyIList(FrontFaces))
            {
                fI = faces.Find(x => FrontFaces.Any(f => FaceUtils.IsOnFace(f.F, x.F)));
                if (fI != null)
                {
                    position = CutPosition.Front;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Draws the edges of every face in the six side lists; faces in the undefined bucket are
        /// not drawn.
        /// </summary>
        public void DrawFaces(Document doc)
        {
            LeftFaces.ForEach(x => DrawUtils.DrawFaceEadges(doc, x.F));
            RightFaces.ForEach(x => DrawUtils.DrawFaceEadges(doc, x.F));
            BackFaces.ForEach(x => DrawUtils.DrawFaceEadges(doc, x.F));
            FrontFaces.ForEach(x => DrawUtils.DrawFaceEadges(doc, x.F));
            BottomFaces.ForEach(x => DrawUtils.DrawFaceEadges(doc, x.F));
            TopFaces.ForEach(x => DrawUtils.DrawFaceEadges(doc, x.F));
        }

        /// <summary>
        /// True only when every curve lies on some face of one single side: curves split between,
        /// say, the bottom and the front give false. Because All is true for an empty sequence, an
        /// empty curves list returns true as soon as any of bottom, top, back or front is
        /// non-empty. Left and right faces are not tested.
        /// </summary>
        public bool CurvesAreOnSideFace(List<Curve> curves)
        {
            if (!CollectionUtils.IsNullOrEmptyIList(BottomFaces) && curves.All(x => BottomFaces.Any(f => FaceUtils.IsOnFace(f.F, x)))) { return true; }
            if (!CollectionUtils.IsNullOrEmptyIList(TopFaces) && curves.All(x => TopFaces.Any(f => FaceUtils.IsOnFace(f.F, x)))) { return true; }
            if (!CollectionUtils.IsNullOrEmptyIList(BackFaces) && curves.All(x => BackFaces.Any(f => FaceUtils.IsOnFace(f.F, x)))) { return true; }
            if (!CollectionUtils.IsNullOrEmptyIList(FrontFaces) && curves.All(x => FrontFaces.Any(f => FaceUtils.IsOnFace(f.F, x)))) { return true; }

            return false;
        }

        /// <summary>
        /// A null plane returns false at once; otherwise only bottom, top, back and front faces are
        /// tested, and the first face lying on the plane ends the search.
        /// </summary>
        public bool IsAnyFaceOnPlane(Plane p)
        {
            if (p != null)
            {
                if (!CollectionUtils.IsNullOrEmptyIList(BottomFaces) && BottomFaces.Any(f => PlaneUtils.IsFaceOnPlane(f.F, p))) { return true; }
                if (!CollectionUtils.IsNullOrEmptyIList(TopFaces) && TopFaces.Any(f => PlaneUtils.IsFaceOnPlane(f.F, p))) { return true; }
                if (!CollectionUtils.IsNullOrEmptyIList(BackFaces) && BackFaces.Any(f => PlaneUtils.IsFaceOnPlane(f.F, p))) { return true; }
                if (!CollectionUtils.IsNullOrEmptyIList(FrontFaces) && FrontFaces.Any(f => PlaneUtils.IsFaceOnPlane(f.F, p))) { return true; }
            }
            return false;
        }

        /// <summary>
        /// Returns the stored list itself, not a copy, so adding to the result changes this object;
        /// None or any unlisted position gives null.
        /// </summary>
        public List<FaceInfo> GetFacesByPosition(CutPosition pos)
        {
            switch (pos)
            {
                case CutPosition.Back: return BackFaces;
                case CutPosition.Bottom: return BottomFaces;
                case CutPosition.Front: return FrontFaces;
                case CutPosition.Left: return LeftFaces;
                case CutPosition.Right: return RightFaces;
                case CutPosition.Top: return TopFaces;
            }
            return null;
        }

        /// <summary>
        /// Unlike the other queries this one does not stop at the first hit: all six sides are
        /// checked in the order left, right, top, bottom, front, back, and each later match
        /// overwrites both fi and position. For example, if the normal matches a LeftFaces face and
        /// a BackFaces face, Back and the back face's plane are returned. Within one side Find
        /// takes the first face whose normal matches.
        /// </summary>
        public Plane FindPlaneByNormal(XYZ normal, ref CutPosition position)
        {
            FaceInfo fi = null;

            if (!CollectionUtils.IsNullOrEmptyIList(LeftFaces) && LeftFaces.Any(ff => ff.N.IsTwoPointsEqualByDoubleComparison(normal)))
            {
                position = CutPosition.Left;
                fi = LeftFaces.Find(ff => ff.N.IsTwoPointsEqualByDoubleComparison(normal));
            }
            if (!CollectionUtils.IsNullOrEmptyIList(RightFaces) && RightFaces.Any(ff => ff.N.IsTwoPointsEqualByDoubleComparison(normal)))
            {
                position = CutPosition.Right;
                fi = RightFaces.Find(ff => ff.N.IsTwoPointsEqualByDoubleComparison(normal));
            }
            if (!CollectionUtils.IsNullOrEmptyIList(TopFaces) && TopFaces.Any(ff => ff.N.IsTwoPointsEqualByDoubleComparison(normal)))
            {
                position = CutPosition.Top;
                fi = TopFaces.Find(ff => ff.N.IsTwoPointsEqualByDoubleComparison(normal));
            }
            if (!CollectionUtils.IsNullOrEmptyIList(BottomFaces) && BottomFaces.Any(ff => ff.N.IsTwoPointsEqualByDoubleComparison(normal)))
            {
                position = CutPosition.Bottom;
                fi = BottomFaces.Find(ff => ff.N.IsTwoPointsEqualByDoubleComparison(normal));
            }
            if (!CollectionUtils.IsNullOrEmptyIList(FrontFaces) && FrontFaces.Any(ff => ff.N.IsTwoPointsEqualByDoubleComparison(normal)))
            {
                position = CutPosition.Front;
                fi = FrontFaces.Find(ff => ff.N.IsTwoPointsEqualByDoubleComparison(normal));
            }
            if (!CollectionUtils.IsNullOrEmptyIList(BackFaces) && BackFaces.Any(ff => ff.N.IsTwoPointsEqualByDoubleComparison(normal)))
            {
                position = CutPosition.Back;
                fi = BackFaces.Find(ff => ff.N.IsTwoPointsEqualByDoubleComparison(normal));
            }

            // With no matching normal the result is null and position keeps whatever value the
            // caller passed in, since it is a ref parameter that is written only on a match.
            if (fi == null) { return null; }

            return fi.PlaneByCenter;
        }
    }
}
