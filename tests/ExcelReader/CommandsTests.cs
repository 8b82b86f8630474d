using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using MeldaBex.Revit.ExcelReader;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using Xunit;

namespace MeldaBex.Tests.ExcelReader
{
  public class CommandsTests
  {
    /// <summary>
    /// Only the first five slots are defined: dk1, lt1, dk2, lt2 and accent1. Theme indices 0 to 4
    /// used below must therefore stay within them.
    /// </summary>
    private const string Theme =
      "<a:theme xmlns:a=\"http://schemas.openxmlformats.org/drawingml/2006/main\" name=\"Office\"><a:themeElements><a:clrScheme name=\"Office\">" +
      "<a:dk1><a:sysClr val=\"windowText\" lastClr=\"000000\"/></a:dk1><a:lt1><a:sysClr val=\"window\" lastClr=\"FFFFFF\"/></a:lt1>" +
      "<a:dk2><a:srgbClr val=\"44546A\"/></a:dk2><a:lt2><a:srgbClr val=\"E7E6E6\"/></a:lt2><a:accent1><a:srgbClr val=\"4472C4\"/></a:accent1>" +
      "</a:clrScheme></a:themeElements></a:theme>";

    // EPPlus writes neither a theme part nor a theme fill: both are patched into the saved package,
    // the fill by replacing the placeholder colour 123456.
    private static string WriteWorkbook()
    {
      // Each workbook gets its own temporary directory, so the file name can stay fixed.
      string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "book.xlsx");
      Directory.CreateDirectory(Path.GetDirectoryName(path));
      using (ExcelPackage package = new ExcelPackage())
      {
        ExcelWorksheet ws = package.Workbook.Worksheets.Add("Data");
        ws.Column(1).Width = 12;
        ws.Cells["A1"].Value = "Name";
        ws.Cells["A1"].Style.Border.Bottom.Style = ExcelBorderStyle.Thick;
        ws.Cells["B1"].Value = 1234.5;
        ws.Cells["B1"].Style.Numberformat.Format = "#,##0.00";
        ws.Cells["B1"].Style.Border.Right.Style = ExcelBorderStyle.Dashed;
        ws.Cells["A2"].Value = "Merged";
        ws.Cells["A2:B2"].Merge = true;
        ws.Cells["A3"].Value = "hidden";
        ws.Row(3).Hidden = true;
        ws.Cells["A4"].Value = "one two three four five six seven";
        ws.Cells["A4"].Style.WrapText = true;
        ws.Cells["A4"].Style.Font.Name = "Courier New";
        ws.Row(4).Height = 60;
        ws.Cells["B4"].Style.Fill.PatternType = ExcelFillStyle.Solid;
        // This colour is only a marker. The rewrite below swaps it for theme 4 at tint 0.39998,
        // which is accent1 4472C4 lightened to about 8EA9DB.
        ws.Cells["B4"].Style.Fill.BackgroundColor.SetColor(Color.FromArgb(0x12, 0x34, 0x56));
        ws.Cells["A5"].Value = "Centred";
        ws.Cells["A5:B5"].Style.HorizontalAlignment = ExcelHorizontalAlignment.CenterContinuous;
        package.Workbook.Worksheets.Add("Empty");
        // Mono's ZipArchive update leaves a package EPPlus cannot read, so a new one is written.
        using (ZipArchive source = new ZipArchive(new MemoryStream(package.GetAsByteArray())))
        using (ZipArchive zip = ZipFile.Open(path, ZipArchiveMode.Create))
        {
          foreach (ZipArchiveEntry entry in source.Entries)
          {
            // Every entry goes through all three replacements. Only workbook.xml.rels gains the
            // theme relationship, and only the content-types part holds "</Types>".
            string text = new StreamReader(entry.Open()).ReadToEnd()
              .Replace("rgb=\"FF123456\" tint=\"0\"", "theme=\"4\" tint=\"0.39998\"")
              .Replace("</Relationships>", entry.FullName == "xl/_rels/workbook.xml.rels"
                ? "<Relationship Id=\"rIdTheme\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/theme\" Target=\"theme/theme1.xml\"/></Relationships>"
                : "</Relationships>")
              .Replace("</Types>", "<Override PartName=\"/xl/theme/theme1.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.theme+xml\"/></Types>");
            Write(zip, entry.FullName, text);
          }
          // The theme part is written after all the copied entries, so the relationship and
          // override added above point to it.
          Write(zip, "xl/theme/theme1.xml", Theme);
        }
      }
      return path;
    }

    private static void Write(ZipArchive zip, string name, string text)
    {
      using (StreamWriter writer = new StreamWriter(zip.CreateEntry(name).Open()))
      {
        writer.Write(text);
      }
    }

