namespace MeldaBex.Revit.Extentions.Utilities
{
    public static class ProgressUtilities
    {
        /// <summary>Shows the shared progress window with the message; Ac.Gui.Forms.Progress.Hide closes it.</summary>
        public static void Show(string message)
        {
            Ac.Gui.Forms.Progress.Show(message);
        }
    }
}
