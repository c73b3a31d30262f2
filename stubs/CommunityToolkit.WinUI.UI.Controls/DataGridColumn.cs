// Stand-in for CommunityToolkit.WinUI.UI.Controls.DataGridColumn (the package is not served here).
using Microsoft.UI.Xaml;

namespace CommunityToolkit.WinUI.UI.Controls
{
    /// <summary>
    /// Unlike the toolkit column, carries no Width, Visibility or sorting.
    /// </summary>
    public abstract class DataGridColumn : DependencyObject
    {
        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register(nameof(Header), typeof(object), typeof(DataGridColumn), new PropertyMetadata(null));

        public object Header
        {
            get => GetValue(HeaderProperty);
            set => SetValue(HeaderProperty, value);
        }

        public Style HeaderStyle { get; set; }
    }
}
