/*
 * Starts the Silverlight app or its MainPage through the Started helpers and checks what comes of
 * it: the theme, the page and context built from XAML, the first filtered load, the generated grid
 * columns, the error report on standard error, a site with no service, the current web context,
 * XAML loading details and each filter operator. Each test starts its own app or page and calls
 * RunUntilIdle after queuing work, so loads have finished before the assertions run. StandardError
 * captures what an action writes to Console.Error.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using PriteRia.Web;
using Telerik.Windows.Controls;
using Xunit;
using static PriteRia.Tests.Started;

namespace PriteRia.Tests
{
    public class AppTests
    {
        [Fact]
        public void StartShowsMainPageWithItsXamlAndHandlers()
        {
            App app = Start();

            Assert.IsType<Windows7Theme>(StyleManager.ApplicationTheme);
            var page = Assert.IsType<MainPage>(app.RootVisual);
            // The grid must be mainPanel's only child, so nothing else may be added to that panel
            // in the page's XAML.
            Assert.Same(page.grid, page.mainPanel.Children.Single());
            Assert.IsType<AdventureWorksContext>(page.employeesDataSource.DomainContext);
            Assert.NotEmpty(page.grid.Columns);
        }

        [Fact]
        public void FirstLoadListsTheAssistantsHiredIn1999()
        {
            MainPage page = Page();

            var expected = DataIds("GetEmployees", e => e.Text("Title").Contains("Assistant") && e.Text("HireDate").StartsWith("1999"));
            // Pinning the ids catches a change in the data, which would otherwise move both sides
            // of the next two assertions together.
            Assert.Equal(new[] { 3, 4, 7 }, expected);
            Assert.Equal(expected, Ids(page.grid.Items));
            // The context's Employees holding only these ids shows that the starting filter
            // reached the query and not just the grid's view.
            Assert.Equal(expected, Ids(((AdventureWorksContext)page.employeesDataSource.DomainContext).Employees));
        }

        [Fact]
        public void ColumnsForEachPropertyWithShortDatesAndFilteringControls()
        {
            var columns = Page().grid.Columns.Cast<GridViewBoundColumnBase>().ToList();

            Assert.Equal(typeof(Employee).GetProperties().Select(p => p.Name), columns.Select(c => c.GetDataMemberName()));
            Assert.All(columns, c => Assert.IsType<DomainDataSourceFilteringControl>(c.FilteringControl));
            Assert.Equal(new[] { "BirthDate", "HireDate", "ModifiedDate" }, columns.Where(c => c.DataFormatString == "{0:d}").Select(c => c.Header));
            // The page starts with three filter descriptors, two on HireDate and one on Title, so
            // only those two columns' controls are active.
            Assert.Equal(new[] { "HireDate", "Title" }, columns.Where(c => c.FilteringControl.IsActive).Select(c => c.Header));
        }

        [Fact]
        public void UnhandledErrorIsReportedEscapedAndTheAppGoesOn()
        {
            App app = Start();

            string report = StandardError(() =>
            {
                Deployment.Current.Dispatcher.BeginInvoke(() => throw new InvalidOperationException("say \"hi\" to C:\\dir\r\nnext\nlast\r"));
                RunUntilIdle();
            });

            // Worked through: the double quotes around hi become single quotes, the backslash is
            // doubled, and \r\n, \n and the lone trailing \r each become the two characters \n,
            // giving say 'hi' to C:\\dir\nnext\nlast\n before the stack trace's "   at ".
            Assert.StartsWith("throw new Error(\"Unhandled Error in Silverlight Application say 'hi' to C:\\\\dir\\nnext\\nlast\\n   at ", report);
            Assert.EndsWith("\");", report.TrimEnd());
            // The report is one JavaScript throw statement, so no raw newline may remain inside
            // its string literal.
            Assert.DoesNotContain('\n', report.TrimEnd());
            Assert.IsType<MainPage>(app.RootVisual);
        }

        [Fact]
        public void LoadFromASiteWhereNoServiceAnswersIsReportedWithAnEmptyGrid()
        {
            MainPage page = null;

            // The load fails while the app starts, so standard error is captured around Start
            // itself.
            string report = StandardError(() => page = (MainPage)Start("http://127.0.0.1:" + AdventureWorksService.FreePort() + "/").RootVisual);

            Assert.StartsWith("throw new Error(\"Unhandled Error in Silverlight Application ", report);
            Assert.Empty(page.grid.Items);
            // A failed load must still end IsLoadingData, or the filtering controls would ignore
            // every action, as FilteringControlTests shows.
            Assert.False(page.employeesDataSource.IsLoadingData);
        }

        [Fact]
        public void TheAppsWebContextIsCurrent()
        {
            App app = Start();

            Assert.Same(app.ApplicationLifetimeObjects.OfType<WebContext>().Single(), WebContext.Current);
        }

        [Fact]
        public void XamlLoadingSetsNamesConvertedValuesAndBindings()
        {
            MainPage page = Page();
            var control = (DomainDataSourceFilteringControl)((GridViewBoundColumnBase)page.grid.Columns[0]).FilteringControl;

            // Names are found through any element of their own file only.
            Assert.Same(page.employeesDataSource, page.mainPanel.FindName("employeesDataSource"));
            // filtersGrid is named in the filtering control's own XAML, so the page's name scope
            // doesn't find it, while the control's field is still set.
            Assert.Null(page.FindName("filtersGrid"));
            Assert.NotNull(control.filtersGrid);
            // Text is converted to the property's type, attached Grid.Row included.
            Assert.False(control.filtersGrid.AutoGenerateColumns);
            // The text "1" of the attached Grid.Row is converted to the int that Grid.SetRow
            // takes.
            Assert.Equal(1, page.debugPanel.GetValue(Grid.RowProperty));
            // A Binding where the property takes one, else the named element's member, kept current.
            Assert.Equal(new[] { "Operator", "Value" }, control.filtersGrid.Columns.Cast<GridViewBoundColumnBase>().Select(c => c.GetDataMemberName()));
            object first = page.grid.ItemsSource;
            page.employeesDataSource.Load();
            RunUntilIdle();
            // Reloading gives the data source a new Data object, and the grid's ItemsSource
            // follows it, so the ElementName binding is live rather than copied once.
            Assert.NotSame(first, page.grid.ItemsSource);
            Assert.Same(page.employeesDataSource.Data, page.grid.ItemsSource);
        }

        [Theory]
        [InlineData("Title", FilterOperator.StartsWith, "Production", new[] { 5, 6, 7, 9 })]
        [InlineData("Title", FilterOperator.EndsWith, "Manager", new[] { 2 })]
        [InlineData("Title", FilterOperator.Contains, "ion A", new[] { 7, 9 })]
        [InlineData("HireDate", FilterOperator.IsLessThan, "1997-03-01", new[] { 1 })]
        [InlineData("HireDate", FilterOperator.IsLessThanOrEqualTo, "1997-03-01", new[] { 1, 2 })]
        [InlineData("ManagerID", FilterOperator.IsEqualTo, "5", new[] { 6, 7, 9 })]
        [InlineData("ManagerID", FilterOperator.IsEqualTo, null, new[] { 1 })]
        [InlineData("ManagerID", FilterOperator.IsNotEqualTo, "1", new[] { 1, 3, 4, 6, 7, 8, 9 })]
        [InlineData("SickLeaveHours", FilterOperator.IsGreaterThanOrEqualTo, "29", new[] { 9, 10 })]
        [InlineData("SickLeaveHours", FilterOperator.IsGreaterThan, "29", new[] { 10 })]
        public void FilterOperatorsTakeTheValueInThePropertysType(string property, FilterOperator filterOperator, string value, int[] expected)
        {
            MainPage page = Page();
            // Clearing drops the page's three starting descriptors, so only the descriptor under
            // test applies.
            page.employeesDataSource.FilterDescriptors.Clear();
            page.employeesDataSource.FilterDescriptors.Add(new FilterDescriptor(property, filterOperator, value));

            page.employeesDataSource.Load();
            RunUntilIdle();

            Assert.Equal(expected, Ids(page.grid.Items));
        }

        private static string StandardError(Action action)
        {
            // The previous writer is restored in finally, so a failing action can't leave later
            // tests writing into this StringWriter.
            TextWriter standard = Console.Error;
            var error = new StringWriter();
            Console.SetError(error);
            try
            {
                action();
            }
            finally
            {
                Console.SetError(standard);
            }
            return error.ToString();
        }
    }
}
