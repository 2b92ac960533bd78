/*
 * A WPF control that, once loaded, switches its host window to software-only rendering.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;

namespace Elledor.App.GraceInterface
{
    /// <summary>
    /// Interaction logic for GracePassTextMessages.xaml
    /// </summary>
    public partial class GracePassTextMessages : UserControl
    {
        public GracePassTextMessages()
        {
            InitializeComponent();
            Loaded += (o, e) =>
            {
                // This runs in Loaded because the control has a presentation source only after it
                // is attached to a window. The setting applies to the whole window, not just this
                // control.
                var source = (HwndSource)PresentationSource.FromVisual(this);
                var target = source.CompositionTarget;
                if (target != null)
                {
                    target.RenderMode = RenderMode.SoftwareOnly;
                }
            };
        }
    }
}
