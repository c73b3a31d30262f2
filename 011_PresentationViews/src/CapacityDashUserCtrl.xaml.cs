using Microsoft.UI;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Documents;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Navigation;
using Microsoft.UI.Xaml.Shapes;


// To learn more about WinUI, the WinUI project structure,
// and more about our project templates, see: http://aka.ms/winui-project-info.

namespace Presentation.Views;

public sealed partial class CapacityDashUserCtrl : UserControl
{
    /// <summary>
    /// Get-only with no change notification, so the dash state reflects only the value given at
    /// construction.
    /// </summary>
    public bool IsCapacityDashInUse { get; } = true;

    public CapacityDashUserCtrl(bool isCapacityDashInUse)
    {
        // Assigned before InitializeComponent so the value is set before the XAML binding reads
        // it.
        IsCapacityDashInUse = isCapacityDashInUse;

        this.InitializeComponent();
    }
}
