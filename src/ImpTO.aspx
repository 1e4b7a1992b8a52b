<%@ Page Language="C#" Inherits="ImpTO" %>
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
                TRN Name <asp:DropDownList ID="TRNDropDownList" runat="server" OnSelectedIndexChanged="TRNDropDownList_SelectedIndexChanged" />
                <asp:Label ID="lblError" runat="server" ForeColor="Red" />
            </ContentTemplate>
        </asp:UpdatePanel>
        Destination <input id="txtDist" list="dists" autocomplete="off" /><datalist id="dists"></datalist>
        <span id="distAddress"></span>
        <asp:HiddenField ID="hfCustomerName" runat="server" />
        Reference No <input id="txtRefNo" />
        <uc:ItemEntry ID="ItemEntry1" runat="server" />
        <script type="text/javascript">
            function v(id) { return document.getElementById(id).value; }
            function area() { return document.getElementById("txtAreaCode").textContent; }
            var dist = document.getElementById("txtDist");
            dist.addEventListener("input", function () {
                PageMethods.GetDist(dist.value, v("impDropDownList"), v("TRNDropDownList"), area(), function (items) {
                    document.getElementById("dists").innerHTML = items.map(function (it) {
                        var p = it.split("#"); return "<option value='" + p[1] + "'>" + p[0] + "</option>";
                    }).join("");
                });
            });
            dist.addEventListener("change", function () {
                PageMethods.CheckDist(dist.value, v("impDropDownList"), v("TRNDropDownList"), area(), function (r) {
                    var p = r.split(",");
                    document.getElementById("hfCustomerName").value = p.length > 1 ? p[0] : "";
                    document.getElementById("distAddress").textContent = p.length > 1 ? p[1] : r;
                });
            });
            var entry = {
                checkItem: function (itemid, ok) { PageMethods.CheckItem(itemid, v("TRNDropDownList"), v("impDropDownList"), area(), ok); },
                save: function (i, ok) { PageMethods.SaveImpTO(v("TRNDropDownList"), v("impDropDownList"), v("hfCustomerName"), i.itemid, i.itemname, i.qty, i.samqty, i.price, i.itemclass, i.itemsubclass, i.trndate, i.itemgroup, ok); },
                load: function (ok) { PageMethods.LoadDR(v("impDropDownList"), v("hfCustomerName"), "N", v("TRNDropDownList"), ok); },
                del: function (oid, ok) { PageMethods.deleteTran(oid, ok); },
                saveAll: function (ok) { PageMethods.SaveY(v("TRNDropDownList"), v("impDropDownList"), v("hfCustomerName"), v("txtRefNo"), ok); }
            };
        </script>
    </form>
</body>
</html>
