using System.Windows.Forms;

namespace MeldaBex.Revit.Extentions.Common.Controls.SortMark.Controls
{
    /// <summary>
    /// One row: the configurations to choose from and the Save, Save As, Rename and Delete buttons.
    /// The form that places it binds the combo and handles the buttons.
    /// </summary>
    public class SMConfigurationControl : UserControl
    {
        public ComboBox comboBoxConfigurations;
        public Button buttonSave;
        public Button buttonSaveAs;
        public Button buttonRename;
        public Button buttonDelete;

        public SMConfigurationControl()
        {
            comboBoxConfigurations = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 250, Anchor = AnchorStyles.Left };
            buttonSave = new Button { Text = Ac.Mui.Localization.GetString("globalCaptionSave", "Save"), AutoSize = true };
            buttonSaveAs = new Button { Text = Ac.Mui.Localization.GetString("globalCaptionSaveAs", "Save As"), AutoSize = true };
            buttonRename = new Button { Text = Ac.Mui.Localization.GetString("globalCaptionRename", "Rename"), AutoSize = true };
            buttonDelete = new Button { Text = Ac.Mui.Localization.GetString("globalCaptionDelete", "Delete"), AutoSize = true };
            var row = new FlowLayoutPanel { AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, WrapContents = false, Dock = DockStyle.Fill };
            row.Controls.AddRange(new Control[] { comboBoxConfigurations, buttonSave, buttonSaveAs, buttonRename, buttonDelete });
            Controls.Add(row);
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
        }
    }
}
