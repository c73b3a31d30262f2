using System;
using Microsoft.UI.Xaml.Data;

namespace Presentation.Views.Utils.Converters
{
    /// <summary>
    /// Turns true into false and false into true, both ways.
    /// </summary>
    public class InvertBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            return !(bool)value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            return !(bool)value;
        }
    }
}
