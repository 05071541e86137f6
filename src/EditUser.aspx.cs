/*
 * Code-behind for the user editing page. Any session whose trimmed user name is not admin is sent
 * to defaultuser.aspx.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;


namespace eStore
{
    public partial class EditUser : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Convert.ToString(Session["currentusername"]).Trim() != "admin")
                Response.Redirect("defaultuser.aspx");
        }
    }
}
