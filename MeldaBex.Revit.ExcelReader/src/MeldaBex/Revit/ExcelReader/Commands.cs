/*
 * Converts an Excel workbook into a per-cell DataTable describing text, layout, fonts, merges and
 * borders. OpenExcel drives Excel through COM interop to open the source read-only and re-save it
 * as an .xlsm copy under roaming AppData, at a path chosen by PrepareFileName. It then closes
 * Excel, loads that copy into an EReaderPack from a file stream and deletes the copy.
 * GetAllFromExcelSheet takes such a pack and a sheet name and walks the used range row by row,
 * emitting one table row per cell with offsets built from scaled row heights and column widths. A
 * final pass fills missing left and top border styles from neighbouring cells, and IsVertical
 * decides when text is measured against row height instead of column width.
 */
using MeldaBex.Revit.ExcelReader.Properties;
using MeldaBex.Revit.ExcelReader.Servises.ExcelSizeConverter;
using MeldaBex.Revit.ExcelReader.Servises.ExcelTextUtils;
using OfficeOpenXml;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Office.Interop.Excel;
using System.Windows.Forms;
using Application = Microsoft.Office.Interop.Excel.Application;
using Workbook = Microsoft.Office.Interop.Excel.Workbook;
using DataTable = System.Data.DataTable;

