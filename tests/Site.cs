/*
 * Supports the tests with three pieces: direct SQL access (Db), per-test seed data (World), and an
 * HTTP client that behaves like a WebForms browser (Browser and Page). World creates its location
 * row in its constructor, and every later row it writes carries the same Id and country code, so
 * each test reads only its own data. Browser keeps the sign-in cookie across requests. Page
 * rebuilds a form's fields from the returned HTML with regular expressions and posts them back
 * with __EVENTTARGET, which is how the server tells which control raised the postback.
 */
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using Npgsql;

namespace Rinds.Tests;

/// The database the site runs on, for seeding and checking rows.
public static class Db
{
    const string ConString = "Host=127.0.0.1;Port=5432;Database=rinds;Username=rinds;Password=rinds";

    /// <summary>
    /// Each call opens and disposes its own connection. A string may hold several
    /// semicolon-separated statements, as Item and Regions pass.
    /// </summary>
    public static void Exec(string sql)
    {
        using var conn = new NpgsqlConnection(ConString);
        conn.Open();
        using var cmd = new NpgsqlCommand(sql, conn);
        cmd.ExecuteNonQuery();
    }

    /// <summary>
    /// Returns the first column of the first row as text. The result is null when there is no row,
    /// and an empty string when the value is SQL NULL, since DBNull converts to "".
    /// </summary>
    public static string Scalar(string sql)
    {
        using var conn = new NpgsqlConnection(ConString);
        conn.Open();
        using var cmd = new NpgsqlCommand(sql, conn);
        return cmd.ExecuteScalar()?.ToString();
    }
}

/// One test's own rows: a location and country whose code is unique to the test, and its users.
public sealed class World
{
    /// <summary>
    /// "t" plus eight hex digits of a new GUID, which gives each test its own location code on the
    /// shared database.
    /// </summary>
    public readonly string Id = "t" + Guid.NewGuid().ToString("N")[..8];

    public World()
    {
        // The location row goes in first, because users, importers and distributors are written
        // with this Id and its country code.
        Db.Exec($"INSERT INTO rinds.i_tbl_location VALUES ('{Id}','{Id}','C{Id}')");
    }

    public string CountryId => "C" + Id;

    /// <summary>
    /// Creates a user with a random name in this world's location and returns the name. The default
    /// password "pw" is the one SignIn uses.
    /// </summary>
    public string User(string userType = "admin", string prms = "Y", string password = "pw")
    {
        string name = "u" + Guid.NewGuid().ToString("N")[..10];
        Db.Exec($"INSERT INTO rinds.i_tbl_user VALUES ('{name}','{password}','ID{name}','{userType}','{prms}','{Id}','{CountryId}','Manager {name}')");
        return name;
    }

    int n;
    /// <summary>
    /// One counter serves every prefix, so codes never repeat within a world. For example, the
    /// first importer is I1{Id} and a distributor made next is D2{Id}.
    /// </summary>
    string Next(string prefix) => prefix + ++n + Id;

    public string Importer()
    {
        string code = Next("I");
        Db.Exec($"INSERT INTO rinds.i_tbl_importer VALUES ('{code}','Importer {code}','S{code}','Addr {code}','{Id}','{CountryId}')");
        return code;
    }

