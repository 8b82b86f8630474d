using System.Collections.Generic;

namespace MeldaBex.Revit.Extentions.Common.FormulaCalculator
{
    /// <summary>
    /// Root of the formula definitions file.
    /// </summary>
    public class FormulaCalculator
    {
        public List<FormulaData> FormulaDataList;
    }

    /// <summary>
    /// Where a NormativeDataItem's value comes from.
    /// </summary>
    public enum NormativeDataItemSource
    {
        Parameter,
        Constant,
        Calculator
    }
}
