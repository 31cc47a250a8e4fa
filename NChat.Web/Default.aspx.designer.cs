namespace NChat.Web
{
    public partial class Default
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.TextBox TextBox1;

        protected global::System.Web.UI.WebControls.TextBox TextBox2;

        protected global::System.Web.UI.WebControls.Button Button1;
    }
}
