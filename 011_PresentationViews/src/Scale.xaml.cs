/*
 * Keeps an observable list of ScalePoint items describing a vertical temperature ruler around the
 * current temperature. The constructor fills it for 0, and each change of TemperatureValue through
 * its property setter clears and rebuilds it with DrawScale. Each point takes the unit that is
 * current when it is built.
 */
using Domain.Interfaces;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Shapes;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using WinRT;
using Microsoft.UI.Xaml.Data;

namespace Presentation.Views
{
    public sealed partial class Scale : UserControl
    {
        public ObservableCollection<ScalePoint> ScaleElements;
        const int ScaleTextModuloValue = 5;
        /// <summary>
        /// Vertical pixels per degree. A point's Top is minus its temperature times this, so warmer
        /// points get smaller Top values and sit higher.
        /// </summary>
        const int DistanceBetweenDash = 8;
        const int CountPresentedPointsAboveCurrentTemp = 9;
        const int CountPresentedPointsBelowCurrentTemp = 10;

        public static readonly DependencyProperty TemperatureValueProperty = DependencyProperty.Register(
          nameof(TemperatureValue),
          typeof(int),
          typeof(Scale),
          new PropertyMetadata(0)
        );

        public static readonly DependencyProperty TemperatureUnitProperty = DependencyProperty.Register(
          nameof(CurrentTemperatureUnit),
          typeof(TemperatureUnit),
          typeof(Scale),
          new PropertyMetadata(TemperatureUnit.Celsius)
        );

        public Scale()
        {
            InitializeComponent();
            ScaleElements = new ObservableCollection<ScalePoint>();
            DrawScale(0);

        }
        public int TemperatureValue
        {
            get { return (int)GetValue(TemperatureValueProperty); }
            set
            {
                // Skipping equal values avoids rebuilding the 20 points when nothing changed.
                if (value != TemperatureValue)
                {
                    DrawScale(value);
                    SetValue(TemperatureValueProperty, value);
                }
            }
        }

        public TemperatureUnit CurrentTemperatureUnit
        {
            get { return (TemperatureUnit)GetValue(TemperatureUnitProperty); }
            // Setting the unit does not redraw, so existing points keep the unit string they were
            // built with.
            set { SetValue(TemperatureUnitProperty, value); }
        }

        /// <summary>
        /// Rebuilds 20 points from temperature+9 down to temperature-10; for 23 that is 32 to 13,
        /// labeling 30, 25, 20, 15.
        /// </summary>
        public void DrawScale(int temperature)
        {
            ScaleElements.Clear();
            for (int i = temperature + CountPresentedPointsAboveCurrentTemp; i >= temperature - CountPresentedPointsBelowCurrentTemp; i--)
            {
                // The C# remainder is 0 for negative multiples too, so -5 and -10 also get labels.
                if (i % ScaleTextModuloValue == 0)
                {
                    // For example, 30 gives a Top of -240.
                    ScaleElements.Add(new ScalePoint(-i * DistanceBetweenDash, i.ToString(), CurrentTemperatureUnit));
                    continue;
                }
                ScaleElements.Add(new ScalePoint(-i * DistanceBetweenDash, string.Empty, CurrentTemperatureUnit));
            }
        }
    }
}
