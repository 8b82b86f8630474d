using System.Drawing;
using System.Windows.Forms;
using MeldaBex.Utilities.AppDomainUtils;

namespace MeldaBex.Revit.Extentions.Common.FormSettings
{
    /// <summary>Keeps the sort-mark dialog's place and size between sessions, in the add-in's data folder.</summary>
    public static class FormSettingsManagerSortMarkBID
    {
        private const string FileName = "FormSortMark.xml";

        public class FormData
        {
            public int X { get; set; }
            public int Y { get; set; }
            public int Width { get; set; }
            public int Height { get; set; }
        }

        /// <summary>Nothing changes when nothing was saved or the saved place is on no screen.</summary>
        public static void LoadFormData(Form form)
        {
            var data = ApplicationData.DeserializeXml(typeof(FormData), FileName) as FormData;
            if (data == null || !Screen.GetWorkingArea(new Point(data.X, data.Y)).Contains(data.X, data.Y))
                return;
            form.StartPosition = FormStartPosition.Manual;
            form.Bounds = new Rectangle(data.X, data.Y, data.Width, data.Height);
        }

        public static void SaveFormData(Form form)
        {
            Rectangle bounds = form.WindowState == FormWindowState.Normal ? form.Bounds : form.RestoreBounds;
            ApplicationData.SerializeXml(new FormData { X = bounds.X, Y = bounds.Y, Width = bounds.Width, Height = bounds.Height }, FileName);
        }
    }
}
