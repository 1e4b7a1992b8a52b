/*
 * Checks the sales, stock and comparison reports by seeding out-lines and stock for one World and
 * then posting each report page. It asserts label texts and regular expressions over the page
 * text, where each table cell becomes whitespace-separated text. Most reports filter by a March
 * 2026 date window, so lines seeded outside it prove the filter. Validation messages are checked
 * by posting with a field left blank or holding an impossible date.
 */
using System.Globalization;

namespace Rinds.Tests;

/// The sales and stock reports: BusinessWiseRpt, RegionWiseSales, multiple_stock_report, imp_salesreport,
/// Summary_Exlusive, Summary_BUWise, Summary_ClassWise, Summary_Exlusive_ALL and Comparison.
public class SalesReportTests
{
    /// <summary>
    /// Dates are posted as dd/MM/yyyy. Tests copy this dictionary with new(March) and add fields,
    /// so the shared instance is never changed.
    /// </summary>
    static readonly Dictionary<string, string> March = new() { ["txtfromdate"] = "01/03/2026", ["txttodate"] = "31/03/2026" };

    [Fact]
    public async Task BusinessWiseTotalsPerBusiness()
    {
        var world = new World();
        string imp = world.Importer(), dist = world.Dist(imp), item = world.Item();
        // The code B{Id} is the same value that World.Item writes into the item row, so the report
        // can name the business.
        Db.Exec($"INSERT INTO rinds.i_business_name VALUES ('B{world.Id}','Business {world.Id}')");
        world.Out(imp, "impoutcodedi", dist, "T1", item, 4, 0, 25);
        world.Out(imp, "impoutcodedi", dist, "T2", item, 6, 0, 25);
        // Dated in May, outside the March window, so the totals are 4 + 6 = 10 in quantity and 10
        // × 25 = 250 in value.
        world.Out(imp, "impoutcodedi", dist, "T3", item, 50, 0, 25, "2026-05-01");
        var page = await (await world.SignIn()).Get("BusinessWiseRpt.aspx");
        Assert.Equal("Plz Select From/To Date", (await page.Click("btnShow", new() { ["impDropDownList"] = imp })).Label("lblError"));
        var shown = await page.Click("btnShow", new(March) { ["impDropDownList"] = imp });
        Assert.Matches($@"Importer {imp}\s+Dist {dist}\s+Business {world.Id}\s+B{world.Id}\s+10\s+250", shown.Text);
        Assert.Equal(("10.00", "250.00"), (shown.Label("lbltotalqty"), shown.Label("lbltotalvalue")));
    }

    [Fact]
    public async Task RegionWiseSalesPerRegionZoneAndDistributor()
    {
        var world = new World();
        world.Regions();
        string imp = world.Importer(), dist = world.Dist(imp), id = world.Id;
        world.Out(imp, "impoutcodedi", dist, "T1", "1001", 4, 1, 10);
        world.Out(imp, "impoutcodedi", dist, "T2", "1001", 3, 0, 10);
        var page = await (await world.SignIn()).Get("RegionWiseSales.aspx");
        // Region R3 has no zones in World.Regions, and choosing it gives this error label.
        Assert.Equal("You have no assign any Importer", (await page.Choose("rgnDropDownList", $"R3{id}")).Label("lblError"));
        var zones = await page.Choose("rgnDropDownList", $"R{id}");
        Assert.Equal(new[] { "", $"Z{id}" }, zones.Options("zoneDropDownList").Select(o => o.Value));
        var shown = await zones.Click("btnShow", new(March) { ["impDropDownList"] = imp, ["zoneDropDownList"] = $"Z{id}" });
        // Quantities 4 + 3 = 7 and samples 1 + 0 = 1 are summed into one row for the distributor.
        Assert.Matches($@"Region {id}\s+Zone {id}\s+Dist {dist}\s+1001\s+Item 1001\s+7\s+1", shown.Text);
        Assert.Equal("7.00", shown.Label("lbltotalqty"));
        // The distributor belongs to region R, so asking for region R2 finds nothing.
        Assert.Equal("No data found", (await zones.Click("btnShow", new(March) { ["impDropDownList"] = imp, ["rgnDropDownList"] = $"R2{id}" })).Label("lblError"));
    }

