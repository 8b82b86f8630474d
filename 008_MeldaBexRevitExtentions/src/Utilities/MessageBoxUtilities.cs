using System.Windows.Forms;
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
    }
}
