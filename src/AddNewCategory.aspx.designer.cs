namespace eStore
{
    public partial class AddNewCategory
    {
        protected global::System.Web.UI.WebControls.DetailsView DetailsView1;
        protected global::System.Web.UI.WebControls.SqlDataSource SqlDataSource1;
    }
}
