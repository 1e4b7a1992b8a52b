<%@ Page Language="C#" Inherits="Summary_Exlusive" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>RINDS - Exclusive Summary</title></head>
<body>
    <form id="form1" runat="server">
        <a href="home.aspx">Home</a>
        <h2>Exclusive Summary</h2>
        Exclusive Dealer <asp:DropDownList ID="ExclusiveDropDownList" runat="server" />
        From <asp:TextBox ID="txtfromdate" runat="server" placeholder="dd/MM/yyyy" />
        To <asp:TextBox ID="txttodate" runat="server" placeholder="dd/MM/yyyy" />
        <asp:Button ID="btnShow" runat="server" Text="Show" OnClick="btnShow_Click" />
        <asp:Label ID="lblError" runat="server" ForeColor="Red" />
        <table border="1">
            <tr><th>Date</th><th>Item ID</th><th>Item Name</th><th>Qty</th><th>Landing Cost</th><th>Value</th></tr>
            <asp:Repeater ID="rpt2" runat="server">
                <ItemTemplate><tr><td><%# Eval("UDT") %></td><td><%# Eval("ITEM_ID") %></td><td><%# Eval("ITEM_NAME") %></td><td><%# Eval("QTY") %></td><td><%# Eval("LANDING_COST") %></td><td><%# Eval("Value") %></td></tr></ItemTemplate>
            </asp:Repeater>
        </table>
    </form>
</body>
</html>
