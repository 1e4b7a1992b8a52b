<%@ Page Language="C#" Inherits="srUpdate" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>RINDS - Sales Representative</title></head>
<body>
    <form id="form1" runat="server">
        <a href="home.aspx">Home</a>
        <h2>Sales Representative</h2>
        Importer <asp:DropDownList ID="impDropDownList" runat="server" />
        <asp:Button ID="btnShow" runat="server" Text="Show" OnClick="btnShow_Click" />
        <asp:Label ID="lblmsg" runat="server" ForeColor="Red" />
        <asp:Panel ID="Panel1" runat="server">
            <table border="1">
                <tr><th>SR ID</th><th>SR Name</th><th>Base</th><th>Group</th><th>SO ID</th><th>SO Name</th><th>Status</th><th></th></tr>
                <asp:Repeater ID="rpt1" runat="server">
                    <ItemTemplate>
                        <tr><td><%# Eval("SR_ID") %></td><td><%# Eval("SR_NAME") %></td><td><%# Eval("BASE_NAME") %></td><td><%# Eval("GROUP_NAME") %></td>
                            <td><%# Eval("SO_ID") %></td><td><%# Eval("SO_NAME") %></td><td><%# Eval("TYPENAME") %></td>
                            <td><asp:LinkButton ID="btnEditRow" runat="server" Text="Edit" CommandArgument='<%# Eval("SR_ID") %>' OnCommand="btnEdit_Command" /></td></tr>
                    </ItemTemplate>
                </asp:Repeater>
            </table>
        </asp:Panel>
        <asp:Panel ID="Panel4" runat="server">
            <table>
                <tr><td>SR ID</td><td><asp:TextBox ID="txtsrid" runat="server" /></td>
                    <td>SR Name</td><td><asp:TextBox ID="txtsrname" runat="server" /></td></tr>
                <tr><td>SO ID</td><td><asp:TextBox ID="txtsoid" runat="server" /></td>
                    <td>SO Name</td><td><asp:TextBox ID="txtsoname" runat="server" /></td></tr>
                <tr><td>Base</td><td><asp:DropDownList ID="baseDropDownList" runat="server" /></td>
                    <td>Group</td><td><asp:DropDownList ID="groupDropDownList" runat="server" /></td></tr>
                <tr><td>Status</td><td><asp:DropDownList ID="statusDropDownList" runat="server" /></td><td></td><td></td></tr>
            </table>
            <asp:Button ID="btnEdit" runat="server" Text="Update" OnClick="btnEdit_Click" />
            <asp:Button ID="btnAddNew" runat="server" Text="Add New" OnClick="btnAddNew_Click" />
        </asp:Panel>
    </form>
</body>
</html>
