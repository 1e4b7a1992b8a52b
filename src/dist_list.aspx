<%@ Page Language="C#" Inherits="dist_list" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>RINDS - Distributor List</title></head>
<body>
    <form id="form1" runat="server">
        <a href="home.aspx">Home</a>
        <h2>Distributor List</h2>
        <asp:Button ID="Tab1" runat="server" Text="Distributors" OnClick="Tab1_Click" />
        <asp:MultiView ID="MainView" runat="server">
            <asp:View ID="View1" runat="server">
                Importer <asp:DropDownList ID="impDropDownList" runat="server" />
                <asp:Button ID="btnShow" runat="server" Text="Show" OnClick="btnShow_Click" />
                <asp:Label ID="lblError" runat="server" ForeColor="Red" />
                <asp:Panel ID="Panel1" runat="server">
                    <table border="1">
                        <tr><th>Code</th><th>Name</th><th>Base</th><th>Address</th><th>Region</th><th>Zone</th><th>Contact</th><th>Status</th><th></th></tr>
                        <asp:Repeater ID="rpt2" runat="server">
                            <ItemTemplate>
                                <tr><td><%# Eval("DIST_CODE") %></td><td><%# Eval("DIST_NAME") %></td><td><%# Eval("ADDR2") %></td><td><%# Eval("ADDR1") %></td>
                                    <td><%# Eval("REGION_NAME") %></td><td><%# Eval("ZONE_NAME") %></td><td><%# Eval("CONTACT_NUMBER") %></td><td><%# Eval("TYPENAME") %></td>
                                    <td><asp:LinkButton ID="btnEditRow" runat="server" Text="Edit" CommandArgument='<%# Eval("DIST_CODE") %>' OnCommand="btnEdit_Command" /></td></tr>
                            </ItemTemplate>
                        </asp:Repeater>
                    </table>
                </asp:Panel>
                <asp:Panel ID="Panel4" runat="server">
                    <table>
                        <tr><td>Dist Name</td><td><asp:TextBox ID="txtName" runat="server" /></td>
                            <td>Contact No</td><td><asp:TextBox ID="txtContactNo" runat="server" /></td></tr>
                        <tr><td>Dist Code</td><td><asp:TextBox ID="txtdistcode" runat="server" ReadOnly="true" /></td>
                            <td>Importer Code</td><td><asp:TextBox ID="txtImpCode" runat="server" ReadOnly="true" /></td></tr>
                        <tr><td>Base Name</td><td><asp:TextBox ID="txtbase" runat="server" /></td>
                            <td>Region</td><td><asp:DropDownList ID="rgnDropDownList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="rgnDropDownList_SelectedIndexChanged" /></td></tr>
                        <tr><td>Zone</td><td><asp:DropDownList ID="zoneDropDownList" runat="server" /></td>
                            <td>Status</td><td><asp:DropDownList ID="statusDropDownList" runat="server" /></td></tr>
                    </table>
                    <asp:Button ID="btnEdit" runat="server" Text="Update" OnClick="btnEdit_Click" />
                </asp:Panel>
            </asp:View>
        </asp:MultiView>
    </form>
</body>
</html>
