/*
 * Calls the transfer-out page methods of ImpTOO.aspx and ImpTO.aspx as JSON calls from a signed-in
 * browser. It checks their string replies and the stock and transfer-out rows left in the
 * database. The tests follow the pages' flow: lookups (GetDist, GetItems, CheckItem, CheckQty),
 * then SaveImpTO to add a pending line, LoadDR to list lines with status N, deleteTran to remove
 * one, and SaveY to stamp pending lines as saved. Adding a line lowers the importer's stock by
 * quantity plus sample, and deleting it gives both back. Where the two pages behave alike, both
 * run through the same checks.
 */
namespace Rinds.Tests;

/// Importer transfer-out entry on ImpTOO.aspx and ImpTO.aspx, through their page methods as the page script calls them.
public class TransferOutTests
{
    /// <summary>
    /// Reads the stock quantity as text, so results compare as strings such as "38" or "-5".
    /// </summary>
    static string Stock(string imp, string item) => Db.Scalar($"SELECT qty FROM rinds.i_tbl_stk WHERE impcode='{imp}' AND item_id='{item}'");

    /// <summary>
    /// Adds one line through SaveImpTO with landing price 120 and fixed class, subclass and group.
    /// Tests vary only the TRN name, destination, item, quantity, sample and the optional
    /// dd/MM/yyyy date.
    /// </summary>
    static Task<System.Text.Json.JsonElement> Add(Browser b, string page, string trn, string imp, string dest, string item, string name, string qty, string sample, string date = "") =>
        b.Call(page, "SaveImpTO", new { trnname = trn, importercode = imp, impoutssid = dest, itemid = item, itemname = name, qty, sam_qty = sample,
                                        landingprice = "120", itemclass = "Class", itemsubclass = "Sub", trndate = date, itemgroup = "Grp" });

    [Fact]
    public async Task TrnNameChoiceFillsTheDestinationList()
    {
        var world = new World();
        string imp = world.Importer(), ss = world.Ss(imp), dist = world.Dist(imp);
        var page = await (await world.SignIn()).Get("ImpTOO.aspx");
        // Importer options carry the code as value and "code--Importer code" as text.
        Assert.Contains((imp, $"{imp}--Importer {imp}"), page.Options("impDropDownList"));
        // TRN name 1 lists SS, 2 lists distributors and 3 lists importers for the importer sent
        // alongside the choice.
        var toSs = await page.Choose("TRNDropDownList", "1", new() { ["impDropDownList"] = imp });
        Assert.Equal(new[] { "Select", ss }, toSs.Options("ssIDDropDownList").Select(o => o.Value));
        // Going back to Select empties the choice and raises the error.
        var none = await toSs.Choose("TRNDropDownList", "Select");
        Assert.Equal("Please select TRN Name", none.Label("lblError"));
        var toDist = await page.Choose("TRNDropDownList", "2", new() { ["impDropDownList"] = imp });
        Assert.Equal(new[] { "Select", dist }, toDist.Options("ssIDDropDownList").Select(o => o.Value));
        var toImp = await page.Choose("TRNDropDownList", "3", new() { ["impDropDownList"] = imp });
        // The importer list includes the chosen importer itself.
        Assert.Contains(imp, toImp.Options("ssIDDropDownList").Select(o => o.Value));
    }

    [Fact]
    public async Task DestinationIsSuggestedAndConfirmed()
    {
        var world = new World();
        string imp = world.Importer(), dist = world.Dist(imp);
        var b = await world.SignIn();
        // Suggestions come as "name--address#code".
        var found = await b.Call("ImpTO.aspx", "GetDist", new { prefix = "dist", impcode = imp, trnno = "2", areacode = world.Id });
        Assert.Equal(new[] { $"Dist {dist}--Addr {dist}#{dist}" }, found.EnumerateArray().Select(e => e.GetString()));
        // CheckDist answers "code,address" for a known distributor and "Invalid ID!" otherwise.
        Assert.Equal($"{dist},Addr {dist}", (await b.Call("ImpTO.aspx", "CheckDist", new { Distid = dist, impcode = imp, trnno = "2", areacode = world.Id })).GetString());
        Assert.Equal("Invalid ID!", (await b.Call("ImpTO.aspx", "CheckDist", new { Distid = "nobody", impcode = imp, trnno = "2", areacode = world.Id })).GetString());
    }