    [Fact]
    public async Task StockForARangeOfImporters()
    {
        var world = new World();
        string first = world.Importer(), second = world.Importer(), third = world.Importer(), item = world.Item();
        // Codes from Next number upward (I1…, I2…, I3…), so a range from the first to the second
        // importer leaves the third out.
        world.Stock(first, item, 7); world.Stock(second, item, 3); world.Stock(third, item, 9);
        var page = await (await world.SignIn()).Get("multiple_stock_report.aspx");
        Assert.Equal("Plz Select From Importer", (await page.Click("btnShow")).Label("lblmsg1"));
        var shown = await page.Click("btnShow", new() { ["fromimpDropDownList"] = first, ["toimpDropDownList"] = second });
        Assert.Equal($"Stocks for {first} T0 {second}", shown.Label("lblmsg"));
        // The value is 7 × 100, with 100 taken from the prices World.Item gives; the second
        // importer's row gives 3 × 100 = 300.
        Assert.Matches($@"{first}\s+Importer {first}\s+1001\s+Item 1001\s+Ctn\s+7\s+700", shown.Text);
        Assert.Matches($@"{second}\s+Importer {second}\s+1001\s+Item 1001\s+Ctn\s+3\s+300", shown.Text);
        Assert.DoesNotMatch($@"{third}\s+Importer {third}", shown.Text);
    }

