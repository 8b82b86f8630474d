using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using MeldaBex.Revit.Extentions.Common.Controls.SortMark.Config;
using MeldaBex.Revit.Extentions.Common.Controls.SortMark.HellperClasses;

namespace MeldaBex.Revit.Extentions.Common.Controls.SortMark.Controls
{
    /// <summary>
    /// Builds the sort mark recipe: its parts in order, each a text, a parameter's value, the number
    /// or the sub-number. It edits Mark in place. Parameters used to group, number, sub-number or
    /// sort by come first in the parameter list, marked with "*", since only their values are the
    /// same for all elements of one number.
    /// </summary>
    public class SMMarkConfigurator : UserControl
    {
        private SMMark _mark = new SMMark();
        private SMParameter _parameter;
        private SMParameters _allParameters = new SMParameters();
        private SMParameters _usedParameters = new SMParameters();

        internal Label labelPreview;
        internal ListBox listBoxParts;
        internal TextBox textBoxText;
        internal Button buttonAddText;
        internal ComboBox comboBoxParameters;
        internal Button buttonAddParameter;
        internal Button buttonAddNumber;
        internal Button buttonAddSubNumber;
        internal Button buttonRemove;
        internal Button buttonMoveUp;
        internal Button buttonMoveDown;

        public SMMarkConfigurator()
        {
            InitializeParts();
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SMMark Mark
        {
            get { return _mark; }
            set
            {
                _mark = value ?? new SMMark();
                FillParts(-1);
            }
        }

        /// <summary>The parameter the mark is written to.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SMParameter Parameter
        {
            get { return _parameter; }
            set
            {
                _parameter = value;
                FillParts(listBoxParts.SelectedIndex);
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SMParameters AllParameters
        {
            get { return _allParameters; }
            set
            {
                _allParameters = value ?? new SMParameters();
                FillParameters();
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SMParameters UsedParameters
        {
            get { return _usedParameters; }
            set
            {
                _usedParameters = value ?? new SMParameters();
                FillParameters();
            }
        }

        private void FillParameters()
        {
            object selected = (comboBoxParameters.SelectedItem as MyListBoxItem)?.Tag;
            comboBoxParameters.Items.Clear();
            foreach (SMParameter p in _allParameters.OrderBy(x => _usedParameters.Contains(x) ? 0 : 1))
                comboBoxParameters.Items.Add(new MyListBoxItem((p.DisplayName ?? p.InternalName) + (_usedParameters.Contains(p) ? " *" : ""), p));
            comboBoxParameters.SelectedItem = comboBoxParameters.Items.Cast<MyListBoxItem>().FirstOrDefault(x => Equals(x.Tag, selected));
        }

        private static string PartText(SMMarkPart part)
        {
            switch (part.Type)
            {
                case SMMarkPart.PartType.Text: return "\"" + part.Text + "\"";
                case SMMarkPart.PartType.Parameter: return "[" + (part.Parameter?.DisplayName ?? part.Parameter?.InternalName) + "]";
                case SMMarkPart.PartType.Number: return "[" + Ac.Mui.Localization.GetString("SMMarkConfigurator_Number", "Number") + "]";
                default: return "[" + Ac.Mui.Localization.GetString("SMMarkConfigurator_SubNumber", "Sub-number") + "]";
            }
        }

        private void FillParts(int selectedIndex)
        {
            listBoxParts.Items.Clear();
            listBoxParts.Items.AddRange(_mark.Select(PartText).ToArray());
            if (selectedIndex >= 0 && selectedIndex < listBoxParts.Items.Count)
                listBoxParts.SelectedIndex = selectedIndex;
            labelPreview.Text = (_parameter?.InternalName ?? "") + " = " + string.Concat(_mark.Select(PartText));
        }

        private void AddPart(SMMarkPart part)
        {
            int index = listBoxParts.SelectedIndex < 0 ? _mark.Count : listBoxParts.SelectedIndex + 1;
            _mark.Insert(index, part);
            FillParts(index);
        }

        private void Move(int step)
        {
            int index = listBoxParts.SelectedIndex;
            if (index < 0 || index + step < 0 || index + step >= _mark.Count) return;
            SMMarkPart part = _mark[index];
            _mark.RemoveAt(index);
            _mark.Insert(index + step, part);
            FillParts(index + step);
        }

        private void InitializeParts()
        {
            labelPreview = new Label { AutoSize = true, Dock = DockStyle.Fill };
            listBoxParts = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
            textBoxText = new TextBox { Width = 150 };
            buttonAddText = new Button { Text = Ac.Mui.Localization.GetString("SMMarkConfigurator_AddText", "Add text"), AutoSize = true };
            comboBoxParameters = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 250 };
            buttonAddParameter = new Button { Text = Ac.Mui.Localization.GetString("SMMarkConfigurator_AddParameter", "Add parameter"), AutoSize = true };
            buttonAddNumber = new Button { Text = Ac.Mui.Localization.GetString("SMMarkConfigurator_AddNumber", "Add number"), AutoSize = true };
            buttonAddSubNumber = new Button { Text = Ac.Mui.Localization.GetString("SMMarkConfigurator_AddSubNumber", "Add sub-number"), AutoSize = true };
            buttonRemove = new Button { Text = Ac.Mui.Localization.GetString("SMParameterCollector_ButtonRemove", "Remove"), AutoSize = true };
            buttonMoveUp = new Button { Text = Ac.Mui.Localization.GetString("SMParameterCollector_ButtonMoveUp", "Move up"), AutoSize = true };
            buttonMoveDown = new Button { Text = Ac.Mui.Localization.GetString("SMParameterCollector_ButtonMoveDown", "Move down"), AutoSize = true };

            buttonAddText.Click += (s, e) =>
            {
                if (textBoxText.Text.Length > 0)
                    AddPart(new SMMarkPart { Type = SMMarkPart.PartType.Text, Text = textBoxText.Text });
            };
            buttonAddParameter.Click += (s, e) =>
            {
                if (comboBoxParameters.SelectedItem is MyListBoxItem item)
                    AddPart(new SMMarkPart { Type = SMMarkPart.PartType.Parameter, Parameter = (SMParameter)item.Tag });
            };
            buttonAddNumber.Click += (s, e) => AddPart(new SMMarkPart { Type = SMMarkPart.PartType.Number });
            buttonAddSubNumber.Click += (s, e) => AddPart(new SMMarkPart { Type = SMMarkPart.PartType.SubNumber });
            buttonRemove.Click += (s, e) =>
            {
                int index = listBoxParts.SelectedIndex;
                if (index < 0) return;
                _mark.RemoveAt(index);
                FillParts(Math.Min(index, _mark.Count - 1));
            };
            buttonMoveUp.Click += (s, e) => Move(-1);
            buttonMoveDown.Click += (s, e) => Move(1);

            var add = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, WrapContents = false };
            add.Controls.AddRange(new Control[] { textBoxText, buttonAddText, comboBoxParameters, buttonAddParameter, buttonAddNumber, buttonAddSubNumber, buttonRemove, buttonMoveUp, buttonMoveDown });
            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 2 };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            layout.Controls.Add(labelPreview, 0, 0);
            layout.SetColumnSpan(labelPreview, 2);
            layout.Controls.Add(listBoxParts, 0, 1);
            layout.Controls.Add(add, 1, 1);
            Controls.Add(layout);
        }
    }
}
