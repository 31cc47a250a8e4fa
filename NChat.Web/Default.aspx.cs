/*
 * Handles the login form. The two text boxes go to UserHelper.Login, and a successful user is
 * stored in session, added to the shared StaticHelper user and activity lists, and sent to
 * Room.aspx.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using NChat.Common;
using NChart.DBHelper;

namespace NChat.Web
{
    public partial class Default : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            User u = new User();
            u.Name = TextBox1.Text;
            u.Password = TextBox2.Text;
            u = UserHelper.Login(u);
            // A returned ID above zero counts as success, the same rule Room.aspx applies to the
            // session user.
            if (u.ID > 0)
            {
                Session.Add("SUser", u);
                StaticHelper.UserListAdd(u.Name);
                ActiveUserModel userActive = new ActiveUserModel(u.Name, DateTime.Now);
                StaticHelper.ActiceUserAdd(userActive);
                StaticHelper.ActiveUserUpdate(userActive);
                Response.Redirect("Room.aspx");
            }
            else
            {
                Response.Write("登录失败！");
            }
        }
    }
}
