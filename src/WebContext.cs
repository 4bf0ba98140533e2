namespace PriteRia
{
    using System.ServiceModel.DomainServices.Client.ApplicationServices;

    /// <summary>
    /// Context for the application.
    /// </summary>
    public sealed class WebContext : WebContextBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WebContext"/> class.
        /// </summary>
        public WebContext()
        {
        }

        /// <summary>
        /// Gets the context that is registered as a lifetime object with the current application.
        /// </summary>
        public static new WebContext Current
        {
            // The cast throws InvalidCastException if the registered context is some other
            // WebContextBase. It returns null when none is registered.
            get
            {
                return ((WebContext)(WebContextBase.Current));
            }
        }
    }
}
