<%@ Page Language="C#" Inherits="NChat.Web.Default" %>
<!DOCTYPE html>
<html>
<body>
    <form id="form1" runat="server">
        <asp:TextBox ID="TextBox1" runat="server" />
        <asp:TextBox ID="TextBox2" runat="server" TextMode="Password" />
        <asp:Button ID="Button1" runat="server" Text="登录" OnClick="Button1_Click" />
    </form>
</body>
</html>
