<%@ Page Language="C#" Inherits="transactionreport" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>RINDS - Transaction Report</title></head>
<body>
    <form id="form1" runat="server">
        <a href="home.aspx">Home</a>
        <h2>Transaction Report</h2>
        Area <asp:Label ID="txtAreaCode" runat="server" /><br />
        Importer <asp:DropDownList ID="impDropDownList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="impDropDownList_SelectedIndexChanged" />
        Distributor <asp:DropDownList ID="distDropDownList" runat="server" />
        Type <asp:DropDownList ID="trntypeDropDownList" runat="server" />
        Destination <asp:DropDownList ID="ssdistDropDownList" runat="server">
            <asp:ListItem Value="0" Text="Select" />
            <asp:ListItem Value="1" Text="SS" />
            <asp:ListItem Value="2" Text="DIST" />
            <asp:ListItem Value="3" Text="Importer" />
        </asp:DropDownList><br />
        From <asp:TextBox ID="txtfromdate" runat="server" placeholder="dd/MM/yyyy" />
        To <asp:TextBox ID="txttodate" runat="server" placeholder="dd/MM/yyyy" />
        <asp:Button ID="btnShow" runat="server" Text="Show" OnClick="btnShow_Click" />
        <asp:Label ID="lblError" runat="server" ForeColor="Red" /><br />
        <asp:Label ID="lblmsg" runat="server" /> <asp:Label ID="lblmsg1" runat="server" /><br />
        <asp:Label ID="txttotalqty" runat="server" Text="Total Qty:" /> <asp:Label ID="lbltotalqty" runat="server" />
        <asp:Label ID="txttotalvalue" runat="server" Text="Total Value:" /> <asp:Label ID="lbltotalvalue" runat="server" />
        <asp:Button ID="btnExport" runat="server" Text="Export to Excel" OnClick="btnExport_Click" />
        <asp:Button ID="btnExport2" runat="server" Text="Export to Excel" OnClick="btnExport2_Click" />
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" AllowPaging="true" OnPageIndexChanging="OnPageIndexChanging">
            <Columns>
                <asp:BoundField DataField="TRNNO" HeaderText="TRN No" />
                <asp:BoundField DataField="UDT" HeaderText="Date" />
                <asp:BoundField DataField="ITEM_ID" HeaderText="Item ID" />
                <asp:BoundField DataField="ITEM_NAME" HeaderText="Item Name" />
                <asp:BoundField DataField="QTY" HeaderText="Qty" />
                <asp:BoundField DataField="SAMPLE_QTY" HeaderText="Sample Qty" />
                <asp:BoundField DataField="landing_cost" HeaderText="Landing Cost" />
                <asp:BoundField DataField="Value" HeaderText="Value" />
            </Columns>
        </asp:GridView>
        <asp:GridView ID="GridView2" runat="server" AutoGenerateColumns="false" AllowPaging="true" OnPageIndexChanging="OnPageIndexChanging2">
            <Columns>
                <asp:BoundField DataField="TRNNO" HeaderText="TRN No" />
                <asp:BoundField DataField="name" HeaderText="Name" />
                <asp:BoundField DataField="UDT" HeaderText="Date" />
                <asp:BoundField DataField="ITEM_ID" HeaderText="Item ID" />
                <asp:BoundField DataField="ITEM_NAME" HeaderText="Item Name" />
                <asp:BoundField DataField="QTY" HeaderText="Qty" />
                <asp:BoundField DataField="SAMPLE_QTY" HeaderText="Sample Qty" />
                <asp:BoundField DataField="landing_cost" HeaderText="Landing Cost" />
                <asp:BoundField DataField="Value" HeaderText="Value" />
            </Columns>
        </asp:GridView>
    </form>
</body>
</html>
