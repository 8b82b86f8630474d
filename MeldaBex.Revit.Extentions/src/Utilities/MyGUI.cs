using System.Drawing;
using System.Windows.Forms;

namespace MeldaBex.Revit.Extentions.Utilities
{
    public static class MyGUI
    {
        /// <summary>Puts the form's top left corner at the mouse, kept inside the screen the mouse is on.</summary>
        public static void SetFormLocationByMouse(Form form)
        {
            Rectangle area = Screen.FromPoint(Cursor.Position).WorkingArea;
            form.StartPosition = FormStartPosition.Manual;
            form.Location = new Point(
                System.Math.Max(area.Left, System.Math.Min(Cursor.Position.X, area.Right - form.Width)),
                System.Math.Max(area.Top, System.Math.Min(Cursor.Position.Y, area.Bottom - form.Height)));
        }
    }
}
