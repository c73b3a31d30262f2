/*
 * Hosts the raid wizard page and, once its data context becomes a type selection view model, binds
 * the WizardStep content to that model's switcher context so the step shown follows the switcher.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Data;
using Presentation.Interfaces;

namespace Presentation.Views
{
    public sealed partial class RaidWizardContainerView : Page
    {
        public RaidWizardContainerView()
        {
            InitializeComponent();

            // The step shown is the one the type selection view model's PageContextSwitcher switches to.
            DataContextChanged += (sender, args) =>
            {
                // Any other data context, null included, leaves whatever binding was set before in
                // place.
                if (args.NewValue is IRaidTypeSelectionViewModel raidTypeSelectionViewModel)
                {
                    WizardStep.SetBinding(ContentControl.ContentProperty,
                        new Binding { Source = raidTypeSelectionViewModel.PageContextSwitcher, Path = new PropertyPath(nameof(IContextSwitcher.Context)) });
                }
            };
        }
    }
}
