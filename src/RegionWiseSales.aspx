<%@ Page Language="C#" Inherits="RegionWiseSales" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>RINDS - Region Wise Sales</title></head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <a href="home.aspx">Home</a>
        <h2>Region Wise Sales</h2>
        <asp:UpdatePanel ID="Upnl" runat="server">
            <ContentTemplate>
        <asp:Label ID="Label1" runat="server" Text="Importer" /> <asp:DropDownList ID="impDropDownList" runat="server" />
        <asp:Label ID="Label4" runat="server" Text="Region" /> <asp:DropDownList ID="rgnDropDownList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="rgnDropDownList_SelectedIndexChanged" />
        Zone <asp:DropDownList ID="zoneDropDownList" runat="server" />
        <asp:Label ID="Label8" runat="server" Text="From" /> <asp:TextBox ID="txtfromdate" runat="server" placeholder="dd/MM/yyyy" />
        <asp:Label ID="Label9" runat="server" Text="To" /> <asp:TextBox ID="txttodate" runat="server" placeholder="dd/MM/yyyy" />
        <asp:Button ID="btnShow" runat="server" Text="Show" OnClick="btnShow_Click" />
        <asp:Label ID="lblError" runat="server" ForeColor="Red" />
        <table border="1">
            <tr><th>Region</th><th>Zone</th><th>Distributor</th><th>Item ID</th><th>Item Name</th><th>Qty</th><th>Sample Qty</th></tr>
            <asp:Repeater ID="rpt2" runat="server">
                <ItemTemplate><tr><td><%# Eval("REGION_NAME") %></td><td><%# Eval("ZONE_NAME") %></td><td><%# Eval("dist_name") %></td><td><%# Eval("item_id") %></td><td><%# Eval("item_name") %></td><td><%# Eval("QTY") %></td><td><%# Eval("SAMPLE_QTY") %></td></tr></ItemTemplate>
            </asp:Repeater>
        </table>
        <asp:Label ID="txttotalqty" runat="server" Text="Total Qty:" /> <asp:Label ID="lbltotalqty" runat="server" />
            </ContentTemplate>
        </asp:UpdatePanel>
    </form>
</body>
</html>
