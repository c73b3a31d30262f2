using Microsoft.UI.Xaml.Controls;
using Presentation.Interfaces;

namespace Presentation.Views;
public sealed partial class TrimView: Page {
  public TrimView() {
    // Named elements and visual states from the XAML exist only after this call.
    InitializeComponent();
  }

  /// <summary>
  /// Bound to the Run button's Click through x:Bind. DataContext must implement
  /// IDriveFeaturesViewModel or the cast throws.
  /// </summary>
  private void TrimRun() => ((IDriveFeaturesViewModel)DataContext).TrimViewModel.RunCommand.Execute(null);
}
