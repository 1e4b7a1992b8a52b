<%@ Page Language="C#" Inherits="ss_list" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>RINDS - SS List</title></head>
<body>
    <form id="form1" runat="server">
        <a href="home.aspx">Home</a>
        <h2>SS List</h2>
        Importer <asp:DropDownList ID="impDropDownList" runat="server" />
        <asp:Button ID="btnSearch" runat="server" Text="Search" OnClick="btnSearch_Click" />
        <asp:Label ID="lblError" runat="server" ForeColor="Red" />
        <asp:Panel ID="Panel1" runat="server">
            <table border="1">
                <tr><th>Code</th><th>Name</th><th>Address 1</th><th>Address 2</th><th>Address 3</th><th>Contact Person</th><th>Contact No</th><th>Email</th><th>Region</th><th>Zone</th></tr>
                <asp:Repeater ID="rpt1" runat="server">
                    <ItemTemplate>
                        <tr><td><%# Eval("ss_code") %></td><td><%# Eval("ss_name") %></td><td><%# Eval("addr1") %></td><td><%# Eval("addr2") %></td><td><%# Eval("addr3") %></td>
                            <td><%# Eval("contact_person") %></td><td><%# Eval("contact_number") %></td><td><%# Eval("email") %></td><td><%# Eval("rgn_name") %></td><td><%# Eval("zone_name") %></td></tr>
                    </ItemTemplate>
                </asp:Repeater>
            </table>
        </asp:Panel>
    </form>
</body>
</html>
