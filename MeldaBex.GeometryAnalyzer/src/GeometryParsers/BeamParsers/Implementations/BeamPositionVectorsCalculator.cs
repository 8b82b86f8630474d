using Autodesk.Revit.DB;
using MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces;
using MeldaBex.GeometryAnalyzer.ValueObjects;

namespace MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Implementations
{
    /// <summary>
    /// A beam's sides from its family orientation, brought into the transform: Back is the facing
    /// orientation, Right the hand orientation, Bottom their cross product; the others are their
    /// opposites. Null when the element is no family instance with orientations.
    /// </summary>
    public class BeamPositionVectorsCalculator : IPositionVectorsCalculator
    {
        public PositionVectors Calculate(Element element, Transform t)
        {
            var fi = element as FamilyInstance;
            if (fi?.FacingOrientation == null || fi.HandOrientation == null)
                return null;
            t = t ?? Transform.Identity;
            XYZ back = t.OfVector(fi.FacingOrientation).Normalize();
            XYZ right = t.OfVector(fi.HandOrientation).Normalize();
            XYZ bottom = back.CrossProduct(right).Normalize();
            return new PositionVectors
            {
                Back = back,
                Front = back.Negate(),
                Right = right,
                Left = right.Negate(),
                Bottom = bottom,
                Top = bottom.Negate()
            };
        }
    }
}
