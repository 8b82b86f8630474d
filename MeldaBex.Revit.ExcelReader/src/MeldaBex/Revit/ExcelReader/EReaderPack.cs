using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml;
using OfficeOpenXml;

namespace MeldaBex.Revit.ExcelReader
{
    internal static class EReaderRangeExtensions
    {
        extension(ExcelRangeBase range)
        {
            /// <summary>The first row of the range.</summary>
            public int Row => range.Start.Row;
        }
    }

    /// <summary>
    /// EPPlus's package (a sealed class) together with the workbook's theme part, which EPPlus
    /// does not expose.
    /// </summary>
    public class EReaderPack
    {
        public EReaderPack(Stream stream)
        {
            MemoryStream memory = new MemoryStream();
            stream.CopyTo(memory);
            memory.Position = 0;
            ExcelPackage package = new ExcelPackage(memory);
            memory.Position = 0;
            Workbook = new EReaderWorkbook(package.Workbook, ReadTheme(memory));
        }

        public EReaderWorkbook Workbook { get; }

        /// <summary>
        /// The part the workbook's theme relationship points to, or null when it has none.
        /// </summary>
        private static XmlDocument ReadTheme(Stream stream)
        {
            using (ZipArchive zip = new ZipArchive(stream, ZipArchiveMode.Read))
            {
                XmlElement rel = Load(zip, "xl/_rels/workbook.xml.rels").DocumentElement.ChildNodes.OfType<XmlElement>()
                    .FirstOrDefault(r => r.GetAttribute("Type").EndsWith("/theme"));
                if (rel == null)
                {
                    return null;
                }
                string target = rel.GetAttribute("Target");
                return Load(zip, target.StartsWith("/") ? target.Substring(1) : "xl/" + target);
            }
        }

        private static XmlDocument Load(ZipArchive zip, string name)
        {
            XmlDocument document = new XmlDocument();
            using (Stream part = zip.GetEntry(name).Open())
            {
                document.Load(part);
            }
            return document;
        }
    }

    public class EReaderWorkbook
    {
        private readonly ExcelWorkbook workbook;

        internal EReaderWorkbook(ExcelWorkbook workbook, XmlDocument themesXml)
        {
            this.workbook = workbook;
            ThemesXml = themesXml;
        }

        public ExcelWorksheets Worksheets => workbook.Worksheets;

        public XmlDocument ThemesXml { get; }

        /// <summary>
        /// The theme colour with its tint applied, as "FFRRGGBB". A tint below zero darkens the
        /// colour's HSL lightness by that fraction, above zero lightens it toward white.
        /// </summary>
        public string CalculateRGB(string theme, decimal tint)
        {
            XmlNamespaceManager ns = new XmlNamespaceManager(ThemesXml.NameTable);
            ns.AddNamespace("a", "http://schemas.openxmlformats.org/drawingml/2006/main");
            int index = int.Parse(theme, CultureInfo.InvariantCulture);
            // Excel counts lt1, dk1, lt2, dk2 where the part lists dk1, lt1, dk2, lt2.
            if (index < 4)
            {
                index ^= 1;
            }
            XmlElement colour = (XmlElement)ThemesXml.SelectNodes("//a:clrScheme/*", ns)[index].FirstChild;
            string rgb = colour.LocalName == "sysClr" ? colour.GetAttribute("lastClr") : colour.GetAttribute("val");
            Color c = Color.FromArgb(int.Parse(rgb, NumberStyles.HexNumber));
            double h = c.GetHue() / 360.0, s = c.GetSaturation(), l = c.GetBrightness(), t = (double)tint;
            l = t < 0 ? l * (1 + t) : l * (1 - t) + t;
            return "FF" + Channel(h + 1 / 3.0, s, l) + Channel(h, s, l) + Channel(h - 1 / 3.0, s, l);
        }

        /// <summary>One channel of an HSL colour as two hex digits.</summary>
        private static string Channel(double h, double s, double l)
        {
            double q = l < 0.5 ? l * (1 + s) : l + s - l * s, p = 2 * l - q;
            h = h < 0 ? h + 1 : h > 1 ? h - 1 : h;
            double v = h < 1 / 6.0 ? p + (q - p) * 6 * h : h < 0.5 ? q : h < 2 / 3.0 ? p + (q - p) * (2 / 3.0 - h) * 6 : p;
            return ((int)Math.Round(v * 255)).ToString("X2");
        }
    }
}
