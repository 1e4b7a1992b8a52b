/*
 * Records outgoing stock transfers from an importer to a sub-stockist, a distributor or another
 * importer. Page_Load checks that a user is signed in and fills the importer and transaction-type
 * dropdowns. The static WebMethods serve client script: lookups return "text#code" strings, Check
 * methods return comma-joined details or "Invalid ID!", and SaveImpTO adds one transfer line and
 * adjusts the importer's 'NR' stock row. LoadDR lists lines by status, SaveY stamps every STATUS
 * 'N' line for one importer and counterparty with a batch number, and deleteTran puts stock back
 * and removes a line. Each WebMethod first calls ClsPrgWeb.CheckSignedIn, reads through an "OleDb"
 * ClsPrgWeb and writes through an "OraDb" one.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.OracleClient;
using System.Web.SessionState;
using System.Web.Services;
using System.Collections.Generic;

public partial class ImpTO : System.Web.UI.Page, IRequiresSessionState
{
    /// <summary>
    /// Instance field used only by the two dropdown loaders, which each replace it with an "OleDb"
    /// instance before querying; the static WebMethods cannot reach it and build their own locals.
    /// </summary>
    ClsPrgWeb clsWeb = new ClsPrgWeb();

    /// <summary>
    /// Page_Load copies this value into the SR_ID of the Zone it creates on each request.
    /// </summary>
    public String sr { get; set; }

    /// <summary>
    /// Doubles every apostrophe so the value can sit between single quotes in the SQL text built
    /// below; for example a'b becomes a''b. A null input returns null, and string concatenation
    /// then turns it into nothing between the quotes. Numbers are not passed through it, and the
    /// callers concatenate them directly.
    /// </summary>
    private static string SqlText(string value)
    {
        return value == null ? null : value.Replace("'", "''");
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // A missing value, the literal text "Null" and an empty string all count as not signed in.
        if (Session["username"] == null || Session["username"].ToString() == "Null" || Session["username"].ToString() == "")
        {
            // The return stops Page_Load before it reads COUNTRY_CODE and the other session values
            // that the rest of the page depends on.
            Response.Redirect("signin.aspx");
            return;
        }

        Zone obj = new Zone();

        obj.SR_ID = sr;
        // Read on every request, postbacks included, so the label always shows the session's
        // country code; ToString throws if the session has no COUNTRY_CODE.
        string t_code = Session["COUNTRY_CODE"].ToString();
        txtAreaCode.Text = t_code;

        // The dropdowns are bound only on the first request; on postbacks ViewState keeps their
        // items and the user's selection, which a rebind would reset.
        if (!IsPostBack)
        {
            Loadimpname();
            LoadTrnName();
        }
    }

    /// <summary>
    /// Fills the importer dropdown for the signed-in user's country. Any exception, including a
    /// missing USERID, USER_TYPE or PRMS session value, is caught and leaves the list unbound
    /// without a message.
    /// </summary>
    private void Loadimpname()
    {
        try
        {
            String UserID = Session["USERID"].ToString();
            String u_t = Session["USER_TYPE"].ToString();
            String PRMS = Session["PRMS"].ToString();

            string area_code = Session["COUNTRY_CODE"].ToString();

            // The join maps each importer's COUNTRY_CODE to a row in I_TBL_LOCATION, and that
            // location's COUNTRYCODE must equal the session country. The shown text is
            // "code--name", and the value is the bare IMPORTER_CODE.
            string sql = "SELECT im.IMPORTER_CODE||'--'|| im.IMPORTER_NAME AS Name,im.IMPORTER_CODE FROM \r\n" +
"RINDS.I_TBL_IMPORTER im,RINDS.I_TBL_LOCATION lc\r\n" +
"where im.COUNTRY_CODE=lc.LOCATIONCODE\r\n" +
"and lc.COUNTRYCODE='" + SqlText(area_code) + "' ORDER BY IMPORTER_CODE ASC";
            DataSet ds = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");
            ds = clsWeb.DataSetOle(sql, "Cat");

            int cnt = ds.Tables[0].Rows.Count;
            if (cnt > 0)
            {
                impDropDownList.DataSource = ds.Tables[0];
                impDropDownList.DataValueField = "IMPORTER_CODE";
                impDropDownList.DataTextField = "Name";
                impDropDownList.DataBind();

                // The "Select" entry has an empty value and is inserted after DataBind, which
                // would otherwise clear it. An empty SelectedValue therefore means no importer has
                // been chosen.
                ListItem item = new ListItem("Select", "");
                impDropDownList.Items.Insert(0, item);

            }
            else
            {
                // With no matching importers the list stays unbound and only this message is
                // shown.
                lblError.Text = "You have no assign any Importer";
            }
        }
        catch (Exception)
        {

        }
    }

    protected void impDropDownList_SelectedIndexChanged(object sender, EventArgs e)
    { 
        string ImporterIdlist = impDropDownList.SelectedValue.ToString();
    }


    /// <summary>
    /// Fills the transaction-type dropdown with TRN_ID values and TRN_NAME text in ID order.
    /// Failures are reported in lblError instead of being swallowed.
    /// </summary>
    private void LoadTrnName()
    {
        try
        {
            String sql = "SELECT TRN_ID,TRN_NAME FROM RINDS.I_TBL_TRNNAME order by TRN_ID ASC ";
            DataSet ds = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");
            ds = clsWeb.DataSetOle(sql, "Cat");

            TRNDropDownList.DataSource = ds.Tables[0];
            TRNDropDownList.DataValueField = "TRN_ID";
            TRNDropDownList.DataTextField = "TRN_NAME";
            TRNDropDownList.DataBind();
            // This overload uses "Select" as both text and value, so an unchosen list reports
            // "Select" as its SelectedValue, unlike the empty value in the importer list.
            TRNDropDownList.Items.Insert(0, "Select");
        }
        catch (Exception ex)
        {
            lblError.Text = ex.Message.ToString();
        }
    }

    protected void TRNDropDownList_SelectedIndexChanged(object sender, EventArgs e)
    {
    }

    protected void ssIDDropDownList_SelectedIndexChanged(object sender, EventArgs e)
    {
    }


    /// <summary>
    /// Autocomplete source for the counterparty box. trnno "1" searches I_TBL_SS, "2" searches
    /// active rows of I_TBL_DIST, and any other value searches importers. Both the name column and
    /// the prefix are upper-cased and the prefix is wrapped in %, so "ab" matches any name
    /// containing AB. A null prefix throws on ToUpper, and unlike CheckDist this method has no try
    /// block.
    /// </summary>
    [WebMethod(EnableSession = true)]
    public static string[] GetDist(string prefix, string impcode, string trnno, string areacode)
    {
        ClsPrgWeb.CheckSignedIn();
        ClsPrgWeb clsWeb = new ClsPrgWeb();

        string sql;

        if (trnno == "1")
        {
            sql = "select SS_CODE item_code,SS_NAME||'--'||ADDR1 item from RINDS.I_TBL_SS WHERE UPPER(SS_NAME) like '%" + SqlText(prefix.ToUpper()) + "%' and IMPORTER_CODE='" + SqlText(impcode) + "' and COUNTRY_CODE='" + SqlText(areacode) + "'";
        }
        else if (trnno == "2")
        {
            sql = "select DIST_CODE item_code,DIST_NAME||'--'||ADDR1 item from RINDS.I_TBL_DIST WHERE UPPER(DIST_NAME) like '%" + SqlText(prefix.ToUpper()) + "%' and IMPORTER_CODE='" + SqlText(impcode) + "' and COUNTRY_CODE='" + SqlText(areacode) + "' AND ACTIVE='Y'";
        }
        else
        {
            // The importer search is limited only by country, and impcode is not used in this
            // branch.
            sql = "select IMPORTER_CODE item_code,IMPORTER_NAME||'--'||ADDR1 item from RINDS.I_TBL_IMPORTER WHERE UPPER(IMPORTER_NAME) like '%" + SqlText(prefix.ToUpper()) + "%' and COUNTRY_CODE='" + SqlText(areacode) + "'";

        }


        DataSet ds = new DataSet();
        clsWeb = new ClsPrgWeb("OleDb");
        ds = clsWeb.DataSetOle(sql, "Cat");

        List<string> dname = new List<string>();

        DataTable dt = ds.Tables[0];
        foreach (DataRow dr in dt.Rows)
        {
            // Each entry is the display text, then '#', then the code; for example "Alpha--Main
            // Rd#S01". A DBNull column formats as empty text.
            dname.Add(string.Format("{0}#{1}", dr["item"], dr["item_code"]));
        }
        return dname.ToArray();
    }

    /// <summary>
    /// Validates a typed counterparty code with an exact match on the same three tables and branch
    /// rules as GetDist. It returns "code,address" for the first row or "Invalid ID!" when nothing
    /// matches. If an exception occurs it returns the empty string it started with.
    /// </summary>
    [WebMethod(EnableSession = true)]
    public static string CheckDist(string Distid, string impcode, string trnno, string areacode)
    {
        ClsPrgWeb.CheckSignedIn();
        string dname = "";
        try
        {
            ClsPrgWeb clsWeb = new ClsPrgWeb();
            string sql = "";

            if (trnno == "1")
            {
                sql = "select SS_CODE dcode,SS_NAME dname,ADDR1 addr1 from RINDS.I_TBL_SS where SS_CODE='" + SqlText(Distid) + "' and IMPORTER_CODE='" + SqlText(impcode) + "' and COUNTRY_CODE='" + SqlText(areacode) + "'";
            }
            else if (trnno == "2")
            {
                sql = "select DIST_CODE dcode,DIST_NAME dname,ADDR1 addr1 from RINDS.I_TBL_DIST where DIST_CODE='" + SqlText(Distid) + "' and IMPORTER_CODE='" + SqlText(impcode) + "' and COUNTRY_CODE='" + SqlText(areacode) + "' AND ACTIVE='Y'";
            }
            else
            {
                sql = "select IMPORTER_CODE dcode,IMPORTER_NAME dname,ADDR1 addr1 from RINDS.I_TBL_IMPORTER where IMPORTER_CODE='" + SqlText(Distid) + "' and COUNTRY_CODE='" + SqlText(areacode) + "'";            
            }

            DataSet ds = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");
            ds = clsWeb.DataSetOle(sql, "Cat");

            int cnt = ds.Tables[0].Rows.Count;
            if (cnt > 0)
            {
                string dcode = ds.Tables[0].Rows[0]["dcode"].ToString();
                string addr1 = ds.Tables[0].Rows[0]["addr1"].ToString();
                // Adding the char ',' to a string concatenates it as text, so code S01 with
                // address Main Rd gives "S01,Main Rd".
                dname = dcode + ',' + addr1;
            }

            else
            {
                dname = "Invalid ID!";
            }
        }
        catch (Exception)
        {
        }
        return dname;
    }


    /// <summary>
    /// Item autocomplete by code. The prefix arrives as an int and is concatenated unquoted into a
    /// starts-with pattern, so 12 becomes '12%'. Leading zeros cannot survive the int, so a typed
    /// "012" searches '12%'.
    /// </summary>
    [WebMethod(EnableSession = true)]
    public static string[] GetItems(int prefix, string areacode)
    {
        ClsPrgWeb.CheckSignedIn();
        ClsPrgWeb clsWeb = new ClsPrgWeb();
        string sql = "select item_code||'--'||ITEM_NAME as item, item_code from RINDS.I_TBL_ITEM_MASTER WHERE item_code like '" + prefix + "%' and COUNTRY_CODE='" + SqlText(areacode) + "'";

        DataSet ds = new DataSet();
        clsWeb = new ClsPrgWeb("OleDb");
        ds = clsWeb.DataSetOle(sql, "Cat");

        List<string> dname = new List<string>();

        DataTable dt = ds.Tables[0];
        foreach (DataRow dr in dt.Rows)
        {
            dname.Add(string.Format("{0}#{1}", dr["item"], dr["item_code"]));
        }
        return dname.ToArray();
    }

    [WebMethod(EnableSession = true)]
    public static string[] GetItemsName(string prefix, string areacode)
    {
        ClsPrgWeb.CheckSignedIn();
        ClsPrgWeb clsWeb = new ClsPrgWeb();
        // Unlike GetDist, this name search is starts-with only because there is no leading %: "pa"
        // matches "PAINT" but not "SPARE".
        string sql = "select item_code||'--'||ITEM_NAME as item, item_code from RINDS.I_TBL_ITEM_MASTER WHERE UPPER(ITEM_NAME) like '" + SqlText(prefix.ToUpper()) + "%' and COUNTRY_CODE='" + SqlText(areacode) + "'";

        DataSet ds = new DataSet();
        clsWeb = new ClsPrgWeb("OleDb");
        ds = clsWeb.DataSetOle(sql, "Cat");

        List<string> dname = new List<string>();

        DataTable dt = ds.Tables[0];
        foreach (DataRow dr in dt.Rows)
        {
            dname.Add(string.Format("{0}#{1}", dr["item"], dr["item_code"]));
        }
        return dname.ToArray();
    }


    /// <summary>
    /// Looks up one item for the chosen transaction type. trnno picks the price column: "1" reads
    /// SS_LAND_PRICE, "2" reads DIST_LAND_PRICE and "3" reads IMP_LAND_PRICE; any other value
    /// returns "". The item must also join to I_ITEM_CLASS, or the result is "Invalid ID!". The
    /// result is nine comma-separated fields: code, name, "F: factor", price, "Stock :", quantity,
    /// class, sub-class and group.
    /// </summary>
    [WebMethod(EnableSession = true)]
    public static string CheckItem(string itemid, string trnno, string impcode, string areacode)
    {
        ClsPrgWeb.CheckSignedIn();
        string dname = "";
        // If an exception occurs, nothing after it is assigned and the caller receives "".
        DataSet ds = new DataSet();
        try
        {
            
                ClsPrgWeb clsWeb = new ClsPrgWeb();
                if (trnno == "1")
                {
                    string sql = "SELECT im.item_code, im.item_name, im.factor, im.SS_LAND_PRICE, im.sub_class_name, im.group_name, ic.CLASS_NAME FROM " +
                        "rinds.i_tbl_item_master im, rinds.I_ITEM_CLASS ic WHERE im.item_code = '" + SqlText(itemid) + "' AND im.country_code = '" + SqlText(areacode) + "' and im.ITEM_CLASS_CODE=ic.CLASS_CODE";

                    clsWeb = new ClsPrgWeb("OleDb");
                    ds = clsWeb.DataSetOle(sql, "Cat");

                    int cnt = ds.Tables[0].Rows.Count;
                    if (cnt > 0)
                    {
                        string itemcode = ds.Tables[0].Rows[0]["ITEM_CODE"].ToString();
                        string itemname = ds.Tables[0].Rows[0]["ITEM_NAME"].ToString();
                        string itmFactor = ds.Tables[0].Rows[0]["FACTOR"].ToString();
                        double price = Convert.ToDouble(ds.Tables[0].Rows[0]["SS_LAND_PRICE"].ToString());
                    string itemclass = ds.Tables[0].Rows[0]["CLASS_NAME"].ToString();
                    string SUB_CLASS_NAME = ds.Tables[0].Rows[0]["SUB_CLASS_NAME"].ToString();
                    string GROUP_NAME = ds.Tables[0].Rows[0]["GROUP_NAME"].ToString();

                    // The stock lookup filters by importer and item only, with no TRNTYPE
                    // condition, and the first returned row's QTY is shown.
                    string stksql = "SELECT QTY FROM RINDS.I_TBL_STK WHERE IMPCODE='" + SqlText(impcode) + "' AND ITEM_ID='" + SqlText(itemid) + "'";

                        DataSet stkds = new DataSet();
                        clsWeb = new ClsPrgWeb("OleDb");
                        stkds = clsWeb.DataSetOle(stksql, "Cat");
                    int stkcnt = stkds.Tables[0].Rows.Count;
                    if (stkcnt > 0)
                    {
                        string stkmsg = "Stock :";
                        string itemstk = stkds.Tables[0].Rows[0]["QTY"].ToString();

                        // Example result: "A10,Paint,F: 12,250,Stock
                        // :,40,Finished,Interior,Decor". A comma inside any field would shift the
                        // positions of the later fields.
                        dname = itemcode + "," + itemname + ",F: " + itmFactor + "," + price + "," + stkmsg + "," + itemstk + "," + itemclass + "," + SUB_CLASS_NAME + "," + GROUP_NAME;
                    }
                    else
                    {
                        string stkmsg = "Stock :";
                        // When the importer has no stock row for the item, the quantity shown is
                        // 0.
                        int itemstk = 0;

                        dname = itemcode + "," + itemname + ",F: " + itmFactor + "," + price + "," + stkmsg + "," + itemstk + "," + itemclass + "," + SUB_CLASS_NAME + "," + GROUP_NAME;
                    }
                }
                else
                {
                        dname = "Invalid ID!";
                }
            }
            else if (trnno == "2")
            {
                    // Same steps as the "1" branch, but the price comes from DIST_LAND_PRICE.
                    string sql = "SELECT im.item_code, im.item_name, im.factor, im.dist_land_price, im.sub_class_name, im.group_name, ic.CLASS_NAME FROM " +
                        "rinds.i_tbl_item_master im, rinds.I_ITEM_CLASS ic WHERE im.item_code = '" + SqlText(itemid) + "' AND im.country_code = '" + SqlText(areacode) + "' and im.ITEM_CLASS_CODE=ic.CLASS_CODE";

                    clsWeb = new ClsPrgWeb("OleDb");
                    ds = clsWeb.DataSetOle(sql, "Cat");

                    int cnt = ds.Tables[0].Rows.Count;
                    if (cnt > 0)
                    {
                        string itemcode = ds.Tables[0].Rows[0]["ITEM_CODE"].ToString();
                        string itemname = ds.Tables[0].Rows[0]["ITEM_NAME"].ToString();
                        string itmFactor = ds.Tables[0].Rows[0]["FACTOR"].ToString();
                        double price = Convert.ToDouble(ds.Tables[0].Rows[0]["DIST_LAND_PRICE"].ToString());
                    string itemclass = ds.Tables[0].Rows[0]["CLASS_NAME"].ToString();
                    string SUB_CLASS_NAME = ds.Tables[0].Rows[0]["SUB_CLASS_NAME"].ToString();
                    string GROUP_NAME = ds.Tables[0].Rows[0]["GROUP_NAME"].ToString();

                    string stksql = "SELECT QTY FROM RINDS.I_TBL_STK WHERE IMPCODE='" + SqlText(impcode) + "' AND ITEM_ID='" + SqlText(itemid) + "'";

                    DataSet stkds = new DataSet();
                    clsWeb = new ClsPrgWeb("OleDb");
                    stkds = clsWeb.DataSetOle(stksql, "Cat");
                    int stkcnt = stkds.Tables[0].Rows.Count;
                    if (stkcnt > 0)
                    {
                        string stkmsg = "Stock :";
                        string itemstk = stkds.Tables[0].Rows[0]["QTY"].ToString();

                        dname = itemcode + "," + itemname + ",F: " + itmFactor + "," + price + "," + stkmsg + "," + itemstk + "," + itemclass + "," + SUB_CLASS_NAME + "," + GROUP_NAME;
                    }
                    else
                    {
                        string stkmsg = "Stock :";
                        int itemstk = 0;

                        dname = itemcode + "," + itemname + ",F: " + itmFactor + "," + price + "," + stkmsg + "," + itemstk + "," + itemclass + "," + SUB_CLASS_NAME + "," + GROUP_NAME;
                    }
                }
                else
                {
                        dname = "Invalid ID!";
                }
            }
            else if (trnno == "3")
                {
                    // Same steps as the other branches, but the price comes from IMP_LAND_PRICE.
                    string sql = "SELECT im.item_code, im.item_name, im.factor, im.IMP_LAND_PRICE, im.sub_class_name, im.group_name, ic.CLASS_NAME FROM " +
                        "rinds.i_tbl_item_master im, rinds.I_ITEM_CLASS ic WHERE im.item_code = '" + SqlText(itemid) + "' AND im.country_code = '" + SqlText(areacode) + "' and im.ITEM_CLASS_CODE=ic.CLASS_CODE";

                    clsWeb = new ClsPrgWeb("OleDb");
                    ds = clsWeb.DataSetOle(sql, "Cat");

                    int cnt = ds.Tables[0].Rows.Count;
                    if (cnt > 0)
                    {
                        string itemcode = ds.Tables[0].Rows[0]["ITEM_CODE"].ToString();
                        string itemname = ds.Tables[0].Rows[0]["ITEM_NAME"].ToString();
                        string itmFactor = ds.Tables[0].Rows[0]["FACTOR"].ToString();
                        double price = Convert.ToDouble(ds.Tables[0].Rows[0]["IMP_LAND_PRICE"].ToString());
                    string itemclass = ds.Tables[0].Rows[0]["CLASS_NAME"].ToString();
                    string SUB_CLASS_NAME = ds.Tables[0].Rows[0]["SUB_CLASS_NAME"].ToString();
                    string GROUP_NAME = ds.Tables[0].Rows[0]["GROUP_NAME"].ToString();

                    string stksql = "SELECT QTY FROM RINDS.I_TBL_STK WHERE IMPCODE='" + SqlText(impcode) + "' AND ITEM_ID='" + SqlText(itemid) + "'";

                    DataSet stkds = new DataSet();
                    clsWeb = new ClsPrgWeb("OleDb");
                    stkds = clsWeb.DataSetOle(stksql, "Cat");
                    int stkcnt = stkds.Tables[0].Rows.Count;
                    if (stkcnt > 0)
                    {
                        string stkmsg = "Stock :";
                        string itemstk = stkds.Tables[0].Rows[0]["QTY"].ToString();

                        dname = itemcode + "," + itemname + ",F: " + itmFactor + "," + price + "," + stkmsg + "," + itemstk + "," + itemclass + "," + SUB_CLASS_NAME + "," + GROUP_NAME;
                    }
                    else
                    {
                        string stkmsg = "Stock :";
                        int itemstk = 0;

                        dname = itemcode + "," + itemname + ",F: " + itmFactor + "," + price + "," + stkmsg + "," + itemstk + "," + itemclass + "," + SUB_CLASS_NAME + "," + GROUP_NAME;
                    }
                }
                else
                {
                        dname = "Invalid ID!";
                }
            }
        }
        catch (Exception)
        {

        }
        return dname;
    }

    /// <summary>
    /// Compares a requested quantity with the stock figure. An empty string means the request fits,
    /// and "Stock Exist" means it exceeds stock. For example, stock 10 with quantity 12 gives
    /// "Stock Exist", while quantity 10 gives "". Text that Convert.ToDecimal cannot parse is
    /// caught and also returns "".
    /// </summary>
    [WebMethod(EnableSession = true)]
    public static string CheckQty(string itemstk, string itemqty)
    {
        ClsPrgWeb.CheckSignedIn();
        string chkstk = "";
        try
        {
            decimal itemquantity = Convert.ToDecimal(itemqty);
            decimal stkitemqty = Convert.ToDecimal(itemstk);
            if (itemquantity <= stkitemqty)
            {
                chkstk = "";
            }
            else
            {
                chkstk = "Stock Exist";
            }
        }
        catch (Exception)
        {
        }
        return chkstk;
    }


    /// <summary>
    /// Adds one outgoing line and adjusts stock. The line is rejected when itemname equals "Invalid
    /// ID!", which is CheckItem's failure text. A blank sample quantity becomes "0". trnname
    /// chooses the counterparty column: IMPOUTCODESS for "1", IMPOUTCODEDI for "2" and IMPOUTIMP
    /// otherwise. A non-empty trndate is stored in UDT. The insert and the stock command go to
    /// ExecuteCmdList together in one list. Any exception's message is returned as the result.
    /// </summary>
    [WebMethod(EnableSession = true)]
    public static string SaveImpTO(string trnname, string importercode, string impoutssid, string itemid, string itemname, string qty, string sam_qty, string landingprice, string itemclass, string itemsubclass, string trndate, string itemgroup)
    {
        ClsPrgWeb.CheckSignedIn();
        string sucsMsg = "";
        try
        {
            if (itemname == "Invalid ID!")
            {
                sucsMsg = "Input Valid Item ID!";
            }
            else
            {
                if (sam_qty == "")
                {
                    sam_qty = "0";
                }

                //random number
                Random iovr = new Random(Guid.NewGuid().GetHashCode());
                // Random.Next excludes its upper bound, so the number is between 100001 and
                // 999998.
                string numrndio = iovr.Next(100001, 999999).ToString();

                //get date value
                string valuedayio = DateTime.Now.Day.ToString();
                string valuemntio = DateTime.Now.Month.ToString();
                string valueyrio = DateTime.Now.Year.ToString();
                string valuehrio = DateTime.Now.Hour.ToString();
                string valueminio = DateTime.Now.Minute.ToString();
                string valuesecio = DateTime.Now.Second.ToString();

                // The six-digit random number is followed by year, month, day, hour, minute and
                // second with no zero padding, so the length of the ID varies between calls. It is
                // stored as OID, which LoadDR returns and deleteTran uses to find the line.
                string IOID = numrndio + valueyrio + valuemntio + valuedayio + valuehrio + valueminio + valuesecio;
                // TRNTYPE 'IO' is the value that LoadDR and SaveY filter on.
                string IO = "IO";

                ClsPrgWeb clsWeb = new ClsPrgWeb();
                ArrayList artoovr = new ArrayList();

                // With no date given, the UDT column is left out of the insert, and the database
                // supplies whatever it holds for UDT.
                if (trndate == "")
                {
                    if (trnname == "1")
                    {
                        string coltoovr = "INSERT INTO RINDS.I_TBL_IMPTRN_OUT(TRNID,IMPCODE,IMPOUTCODESS,ITEM_ID,ITEM_NAME,QTY,LANDING_COST,OID,SAMPLE_QTY,ITEM_CLASS,SUB_CLASS,TRNTYPE,GROUP_NAME)\r\n" +
                            "                                                       VALUES('" + SqlText(trnname) + "','" + SqlText(importercode) + "','" + SqlText(impoutssid) + "','" + SqlText(itemid) + "','" + SqlText(itemname) + "','" + SqlText(qty) + "','" + SqlText(landingprice) + "','" + IOID + "','" + SqlText(sam_qty) + "','" + SqlText(itemclass) + "','" + SqlText(itemsubclass) + "','" + IO + "','" + SqlText(itemgroup) + "')";
                        artoovr.Add(coltoovr);
                    }
                    else if (trnname == "2")
                    {
                        string coltoovr = "INSERT INTO RINDS.I_TBL_IMPTRN_OUT(TRNID,IMPCODE,IMPOUTCODEDI,ITEM_ID,ITEM_NAME,QTY,LANDING_COST,OID,SAMPLE_QTY,ITEM_CLASS,SUB_CLASS,TRNTYPE,GROUP_NAME)\r\n" +
                            "                                                       VALUES('" + SqlText(trnname) + "','" + SqlText(importercode) + "','" + SqlText(impoutssid) + "','" + SqlText(itemid) + "','" + SqlText(itemname) + "','" + SqlText(qty) + "','" + SqlText(landingprice) + "','" + IOID + "','" + SqlText(sam_qty) + "','" + SqlText(itemclass) + "','" + SqlText(itemsubclass) + "','" + IO + "','" + SqlText(itemgroup) + "')";
                        artoovr.Add(coltoovr);
                    }
                    else
                    {
                        string coltoovr = "INSERT INTO RINDS.I_TBL_IMPTRN_OUT(TRNID,IMPCODE,IMPOUTIMP,ITEM_ID,ITEM_NAME,QTY,LANDING_COST,OID,SAMPLE_QTY,ITEM_CLASS,SUB_CLASS,TRNTYPE,GROUP_NAME)\r\n" +
                            "                                                       VALUES('" + SqlText(trnname) + "','" + SqlText(importercode) + "','" + SqlText(impoutssid) + "','" + SqlText(itemid) + "','" + SqlText(itemname) + "','" + SqlText(qty) + "','" + SqlText(landingprice) + "','" + IOID + "','" + SqlText(sam_qty) + "','" + SqlText(itemclass) + "','" + SqlText(itemsubclass) + "','" + IO + "','" + SqlText(itemgroup) + "')";
                        artoovr.Add(coltoovr);
                    }

                }
                else
                {
                    if (trnname == "1")
                    {
                        // TO_DATE expects the date in DD/MM/YYYY form, for example 05/03 followed
                        // by the year. Any other format makes the command fail when it is
                        // executed.
                        string coltoovr = "INSERT INTO RINDS.I_TBL_IMPTRN_OUT(TRNID,IMPCODE,IMPOUTCODESS,ITEM_ID,ITEM_NAME,QTY,LANDING_COST,OID,SAMPLE_QTY,ITEM_CLASS,SUB_CLASS,TRNTYPE,UDT,GROUP_NAME)\r\n" +
                            "                                                       VALUES('" + SqlText(trnname) + "','" + SqlText(importercode) + "','" + SqlText(impoutssid) + "','" + SqlText(itemid) + "','" + SqlText(itemname) + "','" + SqlText(qty) + "','" + SqlText(landingprice) + "','" + IOID + "','" + SqlText(sam_qty) + "','" + SqlText(itemclass) + "','" + SqlText(itemsubclass) + "','" + IO + "',TO_DATE('" + SqlText(trndate) + "','DD/MM/YYYY'),'" + SqlText(itemgroup) + "')";
                        artoovr.Add(coltoovr);
                    }
                    else if (trnname == "2")
                    {
                        string coltoovr = "INSERT INTO RINDS.I_TBL_IMPTRN_OUT(TRNID,IMPCODE,IMPOUTCODEDI,ITEM_ID,ITEM_NAME,QTY,LANDING_COST,OID,SAMPLE_QTY,ITEM_CLASS,SUB_CLASS,TRNTYPE,UDT,GROUP_NAME)\r\n" +
                            "                                                       VALUES('" + SqlText(trnname) + "','" + SqlText(importercode) + "','" + SqlText(impoutssid) + "','" + SqlText(itemid) + "','" + SqlText(itemname) + "','" + SqlText(qty) + "','" + SqlText(landingprice) + "','" + IOID + "','" + SqlText(sam_qty) + "','" + SqlText(itemclass) + "','" + SqlText(itemsubclass) + "','" + IO + "',TO_DATE('" + SqlText(trndate) + "','DD/MM/YYYY'),'" + SqlText(itemgroup) + "')";
                        artoovr.Add(coltoovr);
                    }
                    else
                    {
                        string coltoovr = "INSERT INTO RINDS.I_TBL_IMPTRN_OUT(TRNID,IMPCODE,IMPOUTIMP,ITEM_ID,ITEM_NAME,QTY,LANDING_COST,OID,SAMPLE_QTY,ITEM_CLASS,SUB_CLASS,TRNTYPE,UDT,GROUP_NAME)\r\n" +
                            "                                                       VALUES('" + SqlText(trnname) + "','" + SqlText(importercode) + "','" + SqlText(impoutssid) + "','" + SqlText(itemid) + "','" + SqlText(itemname) + "','" + SqlText(qty) + "','" + SqlText(landingprice) + "','" + IOID + "','" + SqlText(sam_qty) + "','" + SqlText(itemclass) + "','" + SqlText(itemsubclass) + "','" + IO + "',TO_DATE('" + SqlText(trndate) + "','DD/MM/YYYY'),'" + SqlText(itemgroup) + "')";
                        artoovr.Add(coltoovr);
                    }
                }


                // Every branch above adds exactly one insert, so the list holds one command at
                // this point.
                if (artoovr.Count > 0)
                {
                    //get stock from data
                    string qtyOutSql = "SELECT QTY FROM RINDS.I_TBL_STK WHERE TRNTYPE='NR' AND IMPCODE='" + SqlText(importercode) + "' AND ITEM_ID='" + SqlText(itemid) + "'";
                    DataSet outstkDS = new DataSet();

                    clsWeb = new ClsPrgWeb("OleDb");
                    outstkDS = clsWeb.DataSetOle(qtyOutSql, "Cat");

                    int rowIO = outstkDS.Tables[0].Rows.Count;

                    //update stock
                    if (rowIO > 0)
                    {
                        // Convert.ToInt32 throws on fractional or blank quantities such as "2.5".
                        // The exception is caught and its message returned before anything has
                        // been executed.
                        int outstkqty = Convert.ToInt32(outstkDS.Tables[0].Rows[0]["QTY"].ToString());
                        int newstkqty = Convert.ToInt32(qty) + Convert.ToInt32(sam_qty);
                        int outnewstkqty = outstkqty - newstkqty;
                        decimal ioDBlndprice = Convert.ToDecimal(landingprice);

                        // The subtraction is written as QTY=QTY-n, so the database applies it to
                        // its current value instead of the figure read above; quantity 5 plus
                        // sample 2 gives QTY=QTY-7.
                        string colpoutstk = "update RINDS.I_TBL_STK set QTY=QTY-" + newstkqty + " WHERE TRNTYPE='NR' AND IMPCODE='" + SqlText(importercode) + "' AND ITEM_ID='" + SqlText(itemid) + "'";
                        artoovr.Add(colpoutstk);
                        if (artoovr.Count > 0)
                        {
                            clsWeb = new ClsPrgWeb("OraDb");
                            // The insert and the stock update are run in one call, in that order.
                            sucsMsg = clsWeb.ExecuteCmdList(artoovr);
                        }
                    }
                    else
                    {
                        int newstkqty = Convert.ToInt32(qty) + Convert.ToInt32(sam_qty);
                        // With no 'NR' stock row for the item, a new row is inserted holding the
                        // negated quantity; for example, sending 7 out creates a row with QTY -7.
                        string colpoutstk = "insert into RINDS.I_TBL_STK(TRNTYPE,IMPCODE,ITEM_ID,QTY) values('NR','" + SqlText(importercode) + "','" + SqlText(itemid) + "','" + -newstkqty + "')";
                        artoovr.Add(colpoutstk);
                        if (artoovr.Count > 0)
                        {
                            clsWeb = new ClsPrgWeb("OraDb");
                            sucsMsg = clsWeb.ExecuteCmdList(artoovr);
                        }
                    }

                    // Only the exact text "commit_executed" is turned into the success message;
                    // any other text from ExecuteCmdList is returned unchanged.
                    if (sucsMsg == "commit_executed") sucsMsg = "Add Successful!";
                }
                else
                {
                    sucsMsg = "Error!";
                }
            }
        }
        catch (Exception ex) { sucsMsg = ex.Message; }
        return sucsMsg;
    }

    /// <summary>
    /// Lists 'IO' lines for one importer and one counterparty with the given status, newest edate
    /// first. trnno picks the counterparty column the same way SaveImpTO chose it on insert. An
    /// exception returns whatever lines were added before it, possibly none.
    /// </summary>
    [WebMethod(EnableSession = true)]
    public static List<Zone> LoadDR(string importercode, string impoutdistid, string status, string trnno)
    {
        ClsPrgWeb.CheckSignedIn();
        List<Zone> ioItemList = new List<Zone>();
        Zone z = null;
        try
        {
            ClsPrgWeb clsWeb = new ClsPrgWeb();
            DataSet ds = new DataSet();

            if (trnno == "1")
            {
                string ssSql = "SELECT OID,ITEM_ID,ITEM_NAME,QTY,SAMPLE_QTY,LANDING_COST FROM RINDS.I_TBL_IMPTRN_OUT WHERE TRNTYPE='IO' AND IMPCODE='" + SqlText(importercode) +
                    "' AND IMPOUTCODESS='" + SqlText(impoutdistid) + "' AND STATUS='" + SqlText(status) + "' ORDER BY edate DESC";
                clsWeb = new ClsPrgWeb("OleDb");
                ds = clsWeb.DataSetOle(ssSql, "Cat");
            }
            else if (trnno == "2")
            {
                string diSql = "SELECT OID,ITEM_ID,ITEM_NAME,QTY,SAMPLE_QTY,LANDING_COST FROM RINDS.I_TBL_IMPTRN_OUT WHERE TRNTYPE='IO' AND IMPCODE='" + SqlText(importercode) +
                    "' AND IMPOUTCODEDI='" + SqlText(impoutdistid) + "' AND STATUS='" + SqlText(status) + "' ORDER BY edate DESC";
                clsWeb = new ClsPrgWeb("OleDb");
                ds = clsWeb.DataSetOle(diSql, "Cat");
            }
            else
            {
                string impSql = "SELECT OID,ITEM_ID,ITEM_NAME,QTY,SAMPLE_QTY,LANDING_COST FROM RINDS.I_TBL_IMPTRN_OUT WHERE TRNTYPE='IO' AND IMPCODE='" + SqlText(importercode) +
                    "' AND IMPOUTIMP='" + SqlText(impoutdistid) + "' AND STATUS='" + SqlText(status) + "' ORDER BY edate DESC";
                clsWeb = new ClsPrgWeb("OleDb");
                ds = clsWeb.DataSetOle(impSql, "Cat");
            }

            int ioCnt = ds.Tables[0].Rows.Count;
            if (ioCnt > 0)
            {
                for (int i = 0; i < ioCnt; i++)
                {
                    z = new Zone();
                    z.OID = ds.Tables[0].Rows[i]["OID"].ToString();
                    z.ITEM_ID = ds.Tables[0].Rows[i]["ITEM_ID"].ToString();
                    z.ITEM_NAME = ds.Tables[0].Rows[i]["ITEM_NAME"].ToString();
                    z.QTY = ds.Tables[0].Rows[i]["QTY"].ToString();
                    z.SAM_QTY = ds.Tables[0].Rows[i]["SAMPLE_QTY"].ToString();
                    z.LANDING_COST = ds.Tables[0].Rows[i]["LANDING_COST"].ToString();
                    ioItemList.Add(z);
                }
            }
        }
        catch (Exception)
        {
        }
        // ToList returns a new list holding the same Zone objects.
        return ioItemList.ToList();
    }


    /// <summary>
    /// Confirms every pending line for one importer and counterparty. All lines with STATUS 'N' and
    /// matching TRNID are set to 'Y' and given the same batch number and reference. Only
    /// transaction type "2" also receives an invoice number. The success message, including the
    /// batch number, is set after ExecuteCmdList returns, without looking at its result. An
    /// exception returns "".
    /// </summary>
    [WebMethod(EnableSession = true)]
    public static string SaveY(string trnname, string importercode, string impoutdistid, string RefNo)
    {
        ClsPrgWeb.CheckSignedIn();
        string loadmessage = "";
        try
        {
            Random iovr = new Random(Guid.NewGuid().GetHashCode());
            string numrndio = iovr.Next(100001, 999999).ToString();

            string valuedayio = DateTime.Now.Day.ToString();
            string valuemntio = DateTime.Now.Month.ToString();
            string valueyrio = DateTime.Now.Year.ToString();
            string valuehrio = DateTime.Now.Hour.ToString();
            string valueminio = DateTime.Now.Minute.ToString();
            string valuesecio = DateTime.Now.Second.ToString();

            // The batch number is built the same way as the OID in SaveImpTO: a random six-digit
            // number followed by unpadded date and time parts.
            string TRNNO = numrndio + valueyrio + valuemntio + valuedayio + valuehrio + valueminio + valuesecio;

            ClsPrgWeb clsWeb = new ClsPrgWeb();
            ArrayList arpio = new ArrayList();

            //for invnoo
            int invno;
            string invnoSql = "SELECT count(INVNO) cl FROM RINDS.I_TBL_IMPTRN_OUT WHERE IMPCODE='" + SqlText(importercode) + "'";
            DataSet invnoDS = new DataSet();

            clsWeb = new ClsPrgWeb("OleDb");
            invnoDS = clsWeb.DataSetOle(invnoSql, "Cat");

            // COUNT(INVNO) counts only rows whose INVNO is not null, so an importer with no
            // invoiced lines starts at 1001.
            int invcnt = Convert.ToInt32(invnoDS.Tables[0].Rows[0]["cl"].ToString());

            if (invcnt == 0)
            {
                invno = 1001;
            }
            else
            {
                string invidSql = "SELECT MAX(INVNO) IVN FROM RINDS.I_TBL_IMPTRN_OUT WHERE IMPCODE='" + SqlText(importercode) + "'";
                DataSet invidDS = new DataSet();

                clsWeb = new ClsPrgWeb("OleDb");
                invidDS = clsWeb.DataSetOle(invidSql, "Cat");
                int invidcnt = invidDS.Tables[0].Rows.Count;

                if (invidcnt > 0)
                {
                    // The next invoice number is the importer's highest so far plus one; if 1001
                    // and 1002 exist, this gives 1003.
                    invno = Convert.ToInt32(invidDS.Tables[0].Rows[0]["IVN"].ToString()) + 1;
                }
                else
                {
                    invno = 1001;
                }
            }

            if (trnname == "1")
            {
                string colpio = "update RINDS.I_TBL_IMPTRN_OUT set STATUS='Y',TRNNO='" + TRNNO + "',REF_NO='" + SqlText(RefNo) + "' WHERE TRNID='" + SqlText(trnname) + "' AND STATUS='N' AND IMPCODE='" + SqlText(importercode) + "' AND IMPOUTCODESS='" + SqlText(impoutdistid) + "' AND TRNTYPE='IO' ";
                arpio.Add(colpio);
            }
            else if (trnname == "2")
            {
                // Every line confirmed in this call receives the same invoice number.
                string colpio = "update RINDS.I_TBL_IMPTRN_OUT set STATUS='Y',TRNNO='" + TRNNO + "',REF_NO='" + SqlText(RefNo) + "', INVNO='" + invno + "' WHERE TRNID='" + SqlText(trnname) + "' AND STATUS='N' AND IMPCODE='" + SqlText(importercode) + "' AND IMPOUTCODEDI='" + SqlText(impoutdistid) + "' AND TRNTYPE='IO'";
                arpio.Add(colpio);
            }
            else
            {
                string colpio = "update RINDS.I_TBL_IMPTRN_OUT set STATUS='Y',TRNNO='" + TRNNO + "',REF_NO='" + SqlText(RefNo) + "' WHERE TRNID='" + SqlText(trnname) + "' AND STATUS='N' AND IMPCODE='" + SqlText(importercode) + "' AND IMPOUTIMP='" + SqlText(impoutdistid) + "' AND TRNTYPE='IO' ";
                arpio.Add(colpio);
            }



            if (arpio.Count > 0)
            {
                clsWeb = new ClsPrgWeb("OraDb");
                clsWeb.ExecuteCmdList(arpio);

                loadmessage = " Save All Successful! TRN-OUT-NO is " + TRNNO;
            }
        }
        catch (Exception) { }
        return loadmessage;
    }


    /// <summary>
    /// Removes one outgoing line by its OID. QTY plus SAMPLE_QTY is added back to the importer's
    /// 'NR' stock row, then the line is deleted. If either the line or the stock row is missing,
    /// nothing is changed and "" is returned. An exception also returns "".
    /// </summary>
    [WebMethod(EnableSession = true)]
    public static string deleteTran(string tran)
    {
        ClsPrgWeb.CheckSignedIn();
        string SuccMsg = "";
        try
        {
            ClsPrgWeb clsWeb = new ClsPrgWeb();
            string qtycheckSql = "SELECT IMPCODE,ITEM_ID,QTY,SAMPLE_QTY,LANDING_COST FROM RINDS.I_TBL_IMPTRN_OUT WHERE OID='" + SqlText(tran) + "'";
            DataSet qtychckDS = new DataSet();

            clsWeb = new ClsPrgWeb("OleDb");
            qtychckDS = clsWeb.DataSetOle(qtycheckSql, "Cat");

            int RCnt = qtychckDS.Tables[0].Rows.Count;
            if (RCnt > 0)
            {
                int rmvQty = Convert.ToInt32(qtychckDS.Tables[0].Rows[0]["QTY"].ToString());
                int sampQty = Convert.ToInt32(qtychckDS.Tables[0].Rows[0]["SAMPLE_QTY"].ToString());

                int tot_rmv_qty = rmvQty + sampQty;

                string rmvimpcode = qtychckDS.Tables[0].Rows[0]["IMPCODE"].ToString();
                string rmvitem = qtychckDS.Tables[0].Rows[0]["ITEM_ID"].ToString();

                decimal selltpval = Convert.ToDecimal(qtychckDS.Tables[0].Rows[0]["LANDING_COST"].ToString());


                string disstkSql = "select QTY,AVG_PRICE from RINDS.I_TBL_STK WHERE TRNTYPE='NR' AND IMPCODE='" + SqlText(rmvimpcode) + "' AND ITEM_ID='" + SqlText(rmvitem) + "'";
                DataSet distSTKDS = new DataSet();

                clsWeb = new ClsPrgWeb("OleDb");
                distSTKDS = clsWeb.DataSetOle(disstkSql, "Cat");

                int cntstL = distSTKDS.Tables[0].Rows.Count;
                if (cntstL > 0)
                {
                    int banckqty = Convert.ToInt32(distSTKDS.Tables[0].Rows[0]["QTY"].ToString());
                    int updbanckqty = banckqty + tot_rmv_qty;

                    ArrayList arpSTK = new ArrayList();

                    // QTY=QTY+n is applied by the database to its current value; a line of 5 with
                    // 2 samples gives QTY=QTY+7.
                    string colSTK = "update RINDS.I_TBL_STK set QTY=QTY+" + tot_rmv_qty +
                        " WHERE TRNTYPE='NR' AND IMPCODE='" + SqlText(rmvimpcode) + "' AND ITEM_ID='" + SqlText(rmvitem) + "'";

                    arpSTK.Add(colSTK);
                    if (arpSTK.Count > 0)
                    {
                        clsWeb = new ClsPrgWeb("OraDb");
                        // The stock is put back in its own call, before the delete runs in a
                        // second call.
                        clsWeb.ExecuteCmdList(arpSTK);

                        arpSTK = new ArrayList();
                        ArrayList arpDELTRN = new ArrayList();
                        string colDELTRN = "DELETE from RINDS.I_TBL_IMPTRN_OUT where OID='" + SqlText(tran) + "'";
                        arpDELTRN.Add(colDELTRN);
                        if (arpDELTRN.Count > 0)
                        {
                            clsWeb = new ClsPrgWeb("OraDb");
                            clsWeb.ExecuteCmdList(arpDELTRN);

                            arpDELTRN = new ArrayList();
                            // The message is set once the delete call returns without an
                            // exception, whatever ExecuteCmdList returned.
                            SuccMsg = "Delete Successfull!";
                        }
                        else
                        {
                            SuccMsg = "Error!";
                        }
                    }
                }
            }

        }
        catch (Exception) { }
        return SuccMsg;
    }
}
