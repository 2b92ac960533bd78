// The search box 028's Company PAR view (ElledorCompanyParView.xaml) places. Only what the XAML uses:
// a text box (named, focused on load by the view).
using System.Windows.Controls;

namespace Elledor.Wpf.Controls
{
    /// <summary>
    /// A text box for typing a search string.
    /// </summary>
    public class SearchTextBox : TextBox
    {
    }
}
