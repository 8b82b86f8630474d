using System;
using System.Data;
using System.Linq;
using MeldaBex.Revit.ExcelReader;

namespace MeldaBex.Examples
{
    /// <summary>
    /// Usage: ExcelReaderExample.exe WORKBOOK SHEET. Prints the column names, then one cell a line
    /// with its columns separated by tabs and its line breaks shown as \n.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: ExcelReaderExample WORKBOOK SHEET");
                return 2;
            }
            EReaderPack pack = Commands.OpenExcel(args[0]);
            if (pack == null)
            {
                Console.Error.WriteLine("cannot read " + args[0]);
                return 1;
            }
            DataTable table = Commands.GetAllFromExcelSheet(pack, args[1]);
            Console.WriteLine(string.Join("\t", table.Columns.Cast<DataColumn>().Select(c => c.ColumnName)));
            foreach (DataRow row in table.Rows)
            {
                Console.WriteLine(string.Join("\t", row.ItemArray.Select(v => v.ToString().Replace("\n", "\\n"))));
            }
            return 0;
        }
    }
}
