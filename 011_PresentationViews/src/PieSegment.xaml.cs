/*
 * A templated WinUI control that exposes a pie segment's share and fill brush as dependency
 * properties, so XAML can bind and style them, and holds a plain token value for callers.
 */
namespace Presentation.Views
{
    using Microsoft.UI.Xaml;
    using Microsoft.UI.Xaml.Controls;
    using Microsoft.UI.Xaml.Media;

    public sealed class PieSegment : Control
    {
        public static readonly DependencyProperty PercentageProperty = DependencyProperty.Register(nameof(Percentage), typeof(double), typeof(PieSegment), new PropertyMetadata(0.333333));

        public PieSegment()
        {
            // Points default-style lookup at this type so its template gets applied; without it
            // the control has no template.
            this.DefaultStyleKey = typeof(PieSegment);
        }

        public double Percentage
        {
            get
            {
                return (double)this.GetValue(PercentageProperty);
            }

            set
            {
                this.SetValue(PercentageProperty, value);
            }
        }

        public static readonly DependencyProperty ColorBrushProperty =
            DependencyProperty.Register(nameof(ColorBrush), typeof(Brush), typeof(PieSegment), new PropertyMetadata(null));

        /// <summary>
        /// Defaults to null, so no brush is available until one is set.
        /// </summary>
        public Brush ColorBrush
        {
            get
            {
                return (Brush)this.GetValue(ColorBrushProperty);
            }

            set
            {
                this.SetValue(ColorBrushProperty, value);
            }
        }

        /// <summary>
        /// This is a plain property rather than a dependency property, so it raises no change
        /// notification and can't be a binding target.
        /// </summary>
        public long CallBackToken { get; set; }
    }
}
