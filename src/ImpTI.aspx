<%@ Page Language="C#" Inherits="ImpTI" %>
<%@ Register TagPrefix="uc" TagName="ItemEntry" Src="~/ItemEntry.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>RINDS - Importer Transaction In</title></head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />
        <a href="home.aspx">Home</a>
        <h2>Importer Transaction In</h2>
        <asp:UpdatePanel ID="Upnl" runat="server">
            <ContentTemplate>
                Area <asp:Label ID="txtAreaCode" runat="server" /><br />
                Importer <asp:DropDownList ID="impDropDownList" runat="server" />
                <asp:HiddenField ID="hfCustomerId" runat="server" />
                <asp:Label ID="lblError" runat="server" ForeColor="Red" />
            </ContentTemplate>
        </asp:UpdatePanel>
        <uc:ItemEntry ID="ItemEntry1" runat="server" />
        <script type="text/javascript">
            function v(id) { return document.getElementById(id).value; }
            var entry = {
                checkItem: function (itemid, ok) { PageMethods.CheckItem(itemid, document.getElementById("txtAreaCode").textContent, v("impDropDownList"), ok); },
                save: function (i, ok) { PageMethods.SaveImpTI(v("impDropDownList"), i.itemid, i.itemname, i.qty, i.samqty, i.price, i.itemclass, i.itemsubclass, i.trndate, i.itemgroup, ok); },
                load: function (ok) { PageMethods.LoadDR(v("impDropDownList"), "N", ok); },
                del: function (oid, ok) { PageMethods.deleteTran(oid, ok); },
                saveAll: function (ok) { PageMethods.SaveY(v("impDropDownList"), ok); }
            };
        </script>
    </form>
</body>
</html>
