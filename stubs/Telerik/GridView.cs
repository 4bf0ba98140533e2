// Plain stand-in for the Telerik RadControls that PriteRia uses: the theme, RadButton, and a
// RadGridView that generates its columns, lists its items and opens a column's filtering popup.
// What a user does (click, select a row, open a filter) is a plain call here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls
{
    public class Theme
    {
    }

    public class Windows7Theme : Theme
    {
    }

    public static class StyleManager
    {
        public static Theme ApplicationTheme { get; set; }
    }

    public static class ParentOfTypeExtensions
    {
        /// <summary>The nearest ancestor of type T, or null.</summary>
        public static T ParentOfType<T>(this DependencyObject element) where T : DependencyObject
        {
            DependencyObject parent = element;
            do
            {
                parent = ((FrameworkElement)parent).Parent;
            }
            while (parent != null && !(parent is T));
            return (T)parent;
        }
    }

    public class RadButton : FrameworkElement
    {
        public object Content { get; set; }

        public event EventHandler<RoutedEventArgs> Click;

        /// <summary>What a user's click does.</summary>
        public void PerformClick()
        {
            this.Click?.Invoke(this, new RoutedEventArgs());
        }
    }

    public class GridViewColumn
    {
        public object Header { get; set; }
    }

    public class GridViewBoundColumnBase : GridViewColumn
    {
        public Type DataType { get; set; }

        public string DataFormatString { get; set; }

        public IFilteringControl FilteringControl { get; set; }

        public Binding DataMemberBinding { get; set; }

        public string GetDataMemberName()
        {
            return this.DataMemberBinding.Path;
        }
    }

    public class GridViewDataColumn : GridViewBoundColumnBase
    {
    }

    public class GridViewAutoGeneratingColumnEventArgs : EventArgs
    {
        public GridViewColumn Column { get; set; }
    }

    public class RadGridView : FrameworkElement
    {
        public RadGridView()
        {
            this.Items.CollectionChanged += (sender, e) => this.GenerateColumns();
        }

        public event EventHandler<GridViewAutoGeneratingColumnEventArgs> AutoGeneratingColumn;

        public event EventHandler<GridViewAddingNewEventArgs> AddingNewDataItem;

        public IEnumerable ItemsSource
        {
            get { return this.Items.Source; }
            set
            {
                if (this.Items.Source is INotifyCollectionChanged)
                {
                    ((INotifyCollectionChanged)this.Items.Source).CollectionChanged -= this.OnItemsSourceCollectionChanged;
                }
                if (value is INotifyCollectionChanged)
                {
                    ((INotifyCollectionChanged)value).CollectionChanged += this.OnItemsSourceCollectionChanged;
                }
                this.Items.Source = value;
                this.Items.Refresh();
            }
        }

        public DataItemCollection Items { get; } = new DataItemCollection();

        public List<GridViewColumn> Columns { get; } = new List<GridViewColumn>();

        public bool AutoGenerateColumns { get; set; } = true;

        public bool ShowGroupPanel { get; set; }

        /// <summary>The row a user selected.</summary>
        public object SelectedItem { get; set; }

        /// <summary>Asks AddingNewDataItem for a new item and adds it to ItemsSource.</summary>
        public void BeginInsert()
        {
            var e = new GridViewAddingNewEventArgs();
            this.AddingNewDataItem?.Invoke(this, e);
            if (e.NewObject != null)
            {
                ((IList)this.ItemsSource).Add(e.NewObject);
            }
        }

        /// <summary>What a click on the column's filter icon does: prepares its filtering control and shows it in a popup.</summary>
        public Popup OpenFilteringPopup(GridViewBoundColumnBase column)
        {
            column.FilteringControl.Prepare(column);
            return new Popup { Child = (UIElement)column.FilteringControl, IsOpen = true };
        }

        private void OnItemsSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.Items.Refresh();
        }

        /// <summary>When items first arrive, a column for each public property of their type.</summary>
        private void GenerateColumns()
        {
            if (!this.AutoGenerateColumns || this.Columns.Count > 0 || this.Items.Count == 0)
            {
                return;
            }
            foreach (var property in this.Items[0].GetType().GetProperties())
            {
                var e = new GridViewAutoGeneratingColumnEventArgs
                {
                    Column = new GridViewDataColumn { Header = property.Name, DataType = property.PropertyType, DataMemberBinding = new Binding(property.Name) }
                };
                this.AutoGeneratingColumn?.Invoke(this, e);
                this.Columns.Add(e.Column);
            }
        }
    }
}

namespace Telerik.Windows.Controls.GridView
{
    public class GridViewAddingNewEventArgs : EventArgs
    {
        public object NewObject { get; set; }
    }

    /// <summary>A column's filtering popup content.</summary>
    public interface IFilteringControl
    {
        bool IsActive { get; set; }

        void Prepare(GridViewColumn column);
    }
}

namespace Telerik.Windows.Data
{
    /// <summary>The items of the grid's ItemsSource that pass Filter, refreshed as the source changes.</summary>
    public class DataItemCollection : ObservableCollection<object>
    {
        private Predicate<object> filter;

        internal IEnumerable Source { get; set; }

        public Predicate<object> Filter
        {
            get { return this.filter; }
            set
            {
                this.filter = value;
                this.Refresh();
            }
        }

        internal void Refresh()
        {
            this.Clear();
            foreach (object item in this.Source ?? new object[0])
            {
                if (this.filter == null || this.filter(item))
                {
                    this.Add(item);
                }
            }
        }
    }
}
