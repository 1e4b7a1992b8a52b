/*
 * Tests bulk transfers from importers to distributors and work on saved transfers. An Excel upload
 * first shows a preview grid and only then offers Import, which writes saved transfer lines and
 * lowers stock. The adjustment page searches saved transfers by importer and date, lists a
 * transfer's lines, fills an edit panel and opens a printable bill. SearchedTransfer builds the
 * shared starting point for the last two tests.
 */
namespace Rinds.Tests;

/// ExcelUploadImpDist.aspx, AdjusmentImptoDist.aspx and PrintBill.aspx.
public class UploadAdjustmentTests
{
    /// <summary>
    /// Column order of the upload sheet; each row below gives its cells in this order.
    /// </summary>
    static readonly object[] Header = { "IMPCODE", "DIST", "ITEM_ID", "ITEM_NAME", "QTY", "LANDING_COST", "SAMPLE_QTY", "GROUP", "UDT", "NOTE", "TRNNO" };

    [Fact]
    public async Task UploadShowsThePreviewAndImportSavesTheRows()
    {
        var world = new World();
        string imp = world.Importer(), dist = world.Dist(imp), item = world.Item();
        world.Stock(imp, item, 100);
        var page = await (await world.SignIn()).Get("ExcelUploadImpDist.aspx");
        Assert.DoesNotContain("btnImport", page.Html);
        // Item 1001 has two lines: 10 with sample 1 on 3 Feb, and 5 with an empty sample on 4 Feb.
        // Item 1002 has one line of 3 with sample 1. All share TRN no X{id}.
        var book = Xlsx.Sheet(Header,
            new object[] { imp, dist, item, "Item 1001", 10, 120, 1, "Grp", "03/02/2026", "", "X" + world.Id },
            new object[] { imp, dist, item, "Item 1001", 5, 120, "", "Grp", "04/02/2026", "", "X" + world.Id },
            new object[] { imp, dist, world.Item("1002"), "Item 1002", 3, 120, 1, "Grp", "04/02/2026", "", "X" + world.Id });
        // Only item 1001 has a stock row, now set to a fractional 100.5.
        Db.Exec($"UPDATE rinds.i_tbl_stk SET qty = 100.5 WHERE impcode='{imp}'");
        // Upload alone only previews: the sheet comes back as a grid with its header names and
        // dates as written.
        var preview = await page.Post(new() { ["btnUpload"] = "Upload" }, fileField: "fUpload", fileName: "book.xlsx", file: book);
        Assert.Contains("<th scope=\"col\">ITEM_NAME</th>", preview.Html);
        Assert.Contains("03/02/2026", preview.Html);
        var imported = await preview.Click("btnImport");
        Assert.Equal("Data Transaction Successfully", imported.Label("lblError"));
        // Import takes quantity plus sample. Item 1001 ends at 100.5 − 11 − 5 = 84.5, and 1002,
        // which had no stock row, at 0 − 3 − 1 = −4.
        Assert.Equal("84.5|-4", Db.Scalar($"SELECT string_agg(qty::text, '|' ORDER BY item_id) FROM rinds.i_tbl_stk WHERE impcode='{imp}'"));
        // Lines are saved at once with status Y, dates are converted from dd/MM/yyyy, and the
        // empty sample is stored as 0.
        Assert.Equal("2026-02-03 10 1 Y|2026-02-04 5 0 Y", Db.Scalar($"SELECT string_agg(udt||' '||qty||' '||sample_qty||' '||status, '|' ORDER BY udt) FROM rinds.i_tbl_imptrn_out WHERE impcode='{imp}' AND trnno='X{world.Id}' AND item_id='{item}'"));
        // Posting Upload without a file shows neither the Import button nor an error.
        var noFile = await imported.Post(new() { ["btnUpload"] = "Upload" }, fileField: "fUpload");
        Assert.DoesNotContain("btnImport", noFile.Html);
        Assert.Equal("", noFile.Label("lblError"));
        // A file that is not an Excel book gets an error and no preview.
        var notABook = await noFile.Post(new() { ["btnUpload"] = "Upload" }, fileField: "fUpload", fileName: "notes.aspx", file: "<p>notes</p>"u8.ToArray());
        Assert.Equal("Please upload an Excel file (.xls or .xlsx)", notABook.Label("lblError"));
        Assert.DoesNotContain("btnImport", notABook.Html);
    }

