using System;
using System.Reflection;
using Domain.Interfaces;
using Microsoft.UI.Xaml.Data;
using Presentation.Localization.Languages;

namespace Presentation.Views.Utils.Converters
{
    /// <summary>
    /// Shows an enum member as the localized text its [Localization] key names. A member without the
    /// attribute shows its own name; no value shows nothing.
    /// </summary>
    public class EnumToResourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            if (value is not Enum member)
            {
                return string.Empty;
            }

            LocalizationAttribute localization = member.GetType().GetField(member.ToString())?.GetCustomAttribute<LocalizationAttribute>();
            if (localization == null)
            {
                return member.ToString();
            }

            return Resources.ResourceManager.GetString(localization.Key, Resources.Culture) ?? member.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotSupportedException();
        }
    }
}
