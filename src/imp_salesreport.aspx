<%@ Page Language="C#" Inherits="imp_salesreport" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>RINDS - Importer Sales Report</title></head>
<body>
    <form id="form1" runat="server">
        <a href="home.aspx">Home</a>
        <h2>Importer Sales Report</h2>
        User <asp:Label ID="txtUserId" runat="server" /> <asp:Label ID="TxtUserName" runat="server" /><br />
        Importer <asp:DropDownList ID="impDropDownList" runat="server" OnSelectedIndexChanged="impDropDownList_SelectedIndexChanged" />
        From <asp:TextBox ID="txtfromdate" runat="server" placeholder="dd/MM/yyyy" />
        To <asp:TextBox ID="txttodate" runat="server" placeholder="dd/MM/yyyy" />
        Class <asp:DropDownList ID="classDropDownList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="classDropDownList_SelectedIndexChanged" />
        Sub Class <asp:DropDownList ID="subclassDropDownList" runat="server" OnSelectedIndexChanged="subclassDropDownList_SelectedIndexChanged" />
        <asp:Button ID="btnShow" runat="server" Text="Show" OnClick="btnShow_Click" />
        <asp:Label ID="lblError" runat="server" ForeColor="Red" />
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="true" />
        <h3>Item wise importers</h3>
        Class <asp:DropDownList ID="classDropDownList2" runat="server" AutoPostBack="true" OnSelectedIndexChanged="classDropDownList2_SelectedIndexChanged" />
        Sub Class <asp:DropDownList ID="subclassDropDownList2" runat="server" AutoPostBack="true" OnSelectedIndexChanged="subclassDropDownList2_SelectedIndexChanged" />
        Item <asp:DropDownList ID="itemDropDownList" runat="server" />
        <asp:Button ID="btnNatShow" runat="server" Text="Show" OnClick="btnNatShow_Click" />
        <asp:GridView ID="GridView2" runat="server" AutoGenerateColumns="true" />
    </form>
</body>
</html>
