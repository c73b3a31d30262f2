/*
 * Picks a DataTemplate for a bound item by scanning the application's merged resource dictionaries
 * for a template whose DataContextType value equals the item's full type name. Dictionaries are
 * searched in order and the first match wins; a null item or no match yields null.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using System;
using Presentation.Views.Utils.AttachedProperties;

namespace Presentation.Views.Utils.Selectors
{
    public class ContextDataTemplateSelector : DataTemplateSelector
    {
        protected override DataTemplate SelectTemplateCore(object item, DependencyObject container)
        {
            if (item != null)
                foreach (ResourceDictionary rd in Application.Current.Resources.MergedDictionaries)
                    if (TryFindDataTemplateForContext(rd, item.GetType(), out DataTemplate foundDataTemplate))
                        return foundDataTemplate;

            return null;
        }

        private bool TryFindDataTemplateForContext(ResourceDictionary rd, Type viewModelType, out DataTemplate foundDataTemplate)
        {
            foundDataTemplate = null;
            try
            {
                foreach (object value in rd.Values)
                {
                    if (value is DataTemplate dataTemplate)
                        if (dataTemplate.GetValue(DataContextType.IsProperty) is string valueDataContextType)
                            if (valueDataContextType == viewModelType.FullName)
                            {
                                foundDataTemplate = dataTemplate;
                                return true;
                            }
                }
            }
            catch (Exception) { }

            return false;
        }
    }
}