    [Fact]
    public async Task ItemsAreSuggestedByCodeAndByName()
    {
        var world = new World();
        world.Item("5501", "Soap"); world.Item("5502", "Salt"); world.Item("6601", "Sugar");
        var b = await world.SignIn();
        foreach (var page in new[] { "ImpTOO.aspx", "ImpTO.aspx" })
        {
            // The code prefix is sent as the number 55 and still finds both 55xx items but not
            // 6601. The results are sorted because server order isn't checked.
            var byCode = await b.Call(page, "GetItems", new { prefix = 55, areacode = world.Id });
            Assert.Equal(new[] { "5501--Soap#5501", "5502--Salt#5502" }, byCode.EnumerateArray().Select(e => e.GetString()).OrderBy(s => s));
            // The lower-case name prefix finds Sugar, and not Soap or Salt.
            var byName = await b.Call(page, "GetItemsName", new { prefix = "su", areacode = world.Id });
            Assert.Equal(new[] { "6601--Sugar#6601" }, byName.EnumerateArray().Select(e => e.GetString()));
        }
    }

    [Fact]
    public async Task CheckItemGivesChannelPriceAndStock()
    {
        var world = new World();
        string imp = world.Importer(), item = world.Item();
        world.Stock(imp, item, 40);
        var b = await world.SignIn();
        // CheckItem's reply is comma-separated: code, name, the "F: 12" field, price, the "Stock
        // :" tag, stock, class, subclass and group. The price differs by page and TRN name: 110
        // for TRN 1 on ImpTO and 120 for TRN 2 on ImpTOO.
        Assert.Equal($"1001,Item 1001,F: 12,110,Stock :,40,Class{world.Id},Sub{world.Id},Group{world.Id}",
            (await b.Call("ImpTO.aspx", "CheckItem", new { itemid = item, trnno = "1", impcode = imp, areacode = world.Id })).GetString());
        Assert.Equal($"1001,Item 1001,F: 12,120,Stock :,40,Class{world.Id},Sub{world.Id},Group{world.Id}",
            (await b.Call("ImpTOO.aspx", "CheckItem", new { itemid = item, trnno = "2", impcode = imp, areacode = world.Id })).GetString());
        // An unknown item gives "Invalid ID!", the same text CheckDist uses.
        Assert.Equal("Invalid ID!", (await b.Call("ImpTOO.aspx", "CheckItem", new { itemid = "999", trnno = "2", impcode = imp, areacode = world.Id })).GetString());
        // CheckQty warns "Stock Exist" only when the quantity is above stock: 41 against 40 warns,
        // while 40 against 40 returns empty.
        Assert.Equal("Stock Exist", (await b.Call("ImpTO.aspx", "CheckQty", new { itemstk = "40", itemqty = "41" })).GetString());
        Assert.Equal("", (await b.Call("ImpTO.aspx", "CheckQty", new { itemstk = "40", itemqty = "40" })).GetString());
        // Both pages also warn for five-digit amounts, 40001 against 40000.
        foreach (var page in new[] { "ImpTO.aspx", "ImpTOO.aspx" })
            Assert.Equal("Stock Exist", (await b.Call(page, "CheckQty", new { itemstk = "40000", itemqty = "40001" })).GetString());
    }

