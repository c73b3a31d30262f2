// Stand-in for CommunityToolkit.WinUI.UI.Controls.Primitives.DataGridColumnHeader (the package is not served here).
using Microsoft.UI.Xaml.Controls;

namespace CommunityToolkit.WinUI.UI.Controls.Primitives
{
    public class DataGridColumnHeader : ContentControl
    {
    }
}
