using System.Collections.Generic;

namespace MeldaBex.Revit.ExcelReader.Servises.ExcelTextUtils
{
    public static class ExcelTextUtilities
    {
        /// <summary>
        /// Breaks the text into lines no wider than width (points, as TextSizeUtils measures),
        /// keeping its own "\n" breaks; a word wider than width stays whole on its own line.
        /// </summary>
        public static List<string> WrapText(string text, double width, string fontName, double fontSize)
        {
            List<string> lines = new List<string>();
            foreach (string paragraph in text.Split('\n'))
            {
                string line = null;
                foreach (string word in paragraph.Split(' '))
                {
                    string longer = line == null ? word : line + " " + word;
                    if (line != null && TextSizeUtils.GetTextWidthByFormattedText(fontName, fontSize, longer) > width)
                    {
                        lines.Add(line);
                        longer = word;
                    }
                    line = longer;
                }
                lines.Add(line);
            }
            return lines;
        }
    }
}
