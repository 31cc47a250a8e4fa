<%@ Page Language="C#" Inherits="NChat.Web.Room" ValidateRequest="false" %>
<%@ Register TagPrefix="nchat" Namespace="NChat.Controls" Assembly="NChat.Controls" %>
<!DOCTYPE html>
<html>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <asp:Timer ID="Timer1" runat="server" Interval="2000" OnTick="Timer1_Tick" />
        <asp:Timer ID="Timer2" runat="server" Interval="5000" OnTick="Timer2_Tick" />
        <asp:UpdatePanel ID="Msg" runat="server">
            <ContentTemplate><nchat:Panel ID="MsgText" runat="server" /></ContentTemplate>
            <Triggers><asp:AsyncPostBackTrigger ControlID="Timer1" /></Triggers>
        </asp:UpdatePanel>
        <asp:UpdatePanel ID="UpdatePanel3" runat="server">
            <ContentTemplate>
                <asp:TextBox ID="TextBox1" runat="server" />
                <asp:Button ID="Button1" runat="server" Text="发送" OnClick="Button1_Click" />
            </ContentTemplate>
        </asp:UpdatePanel>
        <asp:UpdatePanel ID="UpdatePanel2" runat="server">
            <ContentTemplate>
                <asp:CheckBoxList ID="UserList" runat="server" OnSelectedIndexChanged="UserList_SelectedIndexChanged" />
            </ContentTemplate>
            <Triggers><asp:AsyncPostBackTrigger ControlID="Timer2" /></Triggers>
        </asp:UpdatePanel>
    </form>
</body>
</html>
