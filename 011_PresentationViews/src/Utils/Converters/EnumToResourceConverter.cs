using System;
using Microsoft.UI.Xaml.Data;
using Presentation.Interfaces;
using Presentation.ViewModels;

namespace Presentation.Views.Utils.Converters
{
    /// <summary>
    /// Shows an enum member as its localized text (the string its [Localization] key names); no
    /// value shows nothing.
    /// </summary>
    public class EnumToResourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            if (value is not Enum member)
            {
                return string.Empty;
            }

            return InstanceProvider<IResourceFetcher>.Instance.GetEnumString(member);
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotSupportedException();
        }
    }
}
