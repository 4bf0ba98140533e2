using System;
using System.Windows;
using Telerik.Windows.Controls;

namespace PriteRia
{
    public partial class App : Application
    {
        /// <summary>
        /// The handlers and the theme are set before InitializeComponent so that they apply from
        /// the start of the application.
        /// </summary>
        public App()
        {
            this.Startup += this.Application_Startup;
            this.Exit += this.Application_Exit;
            this.UnhandledException += this.Application_UnhandledException;

            StyleManager.ApplicationTheme = new Windows7Theme();
            this.InitializeComponent();
        }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            this.RootVisual = new MainPage();
        }

        private void Application_Exit(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// When a debugger is attached, the exception is left unhandled so it breaks there.
        /// </summary>
        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            // If the app is running outside of the debugger then report the exception using
            // the browser's exception mechanism. On IE this will display it a yellow alert 
            // icon in the status bar and Firefox will display a script error.
            if (!System.Diagnostics.Debugger.IsAttached)
            {

                // NOTE: This will allow the application to continue running after an exception has been thrown
                // but not handled. 
                e.Handled = true;
                // The report is queued on the dispatcher so it runs after this handler has
                // returned.
                Deployment.Current.Dispatcher.BeginInvoke(delegate { ReportErrorToDOM(e); });
            }
        }
        private void ReportErrorToDOM(ApplicationUnhandledExceptionEventArgs e)
        {
            try
            {
                string errorMsg = e.ExceptionObject.Message + e.ExceptionObject.StackTrace;
                // Backslashes are doubled first; otherwise the ones added for newlines would be
                // doubled too. Double quotes become single quotes so the message cannot close the
                // script string literal.
                errorMsg = errorMsg.Replace("\\", "\\\\").Replace('"', '\'').Replace("\r\n", @"\n");
                // Any CR or LF left after the CRLF pass becomes a literal \n, so the script string
                // stays on one line.
                errorMsg = errorMsg.Replace("\n", @"\n").Replace("\r", @"\n");

                // The script throw makes the browser report the error. Any failure here is
                // swallowed so that reporting cannot raise a second unhandled exception.
                System.Windows.Browser.HtmlPage.Window.Eval("throw new Error(\"Unhandled Error in Silverlight Application " + errorMsg + "\");");
            }
            catch (Exception)
            {
            }
        }
    }
}
