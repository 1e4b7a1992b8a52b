/*
 * Drives the transaction report page and the all-transactions page through a signed-in browser,
 * against rows written straight into the rinds tables. It then checks grid rows, totals labels,
 * error labels and Excel exports. Each test builds its own World of importers and partners, so
 * codes differ between tests. In and Report supply an importer-in row and the report form fields,
 * with March 2026 as the fixed range that the seeded dates are chosen around. ReportPage opens the
 * report with the importer already chosen, and every later form post starts from the page that
 * choice returns.
 */
namespace Rinds.Tests;

/// transactionreport.aspx and AllTransaction.aspx.
public class TransactionReportTests
{
    /// <summary>
    /// Writes one posted ('Y') importer-in row for item 1001 with an ISO date in udt. The oid is
    /// the TRN no with the quantity appended, so IN1 with quantity 10 gives IN110.
    /// </summary>
    static void In(string imp, string trnno, int qty, int sample, decimal cost, string udt) =>
        Db.Exec($"INSERT INTO rinds.i_tbl_imptrn_in (trnid,trntype,status,impcode,item_id,item_name,qty,sample_qty,landing_cost,oid,trnno,udt) VALUES ('IMPTI','IR','Y','{imp}','1001','Item 1001',{qty},{sample},{cost},'{trnno}{qty}','{trnno}','{udt}')");

    /// <summary>
    /// Form fields for Show. Type "1" gives the In report and "2" the Out report. dest "0" means no
    /// SS/DIST choice and dist "Select" means no distributor, so by default the report is for the
    /// importer itself. Dates are dd/MM/yyyy and cover all of March 2026.
    /// </summary>
    static Dictionary<string, string> Report(string imp, string type, string dest = "0", string dist = "Select") =>
        new() { ["impDropDownList"] = imp, ["distDropDownList"] = dist, ["trntypeDropDownList"] = type, ["ssdistDropDownList"] = dest, ["txtfromdate"] = "01/03/2026", ["txttodate"] = "31/03/2026" };

    static async Task<Page> ReportPage(Browser b, string imp) => await (await b.Get("transactionreport.aspx")).Choose("impDropDownList", imp);

    /// How many grid cells hold a value matching the pattern (one per row for a TRN no).
    static int Cells(Page page, string pattern) => System.Text.RegularExpressions.Regex.Matches(page.Html, $"<td[^>]*>{pattern}</td>").Count;

    [Fact]
    public async Task ImporterInWithTotalsAndTheChecks()
    {
        var world = new World();
        string imp = world.Importer();
        world.Dist(imp);
        // Only IN1 and IN2 fall in March. IN2 on 31 March shows the to-date is inclusive, while
        // IN3 on 1 April lies one day past it and must not count.
        In(imp, "IN1", 10, 2, 1.5m, "2026-03-05");
        In(imp, "IN2", 4, 0, 2, "2026-03-31");
        In(imp, "IN3", 99, 0, 2, "2026-04-01");
        var page = await ReportPage(await world.SignIn(), imp);
        // Copying the Report fields and blanking only txttodate isolates the date check.
        Assert.Equal("Plz Select From/To Date", (await page.Click("btnShow", new(Report(imp, "1")) { ["txttodate"] = "" })).Label("lblError"));
        Assert.Equal("Plz Select Transaction Type", (await page.Click("btnShow", Report(imp, "Select"))).Label("lblError"));
        var shown = await page.Click("btnShow", Report(imp, "1"));
        Assert.Equal($"Transaction In for {imp}--Importer {imp}", shown.Label("lblmsg"));
        // Totals add the sample to the quantity but price only the quantity: 10 + 2 + 4 = 16 and
        // 10 × 1.5 + 4 × 2 = 23.
        Assert.Equal(("16.00", "23.00"), (shown.Label("lbltotalqty"), shown.Label("lbltotalvalue")));
        Assert.Equal(2, Cells(shown, @"IN\d"));
        Assert.Contains("Landing Cost", shown.Html);
    }

