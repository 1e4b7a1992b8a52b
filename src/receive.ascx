<%@ Control Language="C#" %>
<table id="lines" border="1">
    <thead><tr><th>TRN No</th><th>Item ID</th><th>Item Name</th><th>Qty</th><th>Sample Qty</th><th>Landing Cost</th></tr></thead>
    <tbody></tbody>
</table>
<button type="button" id="btnReceive" onclick="receive()">Receive</button>
<span id="msg"></span>
<script type="text/javascript" src="receive.js"></script>
