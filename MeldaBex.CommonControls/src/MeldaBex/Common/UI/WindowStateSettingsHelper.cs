using System.ComponentModel;
using System.Windows;
using MeldaBex.Repository.Data.Xml.Implemantations;
using MeldaBex.Repository.Repositories.Implementations;
using MeldaBex.Repository.Repositories.Interfaces;

namespace MeldaBex.Common.UI
{
    /// <summary>
    /// Restores a window's saved place and size at once, and saves them when the window closes.
    /// </summary>
    public class WindowStateSettingsHelper
    {
        private readonly Window _window;
        private readonly IRepository<WindowStateSettings> _repository;

        /// <summary>
        /// Without a saved file Load gives null, and the window keeps its own place and size.
        /// </summary>
        public static IRepository<WindowStateSettings> ConstructRepository(string xmlPath)
        {
            return new XmlFileRepository<WindowStateSettings>(xmlPath, new XmlFullReader<WindowStateSettings>(xmlPath));
        }

        public WindowStateSettingsHelper(Window window, IRepository<WindowStateSettings> repository)
        {
            _window = window;
            _repository = repository;
            Restore(_repository.Load());
            _window.Closing += WindowClosing;
        }

        private void Restore(WindowStateSettings settings)
        {
            if (settings == null)
            {
                return;
            }
            _window.WindowStartupLocation = WindowStartupLocation.Manual;
            _window.Left = settings.Left;
            _window.Top = settings.Top;
            _window.Width = settings.Width;
            _window.Height = settings.Height;
            _window.WindowState = settings.WindowState;
        }

        private void WindowClosing(object sender, CancelEventArgs e)
        {
            // The view's own Closing handler runs first and may have kept the window open.
            if (e.Cancel)
            {
                return;
            }
            _window.Closing -= WindowClosing;
            // RestoreBounds is the normal place and size, also while maximised.
            Rect bounds = _window.RestoreBounds;
            _repository.Save(new WindowStateSettings()
            {
                Left = bounds.Left,
                Top = bounds.Top,
                Width = bounds.Width,
                Height = bounds.Height,
                WindowState = _window.WindowState == WindowState.Minimized ? WindowState.Normal : _window.WindowState
            });
        }
    }
}
