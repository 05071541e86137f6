namespace eStore
{
    public partial class LogOut
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
