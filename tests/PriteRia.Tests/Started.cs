using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Windows;
using PriteRia.Web;
using Xunit;

// The application, its dispatcher and WebContext.Current are one each per process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PriteRia.Tests
{
    /// <summary>Starts the program as the host does, against the service stub on a loopback port.</summary>
    internal static class Started
    {
        public static readonly string Site = AdventureWorksService.Start();

        public static readonly JsonElement Data = JsonDocument.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "AdventureWorks.json"))).RootElement;

        public static App Start(string site = null)
        {
            var app = new App();
            app.Host.Source = new Uri(site ?? Site);
            app.Start();
            RunUntilIdle();
            return app;
        }

        public static MainPage Page()
        {
            return (MainPage)Start().RootVisual;
        }

        public static void RunUntilIdle()
        {
            Deployment.Current.Dispatcher.RunUntilIdle();
        }

        public static IEnumerable<int> Ids(IEnumerable employees)
        {
            return employees.Cast<Employee>().Select(e => e.EmployeeID);
        }

        /// <summary>The EmployeeID of each row of the data file's set that passes where.</summary>
        public static IEnumerable<int> DataIds(string set, Func<JsonElement, bool> where)
        {
            return Data.GetProperty(set).EnumerateArray().Where(where).Select(e => e.GetProperty("EmployeeID").GetInt32());
        }

        public static string Text(this JsonElement row, string name)
        {
            return row.GetProperty(name).ToString();
        }
    }
}
