using System.Windows;

namespace MeldaBex.Common.UI
{
    /// <summary>
    /// A window's place, size and state, as saved between sessions.
    /// </summary>
    public class WindowStateSettings
    {
        public double Left { get; set; }

        public double Top { get; set; }

        public double Width { get; set; }

        public double Height { get; set; }

        public WindowState WindowState { get; set; }
    }
}
