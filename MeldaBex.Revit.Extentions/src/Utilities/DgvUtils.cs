using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace MeldaBex.Revit.Extentions.Utilities
{
    public static class DgvUtils
    {
        public static bool IsSelectedCellsOnSameRow(DataGridViewSelectedCellCollection cells)
        {
            return cells.Cast<DataGridViewCell>().Select(c => c.RowIndex).Distinct().Count() == 1;
        }

        public static bool IsSelectedCellsOnSameColumn(DataGridViewSelectedCellCollection cells)
        {
            return cells.Cast<DataGridViewCell>().Select(c => c.ColumnIndex).Distinct().Count() == 1;
        }

        /// <summary>The rows that have a selected cell, top to bottom, each once.</summary>
        public static IEnumerable<DataGridViewRow> GetSelectedRows(DataGridView dg)
        {
            return dg.SelectedCells.Cast<DataGridViewCell>().Select(c => c.RowIndex).Distinct().OrderBy(i => i).Select(i => dg.Rows[i]).ToList();
        }
    }
}
