namespace MeldaBex.Revit.ExcelReader.Servises.ExcelSizeConverter
{
    /// <summary>
    /// Scale factors from Excel's units. An Excel column width counts characters of the default
    /// font's widest digit, 7 pixels at 96 dpi for Calibri 11; a row height is in points. The
    /// preview works in device-independent pixels (1/96 inch).
    /// </summary>
    public static class CoefficientsConstants
    {
        /// <summary>Row height in points to preview pixels (96 / 72).</summary>
        public const double ECellHeightCoef = 96.0 / 72.0;

        /// <summary>Column width in characters to points (7 px × 72 / 96), the unit text is measured in.</summary>
        public const double ECellWidthCoef = 7.0 * 72.0 / 96.0;

        /// <summary>Column width in characters to preview pixels (7 px a character).</summary>
        public const double ECellWidthPreviewCoef = 7.0;
    }
}
