<%@ Control Language="C#" %>
<table>
    <tr><td>Item Code</td><td><input id="itemid" list="itemids" autocomplete="off" /><datalist id="itemids"></datalist></td>
        <td>Item Name</td><td><input id="itemname" list="itemnames" autocomplete="off" /><datalist id="itemnames"></datalist></td></tr>
    <tr><td>Factor</td><td><input id="factor" readonly="readonly" /></td><td>Price</td><td><input id="price" /></td></tr>
    <tr><td>Stock</td><td><input id="stock" readonly="readonly" /></td><td>Class</td><td><input id="itemclass" readonly="readonly" /></td></tr>
    <tr><td>Sub Class</td><td><input id="itemsubclass" readonly="readonly" /></td><td>Group</td><td><input id="itemgroup" readonly="readonly" /></td></tr>
    <tr><td>Qty</td><td><input id="qty" /></td><td>Sample Qty</td><td><input id="samqty" /></td></tr>
    <tr><td>Date (dd/MM/yyyy)</td><td><input id="trndate" /></td><td></td><td><button type="button" id="btnAdd">Add</button></td></tr>
</table>
<p><span id="msg"></span></p>
<table id="lines" border="1">
    <thead><tr><th>Item ID</th><th>Item Name</th><th>Qty</th><th>Sample Qty</th><th>Landing Cost</th><th></th></tr></thead>
    <tbody></tbody>
</table>
<button type="button" id="btnSaveAll">Save All</button>
<script type="text/javascript" src="itementry.js"></script>
