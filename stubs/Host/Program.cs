// Stand-in for the Silverlight plug-in that loads PriteRia, doing its part and no more: takes the
// site as a setting (the first argument; given none, it starts the service stub on a free loopback
// port), creates App, raises Startup, runs the dispatcher until the page is idle, prints the page's
// grids and raises Exit.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using PriteRia;
using PriteRia.Web;
using Telerik.Windows.Controls;

internal static class Program
{
    private static void Main(string[] args)
    {
        var app = new App();
        app.Host.Source = new Uri(args.Length > 0 ? args[0] : AdventureWorksService.Start());
        app.Start();
        Deployment.Current.Dispatcher.RunUntilIdle();
        foreach (RadGridView grid in Grids(app.RootVisual))
        {
            Print(grid);
        }
        app.Stop();
    }

    private static IEnumerable<RadGridView> Grids(object element)
    {
        if (element is RadGridView)
        {
            return new[] { (RadGridView)element };
        }
        if (element is UserControl)
        {
            return Grids(((UserControl)element).Content);
        }
        return element is Panel ? ((Panel)element).Children.SelectMany(Grids) : Enumerable.Empty<RadGridView>();
    }

    /// <summary>The grid's name, its column headers (a filtered one marked *) and its rows, each
    /// value through its column's DataFormatString.</summary>
    private static void Print(RadGridView grid)
    {
        var columns = grid.Columns.OfType<GridViewBoundColumnBase>().ToList();
        Console.WriteLine(grid.Name + ":");
        Console.WriteLine(string.Join(" | ", columns.Select(c => c.Header + (c.FilteringControl != null && c.FilteringControl.IsActive ? "*" : ""))));
        foreach (object item in grid.Items)
        {
            Console.WriteLine(string.Join(" | ", columns.Select(c => string.Format(c.DataFormatString ?? "{0}", item.GetType().GetProperty(c.GetDataMemberName()).GetValue(item)))));
        }
    }
}
