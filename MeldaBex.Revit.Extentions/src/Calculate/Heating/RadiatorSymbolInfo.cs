using Autodesk.Revit.DB;

namespace MeldaBex.Revit.Extentions.Calculate.Heating
{
    /// <summary>
    /// Pairs a radiator family type with its output and length for sizing.
    /// </summary>
    public class RadiatorSymbolInfo
    {
        public FamilySymbol symbol;
        public double Power, Length;
        public RadiatorSymbolInfo(FamilySymbol symbol, double Power, double Length)
        {
            this.symbol = symbol;
            this.Power = Power;
            this.Length = Length;
        }
        public override string ToString()
        {
            // Throws if symbol is null; numbers use the current culture, so the decimal separator
            // varies between machines.
            return "symbolId=" + symbol.Id.ToString() + ";Power=" + Power.ToString() + ";Length=" + Length.ToString();
        }
    }
}
