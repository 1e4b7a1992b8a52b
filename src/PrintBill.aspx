<%@ Page Language="C#" Inherits="PrintBill" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>RINDS - Bill</title></head>
<body>
    <form id="form1" runat="server">
        <h2>Bill <asp:Label ID="lblTrnNo" runat="server" /></h2>
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="true" />
        Total Qty <asp:Label ID="lblTotalQty" runat="server" />
        Total Value <asp:Label ID="lblTotalValue" runat="server" />
    </form>
</body>
</html>
