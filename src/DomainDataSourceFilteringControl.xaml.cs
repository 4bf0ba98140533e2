/*
 * Edits the FilterDescriptor objects of a DomainDataSource from inside a RadGridView column popup,
 * showing only those for the column passed to Prepare. Prepare records that column's member name
 * and type and binds the inner grid. The row buttons edit the shared descriptor collection
 * directly. The apply and clear buttons close the popup and reload the source. DomainDataSource
 * must be assigned before Prepare or any button runs, since each of them reads through it.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace PriteRia
{
    /// <summary>A Filtering Control for a RadGridView under a DomainDataSource</summary>
    public partial class DomainDataSourceFilteringControl : UserControl, IFilteringControl
    {
        #region Design-time Support

        /// <summary>Identifies the IsActive dependency property.</summary>
        public static readonly DependencyProperty IsActiveProperty
            = DependencyProperty.Register("IsActive", typeof(bool), typeof(DomainDataSourceFilteringControl)
                , new PropertyMetadata(false));

        /// <summary>Whether this filtering control is under a Data Control actively managing one or more filters for the Data Control</summary>
        public bool IsActive
        {
            get { return (bool)GetValue(IsActiveProperty); }
            set { SetValue(IsActiveProperty, value); }
        }

        #endregion

        System.Windows.Controls.DomainDataSource domainDataSource;
        /// <summary>The Domain Data Source linked to the RadGridView</summary>
        public System.Windows.Controls.DomainDataSource DomainDataSource
        {
            get { return domainDataSource; }
            set { domainDataSource = value; }
        }

        /// <summary>
        /// Rows added or removed in the inner grid change this very collection, so they take effect
        /// on the data source's next Load.
        /// </summary>
        public FilterDescriptorCollection FilterDescriptors
        {
            get { return DomainDataSource.FilterDescriptors; }
        }

        string dataMemberName; Type dataMemberType;

        /// <summary>Initialization</summary>
        public DomainDataSourceFilteringControl()
        {
            InitializeComponent();
            filtersGrid.Items.CollectionChanged += OnFilterGridItemsCollectionChanged;
        }

        /// <summary>The grid calls this when the column's popup opens: the rows are the data source's
        /// descriptors of this column, so a row added here is a descriptor of the data source.</summary>
        public void Prepare(GridViewColumn column)
        {
            var c = (GridViewBoundColumnBase)column;
            dataMemberName = c.GetDataMemberName(); dataMemberType = c.DataType;
            filtersGrid.ItemsSource = FilterDescriptors;
            // All columns share one collection, so this view filter hides rows whose PropertyPath
            // names another column.
            filtersGrid.Items.Filter = f => ((FilterDescriptor)f).PropertyPath == dataMemberName;
        }

        #region Script methods

        private void OnFilterGridAddingNewDataItem(object sender, GridViewAddingNewEventArgs e)
        {
            var fd = new FilterDescriptor()
                { PropertyPath = dataMemberName, Operator = dataMemberType.ApplicableFilterOperators().First() };
            if (dataMemberType == typeof(DateTime))
                fd.Value = DateTime.Now;
            else if (dataMemberType == typeof(string))
                fd.Value = "<enter text>";
            else if (dataMemberType.IsValueType)
                fd.Value = Activator.CreateInstance(dataMemberType);
            e.NewObject = fd;
        }

        private void OnFilterGridItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            IsActive = filtersGrid.Items.Count > 0;
        }

        private void OnApplyFiltersButtonClick(object sender, RoutedEventArgs e)
        {
            // Every button returns early while a load is running, so descriptors are not edited
            // and no second load starts mid-request.
            if (DomainDataSource.IsLoadingData) return;

            ClosePopup();
            DomainDataSource.Load();
        }

        private void OnClearFiltersButtonClick(object sender, RoutedEventArgs e)
        {
            if (DomainDataSource.IsLoadingData) return;

            // ToList snapshots the matches first, since removing from FilterDescriptors while
            // enumerating it would break the enumeration.
            FilterDescriptors.Where(f => f.PropertyPath == dataMemberName)
                .ToList().ForEach(d => FilterDescriptors.Remove(d));

            ClosePopup();
            DomainDataSource.Load();
        }

        private void OnAddFilterButtonClick(object sender, RoutedEventArgs e)
        {
            if (DomainDataSource.IsLoadingData) return;
            // BeginInsert opens a new row whose object the grid requests through its adding-new
            // event; UpdateLayout makes the row appear at once.
            filtersGrid.BeginInsert(); filtersGrid.UpdateLayout();
        }

        private void OnRemoveFilterButtonClick(object sender, RoutedEventArgs e)
        {
            if (DomainDataSource.IsLoadingData) return;
            // SelectedItem is null when nothing is selected, and Contains skips an item already
            // gone from the collection.
            var fd = filtersGrid.SelectedItem as FilterDescriptor;
            if (fd != null && FilterDescriptors.Contains(fd))
                FilterDescriptors.Remove(fd);
        }

        #endregion

        private void ClosePopup()
        {
            // Null when the control is not hosted in a Popup, in which case nothing is closed.
            Popup p = this.ParentOfType<Popup>();
            if (p != null) p.IsOpen = false;
        }
    }
}
