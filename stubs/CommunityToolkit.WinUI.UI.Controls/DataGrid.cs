// Stand-in for CommunityToolkit.WinUI.UI.Controls.DataGrid (the package is not served here): a plain table with a
// header row (each column's Header in a DataGridColumnHeader styled by the column's HeaderStyle), then one row per item
// of ItemsSource, one cell per column, each cell shown through its column's CellTemplate.
using System.Collections.ObjectModel;
using CommunityToolkit.WinUI.UI.Controls.Primitives;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Media;

namespace CommunityToolkit.WinUI.UI.Controls
{
    public class DataGrid : ItemsControl
    {
        /// <summary>
        /// AutoGenerateColumns is stored but never read in this stub, so no columns come from item
        /// properties even when it is true, unlike the toolkit grid, which generates them.
        /// </summary>
        public static readonly DependencyProperty AutoGenerateColumnsProperty =
            DependencyProperty.Register(nameof(AutoGenerateColumns), typeof(bool), typeof(DataGrid), new PropertyMetadata(true));

        public bool AutoGenerateColumns
        {
            get => (bool)GetValue(AutoGenerateColumnsProperty);
            set => SetValue(AutoGenerateColumnsProperty, value);
        }

        public ObservableCollection<DataGridColumn> Columns { get; } = new ObservableCollection<DataGridColumn>();

        protected override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            Grid header = new Grid();
            for (int i = 0; i < Columns.Count; i++)
            {
                // Every column gets an equal star width, whereas toolkit columns size by their own
                // Width.
                header.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                DataGridColumnHeader cell = new DataGridColumnHeader { Style = Columns[i].HeaderStyle };
                cell.SetBinding(ContentControl.ContentProperty, new Binding { Source = Columns[i], Path = new PropertyPath(nameof(DataGridColumn.Header)) });
                Grid.SetColumn(cell, i);
                header.Children.Add(cell);
            }

            // The ItemsPresenter of the ItemsControl template shows its Header above the rows.
            if (FindItemsPresenter(this) is ItemsPresenter presenter)
            {
                presenter.Header = header;
            }
        }

        private static ItemsPresenter FindItemsPresenter(DependencyObject element)
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(element, i);
                if ((child as ItemsPresenter ?? FindItemsPresenter(child)) is ItemsPresenter presenter)
                {
                    return presenter;
                }
            }

            return null;
        }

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
