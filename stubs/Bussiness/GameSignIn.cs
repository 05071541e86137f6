// Stand-in for the game site's sign-in page (AppSettings LoginOnUrl): it puts the name and password it is given
// into the session and goes on to the shop. It checks nothing itself: LoadingManager.Login does.
using System.Web;
using System.Web.SessionState;

namespace GameSite
{
    public class SignIn : IHttpHandler, IRequiresSessionState
    {
        public bool IsReusable { get { return false; } }

        public void ProcessRequest(HttpContext context)
        {
            if (context.Request.HttpMethod == "POST")
            {
                context.Session["username"] = context.Request.Form["username"];
                context.Session["password"] = context.Request.Form["password"];
                context.Response.Redirect("~/Tank/eStore/estore.aspx");
                return;
            }
            context.Response.ContentType = "text/html";
            context.Response.Write("<form method=\"post\"><input name=\"username\"> <input name=\"password\" type=\"password\"> <input type=\"submit\" value=\"Sign in\"></form>");
        }
    }
}
