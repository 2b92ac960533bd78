// The modal host 021 shows SmartCardPersonWPF in.
using System.Windows;
using System.Windows.Controls;

namespace Elledor.Wpf.Controls
{
    /// <summary>
    /// Shows its Content modally over an owner window; Show returns when the user closes it or
    /// when the content sets ExternalExit.
    /// </summary>
    public class ModalContent : ContentControl
    {
        /// <summary>
        /// Set only while Show is running and null otherwise, so that setting ExternalExit to true
        /// when nothing is shown closes nothing.
        /// </summary>
        private Window _window;

        public static readonly DependencyProperty ExternalExitProperty = DependencyProperty.Register(
            "ExternalExit", typeof(bool), typeof(ModalContent), new PropertyMetadata(false, OnExternalExitChanged));

        public bool ExternalExit
        {
            get { return (bool)GetValue(ExternalExitProperty); }
            set { SetValue(ExternalExitProperty, value); }
        }

        public void Show(Window owner)
        {
            // Reset first because the callback fires only on a change; if ExternalExit were still
            // true from an earlier showing, setting it to true again would not close the window.
            ExternalExit = false;
            _window = new Window
            {
                Owner = owner,
                Content = this,
                SizeToContent = SizeToContent.WidthAndHeight,
                WindowStartupLocation = owner == null ? WindowStartupLocation.CenterScreen : WindowStartupLocation.CenterOwner,
                Title = owner == null ? string.Empty : owner.Title
            };
            // Blocks until the window closes, whether the user closes it or ExternalExit does.
            _window.ShowDialog();
            // Releases this control from the closed window so that a later Show can host it in a
            // new window.
            _window.Content = null;
            _window = null;
        }

        private static void OnExternalExitChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ModalContent modal = (ModalContent)d;
            // Only a change to true closes the window; a change back to false does nothing.
            if ((bool)e.NewValue && modal._window != null) modal._window.Close();
        }
    }
}
