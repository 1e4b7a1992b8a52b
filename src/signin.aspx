<%@ Page Language="C#" Inherits="signin" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>RINDS - Sign in</title></head>
<body>
    <form id="form1" runat="server">
        <h2>RINDS Sign in</h2>
        User Name <asp:TextBox ID="txtusername" runat="server" /><br />
        Password <asp:TextBox ID="txtpassword" runat="server" TextMode="Password" /><br />
        <asp:Button ID="btnsignin" runat="server" Text="Sign in" OnClick="btnsignin_Click" />
        <asp:Label ID="lblmsg" runat="server" ForeColor="Red" />
    </form>
</body>
</html>
