using MeldaBex.GeometryAnalyzer.Enums;
using MeldaBex.GeometryAnalyzer.Models;

namespace MeldaBex.GeometryAnalyzer.GeometryParsers.Cuts.CutTypes
{
    /// <summary>
    /// What every parsed cut shares: the cut it was read from, its kind, and its distances from
    /// the beam ends. The kind starts as the cut's own.
    /// </summary>
    public abstract class CutBase : ICut
    {
        protected CutBase(CutInfo cutData)
        {
            CutData = cutData;
            Type = cutData.Type;
        }

        public CutInfo CutData { get; set; }

        public CutType Type { get; set; }

        public double DistanceFromStart { get; set; }

        public double DistanceFromEnd { get; set; }
    }
}
