using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;

namespace MeldaBex.Revit.Extentions.Utilities
{
    /// <summary>
    /// Asks which text parameter of a category's instances to write to: a list of the writable
    /// text instance parameters, with defaultName chosen when the category has it.
    /// </summary>
    public static class InstaceTextParametersGetter
    {
        public static string GetTextParameter(Document doc, Category category, string defaultName)
        {
            return GetTextParameter(doc, category, defaultName,
                Ac.Mui.Localization.GetString("messageSelectParameterToEnterCalculatedValueIn", "Select parameter"), 400, 0, category.Name);
        }

        /// <summary>The chosen name, or "" when cancelled. A height of 0 leaves the dialog's own height.</summary>
        public static string GetTextParameter(Document doc, Category category, string defaultName, string windowTitle, int width, int height, string message)
        {
            using (var form = new FormTextParameter(GetTextParameterNames(doc, category), defaultName, windowTitle, message))
            {
                form.Width = width;
                if (height > 0)
                    form.Height = height;
                return form.ShowDialog() == DialogResult.OK ? form.listBoxParameters.SelectedItem as string ?? "" : "";
            }
        }

        /// <summary>The names of the writable text parameters of the category's instances, sorted.</summary>
        public static List<string> GetTextParameterNames(Document doc, Category category)
        {
            return new FilteredElementCollector(doc).OfCategoryId(category.Id).WhereElementIsNotElementType().ToElements()
                .SelectMany(e => e.Parameters.Cast<Parameter>())
                .Where(p => p.StorageType == StorageType.String && !p.IsReadOnly)
                .Select(p => p.Definition.Name).Distinct().OrderBy(x => x).ToList();
        }

        internal class FormTextParameter : Form
        {
            internal readonly ListBox listBoxParameters = new ListBox();
            internal readonly Button buttonOK = new Button();

            public FormTextParameter(List<string> names, string defaultName, string windowTitle, string message)
            {
                Text = windowTitle;
                FormBorderStyle = FormBorderStyle.SizableToolWindow;
                StartPosition = FormStartPosition.CenterScreen;
                ClientSize = new Size(400, 300);
                var label = new Label { Text = message, Dock = DockStyle.Top, Height = 24 };
                listBoxParameters.Dock = DockStyle.Fill;
                listBoxParameters.Items.AddRange(names.ToArray());
                listBoxParameters.SelectedItem = names.Contains(defaultName) ? defaultName : names.FirstOrDefault();
                listBoxParameters.DoubleClick += (s, e) => buttonOK.PerformClick();
                var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 32, FlowDirection = FlowDirection.RightToLeft };
                var buttonCancel = new Button { Text = Ac.Mui.Localization.GetString("buttonCancel", "Cancel"), DialogResult = DialogResult.Cancel };
                buttonOK.Text = Ac.Mui.Localization.GetString("buttonOK", "OK");
                buttonOK.DialogResult = DialogResult.OK;
                buttons.Controls.AddRange(new Control[] { buttonCancel, buttonOK });
                Controls.Add(listBoxParameters);
                Controls.Add(label);
                Controls.Add(buttons);
                AcceptButton = buttonOK;
                CancelButton = buttonCancel;
            }
        }
    }
}
