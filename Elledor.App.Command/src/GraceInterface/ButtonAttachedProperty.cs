/*
 * Defines three attached Brush properties (NormalBackground, MouseOverBackground and
 * ClickBackground) so XAML can attach per-state background brushes to any element. Templates or
 * styles can then read them from there. Each pair of static Get/Set methods wraps
 * GetValue/SetValue on the target object.
 */
using System.Windows;
using System.Windows.Media;

namespace Elledor.App.GraceInterface
{
    public sealed class ButtonAttachedProperty : DependencyObject
    {
        /// <summary>
        /// The metadata has no change callback, so setting a value only stores it; anything that
        /// reacts to it must bind to or read the property.
        /// </summary>
        public static readonly DependencyProperty NormalBackgroundProperty = DependencyProperty.RegisterAttached("NormalBackground",
            typeof(Brush),
            typeof(ButtonAttachedProperty),
            new FrameworkPropertyMetadata((PropertyChangedCallback)null));

        public static readonly DependencyProperty MouseOverBackgroundProperty = DependencyProperty.RegisterAttached("MouseOverBackground",
            typeof(Brush),
            typeof(ButtonAttachedProperty),
            new FrameworkPropertyMetadata((PropertyChangedCallback)null));

        public static readonly DependencyProperty ClickBackgroundProperty = DependencyProperty.RegisterAttached("ClickBackground",
            typeof(Brush),
            typeof(ButtonAttachedProperty),
            new FrameworkPropertyMetadata((PropertyChangedCallback)null));

        public static DrawingBrush GetNormalBackground(DependencyObject obj)
        {
            // The stored value is cast to DrawingBrush, so reading back any other Brush type
            // throws InvalidCastException; an unset property yields null.
            return (DrawingBrush)obj.GetValue(NormalBackgroundProperty);
        }

        public static void SetNormalBackground(DependencyObject obj, DrawingBrush value)
        {
            obj.SetValue(NormalBackgroundProperty, value);
        }

        public static DrawingBrush GetMouseOverBackground(DependencyObject obj)
        {
            return (DrawingBrush)obj.GetValue(MouseOverBackgroundProperty);
        }

        public static void SetMouseOverBackground(DependencyObject obj, DrawingBrush value)
        {
            obj.SetValue(MouseOverBackgroundProperty, value);
        }

        public static DrawingBrush GetClickBackground(DependencyObject obj)
        {
            return (DrawingBrush)obj.GetValue(ClickBackgroundProperty);
        }

        public static void SetClickBackground(DependencyObject obj, DrawingBrush value)
        {
            obj.SetValue(ClickBackgroundProperty, value);
        }
    }
}
