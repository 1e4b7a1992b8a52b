/*
 * Browser-level checks of sign-in, the redirect for pages opened without a session, the home page
 * sales chart, the CheckUser page method, the password change flow and the retailer page opening.
 * Each test builds its own data, so tests do not share rows.
 */
namespace Rinds.Tests;

public class FoundationTests
{
    [Fact]
    public async Task SignInChecksThePassword()
    {
        var world = new World();
        string user = world.User();
        var wrong = await new Browser().SignIn(user, "nope");
        // A failed sign-in stays on signin.aspx and shows the error label instead of redirecting.
        Assert.EndsWith("/signin.aspx", wrong.Url.AbsolutePath);
        Assert.Equal("Invalid User Name or Password", wrong.Label("lblmsg"));
        var right = await new Browser().SignIn(user, "pw");
        Assert.EndsWith("/home.aspx", right.Url.AbsolutePath);
    }

    [Fact]
    public async Task PagesNeedASignIn()
    {
        var page = await new Browser().Get("changepassword.aspx");
        Assert.EndsWith("/signin.aspx", page.Url.AbsolutePath);
    }

    [Fact]
    public async Task HomeChartsThisAndLastMonthsSalesForFullRightsOnly()
    {
        var world = new World();
        string imp = "I" + world.Id;
        // The doubled quote stores the short name as O'S, so the chart must still show a name
        // containing an apostrophe.
        Db.Exec($"INSERT INTO rinds.i_tbl_importer VALUES ('{imp}','Importer {imp}','O''S{world.Id}','addr','{world.Id}','{world.CountryId}')");
        // Only the two status 'Y' rows should count: 10×250=2500 today and 4×500=2000 on the last
        // day of the previous month. The 'N' row with 99 must be left out.
        Db.Exec($@"INSERT INTO rinds.i_tbl_imptrn_out (trnid,trntype,status,impcode,qty,landing_cost,udt) VALUES
            ('2','IO','Y','{imp}',10,250,current_date),
            ('2','IO','Y','{imp}',4,500,date_trunc('month',current_date)::date - 1),
            ('2','IO','N','{imp}',99,99,current_date)");
        var home = await (await world.SignIn()).Get("home.aspx");
        Assert.Contains($"['O\\u0027S{world.Id}',2,2.5]", home.Html);
        Assert.Contains($"['O\\u0027S{world.Id}',2,]", home.Html);
        // With PRMS 'N' no chart data is written at all.
        var other = await (await world.SignIn(prms: "N")).Get("home.aspx");
        Assert.DoesNotContain("arrayToDataTable", other.Html);
    }

    [Fact]
    public async Task CheckUserReturnsTheUserType()
    {
        var browser = await new World().SignIn(userType: "user");
        Assert.Equal("user", (await browser.Call("home.aspx", "CheckUser", new { })).GetString());
        // Without a session CheckUser answers an empty string rather than failing.
        Assert.Equal("", (await new Browser().Call("home.aspx", "CheckUser", new { })).GetString());
    }

    [Fact]
    public async Task ChangePasswordThenSignInWithTheNewOne()
    {
        var world = new World();
        string user = world.User();
        var browser = new Browser();
        await browser.SignIn(user, "pw");
        var page = await browser.Get("changepassword.aspx");
        // The mismatch of new and confirmed password is reported even though the old password is
        // right.
        var mismatch = await page.Click("btnchange", new() { ["txtoldpassword"] = "pw", ["txtnewpassword"] = "a", ["txtconpassword"] = "b" });
        Assert.Equal("Password is not Match", mismatch.Label("lblmsg"));
        var wrongOld = await page.Click("btnchange", new() { ["txtoldpassword"] = "nope", ["txtnewpassword"] = "new1", ["txtconpassword"] = "new1" });
        Assert.Equal("Old Password is not Match", wrongOld.Label("lblmsg"));
        var done = await page.Click("btnchange", new() { ["txtoldpassword"] = "pw", ["txtnewpassword"] = "new1", ["txtconpassword"] = "new1" });
        Assert.Equal("Password change successfully", done.Label("lblmsg"));
        // A fresh browser proves the new password was stored, not just accepted in the session.
        Assert.EndsWith("/home.aspx", (await new Browser().SignIn(user, "new1")).Url.AbsolutePath);
    }

    [Fact]
    public async Task RetailerPageOpens()
    {
        var page = await (await new World().SignIn()).Get("RTLTI.aspx");
        Assert.Contains("<form", page.Html);
    }
}