    private static void AssertColour(string expected, string actual)
    {
      for (int i = 0; i < 3; i++)
      {
        // The actual value carries a leading alpha byte, which offset 2 skips. Each channel may
        // differ from the expected one by up to 2 because of rounding in the tint.
        Assert.InRange(Convert.ToInt32(actual.Substring(2 + 2 * i, 2), 16) - Convert.ToInt32(expected.Substring(2 * i, 2), 16), -2, 2);
      }
    }

    [Fact]
    public void SheetOfAWorkbookBecomesOneRowPerCellOfEachVisibleRow()
    {
      EReaderPack pack = Commands.OpenExcel(WriteWorkbook());
      // The lower-case "data" still finds sheet "Data", so sheet lookup ignores case.
      DataTable table = Commands.GetAllFromExcelSheet(pack, "data");
      DataRow Cell(string address) => table.Rows.Cast<DataRow>().Single(r => (string)r["address"] == address);

      // Hidden row 3 is left out. Each visible row lists both columns, even cells with no value
      // such as B2, B4 and B5.
      Assert.Equal(new[] { "A1", "B1", "A2", "B2", "A4", "B4", "A5", "B5" }, table.Rows.Cast<DataRow>().Select(r => (string)r["address"]));
      Assert.Equal("Name", Cell("A1")["text"]);
      // The expected text uses the current culture, as the formatted cell text does.
      Assert.Equal(1234.5.ToString("#,##0.00"), Cell("B1")["text"]);
      Assert.Equal("#,##0.00", Cell("B1")["numFormat"]);
      Assert.Equal("Dashed", Cell("B1")["bstyleR"]);
      // A2 reports a Thick top border, which comes from A1's bottom border on the shared edge.
      Assert.Equal("Thick", Cell("A2")["bstyleT"]);
      // The first cell of A2:B2 reports a span of 2 columns and 1 row.
      Assert.Equal(new object[] { "Merged", "Yes", "2", "1" }, new[] { "text", "mergedfirst", "mergedColumns", "mergedRows" }.Select(c => Cell("A2")[c]));
      string wrapped = (string)Cell("A4")["text"];
      // Courier New (Liberation Mono here) advances 0.6 em a character: 6.6 pt at 11 pt, so a column
      // 12 characters wide (12 x 7 px = 63 pt) holds 9 of them a line.
      Assert.Equal(new[] { "one two", "three", "four five", "six seven" }, wrapped.Split('\n'));
      Assert.Equal(wrapped.Split('\n').Length, (int)Cell("A4")["lines"]);
      AssertColour("8EA9DB", (string)Cell("B4")["fillColor"]);
      // Both cells of the centre-across range are flagged. Only A5 is the first cell, and both
      // give A5 as the first address.
      Assert.Equal(new object[] { "True", "Yes", "A5" }, new[] { "centeredPerSelection", "centeredfirst", "centeredFirstAddress" }.Select(c => Cell("A5")[c]));
      Assert.Equal(new object[] { "True", "No" }, new[] { "centeredPerSelection", "centeredfirst" }.Select(c => Cell("B5")[c]));
    }

    [Fact]
    public void SheetThatDoesNotExistOrHasNoCellsGivesAnEmptyTable()
    {
      EReaderPack pack = Commands.OpenExcel(WriteWorkbook());
      // A missing sheet and a sheet with no cells both give an empty table rather than throwing.
      Assert.Equal(0, Commands.GetAllFromExcelSheet(pack, "Missing").Rows.Count);
      Assert.Equal(0, Commands.GetAllFromExcelSheet(pack, "Empty").Rows.Count);
    }

    // Excel's own swatches: theme 0 and 1 are lt1 and dk1 although the part lists dk1 first.
    [Theory]
    [InlineData("0", -0.25, "BFBFBF")]
    [InlineData("1", 0.5, "7F7F7F")]
    [InlineData("3", 0.8, "D6DCE4")]
    [InlineData("4", -0.5, "203764")]
    public void ThemeColourTakesItsTint(string theme, double tint, string expected)
    {
      EReaderPack pack;
      // The stream is closed before CalculateRGB runs, so the pack must already hold the theme it
      // needs.
      using (FileStream stream = File.OpenRead(WriteWorkbook()))
      {
        pack = new EReaderPack(stream);
      }
      // Expected values are Excel's tinted swatches. Theme 3 is dk2 44546A at +0.8, giving D6DCE4,
      // and theme 4 is accent1 4472C4 at −0.5, giving 203764.
      AssertColour(expected, pack.Workbook.CalculateRGB(theme, (decimal)tint));
    }
  }
}
