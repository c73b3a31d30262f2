using Interfaces.ViewModels;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace SetupLanbero
{
    /// <summary>
    /// Picks the application's template by name: a step's by its DataTemplate, and for a name shown
    /// as content (the warning the warnings step stands on, the close prompt's information key) by
    /// that name.
    /// </summary>
    public class StepTemplateSelector : DataTemplateSelector
    {
        protected override DataTemplate SelectTemplateCore(object item)
        {
            string name = item is ISetupStepViewModel step ? step.DataTemplate : item as string;
            return name == null ? null : (DataTemplate)Application.Current.Resources[name];
        }

        protected override DataTemplate SelectTemplateCore(object item, DependencyObject container)
        {
            return SelectTemplateCore(item);
        }
    }
}
