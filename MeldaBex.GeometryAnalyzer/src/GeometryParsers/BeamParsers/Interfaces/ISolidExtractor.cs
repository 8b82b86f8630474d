/*
 * Declares getting an element's solids under a transform. The actual extraction routine is passed
 * in as a delegate.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces
{
    public interface ISolidExtractor
    {
        List<Solid> Get(Element e, Transform t, 
            Func<Element, Transform, List<Solid>> solidExtractor);
    }
}