    [Fact]
    public async Task AddLowersStockAndDeleteRestoresIt()
    {
        var world = new World();
        string imp = world.Importer(), dist = world.Dist(imp), item = world.Item();
        world.Stock(imp, item, 50);
        var b = await world.SignIn();
        // A line to the distributor with quantity 10 and sample 2 takes 12 from stock: 50 − 12 =
        // 38.
        Assert.Equal("Add Successful!", (await Add(b, "ImpTOO.aspx", "2", imp, dist, item, "Item 1001", "10", "2")).GetString());
        Assert.Equal("38", Stock(imp, item));
        Assert.Equal("Grp", Db.Scalar($"SELECT group_name FROM rinds.i_tbl_imptrn_out WHERE impcode='{imp}'"));
        // LoadDR with status N lists the unsaved lines for importer, destination and TRN name.
        // Fields come back as strings under upper-case keys.
        var lines = await b.Call("ImpTOO.aspx", "LoadDR", new { importercode = imp, impoutdistid = dist, status = "N", trnno = "2" });
        var line = Assert.Single(lines.EnumerateArray());
        Assert.Equal(("1001", "10", "2", "120"), (line.GetProperty("ITEM_ID").GetString(), line.GetProperty("QTY").GetString(), line.GetProperty("SAM_QTY").GetString(), line.GetProperty("LANDING_COST").GetString()));
        // deleteTran takes the line's OID and returns both quantity and sample to stock. On ImpTOO
        // it is also sent the TRN name and importer, while the ImpTO call below sends only the
        // OID.
        Assert.Equal("Delete Successfull!", (await b.Call("ImpTOO.aspx", "deleteTran", new { tran = line.GetProperty("OID").GetString(), trnname = "2", importercode = imp })).GetString());
        Assert.Equal("50", Stock(imp, item));
        Assert.Empty((await b.Call("ImpTOO.aspx", "LoadDR", new { importercode = imp, impoutdistid = dist, status = "N", trnno = "2" })).EnumerateArray());

        // An empty sample counts as zero: 50 − 5 = 45. S1 is used as a plain SS code.
        Assert.Equal("Add Successful!", (await Add(b, "ImpTO.aspx", "1", imp, "S1", item, "Item 1001", "5", "")).GetString());
        Assert.Equal("45", Stock(imp, item));
        string oid = Db.Scalar($"SELECT oid FROM rinds.i_tbl_imptrn_out WHERE impcode='{imp}' AND impoutcodess='S1'");
        Assert.Equal("Delete Successfull!", (await b.Call("ImpTO.aspx", "deleteTran", new { tran = oid })).GetString());
        Assert.Equal("50", Stock(imp, item));
    }

    [Fact]
    public async Task TheLineAndItsStockChangeTogether()
    {
        var world = new World();
        string imp = world.Importer(), dist = world.Dist(imp), item = world.Item(), unstocked = world.Item("1002");
        world.Stock(imp, item, 50);
        var b = await world.SignIn();
        foreach (var page in new[] { "ImpTO.aspx", "ImpTOO.aspx" })
        {
            // A fractional quantity such as 2.5 is refused on both pages. No line is written and
            // stock stays 50, so a line and its stock change together or not at all.
            Assert.NotEqual("Add Successful!", (await Add(b, page, "2", imp, dist, item, "Item 1001", "2.5", "0")).GetString());
            Assert.Equal(("0", "50"), (Db.Scalar($"SELECT count(*) FROM rinds.i_tbl_imptrn_out WHERE impcode='{imp}'"), Stock(imp, item)));
        }
        // Item 1002 has no stock row, yet the add succeeds and leaves stock at −5 (4 + 1 taken
        // from nothing).
        Assert.Equal("Add Successful!", (await Add(b, "ImpTO.aspx", "2", imp, dist, unstocked, "Item 1002", "4", "1")).GetString());
        Assert.Equal("-5", Stock(imp, unstocked));
        // Removing that row lets ImpTOO show the same from scratch: 0 − 3 = −3.
        Db.Exec($"DELETE FROM rinds.i_tbl_stk WHERE impcode='{imp}' AND item_id='{unstocked}'");
        Assert.Equal("Add Successful!", (await Add(b, "ImpTOO.aspx", "2", imp, dist, unstocked, "Item 1002", "3", "")).GetString());
        Assert.Equal("-3", Stock(imp, unstocked));
    }

