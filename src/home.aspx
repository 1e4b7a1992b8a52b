<%@ Page Language="C#" Inherits="home" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>RINDS - Home</title>
    <script type="text/javascript" src="https://www.google.com/jsapi"></script>
    <script type="text/javascript" src="stubs/jsapi.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />
        <h2>RINDS</h2>
        <ul id="menu">
            <li><a href="ImpTI.aspx">Importer Transaction In</a></li>
            <li><a href="ImpTO.aspx">Importer Transaction Out</a></li>
            <li><a href="ImpTOO.aspx">Importer Transaction Out (list)</a></li>
            <li><a href="imptimp.aspx">Importer receives from Importer</a></li>
            <li><a href="DistTI.aspx">Distributor Transaction In</a></li>
            <li><a href="RTLTI.aspx">Retailer Transaction In</a></li>
            <li><a href="ExcelUploadImpDist.aspx">Excel Upload Importer to Distributor</a></li>
            <li><a href="AdjusmentImptoDist.aspx">Adjustment Importer to Distributor</a></li>
            <li id="lnkitemopen"><a href="itemopen.aspx">Item Open</a></li>
            <li><a href="dist_list.aspx">Distributor List</a></li>
            <li id="lnksrUpdate"><a href="srUpdate.aspx">Sales Representative</a></li>
            <li><a href="ss_list.aspx">SS List</a></li>
            <li><a href="transactionreport.aspx">Transaction Report</a></li>
            <li><a href="AllTransaction.aspx">All Transaction</a></li>
            <li><a href="BusinessWiseRpt.aspx">Business Wise Report</a></li>
            <li><a href="RegionWiseSales.aspx">Region Wise Sales</a></li>
            <li><a href="multiple_stock_report.aspx">Stock Report</a></li>
            <li><a href="imp_salesreport.aspx">Importer Sales Report</a></li>
            <li><a href="Summary_Exlusive.aspx">Exclusive Summary</a></li>
            <li><a href="Summary_Exlusive_ALL.aspx">Exclusive Summary (All)</a></li>
            <li><a href="Summary_BUWise.aspx">Business Wise Summary</a></li>
            <li><a href="Summary_ClassWise.aspx">Class Wise Summary</a></li>
            <li><a href="Comparison.aspx">Comparison</a></li>
            <li><a href="changepassword.aspx">Change Password</a></li>
        </ul>
        <div id="chart_divlm" style="width: 600px; height: 300px;"></div>
        <div id="chart_div" style="width: 600px; height: 300px;"></div>
        <div id="DonutChart" style="width: 600px; height: 300px;"></div>
        <asp:Literal ID="ltScriptslm" runat="server" />
        <asp:Literal ID="ltScripts" runat="server" />
        <asp:Literal ID="ltDonutScript" runat="server" />
        <asp:Literal ID="Literal2" runat="server" />
        <script type="text/javascript">
            PageMethods.CheckUser(function (type) {
                if (type != "admin") {
                    document.getElementById("lnkitemopen").style.display = "none";
                    document.getElementById("lnksrUpdate").style.display = "none";
                }
            });
        </script>
    </form>
</body>
</html>
