// Stand-in for Google's chart loader (https://www.google.com/jsapi), which these machines cannot reach.
// It defines google only where the real loader did not load, with only what home.aspx's chart scripts
// call, and draws each chart's data as a plain HTML table: the header row, then a row per importer or slice.
if (typeof google == "undefined") {
    var google = (function () {
        function Chart(element) { this.element = element; }
        Chart.prototype.draw = function (data, options) {
            var table = document.createElement("table");
            table.border = "1";
            data.forEach(function (row, i) {
                var tr = table.insertRow();
                row.forEach(function (value) {
                    var cell = document.createElement(i == 0 ? "th" : "td");
                    cell.textContent = value;
                    tr.appendChild(cell);
                });
            });
            this.element.innerHTML = "";
            this.element.appendChild(table);
        };
        return {
            load: function () { },
            setOnLoadCallback: function (f) { window.addEventListener("load", f); },
            visualization: {
                arrayToDataTable: function (rows) { return rows; },
                ComboChart: Chart,
                PieChart: Chart
            }
        };
    })();
}
