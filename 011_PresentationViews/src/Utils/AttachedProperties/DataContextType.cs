using Microsoft.UI.Xaml;

namespace Presentation.Views.Utils.AttachedProperties
{
    /// <summary>
    /// Tags a DataTemplate with the full name of the view model type it shows
    /// (DataContextType.Is="Presentation.ViewModels.…"); ContextDataTemplateSelector picks templates by it.
    /// </summary>
    public class DataContextType : DependencyObject
    {
        public static readonly DependencyProperty IsProperty =
            DependencyProperty.RegisterAttached("Is", typeof(string), typeof(DataContextType), new PropertyMetadata(null));

        public static string GetIs(DependencyObject element) => (string)element.GetValue(IsProperty);

        public static void SetIs(DependencyObject element, string value) => element.SetValue(IsProperty, value);
    }
}
