<%@ Page Language="C#" Inherits="changepassword" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>RINDS - Change Password</title></head>
<body>
    <form id="form1" runat="server">
        <a href="home.aspx">Home</a>
        <h2>Change Password</h2>
        Old Password <asp:TextBox ID="txtoldpassword" runat="server" TextMode="Password" /><br />
        New Password <asp:TextBox ID="txtnewpassword" runat="server" TextMode="Password" /><br />
        Confirm Password <asp:TextBox ID="txtconpassword" runat="server" TextMode="Password" /><br />
        <asp:Button ID="btnchange" runat="server" Text="Change" OnClick="btnchange_Click" />
        <asp:Label ID="lblmsg" runat="server" />
    </form>
</body>
</html>
