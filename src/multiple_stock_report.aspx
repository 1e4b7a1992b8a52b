<%@ Page Language="C#" Inherits="multiple_stock_report" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>RINDS - Stock Report</title></head>
<body>
    <form id="form1" runat="server">
        <a href="home.aspx">Home</a>
        <h2>Stock Report</h2>
        User <asp:Label ID="txtUserId" runat="server" /> <asp:Label ID="TxtUserName" runat="server" /><br />
        From Importer <asp:DropDownList ID="fromimpDropDownList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="fromimpDropDownList_SelectedIndexChanged" />
        To Importer <asp:DropDownList ID="toimpDropDownList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="toimpDropDownList_SelectedIndexChanged" />
        <asp:Button ID="btnShow" runat="server" Text="Show" OnClick="btnShow_Click" />
        <asp:Label ID="lblError" runat="server" ForeColor="Red" />
        <asp:Label ID="lblmsg" runat="server" /> <asp:Label ID="lblmsg1" runat="server" ForeColor="Red" />
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="true" />
    </form>
</body>
</html>
