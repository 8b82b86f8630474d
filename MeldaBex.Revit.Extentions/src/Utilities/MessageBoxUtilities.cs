using System.Windows.Forms;
using MeldaBex.DebugUtilities;
using MeldaBex.Utilities.AppDomainUtils;

namespace MeldaBex.Revit.Extentions.Utilities
{
    /// <summary>
    /// Message boxes titled with the add-in's display name.
    /// </summary>
    public static class MessageBoxUtilities
    {
        public static void ShowTextError(string text)
        {
            MessageBox.Show(text, ConfigAppDomain.GetComponentDisplayName(), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>An OK box with the icon; titled with the add-in's name unless told not to, and written to the debug log when asked.</summary>
        public static void ShowMessage(string text, MessageBoxIcon icon, bool titled, bool log)
        {
            if (log)
                DebugUtils.WriteLine(text);
            MessageBox.Show(text, titled ? ConfigAppDomain.GetComponentDisplayName() : "", MessageBoxButtons.OK, icon);
        }
    }
}
