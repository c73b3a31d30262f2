using System;
using Microsoft.UI.Xaml.Data;

namespace Presentation.Views.Utils.Converters
{
    /// <summary>
    /// True when the bound value, written as text, equals ConverterParameter; the markup passes an
    /// enum member by name, for example ConverterParameter=Warning.
    /// </summary>
    public class IsEqualConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            return value?.ToString() == parameter?.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotSupportedException();
        }
    }
}
