/*
 * Admin-only page that saves edits to products made in a grid. Page_Load sends non-admin sessions
 * away. When a row's Update command fires, the handler reads the edited values from that row's
 * controls and writes them to the Product row whose id is shown in Label1. The connection is
 * closed in a finally block, so it is released even when the update throws.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;


namespace eStore
{
    public partial class EditProducts : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Convert.ToString(Session["currentusername"]).Trim() != "admin")
                Response.Redirect("defaultuser.aspx");
        }
        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // Only the command named "Update" writes to the database; other commands pass through.
            if (e.CommandName == "Update")
            {

                GridViewRow clickedRow = ((LinkButton)e.CommandSource).NamingContainer as GridViewRow;

                int rowIndex = clickedRow.RowIndex;

                // These controls are looked up by ID in the clicked row. If the row has no control
                // with that ID, FindControl returns null and the property read below throws.
                DropDownList ddlCategory = (DropDownList)GridView1.Rows[rowIndex].FindControl("ddlCategory");
                TextBox txtProductName = (TextBox)GridView1.Rows[rowIndex].FindControl("txtProductName");
                TextBox txtproductDesc = (TextBox)GridView1.Rows[rowIndex].FindControl("txtproductDesc");
                TextBox txtPrice = (TextBox)GridView1.Rows[rowIndex].FindControl("txtPrice");
                Label Label1 = (Label)GridView1.Rows[rowIndex].FindControl("Label1");
                Label lblUserName = (Label)GridView1.Rows[rowIndex].FindControl("lblUserName");


                SqlCommand cmd = new SqlCommand();
                Connection con = new Connection();
                cmd.Connection = con.cnn_main;
                cmd.CommandText = "UPDATE Product SET categoryid=@categoryid, ProductName = @productname, ProductDesc = @productdesc, Price = @price WHERE (ProductID = @productid)";
                // AddWithValue sends each value as the control's string. The database converts
                // them to the column types, so price text that is not numeric makes
                // ExecuteNonQuery fail.
                cmd.Parameters.AddWithValue("@categoryid", ddlCategory.SelectedValue);
                cmd.Parameters.AddWithValue("@productname", txtProductName.Text);
                cmd.Parameters.AddWithValue("@productdesc", txtproductDesc.Text);
                cmd.Parameters.AddWithValue("@price", txtPrice.Text);
                // The WHERE clause matches ProductID to Label1's text, so only the product shown
                // in that row is changed.
                cmd.Parameters.AddWithValue("@productid", Label1.Text);
                // The connection is opened after the command is built and before the try, so the
                // finally block only runs once the connection is open.
                con.create_connection();
                try
                {
                    cmd.ExecuteNonQuery();
                }
                finally
                {
                    con.close_connection();
                }
            }
        }
    }
}
