/*
 * Exercises the three receipt flows end to end against a running site and its database. Each test
 * builds its own rows through World, signs in through Browser, then drives the pages either by
 * JSON page-method calls (Browser.Call) or by form postbacks (Page.Choose and Page.Click). It then
 * reads the tables back through Db to check receipt rows, status flags and stock rows. Stock is
 * read from the NR row of i_tbl_stk, so every quantity check is the seeded stock plus quantity
 * plus sample quantity of the lines received.
 */
namespace Rinds.Tests;

/// Receipts: ImpTI.aspx (goods into an importer), imptimp.aspx (importer from importer), DistTI.aspx (distributor from importer or SS).
public class ReceiptTests
{
    /// <summary>
    /// Returns the NR stock quantity as text, or null when the holder has no stock row for the
    /// item, because ExecuteScalar yields null on an empty result. Tests use the null to prove that
    /// no stock was written at all.
    /// </summary>
    static string Stock(string holder, string item) => Db.Scalar($"SELECT qty FROM rinds.i_tbl_stk WHERE trntype='NR' AND impcode='{holder}' AND item_id='{item}'");

    /// <summary>
    /// Posts one ImpTI line with a fixed landing price of 100, fixed class, subclass and group
    /// names and an empty date. Only importer, item, name, quantity and sample vary, so each test
    /// checks how those fields are handled.
    /// </summary>
    static Task<System.Text.Json.JsonElement> AddIn(Browser b, string imp, string item, string name, string qty, string sample) =>
        b.Call("ImpTI.aspx", "SaveImpTI", new { importercode = imp, itemid = item, itemname = name, qty, sam_qty = sample, landingprice = "100",
                                               itemclass = "Class", itemsubclass = "Sub", trndate = "", itemgroup = "Grp" });

    [Fact]
    public async Task ImpTIChecksTheItemAndRefusesBadLines()
    {
        var world = new World();
        string imp = world.Importer(), item = world.Item();
        var b = await world.SignIn();
        // CheckItem answers with one comma-joined string built from the item row that World.Item
        // seeded for this world's location. The area code must be world.Id to find it, and the
        // class, subclass and group carry the world's suffix.
        Assert.Equal($"1001,Item 1001,F: 12,100,Stock :,0,Class{world.Id},Sub{world.Id},Group{world.Id}",
            (await b.Call("ImpTI.aspx", "CheckItem", new { itemid = item, areacode = world.Id, impcode = imp })).GetString());
        Assert.Equal("Invalid ID!", (await b.Call("ImpTI.aspx", "CheckItem", new { itemid = "404", areacode = world.Id, impcode = imp })).GetString());
        // With no importer chosen the save is refused with a message before the item is looked up.
        Assert.Equal("Select Importer", (await AddIn(b, "", item, "Item 1001", "1", "0")).GetString());
        Assert.Equal("Input Valid Item ID!", (await AddIn(b, imp, "404", "Invalid ID!", "1", "0")).GetString());
        // A fractional quantity of 2.5 is refused with some non-empty message. The next two checks
        // prove that the refusal wrote neither a receipt row nor a stock row.
        Assert.NotEqual("", (await AddIn(b, imp, item, "Item 1001", "2.5", "0")).GetString());
        Assert.Equal("0", Db.Scalar($"SELECT count(*) FROM rinds.i_tbl_imptrn_in WHERE impcode='{imp}'"));
        Assert.Null(Stock(imp, item));
        // Seeds a pending line directly, with a null sample quantity and no matching stock row, so
        // that deleteTran has nothing to lower.
        Db.Exec($"INSERT INTO rinds.i_tbl_imptrn_in (trnid,trntype,status,impcode,item_id,qty,sample_qty,landing_cost,oid) VALUES ('IMPTI','IR','N','{imp}','{item}',2,NULL,100,'N{world.Id}')");
        Assert.NotEqual("", (await b.Call("ImpTI.aspx", "deleteTran", new { tran = "N" + world.Id })).GetString());
        // The row must survive, so a delete that cannot adjust stock leaves the pending line in
        // place even though the call answers with a message.
        Assert.Equal("1", Db.Scalar($"SELECT count(*) FROM rinds.i_tbl_imptrn_in WHERE impcode='{imp}'"));
    }

