using System;
using Microsoft.UI.Xaml.Data;

namespace Presentation.Views.Utils.Converters
{
    /// <summary>
    /// Formats the bound value with ConverterParameter as the format string, for example
    /// 'DriveInfoTab_HealthState_{0}' or '{0:N1}'. With no parameter the value's own text is used.
    /// </summary>
    public class StringFormatConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            if (parameter is not string format)
            {
                return value?.ToString();
            }

            return string.Format(format, value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotSupportedException();
        }
    }
}
