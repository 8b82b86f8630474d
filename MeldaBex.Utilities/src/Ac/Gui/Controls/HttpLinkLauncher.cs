using System.Diagnostics;

namespace Ac.Gui.Controls
{
  public static class HttpLinkLauncher
  {
    /// <summary>
    /// Hands the address to the system's opener.
    /// </summary>
    public static void OpenLink(string address)
    {
      if (!string.IsNullOrWhiteSpace(address))
      {
        Process.Start(new ProcessStartInfo(address) { UseShellExecute = true });
      }
    }
  }
}
