// Item entry shared by ImpTI, ImpTO and ImpTOO: suggestions, item check, qty check, Add, the
// pending lines with Delete, and Save All, through the page's own PageMethods (window.entry).
(function () {
    function $(id) { return document.getElementById(id); }
    function show(text) { $("msg").textContent = text; }
    var names = {};

    function suggest(box, list, method, ok) {
        $(box).addEventListener("input", function () {
            var prefix = $(box).value;
            if (!ok(prefix) || names[prefix]) return;
            method(prefix, $("txtAreaCode").textContent, function (items) {
                var html = "";
                names = {};
                items.forEach(function (it) {
                    var p = it.split("#");
                    names[p[0]] = p[1];
                    html += box == "itemid" ? "<option value='" + p[1] + "'>" + p[0] + "</option>" : "<option value='" + p[0] + "'></option>";
                });
                $(list).innerHTML = html;
            });
        });
    }
    suggest("itemid", "itemids", PageMethods.GetItems, function (v) { return /^\d+$/.test(v); });
    suggest("itemname", "itemnames", PageMethods.GetItemsName, function (v) { return v.length > 0; });

    function checkItem() {
        entry.checkItem($("itemid").value, function (r) {
            if (r == "Invalid ID!") { $("itemname").value = r; show(r); return; }
            var f = r.split(",");
            if (f.length < 9) { show(r); return; }
            $("itemname").value = f[1]; $("factor").value = f[2]; $("price").value = f[3]; $("stock").value = f[5];
            $("itemclass").value = f[6]; $("itemsubclass").value = f[7]; $("itemgroup").value = f[8];
            show("");
        });
    }
    $("itemid").addEventListener("change", checkItem);
    $("itemname").addEventListener("change", function () {
        if (names[$("itemname").value]) { $("itemid").value = names[$("itemname").value]; checkItem(); }
    });
    $("qty").addEventListener("change", function () {
        if (PageMethods.CheckQty) PageMethods.CheckQty($("stock").value, $("qty").value, function (r) { if (r) show(r); });
    });

    function load() {
        entry.load(function (rows) {
            var html = "";
            rows.forEach(function (z) {
                html += "<tr><td>" + z.ITEM_ID + "</td><td>" + z.ITEM_NAME + "</td><td>" + z.QTY + "</td><td>" + z.SAM_QTY +
                        "</td><td>" + z.LANDING_COST + "</td><td><button type='button' data-oid='" + z.OID + "'>Delete</button></td></tr>";
            });
            $("lines").tBodies[0].innerHTML = html;
        });
    }
    $("lines").addEventListener("click", function (e) {
        var oid = e.target.getAttribute("data-oid");
        if (oid) entry.del(oid, function (r) { show(r); load(); });
    });
    $("btnAdd").addEventListener("click", function () {
        var item = {};
        ["itemid", "itemname", "qty", "samqty", "price", "itemclass", "itemsubclass", "trndate", "itemgroup"].forEach(function (id) { item[id] = $(id).value; });
        entry.save(item, function (r) { show(r); load(); });
    });
    $("btnSaveAll").addEventListener("click", function () {
        entry.saveAll(function (r) { show(r); load(); });
    });
})();