    [Fact]
    public async Task ImpTIAddRaisesStockAndDeleteLowersIt()
    {
        var world = new World();
        string imp = world.Importer(), item = world.Item();
        var b = await world.SignIn();
        // An empty sample string is accepted and stored as 0, which is why LoadDR later shows this
        // line as "20/0".
        Assert.Equal("Add Successful!", (await AddIn(b, imp, item, "Item 1001", "20", "")).GetString());
        Assert.Equal("Add Successful!", (await AddIn(b, imp, item, "Item 1001", "7", "3")).GetString());
        // Stock counts quantity and sample together: 20 + 0 + 7 + 3 = 30.
        Assert.Equal("30", Stock(imp, item));
        var lines = (await b.Call("ImpTI.aspx", "LoadDR", new { importercode = imp, status = "N" })).EnumerateArray().ToList();
        // The lines are sorted ordinally before comparing, so the assertion holds whatever order
        // LoadDR returns them in.
        Assert.Equal(new[] { "20/0", "7/3" }, lines.Select(z => z.GetProperty("QTY").GetString() + "/" + z.GetProperty("SAM_QTY").GetString()).OrderBy(s => s, StringComparer.Ordinal));
        var first = lines.Single(z => z.GetProperty("QTY").GetString() == "20");
        // Deletes by the OID that LoadDR returned for the quantity-20 line. The site's message is
        // compared exactly as it is spelled.
        Assert.Equal("Delete Successfull!", (await b.Call("ImpTI.aspx", "deleteTran", new { tran = first.GetProperty("OID").GetString() })).GetString());
        // Deleting removes that line's quantity plus sample from stock: 30 − (20 + 0) = 10. The
        // last check shows exactly one pending line left.
        Assert.Equal("10", Stock(imp, item));
        Assert.Single((await b.Call("ImpTI.aspx", "LoadDR", new { importercode = imp, status = "N" })).EnumerateArray());
    }

    [Fact]
    public async Task ImpTISaveAllStampsTheLines()
    {
        var world = new World();
        string imp = world.Importer(), item = world.Item();
        var b = await world.SignIn();
        await AddIn(b, imp, item, "Item 1001", "4", "0");
        // SaveY confirms every pending line of the importer and stamps a transaction number on it.
        string saved = (await b.Call("ImpTI.aspx", "SaveY", new { importercode = imp })).GetString();
        // The expected message, leading space included, is rebuilt from the trnno now stored on
        // the confirmed row, so the test does not depend on how numbers are issued.
        Assert.Equal(" Save All Successful! TRN-IN-NO is " + Db.Scalar($"SELECT trnno FROM rinds.i_tbl_imptrn_in WHERE impcode='{imp}' AND status='Y'"), saved);
        Assert.Empty((await b.Call("ImpTI.aspx", "LoadDR", new { importercode = imp, status = "N" })).EnumerateArray());
    }

