using System.Drawing;
using System.Windows.Forms;

namespace MeldaBex.CommonControls.UI.View
{
    /// <summary>
    /// One filter row: what to search by, the criteria, the search text, a message for a wrong
    /// search text, and the join to the next row. The form that places it fills the combos and
    /// handles their events; every control sits in one layout panel, two levels below this view,
    /// which is how those handlers find the view.
    /// </summary>
    public class FilteringViewWithNextBooleanOperationSelection : UserControl
    {
        public ComboBox comboBoxSearchBy;
        public ComboBox comboBoxFilterCriterias;
        public TextBox textBoxSearch;
        public Label labelCriteriaCheckMessage;
        public ComboBox comboBoxBooleanOperation;
        private TableLayoutPanel tableLayoutPanel;

        public FilteringViewWithNextBooleanOperationSelection()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            tableLayoutPanel = new TableLayoutPanel();
            comboBoxSearchBy = new ComboBox();
            comboBoxFilterCriterias = new ComboBox();
            textBoxSearch = new TextBox();
            labelCriteriaCheckMessage = new Label();
            comboBoxBooleanOperation = new ComboBox();
            tableLayoutPanel.SuspendLayout();
            SuspendLayout();

            tableLayoutPanel.AutoSize = true;
            tableLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tableLayoutPanel.ColumnCount = 1;
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel.Dock = DockStyle.Fill;
            tableLayoutPanel.RowCount = 5;
            Control[] rows = { comboBoxSearchBy, comboBoxFilterCriterias, textBoxSearch, labelCriteriaCheckMessage, comboBoxBooleanOperation };
            for (int i = 0; i < rows.Length; i++)
            {
                tableLayoutPanel.RowStyles.Add(new RowStyle());
                rows[i].Anchor = AnchorStyles.Left | AnchorStyles.Right;
                rows[i].TabIndex = i;
                tableLayoutPanel.Controls.Add(rows[i], 0, i);
            }

            comboBoxSearchBy.Name = "comboBoxSearchBy";
            comboBoxSearchBy.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxFilterCriterias.Name = "comboBoxFilterCriterias";
            comboBoxFilterCriterias.DropDownStyle = ComboBoxStyle.DropDownList;
            textBoxSearch.Name = "textBoxSearch";
            labelCriteriaCheckMessage.Name = "labelCriteriaCheckMessage";
            labelCriteriaCheckMessage.AutoSize = true;
            labelCriteriaCheckMessage.ForeColor = Color.Red;
            labelCriteriaCheckMessage.Visible = false;
            comboBoxBooleanOperation.Name = "comboBoxBooleanOperation";
            comboBoxBooleanOperation.DropDownStyle = ComboBoxStyle.DropDownList;

            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Controls.Add(tableLayoutPanel);
            Name = "FilteringViewWithNextBooleanOperationSelection";
            Size = new Size(235, 128);
            tableLayoutPanel.ResumeLayout(false);
            tableLayoutPanel.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
