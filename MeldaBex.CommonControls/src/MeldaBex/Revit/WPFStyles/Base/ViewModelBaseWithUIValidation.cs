using System;

namespace MeldaBex.Revit.WPFStyles.Base
{
    /// <summary>
    /// Base of view models shown in a window: the view asks CanClose before it closes, and the
    /// view model asks its view to close through CloseView, which raises Close.
    /// </summary>
    public abstract class ViewModelBaseWithUIValidation : BindableBase
    {
        /// <summary>
        /// Raised with the dialog result the view should close with.
        /// </summary>
        public event Action<bool> Close;

        /// <summary>
        /// False while the view model holds input that must not be left behind.
        /// </summary>
        public virtual bool CanClose(object parameter)
        {
            return true;
        }

        public void CloseView(bool result)
        {
            Close?.Invoke(result);
        }
    }
}
