// Small working replacement for the PriteRia.Web domain service at
// PriteRia-Web-AdventureWorksService.svc and its database: GET .../<Operation> answers the JSON
// array of that operation's rows in AdventureWorks.json; an unknown operation answers 404.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace PriteRia.Web
{
    public static class AdventureWorksService
    {
        private const string ServicePath = "/PriteRia-Web-AdventureWorksService.svc/";

        /// <summary>Serves on a loopback site such as http://127.0.0.1:5000/, given none on a free
        /// loopback port, until the process ends; returns the site.</summary>
        public static string Start(string site = null)
        {
            site = site ?? "http://127.0.0.1:" + FreePort() + "/";
            JsonElement data = JsonDocument.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "AdventureWorks.json"))).RootElement;
            var listener = new HttpListener();
            listener.Prefixes.Add(site);
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    Answer(listener.GetContext(), data);
                }
            }) { IsBackground = true }.Start();
            return site;
        }

        /// <summary>A loopback port that nothing listens on now.</summary>
        public static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private static void Answer(HttpListenerContext context, JsonElement data)
        {
            string path = context.Request.Url.AbsolutePath;
            JsonElement rows;
            if (path.StartsWith(ServicePath) && data.TryGetProperty(path.Substring(ServicePath.Length), out rows))
            {
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(Encoding.UTF8.GetBytes(rows.GetRawText()));
            }
            else
            {
                context.Response.StatusCode = 404;
            }
            context.Response.Close();
        }

        private static void Main(string[] args)
        {
            Console.WriteLine("Serving " + Start(args.Length > 0 ? args[0] : null));
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
