<%@ Page Language="C#" Inherits="itemopen" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>RINDS - Item Open</title></head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <a href="home.aspx">Home</a>
        <h2>Item Open</h2>
        <asp:UpdatePanel ID="UpdatePanel1" runat="server">
            <ContentTemplate>
                <table>
                    <tr><td>Item Code</td><td><asp:TextBox ID="txtitemcode" runat="server" /></td>
                        <td>Item Name</td><td><asp:TextBox ID="txtitemname" runat="server" /></td></tr>
                    <tr><td>Class</td><td><asp:DropDownList ID="classDropDownList" runat="server" /></td>
                        <td>Sub Class</td><td><asp:DropDownList ID="subclassDropDownList" runat="server" /></td></tr>
                    <tr><td>Group</td><td><asp:DropDownList ID="groupnameDropDownList" runat="server" /></td>
                        <td>Business</td><td><asp:DropDownList ID="businessnameDropDownList" runat="server" /></td></tr>
                    <tr><td>Factor</td><td><asp:TextBox ID="txtfactorcode" runat="server" /></td>
                        <td>Location</td><td><asp:DropDownList ID="locationDropDownList" runat="server" /></td></tr>
                    <tr><td>Distributor Unit</td><td><asp:DropDownList ID="distributorDropDownList" runat="server" /></td>
                        <td>Retail Unit</td><td><asp:DropDownList ID="retailDropDownList" runat="server" /></td></tr>
                    <tr><td>Importer Price</td><td><asp:TextBox ID="txtimporterprice" runat="server" /></td>
                        <td>SS Price</td><td><asp:TextBox ID="txtssprice" runat="server" /></td></tr>
                    <tr><td>Distributor Price</td><td><asp:TextBox ID="txtdistprice" runat="server" /></td>
                        <td></td><td><asp:Button ID="btnsave" runat="server" Text="Save" OnClick="btnsave_Click" /></td></tr>
                </table>
                <asp:Label ID="lblmsg" runat="server" />
            </ContentTemplate>
        </asp:UpdatePanel>
    </form>
</body>
</html>