    /// An item of this world's location (class, subclass and group named after the world), priced 100/110/120.
    public string Item(string code = "1001", string name = null)
    {
        Db.Exec($@"INSERT INTO rinds.i_item_class SELECT 'K{Id}','Class{Id}' WHERE NOT EXISTS (SELECT 1 FROM rinds.i_item_class WHERE class_code='K{Id}');
            INSERT INTO rinds.i_tbl_item_master VALUES ('{code}','{name ?? "Item " + code}','K{Id}','Class{Id}','Group{Id}','B{Id}','Ctn','Pcs',12,100,110,120,'SC{Id}','Sub{Id}','{Id}')");
        return code;
    }

    /// <summary>
    /// Adds an NR stock row for the holder; the last column is written as 0.
    /// </summary>
    public void Stock(string holder, string item, int qty) =>
        Db.Exec($"INSERT INTO rinds.i_tbl_stk VALUES ('NR','{holder}','{item}',{qty},0)");

    public string Ss(string importer)
    {
        string code = Next("S");
        Db.Exec($"INSERT INTO rinds.i_tbl_ss VALUES ('{code}','SS {code}','Addr {code}','A2','A3','Person','017','ss@x','{importer}','R{Id}','Z{Id}','{Id}')");
        return code;
    }

    /// <summary>
    /// Type "D" is a plain distributor and "E" an exclusive dealer. A null ss interpolates as an
    /// empty string, so the SS column is '' rather than NULL.
    /// </summary>
    public string Dist(string importer, string type = "D", string ss = null)
    {
        string code = Next("D");
        Db.Exec($"INSERT INTO rinds.i_tbl_dist VALUES ('{code}','Dist {code}','Addr {code}','Base {code}','{type}','{importer}','{CountryId}','R{Id}','Z{Id}','018','Y','{ss}','{Id}')");
        return code;
    }

    /// Region R{Id} with zone Z{Id}, region R2{Id} with zone Z2{Id}, and region R3{Id} without zones.
    public void Regions() => Db.Exec($@"INSERT INTO rinds.i_tbl_rgnmaster VALUES ('R{Id}','Region {Id}','{CountryId}'),('R2{Id}','Region2 {Id}','{CountryId}'),('R3{Id}','Region3 {Id}','{CountryId}');
        INSERT INTO rinds.i_tbl_zonemaster VALUES ('Z{Id}','Zone {Id}','R{Id}','{CountryId}'),('Z2{Id}','Zone2 {Id}','R2{Id}','{CountryId}')");

    /// A confirmed importer out-line (as Save All leaves it) to the destination column impoutcodess, impoutcodedi or impoutimp.
    public void Out(string imp, string column, string dest, string trnno, string item, int qty, int sample, decimal cost, string udt = "2026-03-10", string refNo = null) =>
        Db.Exec($"INSERT INTO rinds.i_tbl_imptrn_out (trnid,trntype,status,impcode,{column},item_id,item_name,qty,sample_qty,landing_cost,oid,trnno,group_name,udt,ref_no) " +
                $"VALUES ('2','IO','Y','{imp}','{dest}','{item}','Item {item}',{qty},{sample},{cost},'O{trnno}{item}{++n}','{trnno}','Grp','{udt}',{(refNo == null ? "NULL" : $"'{refNo}'")})");

    /// <summary>
    /// Creates a user, signs in and requires the final URL to be /home.aspx. It returns the browser
    /// that now holds the session cookie.
    /// </summary>
    public async Task<Browser> SignIn(string userType = "admin", string prms = "Y")
    {
        var browser = new Browser();
        var page = await browser.SignIn(User(userType, prms), "pw");
        Assert.EndsWith("/home.aspx", page.Url.AbsolutePath);
        return browser;
    }
}

/// A browser over HTTP: keeps the session cookie and posts forms back as WebForms expects.
public sealed class Browser
{
    /// <summary>
    /// The site address comes from RINDS_URL, with a local default when that variable is unset.
    /// </summary>
    public static readonly Uri Site = new(Environment.GetEnvironmentVariable("RINDS_URL") ?? "http://127.0.0.1:8080/");
    /// <summary>
    /// The cookie container keeps the session cookie between requests. BaseAddress lets callers
    /// pass page paths such as "DistTI.aspx".
    /// </summary>
    readonly HttpClient http = new(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = Site };

    public async Task<Page> Get(string path) => await Read(await http.GetAsync(path));

    public async Task<Page> SignIn(string user, string password)
    {
        var page = await Get("signin.aspx");
        return await page.Click("btnsignin", new() { ["txtusername"] = user, ["txtpassword"] = password });
    }

    /// <summary>
    /// Posts the arguments as JSON to page/method and fails the test, showing the response body, on
    /// any non-success status. The result is unwrapped from the "d" property that ASP.NET wraps
    /// page-method results in.
    /// </summary>
    public async Task<JsonElement> Call(string page, string method, object args)
    {
        var body = new StringContent(JsonSerializer.Serialize(args), Encoding.UTF8, "application/json");
        var response = await http.PostAsync(page + "/" + method, body);
        string text = await response.Content.ReadAsStringAsync();
        Assert.True(response.IsSuccessStatusCode, text);
        return JsonDocument.Parse(text).RootElement.GetProperty("d");
    }

    /// A page method call's HTTP status alone, for calls the site must refuse.
    public async Task<HttpStatusCode> Status(string page, string method, object args) =>
        (await http.PostAsync(page + "/" + method, new StringContent(JsonSerializer.Serialize(args), Encoding.UTF8, "application/json"))).StatusCode;

    internal async Task<HttpResponseMessage> Send(Uri url, HttpContent content) => await http.PostAsync(url, content);

    internal async Task<Page> Read(HttpResponseMessage response)
    {
        string html = await response.Content.ReadAsStringAsync();
        Assert.True(response.IsSuccessStatusCode, html);
        // The URL is taken from the request that finally answered, so after a redirect it is the
        // redirected page. A Content-Disposition header, when present, is kept as the attachment
        // text.
        return new Page(this, response.RequestMessage.RequestUri, html, response.Content.Headers.NonValidated.TryGetValues("Content-Disposition", out var cd) ? cd.ToString() : null);
    }
}

public sealed class Page
{
    readonly Browser browser;
    public readonly Uri Url;
    public readonly string Html;

    public readonly string Attachment;

    public Page(Browser browser, Uri url, string html, string attachment = null) { this.browser = browser; Url = url; Html = html; Attachment = attachment; }

    /// <summary>
    /// Each tag is replaced by a space before entities are decoded, so table cells come out
    /// separated by whitespace, which the \s+ patterns in the tests rely on.
    /// </summary>
    public string Text => WebUtility.HtmlDecode(Regex.Replace(Html, "<[^>]+>", " "));

    /// <summary>
    /// Reads only double-quoted attributes and lower-cases their names; when a name repeats, the
    /// first value wins.
    /// </summary>
    static Dictionary<string, string> Attrs(string tag) =>
        Regex.Matches(tag, @"([\w:-]+)=""([^""]*)""").GroupBy(m => m.Groups[1].Value.ToLowerInvariant())
             .ToDictionary(g => g.Key, g => WebUtility.HtmlDecode(g.First().Groups[2].Value));

    /// The fields a browser would post: inputs, checked boxes and radios, the selected options.
    public Dictionary<string, string> Fields()
    {
        var fields = new Dictionary<string, string>();
        foreach (Match m in Regex.Matches(Html, @"<input\b[^>]*>", RegexOptions.IgnoreCase))
        {
            var a = Attrs(m.Value);
            if (!a.TryGetValue("name", out var name)) continue;
            string type = a.GetValueOrDefault("type", "text").ToLowerInvariant();
            if (type is "submit" or "button" or "image" or "file") continue;
            if (type is "radio" or "checkbox" && !a.ContainsKey("checked")) continue;
            fields[name] = a.GetValueOrDefault("value", type == "checkbox" ? "on" : "");
        }
        foreach (Match m in Regex.Matches(Html, @"<select\b([^>]*)>(.*?)</select>", RegexOptions.Singleline | RegexOptions.IgnoreCase))
        {
            var options = Regex.Matches(m.Groups[2].Value, @"<option\b[^>]*>").Select(o => Attrs(o.Value)).ToList();
            var chosen = options.FirstOrDefault(o => o.ContainsKey("selected")) ?? options.FirstOrDefault();
            if (chosen != null) fields[Attrs(m.Groups[1].Value)["name"]] = chosen.GetValueOrDefault("value", "");
        }
        return fields;
    }

    /// The options of a list, as (value, text).
    public List<(string Value, string Text)> Options(string id)
    {
        // Finds the list by its id attribute. Each option needs an explicit value attribute to be
        // picked up.
        var m = Regex.Match(Html, $@"<select\b[^>]*id=""{id}""[^>]*>(.*?)</select>", RegexOptions.Singleline);
        Assert.True(m.Success, "no list " + id);
        return Regex.Matches(m.Groups[1].Value, @"<option\b[^>]*value=""([^""]*)""[^>]*>(.*?)</option>", RegexOptions.Singleline)
                    .Select(o => (WebUtility.HtmlDecode(o.Groups[1].Value), WebUtility.HtmlDecode(o.Groups[2].Value))).ToList();
    }

    /// The text of a Label/span by id.
    public string Label(string id)
    {
        // Returns null when no span has that id, so a missing label can be told apart from an
        // empty one.
        var m = Regex.Match(Html, $@"<span\b[^>]*id=""{id}""[^>]*>(.*?)</span>", RegexOptions.Singleline);
        return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
    }

    /// Posts the form back; a file, when given, goes as multipart/form-data under the field fileField.
    public async Task<Page> Post(Dictionary<string, string> values, string eventTarget = "", string fileField = null, string fileName = "", byte[] file = null)
    {
        // Starts from what the page would post, then sets the event target and lets the given
        // values override any field of the same name.
        var fields = Fields();
        fields["__EVENTTARGET"] = eventTarget;
        fields["__EVENTARGUMENT"] = "";
        foreach (var kv in values) fields[kv.Key] = kv.Value;
        var form = Regex.Match(Html, @"<form\b[^>]*action=""([^""]*)""");
        // The form action is resolved relative to the current page URL after decoding entities
        // such as &amp;.
        var target = new Uri(Url, WebUtility.HtmlDecode(form.Groups[1].Value));
        // Without a file the form goes URL-encoded; with one it goes as multipart with the file
        // part added last.
        if (fileField == null) return await browser.Read(await browser.Send(target, new FormUrlEncodedContent(fields)));
        var multipart = new MultipartFormDataContent();
        foreach (var kv in fields) multipart.Add(new StringContent(kv.Value), kv.Key);
        var part = new ByteArrayContent(file ?? Array.Empty<byte>());
        // Name and file name are quoted by hand because the header values are written as given.
        part.Headers.ContentDisposition = new("form-data") { Name = $"\"{fileField}\"", FileName = $"\"{fileName}\"" };
        multipart.Add(part);
        return await browser.Read(await browser.Send(target, multipart));
    }

    /// The postback target of the LinkButton showing the given text.
    public string LinkTarget(string text)
    {
        // Matches the href that WebForms writes for a LinkButton: __doPostBack with HTML-encoded
        // quotes and an empty argument, followed by the link text.
        var m = Regex.Match(Html, $@"__doPostBack\(&#39;([^&]*)&#39;,&#39;&#39;\)""[^>]*>{Regex.Escape(text)}</a>");
        Assert.True(m.Success, "no link " + text);
        return m.Groups[1].Value;
    }

    /// The name of the first control whose name ends with the given suffix (a button inside a list row).
    public string NameEnding(string suffix)
    {
        // Returns the first match in document order, so in a repeated list this is the first row's
        // control.
        var m = Regex.Match(Html, $@"name=""([^""]*{Regex.Escape(suffix)})""");
        Assert.True(m.Success, "no control " + suffix);
        return m.Groups[1].Value;
    }

    /// Presses a Button (by its name), with the given field values.
    public Task<Page> Click(string button, Dictionary<string, string> values = null)
    {
        // Copies the values so the caller's dictionary, such as March, is never changed.
        var all = new Dictionary<string, string>(values ?? new());
        var tag = Regex.Match(Html, $@"<input\b[^>]*name=""{Regex.Escape(button)}""[^>]*>");
        Assert.True(tag.Success, "no button " + button);
        var a = Attrs(tag.Value);
        // An image button posts click coordinates as name.x and name.y instead of a name=value
        // pair.
        if (a.GetValueOrDefault("type") == "image") { all[button + ".x"] = "1"; all[button + ".y"] = "1"; }
        else all[button] = a.GetValueOrDefault("value", "");
        return Post(all);
    }

    /// Chooses a value in an AutoPostBack list.
    public Task<Page> Choose(string list, string value, Dictionary<string, string> values = null)
    {
        // The list's own value is set last, so it wins over a same-named entry in values. Naming
        // the list as the event target makes the server treat the post as that list's selection
        // change.
        var all = new Dictionary<string, string>(values ?? new()) { [list] = value };
        return Post(all, list);
    }
}
