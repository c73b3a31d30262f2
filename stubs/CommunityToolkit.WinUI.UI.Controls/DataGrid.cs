// Stand-in for CommunityToolkit.WinUI.UI.Controls.DataGrid (the package is not served here): a plain table that
// lays out one row per item of ItemsSource, one cell per column, each cell shown through its column's CellTemplate.
using System.Collections.ObjectModel;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace CommunityToolkit.WinUI.UI.Controls
{
    public class DataGrid : ItemsControl
    {
        public static readonly DependencyProperty AutoGenerateColumnsProperty =
            DependencyProperty.Register(nameof(AutoGenerateColumns), typeof(bool), typeof(DataGrid), new PropertyMetadata(true));

        public bool AutoGenerateColumns
        {
            get => (bool)GetValue(AutoGenerateColumnsProperty);
            set => SetValue(AutoGenerateColumnsProperty, value);
        }

        public ObservableCollection<DataGridColumn> Columns { get; } = new ObservableCollection<DataGridColumn>();

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            if (element is ContentPresenter presenter)
            {
                Grid row = new Grid();
                for (int i = 0; i < Columns.Count; i++)
                {
                    row.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                    ContentControl cell = new ContentControl
                    {
                        Content = item,
                        ContentTemplate = (Columns[i] as DataGridTemplateColumn)?.CellTemplate,
                    };
                    Grid.SetColumn(cell, i);
                    row.Children.Add(cell);
                }
                presenter.Content = row;
                presenter.ContentTemplate = null;
            }
        }
    }
}
