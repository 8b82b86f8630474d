using System.Drawing;
using System.Windows.Forms;

namespace Ac.Gui.Forms
{
  /// <summary>
  /// The shared progress window.
  /// </summary>
  public static class Progress
  {
    private static Form window;

    public static bool CancelButtonVisible { get; private set; } = true;

    public static void HideCancelButton()
    {
      CancelButtonVisible = false;
    }

    /// <summary>
    /// Shows the window with the message, or puts the message into the window already shown.
    /// </summary>
    public static void Show(string message)
    {
      if (window == null)
      {
        window = new Form
        {
          FormBorderStyle = FormBorderStyle.FixedDialog,
          ControlBox = false,
          ShowInTaskbar = false,
          StartPosition = FormStartPosition.CenterScreen,
          ClientSize = new Size(360, 50),
        };
        window.Controls.Add(new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
        window.Show();
      }
      window.Text = message;
      window.Controls[0].Text = message;
      window.Refresh();
    }

    public static void Hide()
    {
      window?.Close();
      window = null;
    }
  }
}
