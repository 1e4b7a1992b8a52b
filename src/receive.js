// Receipt pages (imptimp, DistTI): choosing a TRN lists its lines; Receive takes them in.
// The page defines receipt.load(ok) and receipt.save(ok) with its own PageMethods.
function loadLines() {
    receipt.load(function (rows) {
        document.getElementById("lines").tBodies[0].innerHTML = rows.map(function (z) {
            return "<tr><td>" + z.TRN_NO + "</td><td>" + z.ITEM_ID + "</td><td>" + z.ITEM_NAME + "</td><td>" + z.QTY +
                   "</td><td>" + z.SAM_QTY + "</td><td>" + z.LANDING_COST + "</td></tr>";
        }).join("");
    });
}
function receive() {
    receipt.save(function (r) { document.getElementById("msg").textContent = r; loadLines(); });
}
