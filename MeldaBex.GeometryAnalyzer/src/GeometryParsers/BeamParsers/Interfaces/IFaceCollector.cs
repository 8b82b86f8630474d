/*
 * Generic contract that turns a TFrom source into a list of T. IBeamParser uses it with FaceInfo
 * from solids.
 */
using System.Collections.Generic;
using MeldaBex.GeometryAnalyzer.Models;
using Autodesk.Revit.DB;

namespace MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces
{
    public interface IFaceCollector<T, TFrom>
    {
        List<T> CollectFaces(TFrom element);
    }
}
