/*
 * Browser-level checks of the master-data pages: opening an item, listing and editing
 * distributors, listing, editing and adding sales reps, and listing an importer's SS. Each test
 * inserts its own rows with the world's id as suffix. After each save it reads the stored row back
 * as one pipe-joined string, so a single comparison covers every column.
 */
namespace Rinds.Tests;

/// itemopen.aspx, dist_list.aspx, srUpdate.aspx and ss_list.aspx.
public class MasterDataTests
{
    [Fact]
    public async Task AdminOpensANewItem()
    {
        var world = new World();
        string imp = world.Importer(), id = world.Id;
        Db.Exec($@"INSERT INTO rinds.i_item_class VALUES ('K{id}','Class {id}'); INSERT INTO rinds.i_item_subclass VALUES ('SK{id}','Sub {id}');
            INSERT INTO rinds.i_group_name VALUES ('G{id}','Group {id}'); INSERT INTO rinds.i_business_name VALUES ('B{id}','Business {id}');
            INSERT INTO rinds.i_distributor_unit VALUES ('DU{id}','Ctn {id}'); INSERT INTO rinds.i_retail_unit VALUES ('RU{id}','Pcs {id}')");
        var page = await (await world.SignIn()).Get("itemopen.aspx");
        // Each location option pairs the world's id as value with the importer's name as text.
        Assert.Contains((id, $"Importer {imp}"), page.Options("locationDropDownList"));
        var form = new Dictionary<string, string>
        {
            ["txtitemcode"] = "7001", ["txtitemname"] = "Tea", ["classDropDownList"] = $"K{id}", ["subclassDropDownList"] = $"SK{id}",
            ["groupnameDropDownList"] = $"G{id}", ["businessnameDropDownList"] = $"B{id}", ["txtfactorcode"] = "24", ["locationDropDownList"] = id,
            ["distributorDropDownList"] = $"DU{id}", ["retailDropDownList"] = $"RU{id}", ["txtimporterprice"] = "10.5", ["txtssprice"] = "", ["txtdistprice"] = "12"
        };
        // An empty text field fails before any dropdown is checked.
        Assert.Equal("Please input Required Field", (await page.Click("btnsave", new(form) { ["txtitemcode"] = "" })).Label("lblmsg"));
        // A dropdown left at "Select" gives a different message from an empty text field.
        Assert.Equal("Please Select Required Field", (await page.Click("btnsave", new(form) { ["classDropDownList"] = "Select" })).Label("lblmsg"));
        Assert.Equal("New Item Open Successfully", (await page.Click("btnsave", form)).Label("lblmsg"));
        // The empty SS price is stored as NULL, which coalesce turns into the empty slot between
        // 10.5 and 12. The stored row keeps codes for class, subclass and business but names for
        // group and units.
        Assert.Equal($"Tea|K{id}|Group {id}|B{id}|Ctn {id}|Pcs {id}|24|10.5||12|SK{id}|Sub {id}",
            Db.Scalar($"SELECT concat_ws('|',item_name,item_class_code,group_name,item_business_code,distribution_unit,retail_unit,factor,imp_land_price,coalesce(ss_land_price::text,''),dist_land_price,sub_class_code,sub_class_name) FROM rinds.i_tbl_item_master WHERE item_code='7001' AND country_code='{id}'"));
        // Saving the same item code for the same country a second time is refused.
        Assert.Equal("This Item Code Already Exist", (await page.Click("btnsave", form)).Label("lblmsg"));
        var notAdmin = await (await world.SignIn(userType: "user")).Get("itemopen.aspx");
        // The text fields are filled but no class, group or unit is chosen, so a non-admin save is
        // rejected on the dropdowns.
        var filled = new Dictionary<string, string> { ["txtitemcode"] = "7002", ["txtitemname"] = "Tea", ["txtfactorcode"] = "24", ["txtimporterprice"] = "10", ["txtdistprice"] = "12", ["locationDropDownList"] = id };
        Assert.Equal("Please Select Required Field", (await notAdmin.Click("btnsave", filled)).Label("lblmsg"));
    }

    [Fact]
    public async Task DistributorListEditAndUpdate()
    {
        var world = new World();
        world.Regions();
        string imp = world.Importer(), dist = world.Dist(imp), id = world.Id;
        var page = await (await world.SignIn()).Get("dist_list.aspx");
        // Show without an importer chosen is rejected before any query.
        Assert.Equal("Plz Select Importer", (await page.Click("btnShow")).Label("lblError"));
        var list = await page.Click("btnShow", new() { ["impDropDownList"] = imp });
        // The listed row shows region and zone names rather than codes, and Y is shown as Active.
        Assert.Matches($@"{dist}\s+Dist {dist}\s+Base {dist}\s+Addr {dist}\s+Region {id}\s+Zone {id}\s+018\s+Active", list.Text);
        // Posting back to the Edit link's target loads that distributor into the edit form.
        var edit = await list.Post(new(), list.LinkTarget("Edit"));
        var fields = edit.Fields();
        Assert.Equal(($"Dist {dist}", dist, imp, $"R{id}", $"Z{id}", "Y"),
            (fields["txtName"], fields["txtdistcode"], fields["txtImpCode"], fields["rgnDropDownList"], fields["zoneDropDownList"], fields["statusDropDownList"]));
        // Region R3 has no zones, so choosing it reports "No Zone Available".
        var noZone = await edit.Choose("rgnDropDownList", $"R3{id}");
        Assert.Equal("No Zone Available", noZone.Label("lblError"));
        var region2 = await noZone.Choose("rgnDropDownList", $"R2{id}");
        // Choosing region R2 reloads the zone list with only that region's zone after the Select
        // entry.
        Assert.Equal(new[] { "Select", $"Z2{id}" }, region2.Options("zoneDropDownList").Select(o => o.Value));
        Assert.Equal("Please input Dist Name", (await region2.Click("btnEdit", new() { ["txtName"] = "" })).Label("lblError"));
        var done = await region2.Click("btnEdit", new() { ["txtName"] = "Renamed", ["txtContactNo"] = "", ["zoneDropDownList"] = $"Z2{id}", ["statusDropDownList"] = "N" });
        Assert.Equal("Update Done", done.Label("lblError"));
        // The empty contact number is stored as NULL, hence the empty slot, and status N is saved
        // as given.
        Assert.Equal($"Renamed|R2{id}|Z2{id}||N", Db.Scalar($"SELECT concat_ws('|',dist_name,region_code,zone_code,coalesce(contact_number,''),active) FROM rinds.i_tbl_dist WHERE dist_code='{dist}'"));
    }

    [Fact]
    public async Task SalesRepsAreListedEditedAndAdded()
    {
        var world = new World();
        string imp = world.Importer(), id = world.Id;
        Db.Exec($@"INSERT INTO rinds.i_tbl_base VALUES ('BS{id}','Base {id}','{imp}'); INSERT INTO rinds.i_group_name VALUES ('G{id}','Group {id}');
            INSERT INTO rinds.i_tbl_sr VALUES ('SR1{id}','Rahim','Old Base','Old Group','{imp}','SO1','Karim','Y')");
        var page = await (await world.SignIn()).Get("srUpdate.aspx");
        var shown = await page.Click("btnShow", new() { ["impDropDownList"] = imp });
        // Base and group are listed as the stored text, and status Y as Active.
        Assert.Matches($@"SR1{id}\s+Rahim\s+Old Base\s+Old Group\s+SO1\s+Karim\s+Active", shown.Text);
        var edit = await shown.Post(new(), shown.LinkTarget("Edit"));
        Assert.Equal(($"SR1{id}", "Rahim", "SO1", "Y"), (edit.Fields()["txtsrid"], edit.Fields()["txtsrname"], edit.Fields()["txtsoid"], edit.Fields()["statusDropDownList"]));
        var form = new Dictionary<string, string> { ["baseDropDownList"] = $"BS{id}", ["groupDropDownList"] = $"G{id}", ["txtsrname"] = "Rahim Uddin", ["statusDropDownList"] = "N" };
        Assert.Equal("Please Select Base", (await edit.Click("btnEdit", new(form) { ["baseDropDownList"] = "Select" })).Label("lblmsg"));
        Assert.Equal("Update Done", (await edit.Click("btnEdit", form)).Label("lblmsg"));
        // After the update, base_name and group_name hold the chosen entries' names, not their
        // codes BS and G.
        Assert.Equal($"Rahim Uddin|Base {id}|Group {id}|N", Db.Scalar($"SELECT concat_ws('|',sr_name,base_name,group_name,status) FROM rinds.i_tbl_sr WHERE sr_id='SR1{id}'"));
        // The importer is not in this form, so the new rep takes the importer chosen earlier by
        // Show.
        var added = await edit.Click("btnAddNew", new(form) { ["txtsrid"] = $"SR2{id}", ["txtsrname"] = "Jamal", ["txtsoid"] = "", ["txtsoname"] = "" });
        Assert.Equal("Add Successfully", added.Label("lblmsg"));
        // The new rep's imp_code is the importer chosen by Show.
        Assert.Equal($"Jamal|Base {id}|{imp}|N", Db.Scalar($"SELECT concat_ws('|',sr_name,base_name,imp_code,status) FROM rinds.i_tbl_sr WHERE sr_id='SR2{id}'"));

        // This importer has a rep but no base rows, so its base list offers nothing to choose.
        string baseless = world.Importer();
        Db.Exec($"INSERT INTO rinds.i_tbl_sr VALUES ('SR3{id}','Babul','B','G','{baseless}','SO','Karim','Y')");
        var fresh = await (await world.SignIn()).Get("srUpdate.aspx");
        var noBases = await fresh.Click("btnShow", new() { ["impDropDownList"] = baseless });
        // Adding a rep with no base chosen is refused.
        Assert.Equal("Please Select Base", (await noBases.Click("btnAddNew", new() { ["txtsrid"] = $"SR4{id}", ["txtsrname"] = "Jamal", ["statusDropDownList"] = "Y" })).Label("lblmsg"));
    }

    [Fact]
    public async Task SsListShowsTheImportersSs()
    {
        var world = new World();
        world.Regions();
        string imp = world.Importer(), none = world.Importer(), ss = world.Ss(imp);
        var page = await (await world.SignIn()).Get("ss_list.aspx");
        var found = await page.Click("btnSearch", new() { ["impDropDownList"] = imp });
        // The row lists the SS code, name, address lines, contact person, phone, e-mail, region
        // and zone in that order.
        Assert.Matches($@"{ss}\s+SS {ss}\s+Addr {ss}\s+A2\s+A3\s+Person\s+017\s+ss@x\s+Region {world.Id}\s+Zone {world.Id}", found.Text);
        // An importer with no SS rows gets the "No Data Available" message instead of an empty
        // list.
        Assert.Equal("No Data Available", (await page.Click("btnSearch", new() { ["impDropDownList"] = none })).Label("lblError"));
    }
}
