using Microsoft.UI.Xaml.Controls;

namespace Presentation.Views;
public sealed partial class TrimView: Page {
  public TrimView() {
    // Named elements and visual states from the XAML exist only after this call.
    InitializeComponent();
  }
}
