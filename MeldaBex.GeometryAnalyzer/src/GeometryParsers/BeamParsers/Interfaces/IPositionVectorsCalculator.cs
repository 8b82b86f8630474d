/*
 * Declares computing PositionVectors for an element under a given transform.
 */
using MeldaBex.GeometryAnalyzer.ValueObjects;
using Autodesk.Revit.DB;

namespace MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces
{
    public interface IPositionVectorsCalculator
    {
        PositionVectors Calculate(Element element, Transform t);
    }
}
