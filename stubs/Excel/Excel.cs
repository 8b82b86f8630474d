// Stand-in of Excel's interop (Microsoft.Office.Interop.Excel): only the members the parts call.
// Excel is a host program reached through COM, which does not exist here: this stand-in opens Open
// XML workbooks (.xlsx, .xlsm) and saves the same package under the new name; anything else fails
// as a failed open does.
using System;
using System.IO;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlFileFormat
    {
        xlOpenXMLWorkbookMacroEnabled = 52
    }

    public enum XlSaveAsAccessMode
    {
        xlNoChange = 1
    }

    public enum XlSaveConflictResolution
    {
        xlUserResolution = 1
    }

    public class Application
    {
        public bool ScreenUpdating { get; set; } = true;

        public bool EnableEvents { get; set; } = true;

        public bool DisplayAlerts { get; set; } = true;

        public Workbooks Workbooks { get; } = new Workbooks();

        public void Quit()
        {
        }
    }

    public class Workbooks
    {
        public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password, object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable, object Notify, object Converter, object AddToMru, object Local, object CorruptLoad)
        {
            string extension = Path.GetExtension(Filename).ToLowerInvariant();
            if (extension != ".xlsx" && extension != ".xlsm")
            {
                throw new NotSupportedException("Only Open XML workbooks (.xlsx, .xlsm) open without Excel: " + Filename);
            }
            return new Workbook(File.ReadAllBytes(Filename));
        }
    }

    public class Workbook
    {
        private readonly byte[] package;

        internal Workbook(byte[] package)
        {
            this.package = package;
        }

        public void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword, object ReadOnlyRecommended, object CreateBackup, XlSaveAsAccessMode AccessMode, object ConflictResolution, object AddToMru, object TextCodepage, object TextVisualLayout, object Local)
        {
            File.WriteAllBytes((string)Filename, package);
        }

        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
        }
    }
}
