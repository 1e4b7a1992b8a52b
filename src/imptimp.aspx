<%@ Page Language="C#" Inherits="imptimp" %>
<%@ Register TagPrefix="uc" TagName="Receive" Src="~/receive.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>RINDS - Importer receives from Importer</title></head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />
        <a href="home.aspx">Home</a>
        <h2>Importer receives from Importer</h2>
        <asp:UpdatePanel ID="Upnl" runat="server">
            <ContentTemplate>
                User <asp:Label ID="txtAreaCode" runat="server" /><br />
                Importer <asp:DropDownList ID="impDropDownList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="impDropDownList_SelectedIndexChanged" />
                TRN No <asp:DropDownList ID="TrnNoDropDownList" runat="server" onchange="loadLines()" OnSelectedIndexChanged="TrnNoDropDownList_SelectedIndexChanged" />
                <asp:Label ID="lblError" runat="server" ForeColor="Red" />
            </ContentTemplate>
        </asp:UpdatePanel>
        <uc:Receive ID="Receive1" runat="server" />
        <script type="text/javascript">
            function v(id) { return document.getElementById(id).value; }
            var receipt = {
                load: function (ok) { PageMethods.LoadDR(v("impDropDownList"), v("TrnNoDropDownList"), ok); },
                save: function (ok) { PageMethods.SaveY(v("TrnNoDropDownList"), v("impDropDownList"), ok); }
            };
        </script>
    </form>
</body>
</html>
