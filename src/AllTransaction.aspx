<%@ Page Language="C#" Inherits="AllTransaction" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>RINDS - All Transaction</title>
    <style type="text/css">
        .Initial { background-color: #e0e0e0; border: 1px solid #999; }
        .Clicked { background-color: #fff; border: 1px solid #333; border-bottom-color: #fff; font-weight: bold; }
    </style>
</head>
<body>
    <form id="form1" runat="server">
        <a href="home.aspx">Home</a>
        <h2>All Transaction</h2>
        Area <asp:Label ID="txtAreaCode" runat="server" />
        <asp:Label ID="lblError" runat="server" ForeColor="Red" /><br />
        <asp:Button ID="Tab1" runat="server" Text="Importer In" OnClick="Tab1_Click" />
        <asp:Button ID="Tab2" runat="server" Text="Importer to Distributor" OnClick="Tab2_Click" />
        <asp:Button ID="Tab3" runat="server" Text="Importer to SS" OnClick="Tab3_Click" />
        <asp:Button ID="Tab4" runat="server" Text="SS to Distributor" OnClick="Tab4_Click" />
        <asp:Button ID="Tab5" runat="server" Text="Reference" OnClick="Tab5_Click" />
        <asp:Button ID="Tab6" runat="server" Text="Distributor to Retailer" OnClick="Tab6_Click" />
        <asp:MultiView ID="MainView" runat="server">
            <asp:View ID="View1" runat="server">
                Importer <asp:DropDownList ID="impInDropDownList" runat="server" /> From <asp:TextBox ID="impInFromDate" runat="server" placeholder="dd/MM/yyyy" /> To <asp:TextBox ID="impInToDate" runat="server" placeholder="dd/MM/yyyy" /> <asp:Button ID="btnImpIn" runat="server" Text="Show" OnClick="btnImpIn_Click" />
                <asp:Panel ID="Panel1" runat="server">
                <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false">
                    <Columns>
                        <asp:BoundField DataField="TRNNO" HeaderText="TRN No" />
                        <asp:BoundField DataField="UDT" HeaderText="Date" />
                        <asp:BoundField DataField="ITEM_ID" HeaderText="Item ID" />
                        <asp:BoundField DataField="ITEM_NAME" HeaderText="Item Name" />
                        <asp:BoundField DataField="QTY" HeaderText="Qty" />
                        <asp:BoundField DataField="SAMPLE_QTY" HeaderText="Sample Qty" />
                        <asp:BoundField DataField="LANDING_COST" HeaderText="Landing Cost" />
                        <asp:BoundField DataField="value" HeaderText="Value" />
                    </Columns>
                </asp:GridView>
                <asp:Label ID="txttotalqty" runat="server" Text="Total Qty:" /> <asp:Label ID="lbltotalqty" runat="server" />
                <asp:Label ID="txttotalvalue" runat="server" Text="Total Value:" /> <asp:Label ID="lbltotalvalue" runat="server" />
                </asp:Panel>
                <asp:ImageButton ID="ImageImpIn" runat="server" AlternateText="Export to Excel" OnClick="ImageImpIn_Click" />
            </asp:View>
            <asp:View ID="View2" runat="server">
                Importer <asp:DropDownList ID="ImpDistDropDownList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="impDistDropDownList_SelectedIndexChanged" /> Distributor <asp:DropDownList ID="distDropDownList" runat="server" />
                Region <asp:DropDownList ID="rgnDropDownList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="rgnDropDownList_SelectedIndexChanged" /> Zone <asp:DropDownList ID="zoneDropDownList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="zoneDropDownList_SelectedIndexChanged" /> Area <asp:DropDownList ID="areaDropDownList" runat="server" />
                From <asp:TextBox ID="distfromdate" runat="server" placeholder="dd/MM/yyyy" /> To <asp:TextBox ID="disttodate" runat="server" placeholder="dd/MM/yyyy" /> <asp:Button ID="btnImpDist" runat="server" Text="Show" OnClick="btnImpDist_Click" />
                <asp:Panel ID="Panel2" runat="server">
                <asp:GridView ID="GridView2" runat="server" AutoGenerateColumns="false">
                    <Columns>
                        <asp:BoundField DataField="REF_NO" HeaderText="Ref No" />
                        <asp:BoundField DataField="trnno" HeaderText="TRN No" />
                        <asp:BoundField DataField="IMPORTER_NAME" HeaderText="Importer" />
                        <asp:BoundField DataField="dist_name" HeaderText="Distributor" />
                        <asp:BoundField DataField="REGION_NAME" HeaderText="Region" />
                        <asp:BoundField DataField="ZONE_NAME" HeaderText="Zone" />
                        <asp:BoundField DataField="ADDR2" HeaderText="Base" />
                        <asp:BoundField DataField="udt" HeaderText="Date" />
                        <asp:BoundField DataField="item_id" HeaderText="Item ID" />
                        <asp:BoundField DataField="item_name" HeaderText="Item Name" />
                        <asp:BoundField DataField="GROUP_NAME" HeaderText="Group" />
                        <asp:BoundField DataField="qty" HeaderText="Qty" />
                        <asp:BoundField DataField="sample_qty" HeaderText="Sample Qty" />
                        <asp:BoundField DataField="landing_cost" HeaderText="Landing Cost" />
                        <asp:BoundField DataField="VALUE" HeaderText="Value" />
                    </Columns>
                </asp:GridView>
                <asp:Label ID="IDtxttotalqty" runat="server" Text="Total Qty:" /> <asp:Label ID="IDlbltotalqty" runat="server" />
                <asp:Label ID="IDtxttotalvalue" runat="server" Text="Total Value:" /> <asp:Label ID="IDlbltotalvalue" runat="server" />
                </asp:Panel>
                <asp:ImageButton ID="ImageImpToDist" runat="server" AlternateText="Export to Excel" OnClick="ImageImpToDist_Click" />
            </asp:View>
            <asp:View ID="View3" runat="server">
                Importer <asp:DropDownList ID="ImpSSDropDownList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ImpSSDropDownList_SelectedIndexChanged" /> SS <asp:DropDownList ID="SSDropDownList" runat="server" /> From <asp:TextBox ID="SSFromDate" runat="server" placeholder="dd/MM/yyyy" /> To <asp:TextBox ID="SSToDate" runat="server" placeholder="dd/MM/yyyy" /> <asp:Button ID="btnImpSS" runat="server" Text="Show" OnClick="btnImpSS_Click" />
                <asp:Panel ID="Panel3" runat="server">
                <asp:GridView ID="GridView3" runat="server" AutoGenerateColumns="false">
                    <Columns>
                        <asp:BoundField DataField="TRNNO" HeaderText="TRN No" />
                        <asp:BoundField DataField="name" HeaderText="Name" />
                        <asp:BoundField DataField="UDT" HeaderText="Date" />
                        <asp:BoundField DataField="ITEM_ID" HeaderText="Item ID" />
                        <asp:BoundField DataField="ITEM_NAME" HeaderText="Item Name" />
                        <asp:BoundField DataField="QTY" HeaderText="Qty" />
                        <asp:BoundField DataField="SAMPLE_QTY" HeaderText="Sample Qty" />
                        <asp:BoundField DataField="LANDING_COST" HeaderText="Landing Cost" />
                        <asp:BoundField DataField="value" HeaderText="Value" />
                    </Columns>
                </asp:GridView>
                <asp:Label ID="IStxttotalqty" runat="server" Text="Total Qty:" /> <asp:Label ID="ISlbltotalqty" runat="server" />
                <asp:Label ID="IStxttotalvalue" runat="server" Text="Total Value:" /> <asp:Label ID="ISlbltotalvalue" runat="server" />
                </asp:Panel>
                <asp:ImageButton ID="ImageImpSS" runat="server" AlternateText="Export to Excel" OnClick="ImageImpSS_Click" />
            </asp:View>
            <asp:View ID="View4" runat="server">
                Importer <asp:DropDownList ID="SDimpDropDownList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="SDimpDropDownList_SelectedIndexChanged" /> SS <asp:DropDownList ID="SDssDropDownList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="SDssDropDownList_SelectedIndexChanged" /> Distributor <asp:DropDownList ID="SDdistDropDownList" runat="server" />
                From <asp:TextBox ID="SDFromDate" runat="server" placeholder="dd/MM/yyyy" /> To <asp:TextBox ID="SDToDate" runat="server" placeholder="dd/MM/yyyy" /> <asp:Button ID="btnSD" runat="server" Text="Show" OnClick="btnSD_Click" />
                <asp:Panel ID="Panel4" runat="server">
                <asp:GridView ID="GridView4" runat="server" AutoGenerateColumns="false">
                    <Columns>
                        <asp:BoundField DataField="TRNNO" HeaderText="TRN No" />
                        <asp:BoundField DataField="name" HeaderText="Name" />
                        <asp:BoundField DataField="UDT" HeaderText="Date" />
                        <asp:BoundField DataField="ITEM_ID" HeaderText="Item ID" />
                        <asp:BoundField DataField="ITEM_NAME" HeaderText="Item Name" />
                        <asp:BoundField DataField="QTY" HeaderText="Qty" />
                        <asp:BoundField DataField="SAMPLE_QTY" HeaderText="Sample Qty" />
                        <asp:BoundField DataField="LANDING_COST" HeaderText="Landing Cost" />
                        <asp:BoundField DataField="value" HeaderText="Value" />
                    </Columns>
                </asp:GridView>
                <asp:Label ID="SDtxttotalqty" runat="server" Text="Total Qty:" /> <asp:Label ID="SDlbltotalqty" runat="server" />
                <asp:Label ID="SDtxttotalvalue" runat="server" Text="Total Value:" /> <asp:Label ID="SDlbltotalvalue" runat="server" />
                </asp:Panel>
                <asp:ImageButton ID="ImageSD" runat="server" AlternateText="Export to Excel" OnClick="ImageSD_Click" />
            </asp:View>
            <asp:View ID="View5" runat="server">
                Importer <asp:DropDownList ID="impRefDropDownList" runat="server" /> Reference No <asp:TextBox ID="txtRefNo" runat="server" /> <asp:Button ID="btnRef" runat="server" Text="Show" OnClick="btnRef_Click" />
                <asp:Panel ID="Panel5" runat="server">
                <asp:GridView ID="GridView5" runat="server" AutoGenerateColumns="false">
                    <Columns>
                        <asp:BoundField DataField="udt" HeaderText="Date" />
                        <asp:BoundField DataField="item_id" HeaderText="Item ID" />
                        <asp:BoundField DataField="item_name" HeaderText="Item Name" />
                        <asp:BoundField DataField="qty" HeaderText="Qty" />
                        <asp:BoundField DataField="sample_qty" HeaderText="Sample Qty" />
                        <asp:BoundField DataField="landing_cost" HeaderText="Landing Cost" />
                        <asp:BoundField DataField="VALUE" HeaderText="Value" />
                    </Columns>
                </asp:GridView>
                <asp:Label ID="reftxttotalqty" runat="server" Text="Total Qty:" /> <asp:Label ID="reflbltotalqty" runat="server" />
                <asp:Label ID="reftxttotalvalue" runat="server" Text="Total Value:" /> <asp:Label ID="reflbltotalvalue" runat="server" />
                </asp:Panel>
                <asp:ImageButton ID="ImageRef" runat="server" AlternateText="Export to Excel" OnClick="ImageRef_Click" />
            </asp:View>
            <asp:View ID="View6" runat="server">
                Importer <asp:DropDownList ID="ImpRtlDropDownList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ImpRtlDropDownList_SelectedIndexChanged" /> Distributor <asp:DropDownList ID="DistRtlDropDownList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DistRtlDropDownList_SelectedIndexChanged" /> Retailer <asp:DropDownList ID="RtlDropDownList" runat="server" />
                From <asp:TextBox ID="DistRtlFromDate" runat="server" placeholder="dd/MM/yyyy" /> To <asp:TextBox ID="DistRtlToDate" runat="server" placeholder="dd/MM/yyyy" /> <asp:Button ID="btnDistRtl" runat="server" Text="Show" OnClick="btnDistRtl_Click" />
                <asp:Panel ID="Panel6" runat="server">
                <asp:GridView ID="GridView6" runat="server" AutoGenerateColumns="false">
                    <Columns>
                        <asp:BoundField DataField="REF_NO" HeaderText="Ref No" />
                        <asp:BoundField DataField="TRNNO" HeaderText="TRN No" />
                        <asp:BoundField DataField="DIST_NAME" HeaderText="Distributor" />
                        <asp:BoundField DataField="name" HeaderText="Retailer" />
                        <asp:BoundField DataField="udt" HeaderText="Date" />
                        <asp:BoundField DataField="ITEM_ID" HeaderText="Item ID" />
                        <asp:BoundField DataField="ITEM_NAME" HeaderText="Item Name" />
                        <asp:BoundField DataField="QTY" HeaderText="Qty" />
                        <asp:BoundField DataField="SAMPLE_QTY" HeaderText="Sample Qty" />
                        <asp:BoundField DataField="GROUP_NAME" HeaderText="Group" />
                        <asp:BoundField DataField="LANDING_COST" HeaderText="Landing Cost" />
                        <asp:BoundField DataField="value" HeaderText="Value" />
                    </Columns>
                </asp:GridView>
                <asp:Label ID="lbltotalqtyDistRtl" runat="server" Text="Total Qty:" /> <asp:Label ID="txttotalqtyDistRtl" runat="server" />
                <asp:Label ID="lbltotalvalueDistRtl" runat="server" Text="Total Value:" /> <asp:Label ID="txttotalvalueDistRtl" runat="server" />
                </asp:Panel>
                <asp:ImageButton ID="ImageDisttoRtl" runat="server" AlternateText="Export to Excel" OnClick="ImageDisttoRtl_Click" />
            </asp:View>
        </asp:MultiView>
    </form>
</body>
</html>
