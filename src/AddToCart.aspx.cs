/*
 * Code-behind for a page whose details view inserts a record and then leaves for the cart.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace eStore
{
    public partial class AddToCart : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Runs after the details view finishes an insert, so the user lands on cart.aspx once the
        /// row exists.
        /// </summary>
        protected void DetailsView1_ItemInserted(object sender, DetailsViewInsertedEventArgs e)
        {
            Response.Redirect("cart.aspx");
        }
    }
}
