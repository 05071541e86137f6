/*
 * Application-wide event handlers. At startup the script bundles and the auth hook are registered.
 * The end and error handlers are empty.
 */
using System;
using System.Web.Security;
using System.Web.SessionState;

namespace eStore
{
    public class Global : System.Web.HttpApplication
    {
        private void Application_Start(object sender, EventArgs e)
        {
            // Bundles must be registered at startup so that pages can refer to the bundle paths
            // BundleConfig defines.
            BundleConfig.RegisterBundles(System.Web.Optimization.BundleTable.Bundles);
            AuthConfig.RegisterOpenAuth();
        }

        private void Application_End(object sender, EventArgs e)
        {
        }

        private void Application_Error(object sender, EventArgs e)
        {
        }
    }
}
