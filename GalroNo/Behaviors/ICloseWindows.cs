using System.Windows;

namespace GalroNo.Behaviors
{
    using System;

    /// <summary>
    /// Interface für ein ViewModel, das einem <see cref="Window"/> mitteilt, dass er sich schließen soll.
    /// </summary>
    public interface ICloseWindows
    {
        /// <summary>
        /// Tritt auf, wenn das Fenster geschlossen wird.
        /// </summary>
        event Action Close;
        /// <summary>
        /// Lets the view model refuse the window closing.
        /// </summary>
        bool CanClose();
    }
}
