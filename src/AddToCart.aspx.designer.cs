namespace eStore
{
    public partial class AddToCart
    {
        protected global::System.Web.UI.WebControls.DetailsView DetailsView1;
        protected global::System.Web.UI.WebControls.LinkButton LinkButton1;
        protected global::System.Web.UI.WebControls.SqlDataSource SqlDataSource1;
    }
}