    [Fact]
    public async Task PageMethodsRefuseACallerWhoIsNotSignedIn()
    {
        var world = new World();
        string imp = world.Importer(), dist = world.Dist(imp), item = world.Item();
        world.Stock(imp, item, 50);
        var b = await world.SignIn();
        // A signed-in add leaves one line and stock at 45, the state the stranger's calls must not
        // change.
        await Add(b, "ImpTO.aspx", "2", imp, dist, item, "Item 1001", "5", "0");
        string oid = Db.Scalar($"SELECT oid FROM rinds.i_tbl_imptrn_out WHERE impcode='{imp}'");
        // A fresh Browser that never signs in.
        var stranger = new Browser();
        foreach (var page in new[] { "ImpTO.aspx", "ImpTOO.aspx" })
        {
            // Each method must fail with a non-OK HTTP status rather than answer with a reply
            // string.
            Assert.NotEqual(System.Net.HttpStatusCode.OK, await stranger.Status(page, "deleteTran", new { tran = oid, trnname = "2", importercode = imp }));
            Assert.NotEqual(System.Net.HttpStatusCode.OK, await stranger.Status(page, "SaveImpTO", new { trnname = "2", importercode = imp, impoutssid = dist, itemid = item, itemname = "Item 1001", qty = "9",
                                                                                                      sam_qty = "0", landingprice = "1", itemclass = "", itemsubclass = "", trndate = "", itemgroup = "" }));
            Assert.NotEqual(System.Net.HttpStatusCode.OK, await stranger.Status(page, "LoadDR", new { importercode = imp, impoutdistid = dist, status = "N", trnno = "2" }));
        }
        // Still one line and stock 45: the stranger's delete restored nothing and the save took
        // nothing.
        Assert.Equal(("1", "45"), (Db.Scalar($"SELECT count(*) FROM rinds.i_tbl_imptrn_out WHERE impcode='{imp}'"), Stock(imp, item)));
    }

    [Fact]
    public async Task AnInvalidItemIsRefused()
    {
        var world = new World();
        string imp = world.Importer();
        var b = await world.SignIn();
        // The item name is the text CheckItem gives for an unknown ID. The save refuses it and
        // writes nothing.
        Assert.Equal("Input Valid Item ID!", (await Add(b, "ImpTO.aspx", "2", imp, "D", "999", "Invalid ID!", "1", "0")).GetString());
        Assert.Equal("0", Db.Scalar($"SELECT count(*) FROM rinds.i_tbl_imptrn_out WHERE impcode='{imp}'"));
    }

