using System.Collections.Generic;
using System.Drawing;

namespace MeldaBex.Revit.ExcelReader.Servises.ExcelTextUtils
{
    /// <summary>
    /// Measures text in points with System.Drawing; a font that is not installed falls back to a
    /// metric-compatible one where the system provides it (Carlito for Calibri, Liberation for Arial).
    /// </summary>
    public static class TextSizeUtils
    {
        private static readonly Graphics graphics = Graphics.FromImage(new Bitmap(1, 1));

        private static readonly Dictionary<string, Font> fonts = new Dictionary<string, Font>();

        /// <summary>
        /// Width in points of the widest line of the text in the given font and size (points).
        /// </summary>
        public static double GetTextWidthByFormattedText(string fontName, double fontSize, string text)
        {
            string key = fontName + "|" + fontSize;
            if (!fonts.TryGetValue(key, out Font font))
            {
                font = new Font(fontName, (float)fontSize, GraphicsUnit.Point);
                fonts[key] = font;
            }
            // Measured in pixels and turned into points here: libgdiplus ignores PageUnit in MeasureString.
            return graphics.MeasureString(text, font, PointF.Empty, StringFormat.GenericTypographic).Width * 72 / graphics.DpiX;
        }
    }
}
