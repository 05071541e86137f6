/*
 * Handles the buy command in the cart grid by calling the Edit_Cart stored procedure for the
 * clicked row. The buyer comes from the session, the product owner from a grid cell, the product
 * id from a label in the row, and the price from the Product table. The procedure reports through
 * an @error output parameter, and any nonzero value shows lblError. The grid is rebound afterwards
 * so it shows the state left by the procedure.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data;


namespace eStore
{
    public partial class Cart : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            
        }

        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // Commands other than "buy" are ignored.
            if (e.CommandName == "buy")
            {
                // The row is found through the clicked LinkButton's naming container, which is the
                // GridViewRow that holds it.
                GridViewRow clickedRow = ((LinkButton)e.CommandSource).NamingContainer as GridViewRow;

                int rowIndex = clickedRow.RowIndex;
                SqlCommand cmd = new SqlCommand();
                Connection con = new Connection();
                cmd.Connection = con.cnn_main;
                cmd.CommandText = "Edit_Cart";
                cmd.CommandType = CommandType.StoredProcedure;
                SqlParameter parameter1 = new SqlParameter("@buyerusername", SqlDbType.NChar, 20);
                SqlParameter parameter2 = new SqlParameter("@ownerusername", SqlDbType.NChar, 20);
                SqlParameter parameter3 = new SqlParameter("@price", SqlDbType.Money);
                SqlParameter parameter4 = new SqlParameter("@productid", SqlDbType.Int);
                SqlParameter parameter5 = new SqlParameter("@error", SqlDbType.Int);
                
                cmd.Parameters.Add(parameter1);
                cmd.Parameters.Add(parameter2);
                cmd.Parameters.Add(parameter3);
                cmd.Parameters.Add(parameter4);
                cmd.Parameters.Add(parameter5);

                Label lblproductid = (Label)GridView1.Rows[rowIndex].FindControl("lblproductid");

                int productId = Convert.ToInt32(lblproductid.Text);
                // The owner's user name is read from the text of the eleventh cell (index 10), so
                // the grid's column order must keep that column there.
                cmd.Parameters["@ownerusername"].Value = GridView1.Rows[rowIndex].Cells[10].Text;
                cmd.Parameters["@buyerusername"].Value = Convert.ToString(Session["currentusername"]).Trim();
                cmd.Parameters["@productid"].Value = productId;
                cmd.Parameters["@error"].Direction = ParameterDirection.Output;
                // The connection is opened before the price query because priceCmd runs on the
                // same connection as the stored procedure.
                con.create_connection();

                SqlCommand priceCmd = new SqlCommand("SELECT Price FROM Product WHERE (ProductID = @productid)", con.cnn_main);
                priceCmd.Parameters.Add("@productid", SqlDbType.Int).Value = productId;
                object price = priceCmd.ExecuteScalar();
                // ExecuteScalar returns null when no Product row has this id; then the text of
                // cell 8 is sent as the price. For example, an id with no Product row gives the
                // price shown in the grid.
                cmd.Parameters["@price"].Value = price ?? GridView1.Rows[rowIndex].Cells[8].Text;

                cmd.ExecuteNonQuery();
                
                // The output value is read only after ExecuteNonQuery, because output parameters
                // are filled in when the call completes.
                if ( (int)cmd.Parameters["@error"].Value != 0)
                {
                    lblError.Visible = true;
                    lblError.Text = "اعتبار شما کافی نیست";
                }
                con.close_connection();
                // The grid is rebound so its rows reflect the procedure's changes, whether or not
                // an error was reported.
                GridView1.DataBind();
            }

        }
    }
}
