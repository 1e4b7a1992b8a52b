/*
 * Backs a page that records stock moved out of an importer, to an SS or distributor entry or to
 * another importer, chosen by TRN type 1, 2 or 3. Page_Load checks the session and fills the
 * importer and TRN type lists. Choosing a TRN type rebinds one shared target list, for every type
 * but 3 using the importer picked first. The static page methods serve client script: item lookups
 * by code or name, price and stock with CheckItem, CheckQty, adding a line with SaveImpTO, listing
 * with LoadDR, undoing with deleteTran, and SaveY, which moves a target's lines from status N to
 * Y. Reads go through ClsPrgWeb built with "OleDb" and writes through one built with "OraDb",
 * except the two lookups, which use parameterised Oracle commands.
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
using System.Data.OleDb;
using System.Collections.Generic;
using System.Data.OracleClient;
using System.Web.Services;
using System.Web.Script.Services;

public partial class ImpTOO : System.Web.UI.Page
{
    /// <summary>
    /// Copied into the SR_ID of the Zone built in Page_Load; nothing else in this class reads it.
    /// </summary>
    public string sr { get; set; }


    /// <summary>
    /// Shared helper for the instance loaders; each of them replaces it with a new ClsPrgWeb built
    /// with "OleDb" before calling DataSetOle, so this first instance is not the one that queries.
    /// </summary>
    ClsPrgWeb clsWeb = new ClsPrgWeb();
    protected void Page_Load(object sender, EventArgs e)
    {
        // The user counts as signed out when username is missing, holds the text "Null", or is
        // empty; any of these sends them to the sign-in page before the session values below are
        // read.
        if (Session["username"] == null || Session["username"].ToString() == "Null" || Session["username"].ToString() == "")
        {
            Response.Redirect("signin.aspx");
            return;
        }

        Zone ZN = new Zone();
        ZN.SR_ID = sr;

        // COUNTRY_CODE must be in the session once signed in, as ToString on a missing entry
        // throws here; the label is refreshed on every request, postbacks included.
        string strAreaCode = Session["COUNTRY_CODE"].ToString();
        txtAreaCode.Text = strAreaCode;

        // Lists are filled only on the first request, so a postback keeps the items and the
        // selection the user made instead of rebinding them.
        if (!this.Page.IsPostBack)
        {
            Loadimpname();
            LoadTrnName();
        }
    }

    /// <summary>
    /// Doubles every single quote so a value can sit inside a quoted SQL literal, e.g. ab'c becomes
    /// ab''c; null stays null, which string concatenation turns into nothing, giving ''.
    /// </summary>
    private static string Sql(string value)
    {
        return value == null ? null : value.Replace("'", "''");
    }

    /// <summary>
    /// Fills the importer list: with PRMS set to "Y" every importer is listed, otherwise only those
    /// whose COUNTRY_CODE matches the session's. Each item shows CODE--NAME and carries the code as
    /// its value. Any exception, a missing session key included, is swallowed and leaves the list
    /// and message unchanged.
    /// </summary>
    private void Loadimpname()
    {
        try
        {
            String userid = Session["USERID"].ToString();
            String type = Session["USER_TYPE"].ToString();


            string chk = Session["PRMS"].ToString();

            string strAreaCode = Session["COUNTRY_CODE"].ToString();
            if (chk == "Y")
            {
                string strqry = "SELECT IMPORTER_CODE||'--'|| IMPORTER_NAME AS Name,IMPORTER_CODE FROM RINDS.I_TBL_IMPORTER ORDER BY IMPORTER_CODE ASC";
                DataSet ds = new DataSet();
                clsWeb = new ClsPrgWeb("OleDb");
                ds = clsWeb.DataSetOle(strqry, "Cat");
                // With no rows the list is left as it was and only the message is set; with rows,
                // DataBind replaces all items, so the "Select" placeholder with empty value is
                // inserted at index 0 afterwards.
                int i = ds.Tables[0].Rows.Count;
                if (i > 0)
                {
                    impDropDownList.DataSource = ds.Tables[0];
                    impDropDownList.DataValueField = "IMPORTER_CODE";
                    impDropDownList.DataTextField = "Name";
                    impDropDownList.DataBind();
                    ListItem li = new ListItem("Select", "");
                    impDropDownList.Items.Insert(0, li);
                }
                else
                {
                    lblError.Text = "You have no assign any Importer";
                }
            }
            else
            {
                // Only the session's country code is spliced into this query, passed through Sql
                // first.
                string strqry = "SELECT IMPORTER_CODE||'--'|| IMPORTER_NAME AS Name,IMPORTER_CODE FROM RINDS.I_TBL_IMPORTER where COUNTRY_CODE='" + Sql(strAreaCode) + "' ORDER BY IMPORTER_CODE ASC";
                DataSet ds = new DataSet();
                clsWeb = new ClsPrgWeb("OleDb");
                ds = clsWeb.DataSetOle(strqry, "Cat");
                int i = ds.Tables[0].Rows.Count;
                if (i > 0)
                {
                    impDropDownList.DataSource = ds.Tables[0];
                    impDropDownList.DataValueField = "IMPORTER_CODE";
                    impDropDownList.DataTextField = "Name";
                    impDropDownList.DataBind();
                    ListItem li = new ListItem("Select", "");
                    impDropDownList.Items.Insert(0, li);
                }
                else
                {
                    lblError.Text = "You have no assign any Importer";
                }
            }

        }
        catch (Exception)
        {

        }
    }

    /// <summary>
    /// Item autocomplete by code: prefix 12 is bound as the text "12" against the pattern '12%',
    /// matching codes that start with 12 in the given country. Each result is formatted as
    /// item#code, e.g. A1--Bolt#A1. There is no catch, so query errors reach the caller.
    /// </summary>
    [WebMethod(EnableSession = true)]
    public static string[] GetItems(int prefix, string areacode)
    {
        ClsPrgWeb.CheckSignedIn();
        List<string> items = new List<string>();
        // The OraDb connection string must exist in configuration; a missing entry makes the
        // indexer return null and this line throw.
        string conString = System.Configuration.ConfigurationManager.ConnectionStrings["OraDb"].ConnectionString;
        using (System.Data.OracleClient.OracleConnection conn = new System.Data.OracleClient.OracleConnection(conString))
        {
            conn.Open();
            OracleDataAdapter sda = new OracleDataAdapter();
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();

            OracleCommand cmd = new OracleCommand("select item_code||'--'||ITEM_NAME as item, item_code from RINDS.I_TBL_ITEM_MASTER WHERE item_code like :prefix || '%' and COUNTRY_CODE=:areacode", conn);
            cmd.Parameters.AddWithValue("prefix", prefix.ToString());
            // A null area code is sent as DBNull; COUNTRY_CODE = NULL is never true in SQL, so
            // such a call returns an empty array.
            cmd.Parameters.AddWithValue("areacode", (object)areacode ?? DBNull.Value);
            sda.SelectCommand = cmd;
            // Fill leaves the already opened connection open; the using block still closes it if
            // anything throws before the explicit Close.
            sda.Fill(dt);
            foreach (DataRow dr in dt.Rows)
            {
                items.Add(string.Format("{0}#{1}", dr["item"], dr["item_code"]));
            }
            conn.Close();
        }
        return items.ToArray();
    }

    /// <summary>
    /// Same lookup as GetItems, matched on the start of the name without regard to case: prefix and
    /// ITEM_NAME are both upper-cased, so "bo" and "BO" find the same items. A null prefix throws
    /// at ToUpper before the query runs.
    /// </summary>
    [WebMethod(EnableSession = true)]
    public static string[] GetItemsName(string prefix, string areacode)
    {
        ClsPrgWeb.CheckSignedIn();
        List<string> items = new List<string>();
        string conString = System.Configuration.ConfigurationManager.ConnectionStrings["OraDb"].ConnectionString;
        using (System.Data.OracleClient.OracleConnection conn = new System.Data.OracleClient.OracleConnection(conString))
        {
            conn.Open();
            OracleDataAdapter sda = new OracleDataAdapter();
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();

            OracleCommand cmd = new OracleCommand("select item_code||'--'||ITEM_NAME as item, item_code from RINDS.I_TBL_ITEM_MASTER WHERE UPPER(ITEM_NAME) like :prefix || '%' and COUNTRY_CODE=:areacode", conn);
            cmd.Parameters.AddWithValue("prefix", prefix.ToUpper());
            cmd.Parameters.AddWithValue("areacode", (object)areacode ?? DBNull.Value);
            sda.SelectCommand = cmd;
            sda.Fill(dt);
            foreach (DataRow dr in dt.Rows)
            {
                items.Add(string.Format("{0}#{1}", dr["item"], dr["item_code"]));
            }
            conn.Close();
        }
        return items.ToArray();
    }


    protected void impDropDownList_SelectedIndexChanged(object sender, EventArgs e)
    {
        string importercode = impDropDownList.SelectedValue.ToString();
    }

    /// <summary>
    /// Fills the TRN type list. Insert(0, "Select") adds an item whose text and value are both
    /// "Select", which TRNDropDownList_SelectedIndexChanged falls through to its error branch.
    /// Unlike Loadimpname, a failure shows the exception message.
    /// </summary>
    private void LoadTrnName()
    {
        try
        {
            string strqry1 = "SELECT TRN_ID,TRN_NAME FROM RINDS.I_TBL_TRNNAME order by TRN_ID ASC ";
            DataSet ds = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");
            ds = clsWeb.DataSetOle(strqry1, "Cat");

            TRNDropDownList.DataSource = ds.Tables[0];
            TRNDropDownList.DataValueField = "TRN_ID";
            TRNDropDownList.DataTextField = "TRN_NAME";
            TRNDropDownList.DataBind();
            TRNDropDownList.Items.Insert(0, "Select");
        }
        catch (Exception ee)
        {
            lblError.Text = ee.Message.ToString();
        }
    }

    /// <summary>
    /// Routes the TRN type to the loader for the target list: 1 lists the selected importer's SS
    /// entries, 2 its distributors, 3 all importers; the "Select" placeholder or any other value
    /// only sets the error message and leaves the target list as it was.
    /// </summary>
    protected void TRNDropDownList_SelectedIndexChanged(object sender, EventArgs e)
    {
        string trnid = TRNDropDownList.SelectedValue;
        if (trnid == "1")
        {
            dropSSBindData();
        }
        else if (trnid == "2")
        {
            dropDISTBindData();
        }
        else if (trnid == "3")
        {
            dropImpBindData();
        }
        else
        {
            lblError.Text = "Please select TRN Name";
        }

    }

    /// <summary>
    /// Rebinds the shared target list with every importer, without the country filter Loadimpname
    /// applies for users whose PRMS is not "Y".
    /// </summary>
    private void dropImpBindData()
    {
        try
        {
            string strqry = "SELECT IMPORTER_CODE||'--'|| IMPORTER_NAME AS Name,IMPORTER_CODE FROM RINDS.I_TBL_IMPORTER ORDER BY IMPORTER_CODE ASC";
            DataSet ds = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");
            ds = clsWeb.DataSetOle(strqry, "Cat");

            ssIDDropDownList.DataSource = ds.Tables[0];
            ssIDDropDownList.DataValueField = "IMPORTER_CODE";
            ssIDDropDownList.DataTextField = "Name";
            ssIDDropDownList.DataBind();
            ssIDDropDownList.Items.Insert(0, "Select");
        }
        catch (Exception ee)
        {
            lblError.Text = ee.Message.ToString();
        }
    }

    /// <summary>
    /// Lists SS entries of the importer currently chosen in impDropDownList, so that list must be
    /// set first; with its placeholder chosen the code is empty. Each binder sets its own
    /// DataValueField because the one target list holds SS, distributor or importer codes depending
    /// on the TRN type.
    /// </summary>
    private void dropSSBindData()
    {
        try
        {
            string importercode = impDropDownList.SelectedValue.ToString();
            string strqry = "SELECT SS_CODE||'--'||SS_NAME AS Name,SS_CODE FROM RINDS.I_TBL_SS where IMPORTER_CODE='" + Sql(importercode) + "' order by SS_CODE ASC";
            DataSet ds = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");
            ds = clsWeb.DataSetOle(strqry, "Cat");

            ssIDDropDownList.DataSource = ds.Tables[0];
            ssIDDropDownList.DataValueField = "SS_CODE";
            ssIDDropDownList.DataTextField = "Name";
            ssIDDropDownList.DataBind();
            ssIDDropDownList.Items.Insert(0, "Select");
        }
        catch (Exception ee)
        {
            lblError.Text = ee.Message.ToString();
        }
    }

    /// <summary>
    /// Same as dropSSBindData but reads I_TBL_DIST, putting distributor codes in the shared list.
    /// </summary>
    private void dropDISTBindData()
    {
        try
        {
            string importercode = impDropDownList.SelectedValue.ToString();
            string strqry = "SELECT DIST_CODE||'--'||DIST_NAME AS Name,DIST_CODE FROM RINDS.I_TBL_DIST where IMPORTER_CODE='" + Sql(importercode) + "' order by DIST_CODE ASC";
            DataSet ds = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");
            ds = clsWeb.DataSetOle(strqry, "Cat");

            ssIDDropDownList.DataSource = ds.Tables[0];
            ssIDDropDownList.DataValueField = "DIST_CODE";
            ssIDDropDownList.DataTextField = "Name";
            ssIDDropDownList.DataBind();
            ssIDDropDownList.Items.Insert(0, "Select");
        }
        catch (Exception ee)
        {
            lblError.Text = ee.Message.ToString();
        }
    }

    protected void ssIDDropDownList_SelectedIndexChanged(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Looks up one item in the given country plus its stock for the importer and returns a single
    /// comma-joined string. The price column follows trnno: 1 SS_LAND_PRICE, 2 DIST_LAND_PRICE, 3
    /// IMP_LAND_PRICE; any other trnno returns "". Fields are code, name, "F: " and factor, price,
    /// "Stock :", quantity, class, subclass and group, e.g. "A1,Bolt,F: 12,5.5,Stock :,40,C,S,G".
    /// An unknown item gives "Invalid ID!".
    /// </summary>
    [WebMethod(EnableSession = true)]
    public static string CheckItem(string itemid, string trnno, string impcode, string areacode)
    {
        ClsPrgWeb.CheckSignedIn();
        string result = "";
        try
        {
            ClsPrgWeb cs = new ClsPrgWeb();
            DataSet ds = new DataSet();
            if (trnno == "1")
            {
                string strqry = "SELECT ITEM_CODE,ITEM_NAME,FACTOR,SS_LAND_PRICE,ITEM_CLASS_NAME,SUB_CLASS_NAME,GROUP_NAME FROM RINDS.I_TBL_ITEM_MASTER WHERE ITEM_CODE='" + Sql(itemid) + "'" + "and COUNTRY_CODE='" + Sql(areacode) + "'";
                cs = new ClsPrgWeb("OleDb");
                ds = cs.DataSetOle(strqry, "Cat");
                int a = ds.Tables[0].Rows.Count;
                if (a > 0)
                {
                    string itemcode = ds.Tables[0].Rows[0]["ITEM_CODE"].ToString();
                    string itemname = ds.Tables[0].Rows[0]["ITEM_NAME"].ToString();
                    string itemfactor = ds.Tables[0].Rows[0]["FACTOR"].ToString();
                    double landingprice = Convert.ToDouble(ds.Tables[0].Rows[0]["SS_LAND_PRICE"].ToString());
                    string itemclass = ds.Tables[0].Rows[0]["ITEM_CLASS_NAME"].ToString();
                    string itemsubclass = ds.Tables[0].Rows[0]["SUB_CLASS_NAME"].ToString();
                    string itemgroup = ds.Tables[0].Rows[0]["GROUP_NAME"].ToString();


                    // Stock is the first QTY row for the importer and item, whatever its TRNTYPE;
                    // with no row the quantity field is 0.
                    string strqry1 = "SELECT QTY FROM RINDS.I_TBL_STK WHERE IMPCODE='" + Sql(impcode) + "'" + " AND ITEM_ID='" + Sql(itemid) + "'";

                    DataSet ds1 = new DataSet();
                    cs = new ClsPrgWeb("OleDb");
                    ds1 = cs.DataSetOle(strqry1, "Cat");
                    int b = ds1.Tables[0].Rows.Count;
                    if (b > 0)
                    {
                        string strstock = "Stock :";

                        string itemstk = ds1.Tables[0].Rows[0]["QTY"].ToString();

                        result = itemcode + "," + itemname + ",F: " + itemfactor + "," + landingprice + "," + strstock + "," + itemstk + ","
                            + itemclass + "," + itemsubclass + "," + itemgroup;
                    }
                    else
                    {
                        string strstock = "Stock :";
                        int zerovalue = 0;

                        result = itemcode + "," + itemname + ",F: " + itemfactor + "," + landingprice + "," + strstock + "," + zerovalue + ","
                            + itemclass + "," + itemsubclass + "," + itemgroup;
                    }
                }
                else
                {
                    result = "Invalid ID!";
                }
            }
            else if (trnno == "2")
            {
                // Same as the type 1 branch, priced from DIST_LAND_PRICE.
                string strqry = "SELECT ITEM_CODE,ITEM_NAME,FACTOR,DIST_LAND_PRICE,ITEM_CLASS_NAME,SUB_CLASS_NAME,GROUP_NAME FROM RINDS.I_TBL_ITEM_MASTER WHERE ITEM_CODE='" + Sql(itemid) + "'" + "and COUNTRY_CODE='" + Sql(areacode) + "'";
                cs = new ClsPrgWeb("OleDb");
                ds = cs.DataSetOle(strqry, "Cat");
                int a = ds.Tables[0].Rows.Count;
                if (a > 0)
                {
                    string itemcode = ds.Tables[0].Rows[0]["ITEM_CODE"].ToString();
                    string itemname = ds.Tables[0].Rows[0]["ITEM_NAME"].ToString();
                    string itemfactor = ds.Tables[0].Rows[0]["FACTOR"].ToString();
                    double landingprice = Convert.ToDouble(ds.Tables[0].Rows[0]["DIST_LAND_PRICE"].ToString());
                    string itemclass = ds.Tables[0].Rows[0]["ITEM_CLASS_NAME"].ToString();
                    string itemsubclass = ds.Tables[0].Rows[0]["SUB_CLASS_NAME"].ToString();
                    string itemgroup = ds.Tables[0].Rows[0]["GROUP_NAME"].ToString();

                    string strqry1 = "SELECT QTY FROM RINDS.I_TBL_STK WHERE IMPCODE='" + Sql(impcode) + "'" + " AND ITEM_ID='" + Sql(itemid) + "'";

                    DataSet ds1 = new DataSet();
                    cs = new ClsPrgWeb("OleDb");
                    ds1 = cs.DataSetOle(strqry1, "Cat");
                    int b = ds1.Tables[0].Rows.Count;
                    if (b > 0)
                    {
                        string strstock = "Stock :";

                        string itemstk = ds1.Tables[0].Rows[0]["QTY"].ToString();

                        result = itemcode + "," + itemname + ",F: " + itemfactor + "," + landingprice + "," + strstock + "," + itemstk + ","
                            + itemclass + "," + itemsubclass + "," + itemgroup;
                    }
                    else
                    {
                        string strstock = "Stock :";
                        int zerovalue = 0;

                        result = itemcode + "," + itemname + ",F: " + itemfactor + "," + landingprice + "," + strstock + "," + zerovalue + ","
                            + itemclass + "," + itemsubclass + "," + itemgroup;
                    }
                }
                else
                {
                    result = "Invalid ID!";
                }
            }
            else if (trnno == "3")
            {
                // Same as the type 1 branch, priced from IMP_LAND_PRICE.
                string strqry = "SELECT ITEM_CODE,ITEM_NAME,FACTOR,IMP_LAND_PRICE,ITEM_CLASS_NAME,SUB_CLASS_NAME,GROUP_NAME FROM RINDS.I_TBL_ITEM_MASTER WHERE ITEM_CODE='" + Sql(itemid) + "'" + "and COUNTRY_CODE='" + Sql(areacode) + "'";
                cs = new ClsPrgWeb("OleDb");
                ds = cs.DataSetOle(strqry, "Cat");
                int a = ds.Tables[0].Rows.Count;
                if (a > 0)
                {
                    string itemcode = ds.Tables[0].Rows[0]["ITEM_CODE"].ToString();
                    string itemname = ds.Tables[0].Rows[0]["ITEM_NAME"].ToString();
                    string itemfactor = ds.Tables[0].Rows[0]["FACTOR"].ToString();
                    double landingprice = Convert.ToDouble(ds.Tables[0].Rows[0]["IMP_LAND_PRICE"].ToString());
                    string itemclass = ds.Tables[0].Rows[0]["ITEM_CLASS_NAME"].ToString();
                    string itemsubclass = ds.Tables[0].Rows[0]["SUB_CLASS_NAME"].ToString();
                    string itemgroup = ds.Tables[0].Rows[0]["GROUP_NAME"].ToString();

                    string strqry1 = "SELECT QTY FROM RINDS.I_TBL_STK WHERE IMPCODE='" + Sql(impcode) + "'" + " AND ITEM_ID='" + Sql(itemid) + "'";

                    DataSet ds1 = new DataSet();
                    cs = new ClsPrgWeb("OleDb");
                    ds1 = cs.DataSetOle(strqry1, "Cat");
                    int b = ds1.Tables[0].Rows.Count;
                    if (b > 0)
                    {
                        string strstock = "Stock :";

                        string itemstk = ds1.Tables[0].Rows[0]["QTY"].ToString();

                        result = itemcode + "," + itemname + ",F: " + itemfactor + "," + landingprice + "," + strstock + "," + itemstk + ","
                            + itemclass + "," + itemsubclass + "," + itemgroup;
                    }
                    else
                    {
                        string strstock = "Stock :";
                        int zerovalue = 0;

                        result = itemcode + "," + itemname + ",F: " + itemfactor + "," + landingprice + "," + strstock + "," + zerovalue + ","
                            + itemclass + "," + itemsubclass + "," + itemgroup;
                    }
                }
                else
                {
                    result = "Invalid ID!";
                }
            }
        }
        catch (Exception)
        {
        }
        return result;
    }


    /// <summary>
    /// Adds one outbound line and lowers the importer's NR stock by qty plus sample qty; the insert
    /// and the stock statement go in one ExecuteCmdList call on the OraDb helper. Returns "Add
    /// Successful!" when that call reports "commit_executed", its own text otherwise, "Input Valid
    /// Item ID!" when itemname holds CheckItem's miss text, or the exception message.
    /// </summary>
    [WebMethod(EnableSession = true)]
    public static string SaveImpTO(string trnname, string importercode, string impoutssid, string itemid, string itemname, string qty, string sam_qty, string landingprice, string itemclass, string itemsubclass, string trndate, string itemgroup)
    {
        ClsPrgWeb.CheckSignedIn();
        string result = "";
        try
        {
            if (itemname == "Invalid ID!")
            {
                result = "Input Valid Item ID!";
            }
            else
            {
                // An empty sample quantity counts as 0, so it parses below and is stored as 0.
                if (sam_qty == "")
                {
                    sam_qty = "0";
                }

                // Seeding from a fresh Guid hash gives each call its own sequence even when calls
                // arrive within the same clock tick.
                Random rnd = new Random(Guid.NewGuid().GetHashCode());

                string a1 = rnd.Next(100001, 999999).ToString();

                string n_day1 = DateTime.Now.Day.ToString();
                string n_monthDate1 = DateTime.Now.Month.ToString();
                string n_year1 = DateTime.Now.Year.ToString();
                string n_hour1 = DateTime.Now.Hour.ToString();
                string n_minute1 = DateTime.Now.Minute.ToString();
                string n_second1 = DateTime.Now.Second.ToString();

                // The OID is the random number, 100001 to 999998 since Next excludes its upper
                // bound, followed by year, month, day, hour, minute and second without zero
                // padding; month 3 and day 12 become "312", so the length varies from call to
                // call.
                string oid = a1 + n_year1 + n_monthDate1 + n_day1 + n_hour1 + n_minute1 + n_second1;
                ClsPrgWeb cs = new ClsPrgWeb();
                ArrayList collection = new ArrayList();

                #region Insert
                // With no date and TRN type 1 the target goes to IMPOUTCODESS and UDT is left out;
                // otherwise the target goes to IMPOUTCODESS for type 1 or IMPOUTCODEDI for any
                // other type, and UDT is parsed from trndate as DD/MM/YYYY. TRNTYPE is always
                // 'IO', which LoadDR and SaveY filter on.
                if (trndate == "" && trnname == "1")
                {
                    string strinsert1 = @"INSERT INTO RINDS.I_TBL_IMPTRN_OUT(TRNID,IMPCODE,IMPOUTCODESS,ITEM_ID,ITEM_NAME,QTY,LANDING_COST,OID,SAMPLE_QTY,ITEM_CLASS,SUB_CLASS,TRNTYPE,GROUP_NAME)
                               VALUES('" + Sql(trnname) + "','" + Sql(importercode) + "','" + Sql(impoutssid) + "','" + Sql(itemid) + "','" + Sql(itemname) + "','" + Sql(qty) + "','" + Sql(landingprice) + "','" + oid +
                                   "','" + Sql(sam_qty) + "','" + Sql(itemclass) + "','" + Sql(itemsubclass) + "','" + "IO" + "','" + Sql(itemgroup) + "')";
                    collection.Add(strinsert1);
                }
                else
                {
                    string strinsert1 = @"INSERT INTO RINDS.I_TBL_IMPTRN_OUT(TRNID,IMPCODE," + (trnname == "1" ? "IMPOUTCODESS" : "IMPOUTCODEDI") + @",ITEM_ID,ITEM_NAME,QTY,LANDING_COST,OID,SAMPLE_QTY,ITEM_CLASS,SUB_CLASS,TRNTYPE,UDT,GROUP_NAME)
                               VALUES('" + Sql(trnname) + "','" + Sql(importercode) + "','" + Sql(impoutssid) + "','" + Sql(itemid) + "','" + Sql(itemname) + "','" + Sql(qty) + "','" + Sql(landingprice) + "','" + oid +
                                   "','" + Sql(sam_qty) + "','" + Sql(itemclass) + "','" + Sql(itemsubclass) + "','" + "IO" + "',TO_DATE('" + Sql(trndate) + "','DD/MM/YYYY'),'" + Sql(itemgroup) + "')";

                    collection.Add(strinsert1);
                }

                if (collection.Count > 0)
                {
                    // The stock row is the importer's NR row for the item; when found its QTY is
                    // reduced in place, otherwise a new NR row is created holding the negative
                    // quantity.
                    string strqry = "SELECT QTY,AVG_PRICE FROM RINDS.I_TBL_STK WHERE TRNTYPE='NR' AND IMPCODE='" + Sql(importercode) + "'" + " AND ITEM_ID='" + Sql(itemid) + "'";

                    DataSet ds = new DataSet();
                    cs = new ClsPrgWeb("OleDb");
                    ds = cs.DataSetOle(strqry, "Cat");
                    int i = ds.Tables[0].Rows.Count;
                    if (i > 0)
                    {
                        int itemqty = Convert.ToInt32(ds.Tables[0].Rows[0]["QTY"].ToString());
                        decimal itemavgprice = Convert.ToDecimal(ds.Tables[0].Rows[0]["AVG_PRICE"].ToString());
                        // Convert.ToInt32 throws on a non-integer quantity such as "2.5"; the
                        // catch then returns the exception message, and nothing has been executed
                        // yet because the statements are only sent below.
                        int totalqty = Convert.ToInt32(qty) + Convert.ToInt32(sam_qty);
                        int stkblnce = itemqty - totalqty;
                        decimal totallandingprice = Convert.ToDecimal(landingprice);

                        #region UpdateQty
                        // Example: qty "5" and sam_qty "" give a total of 5 and QTY=QTY-5; the
                        // subtraction runs in the database, so the QTY read above does not limit
                        // it and stock can go below zero.
                        string strupdate = "update RINDS.I_TBL_STK set QTY=QTY-" + totalqty + " WHERE TRNTYPE='NR'" + " AND IMPCODE='" + Sql(importercode) + "'" + " AND ITEM_ID='" + Sql(itemid) + "'";
                        collection.Add(strupdate);
                        if (collection.Count > 0)
                        {
                            cs = new ClsPrgWeb("OraDb");
                            result = cs.ExecuteCmdList(collection);
                        }
                        #endregion
                    }
                    else
                    {
                        int totalItem = Convert.ToInt32(qty) + Convert.ToInt32(sam_qty);
                        // With no NR row, qty 5 and sample 2 insert QTY -7 with the landing price
                        // as AVG_PRICE, so a later sale or deleteTran can adjust the same row.
                        string strinsert2 = @"insert into RINDS.I_TBL_STK(TRNTYPE,IMPCODE,ITEM_ID,QTY,AVG_PRICE) values('NR','" + Sql(importercode) + "','" + Sql(itemid) + "','" + -totalItem + "','" + Sql(landingprice) + "')";
                        collection.Add(strinsert2);
                        if (collection.Count > 0)
                        {
                            cs = new ClsPrgWeb("OraDb");
                            result = cs.ExecuteCmdList(collection);
                        }
                    }

                    // Any other return value from ExecuteCmdList is passed back unchanged for the
                    // caller to show.
                    if (result == "commit_executed") result = "Add Successful!";
                }
                else
                {
                    result = "Error!";
                }
                #endregion
            }
        }
        catch (Exception ex)
        {
            result = ex.Message;
        }
        return result;
    }



    /// <summary>
    /// Lists outbound IO lines of one importer and target with the given status, one Zone per row
    /// with every value as text. trnno "1" matches the target against IMPOUTCODESS and any other
    /// value against IMPOUTCODEDI, the columns SaveImpTO writes for those types. Any error yields
    /// an empty list.
    /// </summary>
    [WebMethod(EnableSession = true)]
    public static List<Zone> LoadDR(string importercode, string impoutdistid, string status, string trnno)
    {
        ClsPrgWeb.CheckSignedIn();
        List<Zone> Data = new List<Zone>();
        Zone ZN = null;
        try
        {
            ClsPrgWeb cs = new ClsPrgWeb();
            DataSet ds = new DataSet();
            if (trnno == "1")
            {
                string strqry = "SELECT OID,ITEM_ID,ITEM_NAME,QTY,SAMPLE_QTY,LANDING_COST FROM RINDS.I_TBL_IMPTRN_OUT WHERE TRNTYPE='IO' AND IMPCODE='" + Sql(importercode) + "' AND IMPOUTCODESS='" + Sql(impoutdistid) + "' AND " +
                                    "STATUS='" + Sql(status) + "'";

                cs = new ClsPrgWeb("OleDb");
                ds = cs.DataSetOle(strqry, "Cat");
            }
            else
            {
                string strqry = "SELECT OID,ITEM_ID,ITEM_NAME,QTY,SAMPLE_QTY,LANDING_COST FROM RINDS.I_TBL_IMPTRN_OUT WHERE TRNTYPE='IO' AND IMPCODE='" + Sql(importercode) + "' AND IMPOUTCODEDI='" + Sql(impoutdistid) + "' AND " +
                                   "STATUS='" + Sql(status) + "'";

                cs = new ClsPrgWeb("OleDb");
                ds = cs.DataSetOle(strqry, "Cat");
            }
            // Rows come in the order the database returns them, as the queries have no ORDER BY.
            int i = ds.Tables[0].Rows.Count;
            if (i > 0)
            {
                for (int j = 0; j < i; j++)
                {
                    ZN = new Zone();
                    ZN.OID = ds.Tables[0].Rows[j]["OID"].ToString();
                    ZN.ITEM_ID = ds.Tables[0].Rows[j]["ITEM_ID"].ToString();
                    ZN.ITEM_NAME = ds.Tables[0].Rows[j]["ITEM_NAME"].ToString();
                    ZN.QTY = ds.Tables[0].Rows[j]["QTY"].ToString();
                    ZN.SAM_QTY = ds.Tables[0].Rows[j]["SAMPLE_QTY"].ToString();
                    ZN.LANDING_COST = ds.Tables[0].Rows[j]["LANDING_COST"].ToString();
                    Data.Add(ZN);
                }
            }
        }
        catch (Exception)
        {
        }
        return Data.ToList();
    }

    /// <summary>
    /// Returns "" when the requested quantity fits the stock and "Stock Exist" when it exceeds it:
    /// itemstk "10" with itemqty "10" gives "", with "12" gives "Stock Exist". Values parse as
    /// decimal, so "2.5" is accepted; unparsable input also returns "".
    /// </summary>
    [WebMethod(EnableSession = true)]
    public static string CheckQty(string itemstk, string itemqty)
    {
        ClsPrgWeb.CheckSignedIn();
        string result = "";
        try
        {
            decimal qty = Convert.ToDecimal(itemqty);
            decimal stk = Convert.ToDecimal(itemstk);

            if (qty <= stk)
            {
                result = "";
            }
            else
            {
                result = "Stock Exist";
            }
        }
        catch (Exception)
        {
        }
        return result;
    }

    /// <summary>
    /// Closes the pending lines of one importer and target: every IO row of that TRN type still at
    /// STATUS 'N' is set to 'Y' and stamped with one TRNNO built like SaveImpTO's OID, and that
    /// number is returned in the message. Rows already at 'Y' keep their earlier number.
    /// </summary>
    [WebMethod(EnableSession = true)]
    public static string SaveY(string trnname, string importercode, string impoutdistid)
    {
        ClsPrgWeb.CheckSignedIn();
        string result = "";
        try
        {
            Random rnd = new Random(Guid.NewGuid().GetHashCode());

            string a1 = rnd.Next(100001, 999999).ToString();
            string n_day1 = DateTime.Now.Day.ToString();
            string n_monthDate1 = DateTime.Now.Month.ToString();
            string n_year1 = DateTime.Now.Year.ToString();
            string n_hour1 = DateTime.Now.Hour.ToString();
            string n_minute1 = DateTime.Now.Minute.ToString();
            string n_second1 = DateTime.Now.Second.ToString();

            string trnno = a1 + n_year1 + n_monthDate1 + n_day1 + n_hour1 + n_minute1 + n_second1;

            ClsPrgWeb cs = new ClsPrgWeb();
            ArrayList collection = new ArrayList();
            // Type 1 matches the target against IMPOUTCODESS and any other type against
            // IMPOUTCODEDI, the same split SaveImpTO uses when writing.
            if (trnname == "1")
            {
                string strinsert1 = @"update RINDS.I_TBL_IMPTRN_OUT set STATUS='Y',TRNNO='" + trnno + "' WHERE TRNID='" + Sql(trnname) +
                                            "' AND STATUS='N' AND IMPCODE='" + Sql(importercode) + "' AND IMPOUTCODESS='" + Sql(impoutdistid) + "' AND TRNTYPE='" + "IO" + "' ";
                collection.Add(strinsert1);
            }
            else
            {
                string strinsert1 = @"update RINDS.I_TBL_IMPTRN_OUT set STATUS='Y',TRNNO='" + trnno + "' WHERE TRNID='" + Sql(trnname) +
                                           "' AND STATUS='N' AND IMPCODE='" + Sql(importercode) + "' AND IMPOUTCODEDI='" + Sql(impoutdistid) + "' AND TRNTYPE='" + "IO" + "' ";
                collection.Add(strinsert1);
            }
            if (collection.Count > 0)
            {
                cs = new ClsPrgWeb("OraDb");
                cs.ExecuteCmdList(collection);
                // An exception anywhere above leaves result empty, so the caller gets "" instead
                // of this message.
                result = " Save All Successful! TRN-OUT-NO is " + trnno;
            }
        }
        catch (Exception)
        {
        }
        return result;
    }

    /// <summary>
    /// Undoes one outbound line by OID: its QTY plus SAMPLE_QTY is added back to the NR stock of
    /// the IMPCODE stored on that row, then the row is deleted. The stock update and the delete are
    /// two separate ExecuteCmdList calls, stock first. With no such OID or no NR stock row nothing
    /// changes and "" is returned.
    /// </summary>
    [WebMethod(EnableSession = true)]
    public static string deleteTran(string tran, string trnname, string importercode)
    {
        ClsPrgWeb.CheckSignedIn();
        string result = "";
        try
        {
            ClsPrgWeb cs = new ClsPrgWeb();

            string strqry = "SELECT IMPCODE,ITEM_ID,QTY,SAMPLE_QTY,LANDING_COST FROM RINDS.I_TBL_IMPTRN_OUT WHERE OID='" + Sql(tran) + "'";

            DataSet ds = new DataSet();
            cs = new ClsPrgWeb("OleDb");
            ds = cs.DataSetOle(strqry, "Cat");
            int i = ds.Tables[0].Rows.Count;
            if (i > 0)
            {
                int getqty = Convert.ToInt32(ds.Tables[0].Rows[0]["QTY"].ToString());
                int getqty2 = Convert.ToInt32(ds.Tables[0].Rows[0]["SAMPLE_QTY"].ToString());
                // Example: QTY 5 and SAMPLE_QTY 2 give 7, sent as QTY=QTY+7, reversing the 5 plus
                // 2 that SaveImpTO subtracted.
                int qty = getqty + getqty2;
                string delimpcode = ds.Tables[0].Rows[0]["IMPCODE"].ToString();
                string itemid = ds.Tables[0].Rows[0]["ITEM_ID"].ToString();
                decimal landingprice = Convert.ToDecimal(ds.Tables[0].Rows[0]["LANDING_COST"].ToString());
                #region Stock
                // The stock row is found by TRNTYPE 'NR', IMPCODE and ITEM_ID, the same key
                // SaveImpTO uses to lower stock.
                string checkavgprice = "select QTY,AVG_PRICE from RINDS.I_TBL_STK WHERE TRNTYPE='NR' AND IMPCODE='" + Sql(delimpcode) + "'" + " AND ITEM_ID='" + Sql(itemid) + "'";
                DataSet ds2 = new DataSet();
                cs = new ClsPrgWeb("OleDb");
                ds2 = cs.DataSetOle(checkavgprice, "Cat");
                int p = ds2.Tables[0].Rows.Count;
                if (p > 0)
                {
                    int getstkqty =Convert.ToInt32(ds2.Tables[0].Rows[0]["QTY"].ToString());
                    decimal getavgprice = Convert.ToDecimal(ds2.Tables[0].Rows[0]["AVG_PRICE"].ToString());
                    int newstk = getstkqty + qty;
                    decimal newavgprice = getavgprice + landingprice;

                    ArrayList collQty = new ArrayList();
                    #region UpdateQty
                    string strupdate = "update RINDS.I_TBL_STK set QTY=QTY+" + qty + " WHERE TRNTYPE='NR'" + " AND IMPCODE='" + Sql(delimpcode) + "'" + " AND ITEM_ID='" + Sql(itemid) + "'";
                    collQty.Add(strupdate);
                    if (collQty.Count > 0)
                    {
                        cs = new ClsPrgWeb("OraDb");
                        cs.ExecuteCmdList(collQty);

                        #region DeleteTransTableData
                        collQty = new ArrayList();
                        ArrayList collQty1 = new ArrayList();
                        // The delete is sent only after the stock update call has returned; if
                        // that call throws, the catch leaves the line in place and result empty.
                        string strinsert2 = @"DELETE from RINDS.I_TBL_IMPTRN_OUT where OID='" + Sql(tran) + "'";
                        collQty1.Add(strinsert2);
                        if (collQty1.Count > 0)
                        {
                            cs = new ClsPrgWeb("OraDb");
                            cs.ExecuteCmdList(collQty1);
                            collQty1 = new ArrayList();
                        result = "Delete Successfull!";
                        }
                        else
                        {
                            result = "Error!";
                        }
                        #endregion
                    }
                    #endregion
                }
                #endregion
            }
        }
        catch (Exception)
        {
        }
        return result;
    }
}
