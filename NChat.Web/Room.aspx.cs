/*
 * Runs the chat room for a logged-in session user. Sending a message stores a "sender|target|text"
 * string in StaticHelper's shared message list. Timer1 reads this user's messages and prepends the
 * ones visible to them as HTML. Timer2 rebuilds the user list and drops the session once the name
 * leaves the shared list.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using NChat.Common;
using NChart.DBHelper;

namespace NChat.Web
{
    public partial class Room : System.Web.UI.Page
    {
        User u;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Any request without a session user whose ID is at least 1 goes back to the login
            // page.
            if (Session.Count > 0 && Session["SUser"] != null)
            {
                u = (User)Session["SUser"];
                if (u.ID < 1)
                {
                    Session.RemoveAll();
                    Response.Redirect("Default.aspx");
                }
            }
            else
                Response.Redirect("Default.aspx");

            if (!this.Page.IsPostBack)
            {
                StaticHelper.OnlineUserClear();
                ListInit();
            }
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            StaticHelper.ActiveUserUpdate(new ActiveUserModel(this.u.Name, DateTime.Now));
            if (!string.IsNullOrEmpty(TextBox1.Text))
            {
                string msgStr = TextBox1.Text.Trim();
                // A literal pipe in the text is swapped for a marker so it cannot add fields to
                // the record; Timer1_Tick swaps it back.
                msgStr = msgStr.Replace("|", "&{/}$");
                string targerUser = "大家";
                // Picking a name sends privately, and clearing the selection makes the next
                // message go to everyone ("大家") again.
                if (UserList.SelectedItem != null && !string.IsNullOrEmpty(UserList.SelectedItem.Text))
                {
                    targerUser = UserList.SelectedItem.Text;
                    UserList.ClearSelection();
                }
                msgStr = u.Name + "|" + targerUser + "|" + msgStr;
                StaticHelper.MsgListAdd(msgStr);
                TextBox1.Text = "";
            }
        }

        protected void Timer1_Tick(object sender, EventArgs e)
        {
            foreach (string msgStr in StaticHelper.MsgList(u.ID))
            {
                string[] strs = msgStr.Split('|');
                strs[2] = strs[2].Replace("&{/}$", "|");
                // A message shows only if it is addressed to this user or to everyone, or was sent
                // by them; for example, "a|b|hi" shows only for a and b.
                if (strs[1] == u.Name || strs[1] == "大家" || strs[0] == u.Name)
                {
                    if (strs[0] == u.Name)
                        strs[0] = "<font color=\"blue\">你</font>";
                    else
                        strs[0] = HttpUtility.HtmlEncode(strs[0]);
                    if (strs[1] == u.Name)
                        strs[1] = "<font color=\"blue\">你</font>";
                    else
                        strs[1] = HttpUtility.HtmlEncode(strs[1]);
                    strs[2] = HttpUtility.HtmlEncode(strs[2]);
                    // Newer lines go on top. Names and text are HTML-encoded, but the marker for
                    // the user's own name stays raw markup.
                    this.MsgText.Text = "<strong>" + strs[0] + "</strong>对<strong>" + strs[1] + "</strong>说：" + strs[2] + "<br/>" + MsgText.Text;
                }
            }
        }

        protected void Timer2_Tick(object sender, EventArgs e)
        {
            // Clearing the session makes the next request's Page_Load redirect to login.
            if (!StaticHelper.UserListStatic.Contains(u.Name))
                Session.RemoveAll();
            ListInit();
        }

        void ListInit()
        {
            // Selected items are recorded before the rebuild and reselected afterwards when an
            // equal item is found.
            ListItem[] ticked = UserList.Items.Cast<ListItem>().Where(i => i.Selected).ToArray();
            UserList.Items.Clear();
            UserList.Items.Add("大家");
            foreach (string str in StaticHelper.UserListStatic)
                UserList.Items.Add(str);
            foreach (ListItem item in UserList.Items)
                item.Selected = ticked.Contains(item);
        }

        protected void UserList_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
    }
}