    [Fact]
    public async Task ImporterOutToEachDestination()
    {
        var world = new World();
        // other is a second importer used only as a transfer destination; ss and dist belong to
        // imp.
        string imp = world.Importer(), other = world.Importer(), ss = world.Ss(imp), dist = world.Dist(imp);
        // Each line goes to a different destination column with TRN nos TS, TD and TI, so the grid
        // pattern T[SDI] counts them.
        world.Out(imp, "impoutcodess", ss, "TS", "1001", 3, 1, 10);
        world.Out(imp, "impoutcodedi", dist, "TD", "1001", 5, 0, 10);
        world.Out(imp, "impoutimp", other, "TI", "1001", 7, 0, 10);
        var page = await ReportPage(await world.SignIn(), imp);
        // Type 2 without a destination (dest "0") is refused.
        Assert.Equal("Plz Select SS/DIST", (await page.Click("btnShow", Report(imp, "2", "0"))).Label("lblError"));
        // Destinations 1, 2 and 3 select SS, distributor and importer. The SS total of 4.00 is its
        // quantity 3 plus sample 1, so out totals also add samples.
        foreach (var (dest, name, qty) in new[] { ("1", $"SS {ss}", "4.00"), ("2", $"Dist {dist}", "5.00"), ("3", $"Importer {other}", "7.00") })
        {
            var shown = await page.Click("btnShow", Report(imp, "2", dest));
            // Exactly one of the three lines appears, so each destination filters out the other
            // two.
            Assert.Equal(1, Cells(shown, "T[SDI]"));
            Assert.Contains(name, shown.Text);
            Assert.Equal(qty, shown.Label("lbltotalqty"));
        }
    }

    [Fact]
    public async Task DistributorInAndPagingAndExport()
    {
        var world = new World();
        string imp = world.Importer(), dist = world.Dist(imp);
        // Twelve distributor-in rows with quantity i, dated 1 to 12 March at cost 10, which is
        // more than one grid page.
        for (int i = 1; i <= 12; i++)
            Db.Exec($"INSERT INTO rinds.i_tbl_dist_in (impcode,distcode,item_id,item_name,qty,sample_qty,landing_cost,oid,trnno,trntype,status,udt) VALUES ('{imp}','{dist}','1001','Item 1001',{i},0,10,'o{i}','DT{i:00}','IR','Y','2026-03-{i:00}')");
        var page = await ReportPage(await world.SignIn(), imp);
        var shown = await page.Click("btnShow", Report(imp, "1", dist: dist));
        // Only ten of the twelve rows render on the first page.
        Assert.Equal(10, Cells(shown, @"DT\d\d"));
        // Totals cover all twelve rows, not just the visible page: 1 + … + 12 = 78 and 78 × 10 =
        // 780.
        Assert.Equal(("78.00", "780.00"), (shown.Label("lbltotalqty"), shown.Label("lbltotalvalue")));
        // Paging is a postback to GridView1 with the Page$2 argument, posted from the shown report
        // page.
        var page2 = await shown.Post(new() { ["__EVENTARGUMENT"] = "Page$2" }, "GridView1");
        // The second page holds only DT01 and DT02, the two earliest rows. The matches are sorted
        // because their order on the page is not what is checked.
        Assert.Equal(new[] { "<td>DT01</td>", "<td>DT02</td>" }, System.Text.RegularExpressions.Regex.Matches(page2.Html, @"<td>DT\d\d</td>").Select(m => m.Value).OrderBy(v => v));
        var export = await shown.Click("btnExport");
        // The export comes back as an .xls attachment whose file name starts with trnrpt.
        Assert.Matches(@"attachment;\s*filename=trnrpt.*\.xls", export.Attachment);
        // The export holds all twelve rows, unaffected by paging.
        Assert.Equal(12, Cells(export, @"DT\d\d"));
    }

