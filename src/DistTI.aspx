<%@ Page Language="C#" Inherits="DistTI" %>
<%@ Register TagPrefix="uc" TagName="Receive" Src="~/receive.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>RINDS - Distributor Transaction In</title></head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />
        <a href="home.aspx">Home</a>
        <h2>Distributor Transaction In</h2>
        <asp:UpdatePanel ID="Upnl" runat="server">
            <ContentTemplate>
                Area <asp:Label ID="txtAreaCode" runat="server" /><br />
                Sender <asp:DropDownList ID="senderDropDownList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="senderDropDownList_SelectedIndexChanged" />
                Source <asp:DropDownList ID="impDropDownList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="impDropDownList_SelectedIndexChanged" />
                Distributor <asp:DropDownList ID="distDropDownList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="distDropDownList_SelectedIndexChanged" />
                TRN No <asp:DropDownList ID="TrnNoDropDownList" runat="server" onchange="loadLines()" OnSelectedIndexChanged="TrnNoDropDownList_SelectedIndexChanged" />
                <asp:Label ID="lblError" runat="server" ForeColor="Red" />
            </ContentTemplate>
        </asp:UpdatePanel>
        <uc:Receive ID="Receive1" runat="server" />
        <script type="text/javascript">
            function v(id) { return document.getElementById(id).value; }
            var receipt = {
                load: function (ok) { PageMethods.LoadDR(v("distDropDownList"), v("TrnNoDropDownList"), v("senderDropDownList"), ok); },
                save: function (ok) { PageMethods.SaveY(v("TrnNoDropDownList"), v("distDropDownList"), v("senderDropDownList"), ok); }
            };
        </script>
    </form>
</body>
</html>