    [Fact]
    public async Task SaveAllStampsThePendingLines()
    {
        var world = new World();
        string imp = world.Importer(), dist = world.Dist(imp), other = world.Importer(), item = world.Item();
        world.Stock(imp, item, 100);
        var b = await world.SignIn();
        // The date 05/01/2026 is read dd/MM/yyyy and stored as 2026-01-05.
        await Add(b, "ImpTO.aspx", "2", imp, dist, item, "Item 1001", "3", "0", "05/01/2026");
        // SaveY stamps the pending lines of this importer, destination and TRN name. The reply
        // starts with a space and ends with the TRN-OUT number written to the line.
        string saved = (await b.Call("ImpTO.aspx", "SaveY", new { trnname = "2", importercode = imp, impoutdistid = dist, RefNo = "REF7" })).GetString();
        string trnno = Db.Scalar($"SELECT trnno FROM rinds.i_tbl_imptrn_out WHERE impcode='{imp}'");
        Assert.Equal(" Save All Successful! TRN-OUT-NO is " + trnno, saved);
        // Saving sets status Y and the reference, and numbers the invoice 1001.
        Assert.Equal("Y|REF7|1001|2026-01-05", Db.Scalar($"SELECT status||'|'||ref_no||'|'||invno||'|'||udt FROM rinds.i_tbl_imptrn_out WHERE impcode='{imp}'"));
        await Add(b, "ImpTO.aspx", "2", imp, dist, item, "Item 1001", "1", "0");
        await b.Call("ImpTO.aspx", "SaveY", new { trnname = "2", importercode = imp, impoutdistid = dist, RefNo = "REF8" });
        // A second save for this importer gets the next invoice number, 1002.
        Assert.Equal("1002", Db.Scalar($"SELECT invno FROM rinds.i_tbl_imptrn_out WHERE impcode='{imp}' AND ref_no='REF8'"));

        // On ImpTOO, SaveY is sent no RefNo, and a line to another importer is found through
        // impoutcodedi.
        await Add(b, "ImpTOO.aspx", "3", imp, other, item, "Item 1001", "2", "0");
        string savedOo = (await b.Call("ImpTOO.aspx", "SaveY", new { trnname = "3", importercode = imp, impoutdistid = other })).GetString();
        Assert.Equal(" Save All Successful! TRN-OUT-NO is " + Db.Scalar($"SELECT trnno FROM rinds.i_tbl_imptrn_out WHERE impoutcodedi='{other}' AND status='Y'"), savedOo);
    }

    [Fact]
    public async Task AnotherImporterIsConfirmedListedAndSavedOnImpTO()
    {
        var world = new World();
        string imp = world.Importer(), other = world.Importer(), item = world.Item();
        world.Stock(imp, item, 20);
        var b = await world.SignIn();
        Assert.Equal($"{other},Addr {other}", (await b.Call("ImpTO.aspx", "CheckDist", new { Distid = other, impcode = imp, trnno = "3", areacode = world.Id })).GetString());
        await Add(b, "ImpTO.aspx", "3", imp, other, item, "Item 1001", "4", "0");
        Assert.Single((await b.Call("ImpTO.aspx", "LoadDR", new { importercode = imp, impoutdistid = other, status = "N", trnno = "3" })).EnumerateArray());
        string saved = (await b.Call("ImpTO.aspx", "SaveY", new { trnname = "3", importercode = imp, impoutdistid = other, RefNo = "REF9" })).GetString();
        // On ImpTO, the same kind of line to another importer is found through impoutimp instead.
        Assert.Equal(" Save All Successful! TRN-OUT-NO is " + Db.Scalar($"SELECT trnno FROM rinds.i_tbl_imptrn_out WHERE impoutimp='{other}' AND status='Y'"), saved);
    }

    [Fact]
    public async Task ADatedSsLineIsListedAndSavedOnImpTOO()
    {
        var world = new World();
        string imp = world.Importer(), ss = world.Ss(imp), item = world.Item();
        world.Stock(imp, item, 20);
        var b = await world.SignIn();
        await Add(b, "ImpTOO.aspx", "1", imp, ss, item, "Item 1001", "4", "0", "05/01/2026");
        Assert.Single((await b.Call("ImpTOO.aspx", "LoadDR", new { importercode = imp, impoutdistid = ss, status = "N", trnno = "1" })).EnumerateArray());
        string saved = (await b.Call("ImpTOO.aspx", "SaveY", new { trnname = "1", importercode = imp, impoutdistid = ss })).GetString();
        // The SS line keeps its given date, 2026-01-05, after saving.
        Assert.Equal(" Save All Successful! TRN-OUT-NO is " + Db.Scalar($"SELECT trnno FROM rinds.i_tbl_imptrn_out WHERE impoutcodess='{ss}' AND udt='2026-01-05' AND status='Y'"), saved);
    }
}