    [Fact]
    public async Task WithoutFullRightsCostAndValueAreHidden()
    {
        var world = new World();
        string imp = world.Importer();
        world.Dist(imp);
        In(imp, "IN1", 10, 2, 1.5m, "2026-03-05");
        // prms "N" signs in a user without full rights. The row still shows; only the cost and
        // value columns go.
        var shown = await (await ReportPage(await world.SignIn(prms: "N"), imp)).Click("btnShow", Report(imp, "1"));
        Assert.Equal(1, Cells(shown, "IN1"));
        Assert.DoesNotContain("Landing Cost", shown.Html);
        // ">Value<" matches a cell holding exactly Value, such as the column header, not the word
        // inside other text.
        Assert.DoesNotContain(">Value<", shown.Html);
    }

    [Fact]
    public async Task AllTransactionViewsShowTheirRowsAndTotals()
    {
        var world = new World();
        // Regions runs before the partners are made; the distributor tab later chooses region
        // R{id} and zone Z{id}.
        world.Regions();
        // dist is created under ss, matching the ss_out row below that goes from ss to dist.
        string imp = world.Importer(), ss = world.Ss(imp), dist = world.Dist(imp, ss: ss), id = world.Id;
        In(imp, "IN1", 10, 2, 100, "2026-03-05");
        world.Out(imp, "impoutcodedi", dist, "TD", "1001", 5, 1, 200, refNo: "REF" + id);
        world.Out(imp, "impoutcodess", ss, "TS", "1001", 3, 0, 1000);
        // One SS-to-distributor out row, a retailer RT{id}, an item master row and a
        // distributor-to-retailer out row feed the SD and distributor-retail tabs. All their dates
        // fall in March 2026.
        Db.Exec($@"INSERT INTO rinds.i_tbl_ss_out (sscode,distcode,item_id,item_name,qty,sample_qty,landing_cost,oid,trnno,trntype,status,udt) VALUES ('{ss}','{dist}','1001','Item',8,0,500,'x','SO1','IO','Y','2026-03-11');
            INSERT INTO rinds.i_tbl_retl VALUES ('RT{id}','Shop {id}','{imp}','{dist}');
            INSERT INTO rinds.i_tbl_item_master (item_code,item_name,country_code) VALUES ('1001','Item 1001','{id}');
            INSERT INTO rinds.i_tbl_dist_out (ref_no,trnno,impcode,distcode,rtlcode,item_id,qty,sample_qty,landing_cost,group_name,status,udt) VALUES ('R','DO1','{imp}','{dist}','RT{id}','1001',6,0,250,'Grp','Y','2026-03-12')");
        var b = await world.SignIn();
        var page = await b.Get("AllTransaction.aspx");
        // Builds the March range under the from/to field names each tab uses.
        var dates = (string from, string to) => new Dictionary<string, string> { [from] = "01/03/2026", [to] = "31/03/2026" };

        Assert.Equal("Plz Select From/To Date", (await page.Click("btnImpIn", new() { ["impInDropDownList"] = imp })).Label("lblError"));
        var view0 = await page.Click("btnImpIn", new(dates("impInFromDate", "impInToDate")) { ["impInDropDownList"] = imp });
        // The expected values here equal quantity × cost ÷ 1000: 10 × 100 = 1000 gives 1.0000. The
        // quantity 12 again includes the sample of 2.
        Assert.Equal(("12.00", "1.0000"), (view0.Label("lbltotalqty"), view0.Label("lbltotalvalue")));

        // Each tab is opened from the base page, then its dropdowns are chosen in order. Each
        // choice returns the page whose next list depends on it.
        var tab2 = await (await page.Click("Tab2")).Choose("ImpDistDropDownList", imp);
        Assert.Contains(dist, tab2.Options("distDropDownList").Select(o => o.Value));
        var zones = await tab2.Choose("rgnDropDownList", $"R{id}");
        var areas = await zones.Choose("zoneDropDownList", $"Z{id}");
        // Area values are distributor addresses, after an empty first option.
        Assert.Equal(new[] { "", $"Addr {dist}" }, areas.Options("areaDropDownList").Select(o => o.Value));
        var view1 = await areas.Click("btnImpDist", new(dates("distfromdate", "disttodate")) { ["areaDropDownList"] = $"Addr {dist}" });
        Assert.Matches($@"REF{id}\s+TD\s+Importer {imp}\s+Dist {dist}\s+Region {id}\s+Zone {id}", view1.Text);
        // This total leaves out the sample (5, not 6) and shows the plain value 5 × 200 = 1000.00.
        Assert.Equal(("5.00", "1000.00"), (view1.Label("IDlbltotalqty"), view1.Label("IDlbltotalvalue")));

        var tab3 = await (await page.Click("Tab3")).Choose("ImpSSDropDownList", imp);
        var view2 = await tab3.Click("btnImpSS", new(dates("SSFromDate", "SSToDate")) { ["ImpSSDropDownList"] = imp });
        // 3 × 1000 ÷ 1000 = 3.0000.
        Assert.Equal(("3.00", "3.0000"), (view2.Label("ISlbltotalqty"), view2.Label("ISlbltotalvalue")));

        var tab4 = await (await (await page.Click("Tab4")).Choose("SDimpDropDownList", imp)).Choose("SDssDropDownList", ss);
        var view3 = await tab4.Click("btnSD", dates("SDFromDate", "SDToDate"));
        // 8 × 500 ÷ 1000 = 4.0000.
        Assert.Equal(("8.00", "4.0000"), (view3.Label("SDlbltotalqty"), view3.Label("SDlbltotalvalue")));

        var tab5 = await page.Click("Tab5");
        Assert.Equal("Plz Input Reference No", (await tab5.Click("btnRef", new() { ["impRefDropDownList"] = imp })).Label("lblError"));
        var view4 = await tab5.Click("btnRef", new() { ["impRefDropDownList"] = imp, ["txtRefNo"] = "REF" + id });
        // This is the same REF line as on the distributor tab, but this total adds the sample: 5 +
        // 1 = 6, and the value is 1000 ÷ 1000 = 1.0000.
        Assert.Equal(("6.00", "1.0000"), (view4.Label("reflbltotalqty"), view4.Label("reflbltotalvalue")));

        var tab6 = await (await (await page.Click("Tab6")).Choose("ImpRtlDropDownList", imp)).Choose("DistRtlDropDownList", dist);
        var view5 = await tab6.Click("btnDistRtl", dates("DistRtlFromDate", "DistRtlToDate"));
        // The row shows the value 6 × 250 = 1500 as 1.5, matching the 1.50 total.
        Assert.Matches($@"R\s+DO1\s+Dist {dist}\s+Shop {id}\s+12/03/2026\s+1001\s+Item 1001\s+6\s+0\s+Grp\s+250\s+1\.5", view5.Text);
        Assert.Equal(("6.00", "1.50"), (view5.Label("txttotalqtyDistRtl"), view5.Label("txttotalvalueDistRtl")));
        // With no importer or distributor chosen, the tab still gives the same totals for this
        // data.
        var allImporters = await (await page.Click("Tab6")).Click("btnDistRtl", dates("DistRtlFromDate", "DistRtlToDate"));
        Assert.Equal(("6.00", "1.50"), (allImporters.Label("txttotalqtyDistRtl"), allImporters.Label("txttotalvalueDistRtl")));

        // The export from the distributor view is an ImpToDist .xls that carries its REF row.
        var export = await view1.Click("ImageImpToDist");
        Assert.Matches(@"attachment;\s*filename=ImpToDist.*\.xls", export.Attachment);
        Assert.Contains("REF" + id, export.Html);
    }
}
