/*
 * Code-behind for a XAML page whose constructor only loads the markup declared in its XAML.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Data;
using Presentation.ViewModels.Disks;
using Presentation.ViewModels.Utils;

namespace Presentation.Views;

public partial class DiskProperties : Page
{
    public DiskProperties()
    {
        this.InitializeComponent();
    }
}
