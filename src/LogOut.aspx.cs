/*
 * Logs the user out as soon as the page loads: it clears the forms ticket and the session, then
 * returns to the login page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
namespace eStore
{
    public partial class LogOut : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            ExitSystem();
        }

        public void ExitSystem()
        {
            System.Web.Security.FormsAuthentication.SignOut();
            // Clearing the session removes currentusername, so the admin checks on other pages
            // redirect afterwards.
            Session.Clear();
            System.Web.Security.FormsAuthentication.RedirectToLoginPage();
        }


    }
}
