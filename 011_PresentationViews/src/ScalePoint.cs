/*
 * Holds the layout values for one scale tick: its position and bar length and, for labeled ticks,
 * the text, its horizontal offset and a unit string looked up through the shared resource fetcher.
 */
using Presentation.Interfaces;
using Presentation.ViewModels;

namespace Presentation.Views
{
    public class ScalePoint
    {
        public ScalePoint(double top, string text, Domain.Interfaces.TemperatureUnit unit)
        {
            Left = 40;
            Top = top;
            Text = text;

            // Unlabeled ticks stop here, leaving Unit null and TextLeft 0.
            if (text.Length == 0)
            {
                HasText = false;
                BarLength = 8;
                LineLeft = 50;
                return;
            }

            HasText = true;
            BarLength = 12;
            Unit = TranslateUnit(unit);
            // A labeled bar starts 4 further left and is 4 longer, so both kinds of bar end at 58.
            LineLeft = 46;
            TextLeft = CalculateLeftMargin(text);
        }

        private double CalculateLeftMargin(string text)
        {
            // Shorter labels are pushed further right: "5" gets 15, "25" gets 8, and three
            // characters such as "-10" or "100" get 0.
            switch (text.Length)
            {
                case 1: return 15;
                case 2: return 8;
                case 3: return 0;
                default: return 8;
            }
        }

        public double TextLeft { get; set; }
        public bool HasText { get; set; }
        public double Left { get; set; }
        public double Top { get; set; }
        public string Text { get; set; }
        public string Unit { get; set; }
        public double LineLeft { get; set; }
        public double BarLength { get; set; }

        private string TranslateUnit(Domain.Interfaces.TemperatureUnit unit)
        {
            IResourceFetcher resourceFetcher = InstanceProvider<IResourceFetcher>.Instance;
            // Any unit other than Celsius gets the Fahrenheit string.
            return unit == Domain.Interfaces.TemperatureUnit.Celsius
            ? resourceFetcher.Fetch(ResourceKeys.Celcius)
            : resourceFetcher.Fetch(ResourceKeys.Fahrenheit);
        }
    }
}