    [Fact]
    public async Task ImporterSalesByClassAndImportersByItem()
    {
        var world = new World();
        string imp = world.Importer(), other = world.Importer(), dist = world.Dist(imp), item = "IS" + world.Id, id = world.Id;
        world.Item(item, "Soap");
        // Three lines: this importer 24 (+1 sample) in March, the other importer 12 in March, and
        // this importer 5 in February, outside the window.
        Db.Exec($@"INSERT INTO rinds.i_tbl_imptrn_out (trnid,trntype,status,impcode,impoutcodedi,item_id,item_name,qty,sample_qty,landing_cost,item_class,sub_class,udt) VALUES
            ('2','IO','Y','{imp}','{dist}','{item}','Soap',24,1,30,'Class{id}','Sub{id}','2026-03-03'),
            ('2','IO','Y','{other}','{dist}','{item}','Soap',12,0,30,'Class{id}','Sub{id}','2026-03-04'),
            ('2','IO','Y','{imp}','{dist}','{item}','Soap',5,0,30,'Class{id}','Sub{id}','2026-02-10')");
        var page = await (await world.SignIn()).Get("imp_salesreport.aspx");
        var classed = await page.Choose("classDropDownList", $"Class{id}");
        Assert.Equal(new[] { "Select", $"Sub{id}" }, classed.Options("subclassDropDownList").Select(o => o.Value));
        Assert.Equal("Please select Subclass", (await classed.Click("btnShow", new(March) { ["impDropDownList"] = imp, ["subclassDropDownList"] = "Select" })).Label("lblError"));
        var shown = await classed.Click("btnShow", new(March) { ["impDropDownList"] = imp, ["subclassDropDownList"] = $"Sub{id}" });
        // Only this importer's March line shows a quantity of 24; neither the February 5 nor the
        // other importer's 12 is added in.
        Assert.Matches($@"{item}\s+Soap\s+Ctn\s+24\s+60", shown.Text);
        var twoDigitYears = await classed.Click("btnShow", new() { ["txtfromdate"] = "01/03/26", ["txttodate"] = "31/03/26", ["impDropDownList"] = imp, ["subclassDropDownList"] = $"Sub{id}" });
        // Two-digit years must not widen the window to take in February, which would show 24 + 5 =
        // 29.
        Assert.DoesNotMatch($@"{item}\s+Soap\s+Ctn\s+29", twoDigitYears.Text);
        var noSuchDay = await classed.Click("btnShow", new() { ["txtfromdate"] = "31/02/2026", ["txttodate"] = "31/03/2026", ["impDropDownList"] = imp, ["subclassDropDownList"] = $"Sub{id}" });
        // An impossible day is reported in the error label, which quotes the date as typed.
        Assert.Contains("31/02/2026", noSuchDay.Label("lblError"));

        var items = await (await page.Choose("classDropDownList2", $"Class{id}")).Choose("subclassDropDownList2", $"Sub{id}");
        Assert.Equal(new[] { "Select", item }, items.Options("itemDropDownList").Select(o => o.Value));
        // The by-item report needs no dates and lists each importer that moved the item with its
        // own total.
        var importers = await items.Click("btnNatShow", new() { ["itemDropDownList"] = item });
        Assert.Matches($@"{imp}\s+Importer {imp}\s+25", importers.Text);
        Assert.Matches($@"{other}\s+Importer {other}\s+12", importers.Text);
    }

    [Fact]
    public async Task ExclusiveDealerReceiptsAndTheSummaries()
    {
        var world = new World();
        var empty = await world.SignIn();
        // Before this world has any out-line, both summaries show the no-data label.
        Assert.Equal("No data found", (await empty.Get("Summary_BUWise.aspx")).Label("lblError"));
        Assert.Equal("No data found", (await empty.Get("Summary_ClassWise.aspx")).Label("lblError"));

        // Dist type "E" makes the distributor an exclusive dealer, so it appears in the exclusive
        // list.
        string imp = world.Importer(), shop = world.Dist(imp, "E"), item = world.Item();
        Db.Exec($"INSERT INTO rinds.i_business_name VALUES ('B{world.Id}','Business {world.Id}')");
        Db.Exec($"INSERT INTO rinds.i_tbl_imptrn_out (trnid,trntype,status,impcode,impoutcodedi,item_id,item_name,qty,landing_cost,item_class,udt) VALUES ('2','IO','Y','{imp}','{shop}','{item}','Item 1001',5,40,'Class{world.Id}','2026-03-15')");
        var b = await world.SignIn();
        var page = await b.Get("Summary_Exlusive.aspx");
        // The option text joins the dealer's name and its base column with "--".
        Assert.Contains((shop, $"Dist {shop}--Base {shop}"), page.Options("ExclusiveDropDownList"));
        Assert.Equal("Plz Select Exclusive Dealer", (await page.Click("btnShow", March)).Label("lblError"));
        // The date is rendered dd/MM/yyyy and the value is 5 × 40 = 200.
        Assert.Matches(@"15/03/2026\s+1001\s+Item 1001\s+5\s+40\s+200", (await page.Click("btnShow", new(March) { ["ExclusiveDropDownList"] = shop })).Text);
        Assert.Matches($@"{world.Id}\s+Business {world.Id}\s+5\s+200", (await b.Get("Summary_BUWise.aspx")).Text);
        Assert.Matches($@"{world.Id}\s+Class{world.Id}\s+5\s+200", (await b.Get("Summary_ClassWise.aspx")).Text);
        Assert.Matches($@"{imp}\s+{world.Id}\s+{shop}\s+Dist {shop}\s+5\s+200", (await b.Get("Summary_Exlusive_ALL.aspx")).Text);
    }

    [Fact]
    public async Task ComparisonShowsTheIncreaseOverLastMonth()
    {
        var world = new World();
        string imp = world.Importer();
        // Midnight on the first of the current month, compared with the same day one month
        // earlier.
        var first = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
        Db.Exec($@"INSERT INTO rinds.i_tbl_imptrn_out (trnid,trntype,status,impcode,qty,landing_cost,udt) VALUES
            ('2','IO','Y','{imp}',3,100.5,'{first:yyyy-MM-dd}'), ('2','IO','Y','{imp}',2,50,'{first.AddMonths(-1):yyyy-MM-dd}'),
            ('2','IO','Y','{imp}',4,30,'2025-07-10'), ('2','IO','Y','{imp}',2,30,'2025-06-10')");
        var page = await (await world.SignIn()).Get("Comparison.aspx");
        Assert.Equal("Date is Blank", (await page.Click("btnShow")).Label("lblError"));
        var shown = await page.Click("btnShow", new() { ["txtdate"] = first.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture) });
        // Every line of both windows counts, whoever entered it: quantity times landing cost in each.
        decimal cmv = decimal.Parse(Db.Scalar($"SELECT sum(qty*landing_cost) FROM rinds.i_tbl_imptrn_out WHERE udt = '{first:yyyy-MM-dd}'"), CultureInfo.InvariantCulture);
        decimal lmv = decimal.Parse(Db.Scalar($"SELECT sum(qty*landing_cost) FROM rinds.i_tbl_imptrn_out WHERE udt = '{first.AddMonths(-1):yyyy-MM-dd}'"), CultureInfo.InvariantCulture);
        // For this world alone the windows hold 3 × 100.5 = 301.5 and 2 × 50 = 100, giving
        // 201.50%. The expected text is built from the same sums read over the table, formatted
        // with two decimals.
        Assert.Equal(((cmv - lmv) / lmv * 100).ToString("#0.00") + "% increased", shown.Label("lblrst"));
        // For 15/07/2025 the windows hold July 4 × 30 = 120 and June 2 × 30 = 60, so (120 − 60) /
        // 60 × 100 = 100.00%.
        Assert.Equal("100.00% increased", (await page.Click("btnShow", new() { ["txtdate"] = "15/07/2025" })).Label("lblrst"));
        // An impossible date yields some error text instead of a result.
        Assert.NotEqual("", (await page.Click("btnShow", new() { ["txtdate"] = "31/02/2026" })).Label("lblError"));
    }
}