    [Fact]
    public async Task SearchListsSavedTransfersInTheDateRange()
    {
        var world = new World();
        string imp = world.Importer(), dist = world.Dist(imp), item = world.Item();
        // Two transfers with quantity 4 and cost 10, one inside March and one in April.
        world.Out(imp, "impoutcodedi", dist, "A" + world.Id, item, 4, 1, 10, "2026-03-10");
        world.Out(imp, "impoutcodedi", dist, "B" + world.Id, item, 7, 1, 10, "2026-04-10");
        var page = await (await world.SignIn()).Get("AdjusmentImptoDist.aspx");
        // Search without an importer is refused.
        Assert.Equal("Plz Select Importer Code", (await page.Click("btnSearch")).Label("lblError"));
        var found = await page.Click("btnSearch", new() { ["impDropDownList"] = imp, ["txtfromdate"] = "01/03/2026", ["txttodate"] = "31/03/2026" });
        Assert.Contains("A" + world.Id, found.Text);
        Assert.DoesNotContain("B" + world.Id, found.Text);
        // The row shows date, TRN no and distributor, then the value 4 × 10 = 40, which leaves out
        // the sample, then the group.
        Assert.Matches(@"10/03/2026\s+A\w+\s+Dist \w+\s+Base \w+\s+\w+\s+4\s+40\s+Grp", found.Text);
        var none = await page.Click("btnSearch", new() { ["impDropDownList"] = imp, ["txtfromdate"] = "01/01/2025", ["txttodate"] = "31/01/2025" });
        // An empty date range reports "No data Found".
        Assert.Equal("No data Found", none.Label("lblError"));
    }

    /// A saved two-line transfer "T{world}" to a distributor, found by Search on the adjustment page.
    static async Task<(World World, string Dist, Browser Browser, Page Found)> SearchedTransfer()
    {
        var world = new World();
        string imp = world.Importer(), dist = world.Dist(imp);
        // Both lines share TRN no T{id}: 4 of 1001 at 10 and 6 of 1002 at 2.5, each with sample 1.
        world.Out(imp, "impoutcodedi", dist, "T" + world.Id, world.Item("1001"), 4, 1, 10);
        world.Out(imp, "impoutcodedi", dist, "T" + world.Id, world.Item("1002"), 6, 1, 2.5m);
        var browser = await world.SignIn();
        var found = await (await browser.Get("AdjusmentImptoDist.aspx")).Click("btnSearch", new() { ["impDropDownList"] = imp, ["txtfromdate"] = "01/03/2026", ["txttodate"] = "31/03/2026" });
        return (world, dist, browser, found);
    }

    [Fact]
    public async Task PrintOpensTheBillWithItsTotals()
    {
        var (world, dist, browser, found) = await SearchedTransfer();
        // The bill button answers with a script that opens PrintBill for the TRN no in a new
        // window.
        var printed = await found.Click(found.NameEnding("btnBillPrint"));
        Assert.Contains($"window.open('PrintBill.aspx?TrnNo=T{world.Id}', '_blank');", printed.Html);
        var bill = await browser.Get($"PrintBill.aspx?TrnNo=T{world.Id}");
        Assert.Contains($"Dist {dist}", bill.Text);
        Assert.Contains("Item 1002", bill.Text);
        // Bill totals skip samples: 4 + 6 = 10 and 4 × 10 + 6 × 2.5 = 55.
        Assert.Equal("10.00", bill.Label("lblTotalQty"));
        Assert.Equal("55.00", bill.Label("lblTotalValue"));
        // The TRN no comes from the query string and is HTML-encoded in the label, so R&D 7 shows
        // as R&amp;D 7.
        Assert.Contains("<span id=\"lblTrnNo\">R&amp;D 7</span>", (await browser.Get("PrintBill.aspx?TrnNo=R%26D%207")).Html);
    }

    [Fact]
    public async Task ChoosingATransactionListsItsLinesAndEditFillsThePanel()
    {
        var (world, _, _, found) = await SearchedTransfer();
        // No Edit links appear before a transaction is chosen.
        Assert.DoesNotContain("Edit", found.Text);
        // Posting back the TRN no's link lists that transaction's lines.
        var lines = await found.Post(new(), found.LinkTarget("T" + world.Id));
        Assert.Contains("Item 1001", lines.Text);
        // Swapping ctl00 for ctl01 in the first Edit link's target posts the Edit of the other
        // row. The panel then fills with item 1002's quantity and cost.
        var edit = await lines.Post(new(), lines.LinkTarget("Edit").Replace("ctl00", "ctl01"));
        Assert.Equal(("1002", "6", "2.5"), (edit.Fields()["txtItemId"], edit.Fields()["txtQty"], edit.Fields()["txtLandingCost"]));
    }
}