namespace MeldaBex.Revit.ExcelReader
{
    /// <summary>
    /// Static entry points only; the temporary .xlsm copy is the only state, and OpenExcel creates
    /// and removes it within one call.
    /// </summary>
    public class Commands
    {
        /// <summary>
        /// Returns an EReaderPack read from an .xlsm copy of source, or null when Excel cannot open
        /// or save the file or the copy cannot be read. Failures are shown to the user in message
        /// boxes rather than thrown. Excel is closed and quit before the copy is read, and the copy
        /// is deleted after reading.
        /// </summary>
        public static EReaderPack OpenExcel(string source)
        {
            EReaderPack result = null;
            // The copy path is computed, and any leftover file at it deleted, before Excel starts,
            // so SaveAs below writes a fresh file.
            string copyPath = PrepareFileName(source);
            Application application = null;
            Workbook workbook = null;
            try
            {
                application = new Application();
                if (application != null)
                {
                    try
                    {
                        try
                        {
                            // Screen updating, events and alerts are switched off so workbook
                            // event handlers do not fire and SaveAs shows no prompts; the finally
                            // block turns them back on.
                            application.ScreenUpdating = false;
                            application.EnableEvents = false;
                            application.DisplayAlerts = false;
                            try
                            {
                                // Opens source with link updates off and read-only; the final
                                // argument 1 is XlCorruptLoad.xlRepairFile, asking Excel to repair
                                // a damaged file while loading.
                                workbook = application.Workbooks.Open(source, false, true, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, false, Type.Missing, Type.Missing, Type.Missing, 1);
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(string.Format("Can't open File.\n{0}", ex.Message), "Excel2R", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            }
                            // If opening failed, workbook stays null, nothing is saved, and the
                            // later file-exists check leaves result null.
                            if (workbook != null)
                            {
                                try
                                {
                                    // Re-saves the open workbook in the macro-enabled Open XML
                                    // format at copyPath, so any input Excel can open (for example
                                    // .xls or .csv) becomes the .xlsm file read below.
                                    workbook.SaveAs(copyPath, XlFileFormat.xlOpenXMLWorkbookMacroEnabled, Type.Missing, Type.Missing, false, false, XlSaveAsAccessMode.xlNoChange, XlSaveConflictResolution.xlUserResolution, true, Type.Missing, Type.Missing, Type.Missing);
                                }
                                catch (Exception ex)
                                {
                                    MessageBox.Show(string.Format("Can't save new .xlsm File.\n{0}", ex.Message), "Excel2R", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(string.Format("Can't open File.\n{0}", ex.Message), "Excel2R", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                    }
                    finally
                    {
                        // Restored before Close and Quit run below.
                        application.DisplayAlerts = true;
                        application.EnableEvents = true;
                        application.ScreenUpdating = true;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("Unexpected error occurred.\n{0}", ex.Message), "Excel2R", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            // Closes without saving so the read-only source is untouched; failures here and in
            // Quit are swallowed so the copy can still be read.
            if (workbook != null)
            {
                try
                {
                    workbook.Close(false, Type.Missing, Type.Missing);
                }
                catch {}
            }
            if (application != null)
            {
                try
                {
                    application.Quit();
                }
                catch {}
            }

            try
            {
                // The copy exists only if SaveAs succeeded; otherwise result stays null.
                if (!string.IsNullOrWhiteSpace(copyPath) && File.Exists(copyPath))
                {
                    // The stream is closed once the constructor returns, before the copy is
                    // deleted.
                    using (FileStream fileStream = new FileStream(copyPath, FileMode.Open, FileAccess.Read))
                    {
                        result = new EReaderPack(fileStream);
                    }
                }
            }
            catch 
            { 
                // Any read failure yields null rather than a partially built pack.
                result = null;
            }
            try
            {
                if (File.Exists(copyPath))
                {
                    File.Delete(copyPath);
                }
            }
            catch{}
            return result;
        }

        /// <summary>
        /// Builds the copy path in roaming AppData under two folders named by resources, creating
        /// them if missing. The extension check is case-sensitive: 'Plan.xlsm' keeps its name,
        /// 'Plan.xlsx' becomes 'Plan.xlsm', and anything else gets 'm' appended, so 'Plan.xls'
        /// becomes 'Plan.xlsm' and 'Plan.XLSX' becomes 'Plan.XLSXm'.
        /// </summary>
        private static string PrepareFileName(string source)
        {
            string copyPath = string.Empty;
            string fileName = Path.GetFileName(source);
            string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string product3I = Resources.ApplicationData_Product3I;
            string subproduct3I = Resources.ApplicationData_SubProduct3I;
            string path = Path.Combine(folderPath, product3I, subproduct3I);
            Directory.CreateDirectory(path);
            if (Path.GetExtension(source) == ".xlsm")
            {
                copyPath = Path.Combine(path, fileName);
            }
            else if (Path.GetExtension(source) == ".xlsx")
            {
                // Drops the trailing 'x' so the 'm' appended next turns .xlsx into .xlsm.
                fileName = fileName.Remove(fileName.Length - 1, 1);
                copyPath = Path.Combine(path, fileName + "m");
            }
            else
            {
                copyPath = Path.Combine(path, fileName + "m");
            }
            try
            {
                // Removes a copy left at this path by an earlier run; a failed delete is ignored.
                if (File.Exists(copyPath))
                {
                    File.Delete(copyPath);
                }
            }
            catch
            {
            }
            return copyPath;
        }

        /// <summary>
        /// Joins source's file name, extension unchanged, to the same AppData folder
        /// PrepareFileName uses, without creating folders or touching files.
        /// </summary>
        private static string GetUserFileName(string source)
        {
            string fileName = Path.GetFileName(source);
            string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string product3I = Resources.ApplicationData_Product3I;
            string subproduct3I = Resources.ApplicationData_SubProduct3I;
            return Path.Combine(Path.Combine(folderPath, product3I, subproduct3I), fileName);
        }

        /// <summary>
        /// Returns one row per cell of every non-hidden row in the sheet's used range (Dimension),
        /// in row-major order. Most values are strings produced by ToString on EPPlus style values,
        /// so consumers compare them with ExcekReaderConstants strings. Hidden rows produce no rows
        /// and count as zero height; hidden columns still produce rows, with zero width and no
        /// text.
        /// </summary>
        public static DataTable GetAllFromExcelSheet(EReaderPack ep, string sheet)
        {
            DataTable dataTable = new DataTable();
            // If the sheet is missing or has no cells, an empty table with no columns is returned.
            ExcelWorksheet ws = ep.Workbook.Worksheets[sheet];
            if (ws?.Dimension != null)
            {
                int start_C = ws.Dimension.Start.Column;
                int end_C = ws.Dimension.End.Column;
                int start_R = ws.Dimension.Start.Row;
                int end_R = ws.Dimension.End.Row;
                // The column order here must match the positional object array passed to Rows.Add
                // below; adding or moving a column here without the same change there shifts every
                // later value into the wrong column.
                dataTable.Columns.Add(ExcekReaderConstants.ColumnName_Row, typeof(string));
                dataTable.Columns.Add(ExcekReaderConstants.ColumnName_Col, typeof(string));
                dataTable.Columns.Add(ExcekReaderConstants.ColumnName_Address, typeof(string));
                dataTable.Columns.Add(ExcekReaderConstants.ColumnName_Text, typeof(string));
                dataTable.Columns.Add(ExcekReaderConstants.ColumnName_Wrap, typeof(string));
                dataTable.Columns.Add(ExcekReaderConstants.ColumnName_Lines, typeof(int));
                dataTable.Columns.Add(ExcekReaderConstants.ColumnName_NumFormat, typeof(string));
                dataTable.Columns.Add(ExcekReaderConstants.ColumnName_Value, typeof(string));
                dataTable.Columns.Add(ExcekReaderConstants.ColumnName_Formula, typeof(string));
                dataTable.Columns.Add(ExcekReaderConstants.ColumnName_Height, typeof(double));
                dataTable.Columns.Add(ExcekReaderConstants.ColumnName_Width, typeof(double));
                dataTable.Columns.Add(ExcekReaderConstants.ColumnName_Top, typeof(double));
                dataTable.Columns.Add(ExcekReaderConstants.ColumnName_Left, typeof(double));
                dataTable.Columns.Add(ExcekReaderConstants.ColumnName_Font, typeof(string));
                dataTable.Columns.Add(ExcekReaderConstants.ColumnName_FontColor, typeof(string));
                dataTable.Columns.Add(ExcekReaderConstants.ColumnName_FontSize, typeof(string));
                dataTable.Columns.Add(ExcekReaderConstants.ColumnName_FontStyle, typeof(string));
                dataTable.Columns.Add(ExcekReaderConstants.ColumnName_Bold, typeof(bool));
                dataTable.Columns.Add(ExcekReaderConstants.ColumnName_Italic, typeof(string));
                dataTable.Columns.Add(ExcekReaderConstants.ColumnName_Underline, typeof(string));
                dataTable.Columns.Add(ExcekReaderConstants.ColumnName_TextOrient, typeof(string));
                dataTable.Columns.Add(ExcekReaderConstants.ColumnName_VAllign, typeof(string));
                dataTable.Columns.Add(ExcekReaderConstants.ColumnName_HAllign, typeof(string));
                dataTable.Columns.Add(ExcekReaderConstants.ColumnName_Indent, typeof(int));
                dataTable.Columns.Add(ExcekReaderConstants.ColumnName_Merge, typeof(string));
                dataTable.Columns.Add(ExcekReaderConstants.ColumnName_MergedColumns, typeof(string));
                dataTable.Columns.Add(ExcekReaderConstants.ColumnName_MergedRows, typeof(string));
                dataTable.Columns.Add(ExcekReaderConstants.ColumnName_MergedFirst, typeof(string));
                dataTable.Columns.Add(ExcekReaderConstants.ColumnName_MergedFirstAddress, typeof(string));
                dataTable.Columns.Add(ExcekReaderConstants.ColumnName_Centered, typeof(string));
                dataTable.Columns.Add(ExcekReaderConstants.ColumnName_CenteredFirst, typeof(string));
                dataTable.Columns.Add(ExcekReaderConstants.ColumnName_CenteredFirstAddress, typeof(string));
                dataTable.Columns.Add(ExcekReaderConstants.ColumnName_BColorR, typeof(string));
                dataTable.Columns.Add(ExcekReaderConstants.ColumnName_BColorL, typeof(string));
                dataTable.Columns.Add(ExcekReaderConstants.ColumnName_BColorT, typeof(string));
                dataTable.Columns.Add(ExcekReaderConstants.ColumnName_BColorB, typeof(string));
                dataTable.Columns.Add(ExcekReaderConstants.ColumnName_BColorDU, typeof(string));
                dataTable.Columns.Add(ExcekReaderConstants.ColumnName_BColorDD, typeof(string));
                dataTable.Columns.Add(ExcekReaderConstants.ColumnName_BStyleR, typeof(string));
                dataTable.Columns.Add(ExcekReaderConstants.ColumnName_BStyleL, typeof(string));
                dataTable.Columns.Add(ExcekReaderConstants.ColumnName_BStyleT, typeof(string));
                dataTable.Columns.Add(ExcekReaderConstants.ColumnName_BStyleB, typeof(string));
                dataTable.Columns.Add(ExcekReaderConstants.ColumnName_BStyleDU, typeof(string));
                dataTable.Columns.Add(ExcekReaderConstants.ColumnName_BStyleDD, typeof(string));
                dataTable.Columns.Add(ExcekReaderConstants.ColumnName_Rewrap, typeof(bool));
                dataTable.Columns.Add(ExcekReaderConstants.ColumnName_FillColor, typeof(string));
                // top is the running vertical offset of the current row: the sum of scaled heights
                // of all earlier rows, with hidden rows adding zero.
                double top = 0.0;
                // count and columnCount stay fixed for the whole sheet; columnCount is also the
                // stride the border pass at the end uses to reach the cell above.
                int count = ws.MergedCells.Count;
                int columnCount = end_C - start_C + 1;
                for (int i = start_R; i <= end_R; i++)
                {
                    ExcelRow row = ws.Row(i);

                    // Heights are scaled by ECellHeightCoef only for the Height and Top columns;
                    // the wrap checks below use the unscaled row height.
                    double rowHeight = row.Height * CoefficientsConstants.ECellHeightCoef;

                    if (row.Hidden)
                    {
                        rowHeight = 0.0;
                    }
                    // left restarts at zero for each row and grows by each cell's preview width.
                    double left = 0.0;
                    if (!row.Hidden)
                    {
                        int col = start_C;
                        while (col <= end_C)
                        {
                            ExcelRange cell = ws.Cells[i, col];
                            ExcelColumn column = ws.Column(col);
                            string address = cell.Address;
                            int textRotation = cell.Style.TextRotation;
                            string text = string.Empty;
                            // Columns 0.5 wide or narrower keep empty text; vertical text (see
                            // IsVertical) is trimmed before use.
                            if (column.Width > 0.5)
                            {
                                text = (IsVertical(textRotation) ? cell.Text.Trim() : cell.Text);
                            }
                            string numFormat = cell.Style.Numberformat.Format.ToString();
                            string value = "";
                            if (cell.Value != null)
                            {
                                value = cell.Value.ToString();
                            }
                            string fName = cell.Style.Font.Name;
                            bool fBold = cell.Style.Font.Bold;
                            string fItalic = cell.Style.Font.Italic.ToString();
                            string fUnderline = cell.Style.Font.UnderLine.ToString();
                            string fSize = cell.Style.Font.Size.ToString();

                            // Both string forms '49.5' and '50' are stored as '49.75'; the test is
                            // on the formatted size string, not the number.
                            if (fSize == "49.5" || fSize == "50")
                            {
                                fSize = "49.75";
                            }

                            string fColor = cell.Style.Font.Color.Rgb;
                            // Cells without an explicit RGB font color are recorded as
                            // Color_Black.
                            if (string.IsNullOrWhiteSpace(fColor))
                            {
                                fColor = ExcekReaderConstants.Color_Black;
                            }
                            bool bwrap = cell.Style.WrapText;
                            string merge = cell.Merge.ToString();
                            string centeredPerSelection = ExcekReaderConstants.Logic_False;
                            string mergedfirst = ExcekReaderConstants.Logic_No;
                            string mergedFirstaddress = string.Empty;
                            // For center-across-selection cells, mergedfirst marks the cell that
                            // starts a run: it has text, sits in sheet column 1, or its left
                            // neighbour is not CenterContinuous. The col == 1 test comes before
                            // the neighbour test so column 0 is never read. Example: A1 'Title',
                            // B1 and C1 empty, all CenterContinuous: A1 is first, B1 and C1 are
                            // not.
                            if (cell.Style.HorizontalAlignment.ToString() == ExcekReaderConstants.Allign_CenterContinuous)
                            {
                                centeredPerSelection = ExcekReaderConstants.Logic_True;
                                if (!string.IsNullOrWhiteSpace(cell.Text))
                                {
                                    mergedfirst = ExcekReaderConstants.Logic_Yes;
                                    mergedFirstaddress = cell.Address;
                                }
                                else if (col == 1)
                                {
                                    mergedfirst = ExcekReaderConstants.Logic_Yes;
                                    mergedFirstaddress = cell.Address;
                                }
                                else if (ws.Cells[i, col - 1].Style.HorizontalAlignment.ToString() != ExcekReaderConstants.Allign_CenterContinuous)
                                {
                                    mergedfirst = ExcekReaderConstants.Logic_Yes;
                                    mergedFirstaddress = cell.Address;
                                }
                                else
                                {
                                    mergedfirst = ExcekReaderConstants.Logic_No;
                                }
                            }

                            string mergedColumns = string.Empty;
                            string mergedRows = string.Empty;
                            string mergeInfo = ExcekReaderConstants.Logic_No;
                            string merFirst = string.Empty;
                            double widthMerge = 0.0;
                            double heigtMerge = 0.0;
                            // merge comes from bool.ToString, so it is 'True' for every cell
                            // inside a merged range, but only the range's top-left cell gets sizes
                            // below.
                            if (merge == ExcekReaderConstants.Logic_True)
                            {
                                for (int j = 0; j < count; j++)
                                {
                                    string mergedAddress = ws.MergedCells.ElementAt(j);
                                    // A range matches only when its address starts with this
                                    // cell's address plus ':', meaning this cell is its top-left
                                    // corner; the colon keeps 'B2' from matching 'B20:C21'. For
                                    // 'B2:D3', mergedColumns is '3', mergedRows is '2', widthMerge
                                    // adds the widths of C and D, and heigtMerge adds the height
                                    // of row 3.
                                    if (mergedAddress.IndexOf(cell.Address + ":") == 0)
                                    {
                                        merFirst = cell.Address;
                                        mergeInfo = ExcekReaderConstants.Logic_Yes;
                                        ExcelRange mergedRange = ws.Cells[mergedAddress];
                                        mergedColumns = (mergedRange.End.Column - mergedRange.Start.Column + 1).ToString();
                                        mergedRows = (mergedRange.End.Row - mergedRange.Start.Row + 1).ToString();
                                        if (mergedRange.End.Column - mergedRange.Start.Column + 1 > 1)
                                        {
                                            for (int mergedCol = mergedRange.Start.Column + 1; mergedCol <= mergedRange.End.Column; mergedCol++)
                                            {
                                                widthMerge += ws.Column(mergedCol).Width;
                                            }
                                        }
                                        if (mergedRange.End.Row - mergedRange.Start.Row + 1 > 1)
                                        {
                                            for (int k = mergedRange.Start.Row + 1; k <= mergedRange.End.Row; k++)
                                            {
                                                heigtMerge += ws.Row(k).Height;
                                            }
                                        }
                                    }
                                }
                            }
                            // When no RGB fill is set but a theme color is, and the workbook has
                            // theme XML, the fill is computed from the theme and tint; any failure
                            // keeps the value already read.
                            string fillColor = cell.Style.Fill.BackgroundColor.Rgb;
                            try
                            {
                                if (string.IsNullOrWhiteSpace(fillColor)
                                    && !string.IsNullOrWhiteSpace(cell.Style.Fill.BackgroundColor.Theme)
                                    && ep.Workbook.ThemesXml != null)
                                {
                                    fillColor = ep.Workbook.CalculateRGB(cell.Style.Fill.BackgroundColor.Theme, cell.Style.Fill.BackgroundColor.Tint);
                                }
                            }
                            catch
                            {
                            }
                            int lines = 1;

                            // textLines counts explicit line breaks: 'a\nb\nc' gives 3.
                            int textLines = 1;
                            if (cell.Text.Contains("\n"))
                            {
                                textLines = cell.Text.Split('\n').Length;
                            }
                            bool rewrap = false;

                            // Wrapping is only evaluated for non-blank text. Text width is
                            // measured with the cell's font; height and width grow by the extra
                            // merged rows and columns before the width is scaled by
                            // ECellWidthCoef.
                            if (!String.IsNullOrWhiteSpace(cell.Text))
                            {
                                double textLengthByFormattedText = TextSizeUtils.GetTextWidthByFormattedText(cell.Style.Font.Name, cell.Style.Font.Size, IsVertical(textRotation) ? cell.Text.Trim() : cell.Text);

                                double cellWidth = column.Width;
                                double height = cell.Worksheet.Row(cell.Row).Height;
                                if (mergeInfo == ExcekReaderConstants.Logic_Yes)
                                {
                                    height += heigtMerge;
                                    cellWidth += widthMerge;
                                }

                                cellWidth *= CoefficientsConstants.ECellWidthCoef;

                                bool needWrap = true;

                                // Vertical text shorter than the row height, without line breaks,
                                // in a cell whose scaled width is under twice the font size stays
                                // on one line, and its wrap flag is cleared.
                                if (textRotation == 255 || textRotation == 180 || textRotation == 90)
                                {
                                    if (textLengthByFormattedText < height
                                        && !cell.Text.Contains("\n")
                                        && cellWidth / cell.Style.Font.Size < 2.0)
                                    {
                                        bwrap = false;
                                        needWrap = false;
                                        rewrap = false;
                                    }
                                }
                                else
                                {
                                    // Horizontal text wider than the cell, without line breaks, in
                                    // a row lower than twice the font size is left on one line;
                                    // bwrap keeps the sheet's value here.
                                    if (cellWidth < textLengthByFormattedText
                                        && !cell.Text.Contains("\n")
                                        && height / cell.Style.Font.Size < 2.0)
                                    {
                                        needWrap = false;
                                        rewrap = false;
                                    }
                                }

                                // Text is split into tokens of ASCII letters, digits and
                                // underscore, and a single token is never wrapped. 'Total-2024'
                                // gives two tokens and 'ABC_1' one; non-ASCII letters act as
                                // separators, so 'Größe' gives two.
                                var countTextWorNum = Regex.Replace(cell.Text, "[^a-zA-Z0-9_]+", " ").Split(new char[]
                                {
                                    ' '
                                }, StringSplitOptions.RemoveEmptyEntries).Length;
                                if (countTextWorNum == 1)
                                {
                                    needWrap = false;
                                    bwrap = false;
                                    rewrap = false;
                                }
                                // Vertical text is wrapped against the row height, other text
                                // against the scaled cell width. Only a result of more than one
                                // line replaces text: each line is trimmed and joined with '\n',
                                // and lines becomes the line count.
                                if (needWrap)
                                {
                                    List<string> wrappedLines = null;

                                    if (IsVertical(textRotation))
                                    {
                                        wrappedLines = ExcelTextUtilities.WrapText(cell.Text.Trim(), height, cell.Style.Font.Name, cell.Style.Font.Size);
                                    }
                                    else
                                    {
                                        wrappedLines = ExcelTextUtilities.WrapText(cell.Text, cellWidth, cell.Style.Font.Name, cell.Style.Font.Size);
                                    }
                                    if (wrappedLines != null && wrappedLines.Count > 1)
                                    {
                                        text = string.Empty;
                                        lines = wrappedLines.Count;
                                        for (int l = 0; l < wrappedLines.Count; l++)
                                        {
                                            while (wrappedLines[l].StartsWith(" ") || wrappedLines[l].EndsWith(" "))
                                            {
                                                wrappedLines[l] = wrappedLines[l].Trim();
                                            }
                                            text = text + wrappedLines[l] + ((l != wrappedLines.Count - 1) ? "\n" : "");
                                        }
                                    }
                                }
                            }

                            // lines ends as the larger of the wrapped count and the explicit
                            // line-break count.
                            if (lines < textLines)
                            {
                                lines = textLines;
                            }
                            // Preview width is the column's own width scaled by
                            // ECellWidthPreviewCoef, without merged columns; it fills the Width
                            // column and advances the next cell's left offset.
                            double widthPreview = column.Width*CoefficientsConstants.ECellWidthPreviewCoef;

                                // Hidden columns still get a row, but with zero width and no text,
                                // so later cells in the row do not shift right.
                                if (column.Hidden)
                                {

                                    widthPreview = 0.0;
                                    text = "";
                                }

                                // A row sized to zero height keeps its rows but loses its text.
                                if (cell.Worksheet.Row(i).Height == 0.0)
                                {
                                    text = string.Empty;
                                }
                            // fStyle is a space-separated list with a leading space: bold italic
                            // gives ' Bold Italic', plain gives ' Regular'.
                            string fStyle = string.Empty;
                            if (cell.Style.Font.Bold)
                            {
                                fStyle = " " + ExcekReaderConstants.Fstyle_Bold;
                            }
                            if (cell.Style.Font.Italic)
                            {
                                fStyle = fStyle + " " + ExcekReaderConstants.Fstyle_Italic;
                            }
                            if (cell.Style.Font.UnderLine)
                            {
                                fStyle = fStyle + " " + ExcekReaderConstants.Fstyle_Underline;
                            }
                            if (fStyle == string.Empty)
                            {
                                fStyle = " " + ExcekReaderConstants.Fstyle_Regular;
                            }
                            if (fColor == string.Empty)
                            {
                                fColor = ExcekReaderConstants.Color_Black;
                            }
                            string formula = cell.Formula;
                            string bStyleB = cell.Style.Border.Bottom.Style.ToString();
                            string bStyleT = cell.Style.Border.Top.Style.ToString();
                            string bStyleL = cell.Style.Border.Left.Style.ToString();
                            string bStyleR = cell.Style.Border.Right.Style.ToString();
                            string bStyleDU = cell.Style.Border.Diagonal.Style.ToString();
                            string bStyleDD = cell.Style.Border.Diagonal.Style.ToString();
                            string bColorB = cell.Style.Border.Bottom.Color.Rgb;
                            string bColorL = cell.Style.Border.Left.Color.Rgb;
                            string bColorR = cell.Style.Border.Right.Color.Rgb;
                            string bColorT = cell.Style.Border.Top.Color.Rgb;
                            string bColorDU = cell.Style.Border.Diagonal.Color.Rgb;
                            string bColorDD = cell.Style.Border.Diagonal.Color.Rgb;
                            string vAllign = cell.Style.VerticalAlignment.ToString();
                            string hAllign = cell.Style.HorizontalAlignment.ToString();
                            // Negative indents are stored as 0.
                            int indentvalue = (cell.Style.Indent < 0) ? 0 : cell.Style.Indent;
                            if (cell.Style.Border.DiagonalDown)
                            {
                                bStyleDD = cell.Style.Border.Diagonal.Style.ToString();
                            }
                            if (cell.Style.Border.DiagonalUp)
                            {
                                bStyleDU = cell.Style.Border.Diagonal.Style.ToString();
                            }

                            // Values are positional and follow the column order above. mergeInfo
                            // and merFirst fill the mergedfirst and mergedFirstAddress columns,
                            // while the locals mergedfirst and mergedFirstaddress fill
                            // centeredfirst and centeredFirstAddress; the int row and column
                            // numbers are converted into the string columns.
                            dataTable.Rows.Add(
                            new object[]
                            {
                                i,
                                col,
                                address,
                                text,
                                bwrap.ToString(),
                                lines,
                                numFormat,
                                value,
                                formula,
                                rowHeight,
                                widthPreview, 
                                top, 
                                left,
                                fName,
                                fColor,
                                fSize,
                                fStyle,
                                fBold,
                                fItalic,
                                fUnderline,
                                textRotation.ToString(),
                                vAllign,
                                hAllign,
                                indentvalue,
                                merge,
                                mergedColumns,
                                mergedRows,
                                mergeInfo,
                                merFirst,
                                centeredPerSelection,
                                mergedfirst,
                                mergedFirstaddress,
                                bColorR,
                                bColorL,
                                bColorT,
                                bColorB,
                                bColorDU,
                                bColorDD,
                                bStyleR,
                                bStyleL,
                                bStyleT,
                                bStyleB,
                                bStyleDU,
                                bStyleDD,
                                rewrap,
                                fillColor
                            });

                            left += widthPreview;
                            col++;
                        }
                    }
                    // Hidden rows reach here with rowHeight 0, so they add nothing to top.
                    top += rowHeight;
                }
                // A cell with no left border takes the right border style of the cell before it in
                // the same row, and a cell with no top border takes the bottom style of the cell
                // columnCount rows earlier. The index arithmetic treats the table as consecutive
                // blocks of columnCount rows: with columnCount 3, row 4 copies from row 3 (left)
                // and row 1 (above). Only styles are copied, not colors.
                for (int s = 0; s < dataTable.Rows.Count; s++)
                {
                    if (dataTable.Rows[s][ExcekReaderConstants.ColumnName_BStyleL].ToString() == ExcekReaderConstants.lineStyleName_None && s % columnCount != 0)
                    {
                        dataTable.Rows[s][ExcekReaderConstants.ColumnName_BStyleL] = dataTable.Rows[s - 1][ExcekReaderConstants.ColumnName_BStyleR].ToString();
                    }
                    if (dataTable.Rows[s][ExcekReaderConstants.ColumnName_BStyleT].ToString() == ExcekReaderConstants.lineStyleName_None && s >= columnCount)
                    {
                        dataTable.Rows[s][ExcekReaderConstants.ColumnName_BStyleT] = dataTable.Rows[s - columnCount][ExcekReaderConstants.ColumnName_BStyleB].ToString();
                    }
                }
            }
            return dataTable;
        }

        /// <summary>
        /// True for text rotations 90, 180 and 255; in OOXML, 255 is stacked vertical text and 180
        /// is text turned 90 degrees downward. Such text is measured and wrapped along the row
        /// height instead of the column width.
        /// </summary>
        public static bool IsVertical(int textOrient)
        {
            if (textOrient != 255 && textOrient != 180)
            {
                return textOrient == 90;
            }
            return true;
        }
    }
}
