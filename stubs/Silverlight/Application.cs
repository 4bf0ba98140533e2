// Plain stand-in for the Silverlight runtime's application model: Application, the dispatcher
// of Deployment, the plug-in's host settings and the browser page's HtmlPage.Window.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Windows.Interop;
using System.Windows.Threading;

namespace System.Windows
{
    /// <summary>Arguments of <see cref="Application.Startup"/>.</summary>
    public class StartupEventArgs : EventArgs
    {
    }

    /// <summary>Arguments of <see cref="Application.UnhandledException"/>.</summary>
    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception ex, bool handled)
        {
            this.ExceptionObject = ex;
            this.Handled = handled;
        }

        public Exception ExceptionObject { get; set; }

        public bool Handled { get; set; }
    }

    /// <summary>A service that lives as long as the application: started before Startup, stopped at Exit.</summary>
    public interface IApplicationService
    {
        void StartService();

        void StopService();
    }

    /// <summary>The application: its events, root visual and lifetime objects.</summary>
    public class Application
    {
        public Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; }

        public event EventHandler<StartupEventArgs> Startup;

        public event EventHandler Exit;

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public UIElement RootVisual { get; set; }

        public IList ApplicationLifetimeObjects { get; } = new List<object>();

        /// <summary>The plug-in's settings; Source is the site the application was loaded from.</summary>
        public SilverlightHost Host { get; } = new SilverlightHost();

        /// <summary>Builds the tree of the XAML resource "/Assembly;component/Path" onto the component.</summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            XamlLoader.Load(component, resourceLocator.OriginalString);
        }

        /// <summary>The plug-in's part at start: starts the lifetime objects, then raises Startup.</summary>
        public void Start()
        {
            foreach (IApplicationService service in this.ApplicationLifetimeObjects)
            {
                service.StartService();
            }
            this.Startup?.Invoke(this, new StartupEventArgs());
        }

        /// <summary>The plug-in's part at the end: raises Exit, then stops the lifetime objects.</summary>
        public void Stop()
        {
            this.Exit?.Invoke(this, EventArgs.Empty);
            foreach (IApplicationService service in this.ApplicationLifetimeObjects)
            {
                service.StopService();
            }
        }

        /// <summary>Offers an exception nothing handled to UnhandledException; rethrows it unless a handler marks it handled.</summary>
        internal void OnUnhandledException(Exception ex)
        {
            var args = new ApplicationUnhandledExceptionEventArgs(ex, false);
            this.UnhandledException?.Invoke(this, args);
            if (!args.Handled)
            {
                ExceptionDispatchInfo.Capture(ex).Throw();
            }
        }
    }

    /// <summary>The deployment of the running application.</summary>
    public sealed class Deployment
    {
        public static Deployment Current { get; } = new Deployment();

        public Dispatcher Dispatcher { get; } = new Dispatcher();
    }
}

namespace System.Windows.Interop
{
    /// <summary>The settings the plug-in hands to the application.</summary>
    public class SilverlightHost
    {
        public Uri Source { get; set; }
    }
}

namespace System.Windows.Threading
{
    /// <summary>The UI thread's queue of work.</summary>
    public class Dispatcher
    {
        private readonly Queue<Action> queue = new Queue<Action>();

        public void BeginInvoke(Action action)
        {
            this.queue.Enqueue(action);
        }

        /// <summary>Runs queued work on the calling thread until none is left. An exception goes to
        /// Application.UnhandledException and ends the run only when no handler marks it handled.</summary>
        public void RunUntilIdle()
        {
            while (this.queue.Count > 0)
            {
                try
                {
                    this.queue.Dequeue()();
                }
                catch (Exception ex) when (Application.Current != null)
                {
                    Application.Current.OnUnhandledException(ex);
                }
            }
        }
    }
}

namespace System.Windows.Browser
{
    /// <summary>The browser page that hosts the plug-in.</summary>
    public static class HtmlPage
    {
        public static HtmlWindow Window { get; } = new HtmlWindow();
    }

    /// <summary>The page's window.</summary>
    public class HtmlWindow
    {
        /// <summary>Evaluates a script; here it goes to standard error, as to a browser's console.</summary>
        public object Eval(string code)
        {
            Console.Error.WriteLine(code);
            return null;
        }
    }
}
