<%@ Page Language="C#" Inherits="Summary_ClassWise" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>RINDS - Class Wise Summary</title></head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <a href="home.aspx">Home</a>
        <h2>Class Wise Summary</h2>
        <asp:UpdatePanel ID="Upnl" runat="server">
            <ContentTemplate>
        <asp:Label ID="lblError" runat="server" ForeColor="Red" />
        <table border="1">
            <tr><th>Location</th><th>Class</th><th>Qty</th><th>Value</th></tr>
            <asp:Repeater ID="rpt2" runat="server">
                <ItemTemplate><tr><td><%# Eval("COUNTRY_CODE") %></td><td><%# Eval("CLASS_NAME") %></td><td><%# Eval("QTY") %></td><td><%# Eval("VALUE") %></td></tr></ItemTemplate>
            </asp:Repeater>
        </table>
            </ContentTemplate>
        </asp:UpdatePanel>
    </form>
</body>
</html>
