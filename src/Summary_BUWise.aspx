<%@ Page Language="C#" Inherits="Summary_BUWise" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>RINDS - Business Wise Summary</title></head>
<body>
    <form id="form1" runat="server">
        <a href="home.aspx">Home</a>
        <h2>Business Wise Summary</h2>
        <asp:Label ID="lblError" runat="server" ForeColor="Red" />
        <table border="1">
            <tr><th>Location</th><th>Business</th><th>Qty</th><th>Value</th></tr>
            <asp:Repeater ID="rpt2" runat="server">
                <ItemTemplate><tr><td><%# Eval("COUNTRY_CODE") %></td><td><%# Eval("BUSINESS_NAME") %></td><td><%# Eval("QTY") %></td><td><%# Eval("VALUE") %></td></tr></ItemTemplate>
            </asp:Repeater>
        </table>
    </form>
</body>
</html>
