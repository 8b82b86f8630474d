using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using MeldaBex.Revit.Extentions.Common.Controls.SortMark.Config;
using MeldaBex.Revit.Extentions.Common.Controls.SortMark.HellperClasses;

namespace MeldaBex.Revit.Extentions.Common.Controls.SortMark.Controls
{
    /// <summary>
    /// The mark of each value of the configurable parameters (the integer parameters of Params that
    /// are read from the element): a parameter list and its value-to-mark table. It edits Enums in
    /// place; a parameter whose table is emptied has no table any more.
    /// </summary>
    public class SMEnumsConfigurator : UserControl
    {
        private SMParameters _params = new SMParameters();
        private SMEnums _enums = new SMEnums();
        private bool _filling;

        internal ListBox listBoxParameters;
        internal DataGridView dataGridViewMarks;

        public SMEnumsConfigurator()
        {
            listBoxParameters = new ListBox { Dock = DockStyle.Left, Width = 220, IntegralHeight = false };
            dataGridViewMarks = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = true, AllowUserToDeleteRows = true };
            dataGridViewMarks.Columns.Add(new DataGridViewTextBoxColumn { Name = "Value", HeaderText = Ac.Mui.Localization.GetString("SMEnumsConfigurator_Value", "Value"), ValueType = typeof(int) });
            dataGridViewMarks.Columns.Add(new DataGridViewTextBoxColumn { Name = "Mark", HeaderText = Ac.Mui.Localization.GetString("SMEnumsConfigurator_Mark", "Mark"), AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill });
            listBoxParameters.SelectedIndexChanged += (s, e) => FillMarks();
            dataGridViewMarks.CellValueChanged += (s, e) => TakeMarks();
            dataGridViewMarks.RowsRemoved += (s, e) => TakeMarks();
            Controls.Add(dataGridViewMarks);
            Controls.Add(listBoxParameters);
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SMParameters Params
        {
            get { return _params; }
            set
            {
                _params = value ?? new SMParameters();
                listBoxParameters.Items.Clear();
                listBoxParameters.Items.AddRange(_params
                    .Where(p => p.StorageType == SMParameter.ParameterStorageType.Integer && p.Type != SMParameter.ParameterType.Calculated)
                    .Select(p => new MyListBoxItem(p.DisplayName ?? p.InternalName, p)).ToArray());
                if (listBoxParameters.Items.Count > 0)
                    listBoxParameters.SelectedIndex = 0;
                FillMarks();
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SMEnums Enums
        {
            get { return _enums; }
            set
            {
                _enums = value ?? new SMEnums();
                FillMarks();
            }
        }

        /// <summary>While non-compact numbering is on the marks are shown but not edited.</summary>
        public bool NonCompactNumbering
        {
            get { return dataGridViewMarks.ReadOnly; }
            set { dataGridViewMarks.ReadOnly = value; }
        }

        private SMParameter Selected => (listBoxParameters.SelectedItem as MyListBoxItem)?.Tag as SMParameter;

        private void FillMarks()
        {
            _filling = true;
            dataGridViewMarks.Rows.Clear();
            if (Selected != null && _enums.Contains(Selected.ID()))
                foreach (SMEnumMark mark in _enums[Selected.ID()].Marks.Items)
                    dataGridViewMarks.Rows.Add(mark.Value, mark.Mark);
            _filling = false;
        }

        private void TakeMarks()
        {
            if (_filling || Selected == null) return;
            _enums.RemoveAll(x => x.ParameterId == Selected.ID());
            var entry = new SMEnum { ParameterId = Selected.ID() };
            foreach (DataGridViewRow row in dataGridViewMarks.Rows)
            {
                if (row.IsNewRow || row.Cells[0].Value == null) continue;
                entry.Marks.Items.Add(new SMEnumMark { Value = Convert.ToInt32(row.Cells[0].Value), Mark = row.Cells[1].Value as string ?? "" });
            }
            if (entry.Marks.Items.Count > 0)
                _enums.Add(entry);
        }
    }
}
