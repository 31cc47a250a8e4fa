namespace NChat.Web
{
    public partial class Room
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.ScriptManager ScriptManager1;

        protected global::System.Web.UI.UpdatePanel Msg;

        protected global::NChat.Controls.Panel MsgText;

        protected global::System.Web.UI.Timer Timer1;

        protected global::System.Web.UI.UpdatePanel UpdatePanel3;

        protected global::System.Web.UI.WebControls.TextBox TextBox1;

        protected global::System.Web.UI.WebControls.Button Button1;

        protected global::System.Web.UI.UpdatePanel UpdatePanel2;

        protected global::System.Web.UI.WebControls.CheckBoxList UserList;

        protected global::System.Web.UI.Timer Timer2;
    }
}
