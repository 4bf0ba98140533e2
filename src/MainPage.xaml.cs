/*
 * Shows employees in a grid fed by a domain data source. The constructor adds three filters before
 * calling Load, so the first query already carries them. As the grid builds each bound column, the
 * handler formats dates and attaches a filtering control tied to the same source.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;
using FilterDescriptor = System.Windows.Controls.FilterDescriptor;
using FilterOperator = System.Windows.Controls.FilterOperator;

namespace PriteRia
{
    public partial class MainPage : UserControl
    {
        public MainPage()
        {
            InitializeComponent();

            employeesDataSource.FilterDescriptors.Add(new FilterDescriptor("Title", FilterOperator.Contains, "Assistant"));
            // Combined with And, these two bounds keep hire dates after 31 Dec 1998 and up to 31
            // Dec 1999.
            employeesDataSource.FilterDescriptors.Add(new FilterDescriptor("HireDate", FilterOperator.IsGreaterThan, new DateTime(1998, 12, 31)));
            employeesDataSource.FilterDescriptors.Add(new FilterDescriptor("HireDate", FilterOperator.IsLessThanOrEqualTo, new DateTime(1999, 12, 31)));

            this.employeesDataSource.Load();
        }

        private void OnGridAutoGeneratingColumn(object sender, GridViewAutoGeneratingColumnEventArgs e)
        {
            // Columns that are not bound columns are left unchanged.
            var c = e.Column as GridViewBoundColumnBase;

            if (c != null)
            {
                string dataMemberName = c.GetDataMemberName();

                if (c.DataType == typeof(DateTime))
                {
                    c.DataFormatString = "{0:d}";
                }

                c.FilteringControl = new DomainDataSourceFilteringControl() { DomainDataSource = employeesDataSource };
                // The Title and HireDate columns start active because a descriptor already names
                // them; two HireDate descriptors still count once.
                c.FilteringControl.IsActive = employeesDataSource.FilterDescriptors.Where(fd => fd.PropertyPath == dataMemberName).Count() > 0;
            }
        }
    }
}
