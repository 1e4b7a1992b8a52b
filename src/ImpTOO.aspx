<%@ Page Language="C#" Inherits="ImpTOO" %>
<%@ Register TagPrefix="uc" TagName="ItemEntry" Src="~/ItemEntry.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>RINDS - Importer Transaction Out</title></head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />
        <a href="home.aspx">Home</a>
        <h2>Importer Transaction Out</h2>
        <asp:UpdatePanel ID="Upnl" runat="server">
            <ContentTemplate>
                Area <asp:Label ID="txtAreaCode" runat="server" /><br />
                Importer <asp:DropDownList ID="impDropDownList" runat="server" OnSelectedIndexChanged="impDropDownList_SelectedIndexChanged" />
                TRN Name <asp:DropDownList ID="TRNDropDownList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="TRNDropDownList_SelectedIndexChanged" />
                Destination <asp:DropDownList ID="ssIDDropDownList" runat="server" OnSelectedIndexChanged="ssIDDropDownList_SelectedIndexChanged" />
                <asp:HiddenField ID="hfCustomerName" runat="server" />
                <asp:Label ID="lblError" runat="server" ForeColor="Red" />
            </ContentTemplate>
        </asp:UpdatePanel>
        <uc:ItemEntry ID="ItemEntry1" runat="server" />
        <script type="text/javascript">
            function v(id) { return document.getElementById(id).value; }
            var entry = {
                checkItem: function (itemid, ok) { PageMethods.CheckItem(itemid, v("TRNDropDownList"), v("impDropDownList"), document.getElementById("txtAreaCode").textContent, ok); },
                save: function (i, ok) { PageMethods.SaveImpTO(v("TRNDropDownList"), v("impDropDownList"), v("ssIDDropDownList"), i.itemid, i.itemname, i.qty, i.samqty, i.price, i.itemclass, i.itemsubclass, i.trndate, i.itemgroup, ok); },
                load: function (ok) { PageMethods.LoadDR(v("impDropDownList"), v("ssIDDropDownList"), "N", v("TRNDropDownList"), ok); },
                del: function (oid, ok) { PageMethods.deleteTran(oid, v("TRNDropDownList"), v("impDropDownList"), ok); },
                saveAll: function (ok) { PageMethods.SaveY(v("TRNDropDownList"), v("impDropDownList"), v("ssIDDropDownList"), ok); }
            };
        </script>
    </form>
</body>
</html>
