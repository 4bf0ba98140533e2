// Small working replacement for the RIA Services DomainDataSource control and its filter types:
// Load runs the context's query named by QueryName with all FilterDescriptors applied together.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.ServiceModel.DomainServices.Client;

namespace System.Windows.Controls
{
    public enum FilterOperator
    {
        IsLessThan,
        IsLessThanOrEqualTo,
        IsEqualTo,
        IsNotEqualTo,
        IsGreaterThanOrEqualTo,
        IsGreaterThan,
        StartsWith,
        EndsWith,
        Contains,
    }

    /// <summary>A condition on one property: PropertyPath Operator Value.</summary>
    public class FilterDescriptor
    {
        public FilterDescriptor()
        {
        }

        public FilterDescriptor(string propertyPath, FilterOperator filterOperator, object filterValue)
        {
            this.PropertyPath = propertyPath;
            this.Operator = filterOperator;
            this.Value = filterValue;
        }

        public string PropertyPath { get; set; }

        public FilterOperator Operator { get; set; }

        public object Value { get; set; }

        /// <summary>Whether the item's property passes, Value converted to the property's type.</summary>
        internal bool Matches(object item)
        {
            var property = item.GetType().GetProperty(this.PropertyPath);
            object left = property.GetValue(item);
            object right = this.Value == null ? null : Convert.ChangeType(this.Value, Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType);
            int order = Comparer.Default.Compare(left, right);
            string text = left as string ?? string.Empty;
            switch (this.Operator)
            {
                case FilterOperator.IsLessThan: return order < 0;
                case FilterOperator.IsLessThanOrEqualTo: return order <= 0;
                case FilterOperator.IsEqualTo: return order == 0;
                case FilterOperator.IsNotEqualTo: return order != 0;
                case FilterOperator.IsGreaterThanOrEqualTo: return order >= 0;
                case FilterOperator.IsGreaterThan: return order > 0;
                case FilterOperator.StartsWith: return text.StartsWith((string)right);
                case FilterOperator.EndsWith: return text.EndsWith((string)right);
                default: return text.Contains((string)right);
            }
        }
    }

    public class FilterDescriptorCollection : ObservableCollection<FilterDescriptor>
    {
    }

    /// <summary>Loads a DomainContext's query into Data.</summary>
    public class DomainDataSource : FrameworkElement, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public bool AutoLoad { get; set; }

        public string QueryName { get; set; }

        public DomainContext DomainContext { get; set; }

        public FilterDescriptorCollection FilterDescriptors { get; } = new FilterDescriptorCollection();

        /// <summary>The entities of the last completed load, in order.</summary>
        public IEnumerable Data { get; private set; }

        public bool IsLoadingData { get; private set; }

        /// <summary>Starts loading the query with the descriptors as they are now; returns at once.</summary>
        public void Load()
        {
            var query = (EntityQuery)this.DomainContext.GetType().GetMethod(this.QueryName).Invoke(this.DomainContext, null);
            FilterDescriptor[] filters = this.FilterDescriptors.ToArray();
            query.Filter = entity => filters.All(f => f.Matches(entity));
            this.IsLoadingData = true;
            this.DomainContext.Load(query, entities =>
            {
                this.IsLoadingData = false;
                this.Data = entities;
                this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Data"));
            });
        }
    }
}
