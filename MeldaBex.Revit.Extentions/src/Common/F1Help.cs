using System.Windows.Forms;

namespace MeldaBex.Revit.Extentions.Common
{
    /// <summary>A dialog that opens the add-in's help on F1 (its HelpRequested handler).</summary>
    public interface F1Help
    {
        void OpenHelp(object sender, HelpEventArgs hlpevent);
    }
}
