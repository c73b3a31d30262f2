/*
 * Attribute carrying a localization key, used here on enum members such as status and feature
 * names.
 */
using System;

namespace Domain.Interfaces
{
    public class LocalizationAttribute : Attribute
    {
        public LocalizationAttribute(string key)
        {
            Key = key;
        }

        public string Key { get; set; }
    }
}
