<%@ Page Language="C#" Inherits="RTLTI" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>RINDS - Retailer Transaction In</title></head>
<body>
    <form id="form1" runat="server">
        <a href="home.aspx">Home</a>
    </form>
</body>
</html>
