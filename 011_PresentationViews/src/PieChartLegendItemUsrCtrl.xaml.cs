/*
 * Holds the display values for one pie chart legend entry: a legend brush, a value brush, and
 * text, value, unit and automation-id strings. Each property stores its value in a dependency
 * property, so it can be set from markup, from a binding or from code.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Markup;
using Microsoft.UI.Xaml.Media;
using Windows.Foundation;
using Windows.Foundation.Collections;

namespace Presentation.Views
{
    public sealed partial class PieChartLegendItemUsrCtrl : UserControl
    {
        /// <summary>
        /// The two brush properties default to null, so a legend item gets no brush from them until
        /// one is assigned.
        /// </summary>
        public static readonly DependencyProperty LegendBrushProperty = DependencyProperty.Register(nameof(LegendBrush), typeof(SolidColorBrush), typeof(PieChartLegendItemUsrCtrl), new PropertyMetadata(null));
        public static readonly DependencyProperty ValueBrushProperty = DependencyProperty.Register(nameof(ValueBrush), typeof(SolidColorBrush), typeof(PieChartLegendItemUsrCtrl), new PropertyMetadata(null));
        /// <summary>
        /// The four string properties default to an empty string rather than null. A getter returns
        /// empty until a value is set, although SetValue can still store null if null is assigned.
        /// </summary>
        public static readonly DependencyProperty ItemTextProperty = DependencyProperty.Register(nameof(ItemText), typeof(string), typeof(PieChartLegendItemUsrCtrl), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty ItemValueProperty = DependencyProperty.Register(nameof(ItemValue), typeof(string), typeof(PieChartLegendItemUsrCtrl), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty ItemUnitProperty = DependencyProperty.Register(nameof(ItemUnit), typeof(string), typeof(PieChartLegendItemUsrCtrl), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty AutomationIdProperty = DependencyProperty.Register(nameof(AutomationId), typeof(string), typeof(PieChartLegendItemUsrCtrl), new PropertyMetadata(string.Empty));

        /// <summary>
        /// The dependency properties are registered statically, so they already exist before
        /// InitializeComponent loads this instance's markup.
        /// </summary>
        public PieChartLegendItemUsrCtrl()
        {
            this.InitializeComponent();
        }

        public SolidColorBrush LegendBrush
        {
            // The getter casts the stored object back to SolidColorBrush.
            get => (SolidColorBrush)GetValue(LegendBrushProperty);
            set => SetValue(LegendBrushProperty, value);
        }
 
        public SolidColorBrush ValueBrush
        {
            get => (SolidColorBrush)GetValue(ValueBrushProperty);
            set => SetValue(ValueBrushProperty, value);
        }

        public string ItemText
        {
            get => (string)GetValue(ItemTextProperty);
            set => SetValue(ItemTextProperty, value);
        }

        public string ItemValue
        {
            get => (string)GetValue(ItemValueProperty);
            set => SetValue(ItemValueProperty, value);
        }        
        
        public string ItemUnit
        {
            get => (string)GetValue(ItemUnitProperty);
            set => SetValue(ItemUnitProperty, value);
        }

        public string AutomationId
        {
            get => (string)GetValue(AutomationIdProperty);
            set => SetValue(AutomationIdProperty, value);
        }
    }
}
