/*
 * Declares splitting one list of items into a list of groups.
 */
using System.Collections.Generic;

namespace MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces
{
   public interface IElementsGrouper<T>
    {
        List<List<T>> GroupElements(List<T> items);
    }
}
