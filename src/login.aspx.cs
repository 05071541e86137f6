/*
 * Signs users in by checking the name and password against the user table, and also lets new users
 * register. On a match, the returned user name becomes Session["currentusername"], which other
 * pages check for the admin name. getUserPer also stores the person's name and credit in the
 * session. The admin goes to the forms-authentication return URL, and anyone else is then sent to
 * EditProducts.aspx. On no match, an error label is shown.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

namespace eStore
{
    public partial class login : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void Button1_Click(object sender, EventArgs e)
        { 
            // Both inputs are trimmed before lookup, so leading or trailing spaces in the boxes do
            // not stop a match.
            Session["currentusername"] = getUserPer(UserTextBox.Text.Trim(), PassTextBox.Text.Trim());
            // An empty string from getUserPer means no row matched the name and password.
            if (Convert.ToString(Session["currentusername"]) != "")
            {
                // Other pages trim this value before comparing it with admin, and so does this
                // check.
                if (Convert.ToString(Session["currentusername"]).Trim() == "admin")
                    System.Web.Security.FormsAuthentication.RedirectFromLoginPage(UserTextBox.Text, false);
                

                else
                {
                    // The forms ticket is issued first; the explicit redirect then sends non-admin
                    // users to EditProducts.aspx instead of the return URL.
                    System.Web.Security.FormsAuthentication.RedirectFromLoginPage(UserTextBox.Text, false);
                    Response.Redirect("EditProducts.aspx");
                }
                
                    
            }
            else
            {
                lblerrorMessage.Visible = true;
                lblerrorMessage.Text = "نام کاربری یا رمز عبور اشتباه است";
            }
        }

        /// <summary>
        /// Returns the username column of the first row matching both values, or an empty string
        /// when none does. It fills the name and credit session entries as a side effect.
        /// </summary>
        private string getUserPer(string username, string password)
        {
            Connection scon = new Connection();
            scon.create_connection();
            // Parameters carry the inputs, so their text is never spliced into the SQL.
            SqlCommand cmd = new SqlCommand("Select * from [user] where username = @username and password = @password", scon.cnn_main);
            cmd.Parameters.AddWithValue("@username", username);
            cmd.Parameters.AddWithValue("@password", password);
            SqlDataReader rdr = cmd.ExecuteReader();
            string result = "";
           
            if (rdr.Read())
            {
                result = rdr["username"].ToString();
                // First and last name are joined with no separator: for example, firstname "A" and
                // lastname "B" give "AB".
                Session["name"] = rdr["firstname"].ToString() + rdr["lastname"].ToString() ;
                Session["credit"] = rdr["credit"].ToString();
            }
            else
                result = "";
            // The reader is closed before the connection, so nothing is left open on the
            // connection when it closes.
            rdr.Close();
            
            scon.close_connection();
            return result;
        }
        /// <summary>
        /// Runs after the registration details view inserts a new user, and shows the success
        /// label.
        /// </summary>
        protected void DetailsView1_ItemInserted(object sender, DetailsViewInsertedEventArgs e)
        {
            lblsuccessMessage.Text = "کاربر جدید با موفقیت ایجاد شد";
            lblsuccessMessage.Visible = true;
        }

    }
}
