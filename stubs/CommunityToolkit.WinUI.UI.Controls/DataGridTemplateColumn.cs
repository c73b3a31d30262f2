// Stand-in for CommunityToolkit.WinUI.UI.Controls.DataGridTemplateColumn (the package is not served here).
using Microsoft.UI.Xaml;

namespace CommunityToolkit.WinUI.UI.Controls
{
    public class DataGridTemplateColumn : DataGridColumn
    {
        public DataTemplate CellTemplate { get; set; }
    }
}
