// The message box 021's SmartCardPersonWPF asks through.
using System.Windows;

namespace Elledor.Wpf.Controls
{
    public static class MessageBox
    {
        /// <summary>
        /// The WPF message box with the message above the detail text; without an owner it is
        /// shown on its own.
        /// </summary>
        public static MessageBoxResult Show(Window owner, string caption, string message, string text, MessageBoxImage image, MessageBoxButton button)
        {
            string body = string.IsNullOrEmpty(text) ? message : message + "\n\n" + text;
            return owner == null
                ? System.Windows.MessageBox.Show(body, caption, button, image)
                : System.Windows.MessageBox.Show(owner, body, caption, button, image);
        }
    }
}
