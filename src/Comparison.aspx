<%@ Page Language="C#" Inherits="Comparison" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>RINDS - Comparison</title></head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <a href="home.aspx">Home</a>
        <h2>Comparison</h2>
        <asp:UpdatePanel ID="Upnl" runat="server">
            <ContentTemplate>
        User <asp:Label ID="txtAreaCode" runat="server" /> <asp:Label ID="TxtUserName" runat="server" /><br />
        <asp:Label ID="Label1" runat="server" Text="Date (dd/MM/yyyy)" /> <asp:TextBox ID="txtdate" runat="server" />
        <asp:Button ID="btnShow" runat="server" Text="Show" OnClick="btnShow_Click" />
        <asp:Label ID="lblError" runat="server" ForeColor="Red" />
        <asp:Label ID="lblrst" runat="server" />
            </ContentTemplate>
        </asp:UpdatePanel>
    </form>
</body>
</html>
