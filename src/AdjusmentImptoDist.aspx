<%@ Page Language="C#" Inherits="AdjusmentImptoDist" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>RINDS - Adjustment Importer to Distributor</title></head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <a href="home.aspx">Home</a>
        <h2>Adjustment Importer to Distributor</h2>
        Importer <asp:DropDownList ID="impDropDownList" runat="server" />
        From <asp:TextBox ID="txtfromdate" runat="server" placeholder="dd/MM/yyyy" />
        To <asp:TextBox ID="txttodate" runat="server" placeholder="dd/MM/yyyy" />
        <asp:Button ID="btnSearch" runat="server" Text="Search" OnClick="btnSearch_Click" />
        <asp:Label ID="lblError" runat="server" ForeColor="Red" />
        <table border="1">
            <tr><th>Date</th><th>TRN No</th><th>Distributor</th><th>Address</th><th>Dist Code</th><th>Qty</th><th>Value</th><th>Group</th><th></th></tr>
            <asp:Repeater ID="rpt" runat="server">
                <ItemTemplate>
                    <tr><td><%# Eval("UDT") %></td>
                        <td><asp:LinkButton ID="btnTrn" runat="server" Text='<%# Eval("TRNNO") %>' CommandArgument='<%# Eval("TRNNO") %>' OnCommand="btnTrn_Command" /></td>
                        <td><%# Eval("DIST_NAME") %></td><td><%# Eval("ADDR2") %></td><td><%# Eval("IMPOUTCODEDI") %></td>
                        <td><%# Eval("qty") %></td><td><%# Eval("value") %></td><td><%# Eval("GROUP_NAME") %></td>
                        <td><asp:ImageButton ID="btnBillPrint" runat="server" AlternateText="Print" CommandArgument='<%# Eval("TRNNO") %>' OnClick="btnBillPrint_Click" /></td></tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <asp:Panel ID="Panel2" runat="server">
            <table border="1">
                <tr><th>Item ID</th><th>Item Name</th><th>Qty</th><th>Sample Qty</th><th>Landing Cost</th><th></th></tr>
                <asp:Repeater ID="rptItems" runat="server">
                    <ItemTemplate>
                        <tr><td><%# Eval("ITEM_ID") %></td><td><%# Eval("ITEM_NAME") %></td><td><%# Eval("QTY") %></td>
                            <td><%# Eval("SAMPLE_QTY") %></td><td><%# Eval("LANDING_COST") %></td>
                            <td><asp:LinkButton ID="btnEdit" runat="server" Text="Edit" CommandArgument='<%# Eval("ITEM_ID") %>' OnCommand="btnEdit_Command" /></td></tr>
                    </ItemTemplate>
                </asp:Repeater>
            </table>
        </asp:Panel>
        <asp:Panel ID="Panel1" runat="server">
            Item ID <asp:TextBox ID="txtItemId" runat="server" />
            Item Name <asp:TextBox ID="txtItemName" runat="server" />
            Qty <asp:TextBox ID="txtQty" runat="server" />
            Landing Cost <asp:TextBox ID="txtLandingCost" runat="server" />
            <asp:Label ID="chkQty" runat="server" Visible="false" />
            <asp:Label ID="ChkImpCode" runat="server" Visible="false" />
        </asp:Panel>
    </form>
</body>
</html>
