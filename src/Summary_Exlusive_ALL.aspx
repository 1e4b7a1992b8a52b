<%@ Page Language="C#" Inherits="Summary_Exlusive_ALL" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>RINDS - Exclusive Summary (All)</title></head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <a href="home.aspx">Home</a>
        <h2>Exclusive Summary (All)</h2>
        <asp:UpdatePanel ID="Upnl" runat="server">
            <ContentTemplate>
        <asp:Label ID="lblError" runat="server" ForeColor="Red" />
        <table border="1">
            <tr><th>Importer</th><th>Location</th><th>Showroom Code</th><th>Showroom</th><th>Qty</th><th>Value</th></tr>
            <asp:Repeater ID="rpt2" runat="server">
                <ItemTemplate><tr><td><%# Eval("IC") %></td><td><%# Eval("LC") %></td><td><%# Eval("DIST_CODE") %></td><td><%# Eval("DIST_NAME") %></td><td><%# Eval("QTY") %></td><td><%# Eval("VALUE") %></td></tr></ItemTemplate>
            </asp:Repeater>
        </table>
            </ContentTemplate>
        </asp:UpdatePanel>
    </form>
</body>
</html>