    [Fact]
    public async Task ImporterReceivesAnotherImportersTransfer()
    {
        var world = new World();
        string from = world.Importer(), to = world.Importer(), idle = world.Importer(), item = world.Item();
        // The receiving importer starts with 5 in stock, so the receipt below must add to an
        // existing row rather than create one.
        world.Stock(to, item, 5);
        world.Out(from, "impoutimp", to, "TRN1" + world.Id, item, 8, 2, 100);
        var b = await world.SignIn();
        var page = await b.Get("imptimp.aspx");
        // An importer with no transfer addressed to it gets the error label instead of a
        // transaction list.
        var none = await page.Choose("impDropDownList", idle);
        Assert.Equal("There is no Transaction", none.Label("lblError"));
        var pending = await none.Choose("impDropDownList", to);
        Assert.Equal(new[] { "Select", "TRN1" + world.Id }, pending.Options("TrnNoDropDownList").Select(o => o.Value));
        var line = Assert.Single((await b.Call("imptimp.aspx", "LoadDR", new { impcode = to, trnno = "TRN1" + world.Id })).EnumerateArray());
        // LoadDR reports the sending importer with the quantity and sample as sent, 8 and 2.
        Assert.Equal((from, "8", "2"), (line.GetProperty("impcode").GetString(), line.GetProperty("QTY").GetString(), line.GetProperty("SAM_QTY").GetString()));
        Assert.Equal("Add Successful!", (await b.Call("imptimp.aspx", "SaveY", new { trnno = "TRN1" + world.Id, impcode = to })).GetString());
        // Stock becomes 5 + 8 + 2 = 15.
        Assert.Equal("15", Stock(to, item));
        // Exactly one receipt row is written, typed IR and already confirmed (Y). Its qty holds 8
        // alone, with the sample not folded in.
        Assert.Equal("IR|Y|8", Db.Scalar($"SELECT trntype||'|'||status||'|'||qty FROM rinds.i_tbl_imptrn_in WHERE impcode='{to}'"));
        // A fresh page load no longer offers the transfer, so a received transfer cannot be
        // received twice.
        var after = await (await b.Get("imptimp.aspx")).Choose("impDropDownList", to);
        Assert.Equal("There is no Transaction", after.Label("lblError"));
    }

    [Fact]
    public async Task DistributorReceivesFromAnImporter()
    {
        var world = new World();
        string imp = world.Importer(), dist = world.Dist(imp), item = world.Item();
        world.Out(imp, "impoutcodedi", dist, "TRN2" + world.Id, item, 6, 1, 100);
        var b = await world.SignIn();
        var page = await b.Get("DistTI.aspx");
        // Sender "1" picks importers and "2" picks SS, as the SS test below uses. The empty first
        // value is the unselected entry.
        Assert.Equal(new[] { "", "1", "2" }, page.Options("senderDropDownList").Select(o => o.Value));
        var importers = await page.Choose("senderDropDownList", "1");
        // Only membership is checked, so the assertion holds whatever other importers the list
        // also carries.
        Assert.Contains(imp, importers.Options("impDropDownList").Select(o => o.Value));
        var dists = await importers.Choose("impDropDownList", imp);
        Assert.Equal(new[] { "", dist }, dists.Options("distDropDownList").Select(o => o.Value));
        var trns = await dists.Choose("distDropDownList", dist);
        Assert.Equal(new[] { "", "TRN2" + world.Id }, trns.Options("TrnNoDropDownList").Select(o => o.Value));
        // Clearing only the distributor reports the distributor error.
        Assert.Equal("Please Select SS/dist Code-Name", (await trns.Choose("distDropDownList", "")).Label("lblError"));
        // Clearing the sender as well yields the sender message, so the sender is checked before
        // the distributor.
        Assert.Equal("Please Select Sender", (await trns.Choose("distDropDownList", "", new() { ["senderDropDownList"] = "" })).Label("lblError"));

        var line = Assert.Single((await b.Call("DistTI.aspx", "LoadDR", new { distcode = dist, trnno = "TRN2" + world.Id, sender = "1" })).EnumerateArray());
        Assert.Equal((imp, dist, "6"), (line.GetProperty("impcode").GetString(), line.GetProperty("DIST_CODE").GetString(), line.GetProperty("QTY").GetString()));
        Assert.Equal("Add Successful!", (await b.Call("DistTI.aspx", "SaveY", new { trnno = "TRN2" + world.Id, distcode = dist, sender = "1" })).GetString());
        // The distributor had no stock row, so one is created with 6 + 1 = 7.
        Assert.Equal("7", Stock(dist, item));
        Assert.Equal($"{imp}|IR|Y|6", Db.Scalar($"SELECT impcode||'|'||trntype||'|'||status||'|'||qty FROM rinds.i_tbl_dist_in WHERE distcode='{dist}'"));
        // The importer's out-line is flagged s_ss = Y once received, which is what takes it off
        // the distributor's list below.
        Assert.Equal("Y", Db.Scalar($"SELECT s_ss FROM rinds.i_tbl_imptrn_out WHERE impoutcodedi='{dist}'"));
        Assert.Equal("There is no Transaction", (await dists.Choose("distDropDownList", dist)).Label("lblError"));
    }

