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

    public static void Hide()
    {
      window?.Close();
      window = null;
    }
  }
}
