/*
 * Uses the DomainDataSourceFilteringControl in column popups the way a user would, through button
 * clicks and a selected row. Open finds a column by its data member name, opens its filtering
 * popup and returns that column's control. The buttons change
 * employeesDataSource.FilterDescriptors; filter and clear close the popup and start a load that
 * finishes only on RunUntilIdle, and while a load runs every button is ignored.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Telerik.Windows.Controls;
using Xunit;
using static PriteRia.Tests.Started;

namespace PriteRia.Tests
{
    public class FilteringControlTests
    {
        [Fact]
        public void ClearAndAddAFilterInTheColumnPopups()
        {
            MainPage page = Page();
            Popup hirePopup;
            DomainDataSourceFilteringControl hire = Open(page, "HireDate", out hirePopup);
            // The HireDate control lists the page's two starting HireDate descriptors.
            Assert.Equal(2, hire.filtersGrid.Items.Count);

            hire.clearButton.PerformClick();
            // The popup closes at once, before the load that the click started has finished.
            Assert.False(hirePopup.IsOpen);
            RunUntilIdle();
            // With both HireDate descriptors gone, only the Title filter for Assistant remains.
            Assert.Equal(DataIds("GetEmployees", e => e.Text("Title").Contains("Assistant")), Ids(page.grid.Items));
            Assert.False(hire.IsActive);

            Popup titlePopup;
            DomainDataSourceFilteringControl title = Open(page, "Title", out titlePopup);
            title.addFilterButton.PerformClick();
            var added = (FilterDescriptor)title.filtersGrid.Items.Last();
            Assert.Equal(FilterOperator.IsEqualTo, added.Operator);
            // A new descriptor on a string column starts as IsEqualTo with the placeholder text.
            Assert.Equal("<enter text>", added.Value);
            added.Value = "Marketing Assistant";
            title.filterButton.PerformClick();
            Assert.False(titlePopup.IsOpen);
            RunUntilIdle();
            // Employees 3, 4 and 8 pass both the remaining Assistant filter and the new equality.
            Assert.Equal(new[] { 3, 4, 8 }, Ids(page.grid.Items));
        }

        [Fact]
        public void AddStartsFromTheTypesFirstOperatorAndDefault()
        {
            MainPage page = Page();
            Popup popup;

            DomainDataSourceFilteringControl hire = Open(page, "HireDate", out popup);
            hire.addFilterButton.PerformClick();
            var date = (FilterDescriptor)hire.filtersGrid.Items.Last();
            Assert.Equal("HireDate", date.PropertyPath);
            // A DateTime column's default is the current time, so it is checked within a minute.
            Assert.InRange((DateTime)date.Value, DateTime.Now.AddMinutes(-1), DateTime.Now);

            DomainDataSourceFilteringControl contact = Open(page, "ContactID", out popup);
            Assert.False(contact.IsActive);
            contact.addFilterButton.PerformClick();
            Assert.True(contact.IsActive);
            Assert.Equal(0, ((FilterDescriptor)contact.filtersGrid.Items.Single()).Value);
            // The added descriptor is the same object that the data source filters with, so
            // editing it in the grid changes the filter.
            Assert.Contains(contact.filtersGrid.Items.Single(), page.employeesDataSource.FilterDescriptors);
        }

        [Fact]
        public void RemoveDropsOnlyTheSelectedDescriptorWithoutReloading()
        {
            MainPage page = Page();
            Popup popup;
            DomainDataSourceFilteringControl title = Open(page, "Title", out popup);
            object listed = page.grid.ItemsSource;

            title.removeFilterButton.PerformClick();
            // With no row selected, Remove leaves the list as it is.
            Assert.Single(title.filtersGrid.Items);

            title.filtersGrid.SelectedItem = title.filtersGrid.Items.Single();
            title.removeFilterButton.PerformClick();
            Assert.Empty(title.filtersGrid.Items);
            Assert.False(title.IsActive);
            Assert.Equal(new[] { "HireDate", "HireDate" }, page.employeesDataSource.FilterDescriptors.Select(f => f.PropertyPath));
            // Remove starts no load: the grid's ItemsSource stays the same object and the popup
            // stays open.
            Assert.False(page.employeesDataSource.IsLoadingData);
            Assert.Same(listed, page.grid.ItemsSource);
            Assert.True(popup.IsOpen);
        }

        [Fact]
        public void EveryActionIsIgnoredWhileALoadRuns()
        {
            MainPage page = Page();
            Popup popup;
            DomainDataSourceFilteringControl hire = Open(page, "HireDate", out popup);
            hire.filtersGrid.SelectedItem = hire.filtersGrid.Items.First();
            // No RunUntilIdle follows, so IsLoadingData stays set through every click below.
            page.employeesDataSource.Load();

            foreach (RadButton button in new[] { hire.addFilterButton, hire.removeFilterButton, hire.filterButton, hire.clearButton })
            {
                button.PerformClick();
            }

            Assert.Equal(2, hire.filtersGrid.Items.Count);
            Assert.Equal(3, page.employeesDataSource.FilterDescriptors.Count);
            Assert.True(popup.IsOpen);
            RunUntilIdle();
            // After the load the starting filters still give 3, 4 and 7, so none of the clicks
            // took effect.
            Assert.Equal(new[] { 3, 4, 7 }, Ids(page.grid.Items));
        }

        private static DomainDataSourceFilteringControl Open(MainPage page, string member, out Popup popup)
        {
            var column = page.grid.Columns.Cast<GridViewBoundColumnBase>().Single(c => c.GetDataMemberName() == member);
            popup = page.grid.OpenFilteringPopup(column);
            return (DomainDataSourceFilteringControl)column.FilteringControl;
        }
    }
}