    [Fact]
    public async Task AReceivedLineThatFailsLeavesNoReceiptBehind()
    {
        var world = new World();
        // A second item, 1002, goes into both transfers so that one line per transfer can be made
        // to fail.
        string imp = world.Importer(), to = world.Importer(), dist = world.Dist(imp), item = world.Item(), odd = world.Item("1002");
        world.Out(imp, "impoutcodedi", dist, "TD" + world.Id, item, 4, 0, 10);
        world.Out(imp, "impoutcodedi", dist, "TD" + world.Id, odd, 2, 0, 10);
        world.Out(imp, "impoutimp", to, "TI" + world.Id, item, 3, 0, 10);
        world.Out(imp, "impoutimp", to, "TI" + world.Id, odd, 1, 0, 10);
        // Raises the 1002 lines to 2.5 and 1.5, the kind of fractional quantity that ImpTI refused
        // above. Saving either transfer must now hit a failing line.
        Db.Exec($"UPDATE rinds.i_tbl_imptrn_out SET qty = qty + 0.5 WHERE impcode='{imp}' AND item_id='{odd}'");
        var b = await world.SignIn();
        Assert.NotEqual("", (await b.Call("DistTI.aspx", "SaveY", new { trnno = "TD" + world.Id, distcode = dist, sender = "1" })).GetString());
        Assert.NotEqual("", (await b.Call("imptimp.aspx", "SaveY", new { trnno = "TI" + world.Id, impcode = to })).GetString());
        // Neither receiving table may hold a row for the failing item.
        Assert.Equal(("0", "0"), (Db.Scalar($"SELECT count(*) FROM rinds.i_tbl_dist_in WHERE item_id='{odd}' AND distcode='{dist}'"),
                                  Db.Scalar($"SELECT count(*) FROM rinds.i_tbl_imptrn_in WHERE item_id='{odd}' AND impcode='{to}'")));
        // a line received before the failing one keeps its stock; one after it stays pending
        Assert.Equal(Db.Scalar($"SELECT count(*) FROM rinds.i_tbl_dist_in WHERE item_id='{item}' AND distcode='{dist}'") == "1" ? "4" : null, Stock(dist, item));
        Assert.Equal(Db.Scalar($"SELECT count(*) FROM rinds.i_tbl_imptrn_in WHERE item_id='{item}' AND impcode='{to}'") == "1" ? "3" : null, Stock(to, item));
    }

