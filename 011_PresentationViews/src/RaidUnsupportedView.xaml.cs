/*
 * Code-behind for the page the RAID container frame shows when RAID is unsupported; it only loads
 * its XAML.
 */
using Presentation.ViewModels;
using System.IO;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Navigation;
using Presentation.Interfaces;
using Microsoft.UI;
using Path = System.IO.Path;

namespace Presentation.Views;

public sealed partial class RaidUnsupportedView : Page
{
    public RaidUnsupportedView()
    {
        InitializeComponent();
    }
}
