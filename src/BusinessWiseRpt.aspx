<%@ Page Language="C#" Inherits="BusinessWiseRpt" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>RINDS - Business Wise Report</title></head>
<body>
    <form id="form1" runat="server">
        <a href="home.aspx">Home</a>
        <h2>Business Wise Report</h2>
        Importer <asp:DropDownList ID="impDropDownList" runat="server" />
        From <asp:TextBox ID="txtfromdate" runat="server" placeholder="dd/MM/yyyy" />
        To <asp:TextBox ID="txttodate" runat="server" placeholder="dd/MM/yyyy" />
        <asp:Button ID="btnShow" runat="server" Text="Show" OnClick="btnShow_Click" />
        <asp:Label ID="lblError" runat="server" ForeColor="Red" />
        <table border="1">
            <tr><th>Importer</th><th>Distributor</th><th>Business</th><th>Business Code</th><th>Qty</th><th>Value</th></tr>
            <asp:Repeater ID="rpt2" runat="server">
                <ItemTemplate><tr><td><%# Eval("IMPORTER_NAME") %></td><td><%# Eval("DIST_NAME") %></td><td><%# Eval("BusinessName") %></td><td><%# Eval("BusinessCode") %></td><td><%# Eval("Qty") %></td><td><%# Eval("Value") %></td></tr></ItemTemplate>
            </asp:Repeater>
        </table>
        <asp:Label ID="txttotalqty" runat="server" Text="Total Qty:" /> <asp:Label ID="lbltotalqty" runat="server" />
        <asp:Label ID="txttotalvalue" runat="server" Text="Total Value:" /> <asp:Label ID="lbltotalvalue" runat="server" />
    </form>
</body>
</html>