    [Fact]
    public async Task ReceiptPageMethodsRefuseACallerWhoIsNotSignedIn()
    {
        var world = new World();
        string imp = world.Importer(), to = world.Importer(), dist = world.Dist(imp), item = world.Item();
        world.Out(imp, "impoutcodedi", dist, "TD" + world.Id, item, 4, 0, 10);
        world.Out(imp, "impoutimp", to, "TI" + world.Id, item, 3, 0, 10);
        Db.Exec($"INSERT INTO rinds.i_tbl_imptrn_in (trnid,trntype,status,impcode,item_id,qty,sample_qty,landing_cost,oid) VALUES ('IMPTI','IR','N','{imp}','{item}',2,0,100,'N{world.Id}')");
        // A new Browser has no session cookie, so it stands for a caller who never signed in.
        var stranger = new Browser();
        var calls = new (string Page, string Method, object Args)[]
        {
            ("DistTI.aspx", "LoadDR", new { distcode = dist, trnno = "TD" + world.Id, sender = "1" }),
            ("DistTI.aspx", "SaveY", new { trnno = "TD" + world.Id, distcode = dist, sender = "1" }),
            ("imptimp.aspx", "LoadDR", new { impcode = to, trnno = "TI" + world.Id }),
            ("imptimp.aspx", "SaveY", new { trnno = "TI" + world.Id, impcode = to }),
            ("ImpTI.aspx", "LoadDR", new { importercode = imp, status = "N" }),
            ("ImpTI.aspx", "deleteTran", new { tran = "N" + world.Id }),
            ("ImpTI.aspx", "SaveImpTI", new { importercode = imp, itemid = item, itemname = "Item 1001", qty = "5", sam_qty = "0", landingprice = "1",
                                              itemclass = "", itemsubclass = "", trndate = "", itemgroup = "" }),
        };
        // All seven page methods must answer with a status other than 200 OK.
        foreach (var (page, method, args) in calls)
            Assert.NotEqual(System.Net.HttpStatusCode.OK, await stranger.Status(page, method, args));
        // Expected afterwards: no distributor receipt, only the one pending ImpTI line seeded
        // above (so neither deleteTran nor SaveImpTI took effect), and an empty list of stock
        // quantities for all three holders.
        Assert.Equal("0|1|", Db.Scalar($"SELECT (SELECT count(*) FROM rinds.i_tbl_dist_in WHERE distcode='{dist}')||'|'||" +
                                       $"(SELECT count(*) FROM rinds.i_tbl_imptrn_in WHERE impcode IN ('{imp}','{to}'))||'|'||" +
                                       $"coalesce((SELECT string_agg(qty::text, ',') FROM rinds.i_tbl_stk WHERE impcode IN ('{imp}','{to}','{dist}')), '')"));
    }

    [Fact]
    public async Task DistributorReceivesFromAnSs()
    {
        var world = new World();
        // The distributor is linked to the SS, which is what puts it in the SS's distributor list.
        string imp = world.Importer(), ss = world.Ss(imp), dist = world.Dist(imp, ss: ss), item = world.Item();
        world.Stock(dist, item, 1);
        // A confirmed SS out-line of 9 with sample 0 for the distributor, written straight into
        // i_tbl_ss_out.
        Db.Exec($"INSERT INTO rinds.i_tbl_ss_out (sscode,distcode,item_id,item_name,qty,sample_qty,landing_cost,oid,trnno,trntype,status) VALUES ('{ss}','{dist}','{item}','Item','9','0',110,'OS{world.Id}','TRN3{world.Id}','IO','Y')");
        var b = await world.SignIn();
        // Sender "2" switches the source list from importers to SS codes. Here it holds exactly
        // this world's SS.
        var sources = await (await b.Get("DistTI.aspx")).Choose("senderDropDownList", "2");
        Assert.Equal(new[] { "", ss }, sources.Options("impDropDownList").Select(o => o.Value));
        var dists = await sources.Choose("impDropDownList", ss);
        Assert.Equal(new[] { "", dist }, dists.Options("distDropDownList").Select(o => o.Value));
        var trns = await dists.Choose("distDropDownList", dist);
        Assert.Equal(new[] { "", "TRN3" + world.Id }, trns.Options("TrnNoDropDownList").Select(o => o.Value));
        var line = Assert.Single((await b.Call("DistTI.aspx", "LoadDR", new { distcode = dist, trnno = "TRN3" + world.Id, sender = "2" })).EnumerateArray());
        Assert.Equal(ss, line.GetProperty("impoutcodess").GetString());
        Assert.Equal("Add Successful!", (await b.Call("DistTI.aspx", "SaveY", new { trnno = "TRN3" + world.Id, distcode = dist, sender = "2" })).GetString());
        // Stock becomes 1 + 9 + 0 = 10.
        Assert.Equal("10", Stock(dist, item));
        // The SS line is flagged s_dist = Y on receipt, and the receipt row records the SS code
        // rather than an importer.
        Assert.Equal("Y", Db.Scalar($"SELECT s_dist FROM rinds.i_tbl_ss_out WHERE distcode='{dist}'"));
        Assert.Equal($"{ss}|9", Db.Scalar($"SELECT sscode||'|'||qty FROM rinds.i_tbl_dist_in WHERE distcode='{dist}'"));
    }
}
