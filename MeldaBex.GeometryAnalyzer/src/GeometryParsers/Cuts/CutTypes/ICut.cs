/*
 * One typed cut: its CutInfo data, its CutType, and its distances from the beam's start and end.
 */
using MeldaBex.GeometryAnalyzer.Enums;
using MeldaBex.GeometryAnalyzer.Models;

namespace MeldaBex.GeometryAnalyzer.GeometryParsers.Cuts.CutTypes
{
  public interface ICut
    {
        CutInfo CutData { get; set; }

        CutType Type { get; set; }

        double DistanceFromStart { get; set; }

        double DistanceFromEnd { get; set; }
       
    }
}
