<%@ Page Language="C#" Inherits="ExcelUploadImpDist" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>RINDS - Excel Upload Importer to Distributor</title></head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <a href="home.aspx">Home</a>
        <h2>Excel Upload Importer to Distributor</h2>
        <asp:UpdatePanel ID="Upnl" runat="server">
            <Triggers><asp:PostBackTrigger ControlID="btnUpload" /></Triggers>
            <ContentTemplate>
                <asp:FileUpload ID="fUpload" runat="server" />
                Header row
                <asp:RadioButtonList ID="rbHDR" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
                    <asp:ListItem Text="Yes" Value="Yes" Selected="True" />
                    <asp:ListItem Text="No" Value="No" />
                </asp:RadioButtonList>
                <asp:Button ID="btnUpload" runat="server" Text="Upload" OnClick="btnUpload_Click" />
                <asp:Button ID="btnImport" runat="server" Text="Import" OnClick="btnImport_Click" />
                <asp:Label ID="lblError" runat="server" />
                <asp:Label ID="lblMsg" runat="server" />
                <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="true" />
            </ContentTemplate>
        </asp:UpdatePanel>
    </form>
</body>
</html>
