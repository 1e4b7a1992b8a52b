/*
 * Backs a Web Forms page for recording incoming importer transactions. Page_Load checks the
 * session and fills the importer list, while static page methods called from the client look up
 * items, save one transaction line, list lines, stamp them with a shared number and delete a line.
 * Every query is built as text, with user values passed through SqlText. Reads go through
 * DataSetOle on a ClsPrgWeb created with "OleDb", and writes go as a list of statements to
 * ExecuteCmdList on one created with "OraDb". Saving or deleting a line also moves the running
 * quantity in RINDS.I_TBL_STK, keyed by TRNTYPE 'NR', importer code and item ID.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Configuration;
using System.Web.Services;
using System.Data;

/// <summary>
/// Implements IRequiresSessionState, so the handler gets read-write session access, which Page_Load
/// and Loadimpname rely on.
/// </summary>
public class ImpTI : System.Web.UI.Page, IRequiresSessionState
{
    protected Label txtAreaCode;
    protected Label lblError;
    protected DropDownList impDropDownList;
    protected HiddenField hfCustomerId;
    protected UpdatePanel Upnl;

    /// <summary>
    /// Copied into a Zone's SR_ID on each load; nothing in this class sets it.
    /// </summary>
    public string sr { get; set; }
    /// <summary>
    /// Instance-level helper; Loadimpname replaces it with an "OleDb" instance before querying, and
    /// the static methods create their own instead.
    /// </summary>
    ClsPrgWeb clsWeb = new ClsPrgWeb();
    
    protected void Page_Load(object sender, EventArgs e)
    {
        // A missing value, the literal text "Null" and an empty string all count as not signed in.
        if (Session["username"] == null || Session["username"].ToString() == "Null" || Session["username"].ToString() == "")
        {
            // Redirect with one argument ends the response; the return keeps the rest of Page_Load
            // from running should execution continue.
            Response.Redirect("signin.aspx");
            return;
        }
        Zone zo = new Zone();
        zo.SR_ID = sr;


        string areacode = Session["COUNTRY_CODE"].ToString();
        txtAreaCode.Text = areacode;


        // The importer list is bound only on the first request; on postbacks the list keeps its
        // items through view state, and rebinding would reset the user's choice.
        if (!this.Page.IsPostBack)
        {
            Loadimpname();
        }
    }


    /// <summary>
    /// Doubles every single quote so the value can sit inside a '...' SQL literal, e.g. it's
    /// becomes it''s. Null stays null, which concatenates as an empty string.
    /// </summary>
    private static string SqlText(string value)
    {
        return value == null ? null : value.Replace("'", "''");
    }


    /// <summary>
    /// Fills the importer drop-down with the importers whose location belongs to the session's
    /// country, showing "code--name" with the code as the value.
    /// </summary>
    private void Loadimpname()
    {
        try
        {
            string USERID = Session["USERID"].ToString();
            string usertype = Session["USER_TYPE"].ToString();
            string prvgs = Session["PRMS"].ToString();
            string areacode = Session["COUNTRY_CODE"].ToString();
            // The join maps the importer's COUNTRY_CODE to the location's LOCATIONCODE and filters
            // on the location's COUNTRYCODE, so importers are matched through their location.
            // Oracle's || joins the columns into text such as "A01--Name".
            string query = "SELECT im.IMPORTER_CODE||'--'|| im.IMPORTER_NAME AS Name,im.IMPORTER_CODE FROM \r\nRINDS.I_TBL_IMPORTER im,RINDS.I_TBL_LOCATION lc\r\nwhere im.COUNTRY_CODE=lc.LOCATIONCODE\r\nand lc.COUNTRYCODE='" + SqlText(areacode) + "' ORDER BY IMPORTER_CODE ASC";
            DataSet ds = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");
            ds = clsWeb.DataSetOle(query, "Cat");
            int count = ds.Tables[0].Rows.Count;
            // With no rows the list stays unbound and only the message is shown.
            if (count > 0)
            {
                impDropDownList.DataSource = ds.Tables[0];
                impDropDownList.DataValueField = "IMPORTER_CODE";
                impDropDownList.DataTextField = "Name";
                impDropDownList.DataBind();

                // The empty-valued "Select" entry at index 0 is what SaveImpTI rejects as an empty
                // importer code.
                ListItem list = new ListItem("Select", "");
                impDropDownList.Items.Insert(0, list);
            }
            else
            {

                lblError.Text = "You have no assign any Importer";
            }
        }
        catch (Exception ex)
        {
        }
    }



    /// <summary>
    /// Autocomplete by item code: the int prefix goes straight into LIKE 'prefix%', so 12 matches
    /// codes 12, 120 or 12B within the given country. Each entry is "code--name#code"; splitting on
    /// '#' gives display text and value.
    /// </summary>
    [WebMethod(EnableSession = true)]
    public static string[] GetItems(int prefix, string areacode)
    {
        // Runs before any query, as it does at the start of each web method here.
        ClsPrgWeb.CheckSignedIn();
        ClsPrgWeb clsWeb1 = new ClsPrgWeb();
        string query = "select item_code||'--'||ITEM_NAME as item, item_code from RINDS.I_TBL_ITEM_MASTER WHERE item_code like '" + prefix + "%' and COUNTRY_CODE='" + SqlText(areacode) + "'";
        DataSet ds = new DataSet();
        clsWeb1 = new ClsPrgWeb("OleDb");
        ds = clsWeb1.DataSetOle(query, "Cat");
        List<string> empResult = new List<string>();
        DataTable dt = ds.Tables[0];
        foreach (DataRow dr in dt.Rows)
        {
            empResult.Add(String.Format("{0}#{1}", dr["item"], dr["item_code"]));
        }
        return empResult.ToArray();
    }


    /// <summary>
    /// Same as GetItems but matches the start of ITEM_NAME without regard to case: both the column
    /// and the prefix are upper-cased, so "ric" finds "Rice Bag".
    /// </summary>
    [WebMethod(EnableSession = true)]
    public static string[] GetItemsName(string prefix, string areacode)
    {
        ClsPrgWeb.CheckSignedIn();
        ClsPrgWeb clsWeb1 = new ClsPrgWeb();
        string query = "select item_code||'--'||ITEM_NAME as item, item_code from RINDS.I_TBL_ITEM_MASTER WHERE UPPER(ITEM_NAME) like '" + SqlText(prefix.ToUpper()) + "%' and COUNTRY_CODE='" + SqlText(areacode) + "'";
        DataSet ds = new DataSet();
        clsWeb1 = new ClsPrgWeb("OleDb");
        ds = clsWeb1.DataSetOle(query, "Cat");
        List<string> empResult = new List<string>();
        DataTable dt = ds.Tables[0];
        foreach (DataRow dr in dt.Rows)
        {
            empResult.Add(String.Format("{0}#{1}", dr["item"], dr["item_code"]));
        }
        return empResult.ToArray();
    }


    /// <summary>
    /// Looks up one item in the given country with its class and the stock held by one importer.
    /// Returns one comma-separated string: code, name, "F: factor", landing price, "Stock :",
    /// stock, class, sub-class, group. Returns "Invalid ID!" when no item row matches, and the
    /// exception message on failure.
    /// </summary>
    [WebMethod(EnableSession = true)]
    public static string CheckItem(string itemid, string areacode, string impcode)
    {
        ClsPrgWeb.CheckSignedIn();
        string result = "";
        try
        {
            ClsPrgWeb clsWeb1 = new ClsPrgWeb();



            // The inner join on item_class_code means an item with no matching class row counts as
            // not found.
            string qt = "SELECT im.item_code, im.item_name, im.factor, im.imp_land_price, ic.class_name, im.sub_class_name, im.group_name FROM rinds.i_tbl_item_master im,rinds.i_item_class ic WHERE im.item_code = '" + SqlText(itemid) + "' AND im.country_code = '" + SqlText(areacode) + "' AND im.item_class_code = ic.class_code";

            DataSet ds = new DataSet();
            clsWeb1 = new ClsPrgWeb("OleDb");

            ds = clsWeb1.DataSetOle(qt, "Cat");

            int count = ds.Tables[0].Rows.Count;
            if (count > 0)
            {
                string itemcode = ds.Tables[0].Rows[0]["ITEM_CODE"].ToString();
                string itemname = ds.Tables[0].Rows[0]["ITEM_NAME"].ToString();
                string factor = ds.Tables[0].Rows[0]["FACTOR"].ToString();
                // The landing price passes through double and is written back in the server
                // culture's number format, e.g. 12.50 becomes 12.5.
                double landingprice = Convert.ToDouble(ds.Tables[0].Rows[0]["IMP_LAND_PRICE"].ToString());
                string itemclass = ds.Tables[0].Rows[0]["class_name"].ToString();
                string itemsubclass = ds.Tables[0].Rows[0]["SUB_CLASS_NAME"].ToString();
                string itemgroup = ds.Tables[0].Rows[0]["GROUP_NAME"].ToString();



                // This stock lookup is by importer and item only, with no TRNTYPE filter, and uses
                // the first row returned.
                string stksql = "SELECT QTY FROM RINDS.I_TBL_STK WHERE IMPCODE='" + SqlText(impcode) + "' AND ITEM_ID='" + SqlText(itemid) + "'";

                DataSet ds1 = new DataSet();
                clsWeb1 = new ClsPrgWeb("OleDb");

                ds1 = clsWeb1.DataSetOle(stksql, "Cat");

                int count1 = ds1.Tables[0].Rows.Count;
                if (count1 > 0)
                {
                    string qtys = "Stock :";
                    string stock = ds1.Tables[0].Rows[0]["QTY"].ToString();
                    result = itemcode + "," + itemname + ",F: " + factor + "," + landingprice + "," + qtys + "," + stock + "," + itemclass + "," + itemsubclass + "," + itemgroup;
                }
                else
                {
                    string qtys = "Stock :";
                    // No stock row reads as zero stock rather than an error.
                    int stocks = 0;
                    result = itemcode + "," + itemname + ",F: " + factor + "," + landingprice + "," + qtys + "," + stocks + "," + itemclass + "," + itemsubclass + "," + itemgroup;
                }
            }
            else
            {
                result = "Invalid ID!";
            }

        }
        catch (Exception ex)
        {
            result = ex.Message;
        }

        return result;

    }


    /// <summary>
    /// Validates one line, records it and adjusts stock. Returns "Add Successful!" when
    /// ExecuteCmdList reports "commit_executed", otherwise that call's result or the exception
    /// message.
    /// </summary>
    [WebMethod(EnableSession = true)]
    public static string SaveImpTI(string importercode, string itemid, string itemname, string qty, string sam_qty, string landingprice, string itemclass, string itemsubclass, string trndate, string itemgroup)
    {
        ClsPrgWeb.CheckSignedIn();

        string result = "";
        try
        {
            // An empty importer code is the "Select" placeholder added by Loadimpname.
            if (importercode == "")
            {
                result = "Select Importer";
            }
            else if (itemname == "Invalid ID!")
            {
                // "Invalid ID!" is the text CheckItem returns for an unknown item, so a line built
                // from a failed lookup is refused.
                result = "Input Valid Item ID!";
            }
            else
            {
                // A blank sample quantity becomes 0, so the later Convert.ToInt32 and the stored
                // SAMPLE_QTY get a number.
                if (sam_qty == "")
                {
                    sam_qty = "0";
                }

                Random r = new Random();

                // Next's upper bound is exclusive, so ar is a six-digit number from 100001 to
                // 999998.
                string ar = r.Next(100001, 999999).ToString();
                string day = DateTime.Now.Day.ToString();
                string month = DateTime.Now.Month.ToString();
                string year = DateTime.Now.Year.ToString();
                string hour = DateTime.Now.Hour.ToString();
                string minute = DateTime.Now.Minute.ToString();
                string second = DateTime.Now.Second.ToString();



                // The number is ar followed by year, month, day, hour, minute and second with no
                // zero padding, so its length varies: month 1 with day 12 gives the same "112" as
                // month 11 with day 2.
                string trn = ar + year + month + day + hour + minute + second;
                string trn_type = "IMPTI";
                string status = "IR";
                ArrayList restlt = new ArrayList();
                string qurry1;
                if (trndate == "")
                {
                    // This number is stored in OID, which deleteTran later uses to find the line.
                    // TRNID holds "IMPTI" and TRNTYPE holds "IR", the values that SaveY and LoadDR
                    // filter on.
                    qurry1 = "INSERT INTO RINDS.I_TBL_IMPTRN_IN(TRNID,IMPCODE,ITEM_ID,ITEM_NAME,QTY,LANDING_COST,OID,SAMPLE_QTY,ITEM_CLASS,SUB_CLASS,TRNTYPE,GROUP_NAME)\r\n                               VALUES('" + trn_type + "','" + SqlText(importercode) + "','" + SqlText(itemid) + "','" + SqlText(itemname) + "','" + SqlText(qty) + "','" + SqlText(landingprice) + "','" + trn + "','" + SqlText(sam_qty) + "','" + SqlText(itemclass) + "','" + SqlText(itemsubclass) + "','" + status + "','" + SqlText(itemgroup) + "')";
                    restlt.Add(qurry1);
                }
                else
                {
                    // When a date is given, UDT is also set, and the text must match DD/MM/YYYY
                    // for TO_DATE.
                    string qurry2 = "INSERT INTO RINDS.I_TBL_IMPTRN_IN(TRNID,IMPCODE,ITEM_ID,ITEM_NAME,QTY,LANDING_COST,OID,SAMPLE_QTY,ITEM_CLASS,SUB_CLASS,TRNTYPE,UDT,GROUP_NAME)\r\n                               VALUES('" + trn_type + "','" + SqlText(importercode) + "','" + SqlText(itemid) + "','" + SqlText(itemname) + "','" + SqlText(qty) + "','" + SqlText(landingprice) + "','" + trn + "','" + SqlText(sam_qty) + "','" + SqlText(itemclass) + "','" + SqlText(itemsubclass) + "','" + status + "',TO_DATE('" + SqlText(trndate) + "','DD/MM/YYYY'),'" + SqlText(itemgroup) + "')";
                    restlt.Add(qurry2);
                }
                if (restlt.Count > 0)
                {
                    ClsPrgWeb clsWeb = new ClsPrgWeb();



                    // Stock lives in the row with TRNTYPE 'NR' for this importer and item; whether
                    // that row exists decides between update and insert.
                    string stksql = "SELECT QTY FROM RINDS.I_TBL_STK WHERE TRNTYPE='NR' AND IMPCODE='" + SqlText(importercode) + "' AND ITEM_ID='" + SqlText(itemid) + "'";

                    DataSet ds1 = new DataSet();
                    clsWeb = new ClsPrgWeb("OleDb");

                    ds1 = clsWeb.DataSetOle(stksql, "Cat");

                    int count1 = ds1.Tables[0].Rows.Count;
                    if (count1 > 0)
                    {
                        int QTY = Convert.ToInt32(ds1.Tables[0].Rows[0]["QTY"].ToString());
                        // Stock grows by the paid and sample quantities together: qty "10" and
                        // sam_qty "2" add 12, taking a stock of 25 to 37. Non-numeric input throws
                        // here, before anything is written, and the message is returned.
                        int TRN_QTY = Convert.ToInt32(qty) + Convert.ToInt32(sam_qty);
                        int QTY1 = TRN_QTY + QTY;

                        decimal LANDING_PRICE = Convert.ToDecimal(landingprice);

                        // QTY=QTY+n is computed by the database from its current value, so the
                        // value read above only shows that the row exists.
                        string query = "update RINDS.I_TBL_STK set QTY=QTY+" + TRN_QTY + " WHERE TRNTYPE='NR' AND IMPCODE='" + SqlText(importercode) + "' AND ITEM_ID='" + SqlText(itemid) + "'";
                        restlt.Add(query);
                        if (restlt.Count > 0)
                        {
                            clsWeb = new ClsPrgWeb("OraDb");
                            // The transaction insert and the stock update go to ExecuteCmdList as
                            // one list, insert first.
                            result = clsWeb.ExecuteCmdList(restlt);
                        }
                    }
                    else
                    {
                        int TRN_QTY = Convert.ToInt32(qty) + Convert.ToInt32(sam_qty);
                        // The first line for this importer and item creates the 'NR' stock row
                        // holding that line's total quantity.
                        string query = "insert into RINDS.I_TBL_STK(TRNTYPE,IMPCODE,ITEM_ID,QTY) values('NR','" + SqlText(importercode) + "','" + SqlText(itemid) + "','" + TRN_QTY + "')";
                        restlt.Add(query);
                        if (restlt.Count > 0)
                        {
                            clsWeb = new ClsPrgWeb("OraDb");
                            result = clsWeb.ExecuteCmdList(restlt);
                        }
                    }


                    if (result == "commit_executed") result = "Add Successful!";

                }
                else
                {
                    result = "Error!";
                }

            }
        }
        catch (Exception ex)
        {
            result = ex.Message;
        }
        return result;
    }


    /// <summary>
    /// Lists one importer's lines with TRNTYPE 'IR' and the given STATUS as Zone objects, newest
    /// EDATE first. On an exception it returns the lines collected so far, which may be none.
    /// </summary>
    [WebMethod(EnableSession = true)]
    public static List<Zone> LoadDR(string importercode, string status)
    {
        ClsPrgWeb.CheckSignedIn();

        List<Zone> li = new List<Zone>();
        Zone zo = null;
        try
        {
            ClsPrgWeb clsWeb = new ClsPrgWeb();
            string getsql;
            getsql = "SELECT OID,IMPCODE,ITEM_ID,ITEM_NAME,QTY,SAMPLE_QTY,LANDING_COST FROM RINDS.I_TBL_IMPTRN_IN WHERE TRNTYPE='IR' AND IMPCODE='" + SqlText(importercode) + "' AND STATUS='" + SqlText(status) + "' ORDER BY EDATE DESC";


            DataSet ds = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");
            ds = clsWeb.DataSetOle(getsql, "Cat");
            int count = ds.Tables[0].Rows.Count;
            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    zo = new Zone();

                    zo.OID = ds.Tables[0].Rows[i]["OID"].ToString();
                    zo.ITEM_ID = ds.Tables[0].Rows[i]["ITEM_ID"].ToString();
                    zo.ITEM_NAME = ds.Tables[0].Rows[i]["ITEM_NAME"].ToString();
                    zo.QTY = ds.Tables[0].Rows[i]["QTY"].ToString();
                    zo.SAM_QTY = ds.Tables[0].Rows[i]["SAMPLE_QTY"].ToString();
                    zo.LANDING_COST = ds.Tables[0].Rows[i]["LANDING_COST"].ToString();
                    li.Add(zo);
                }
            }
        }
        catch (Exception ex)
        {

        }
        return li.ToList();
    }


    /// <summary>
    /// Stamps each line of the importer that has TRNID 'IMPTI', TRNTYPE 'IR' and STATUS 'N' with
    /// STATUS 'Y' and one shared TRNNO, built as in SaveImpTI, and returns that number in the
    /// message.
    /// </summary>
    [WebMethod(EnableSession = true)]
    public static string SaveY(string importercode)
    {
        ClsPrgWeb.CheckSignedIn();
        string result = "";
        try
        {
            Random r = new Random();

            string ar = r.Next(100001, 999999).ToString();
            string day = DateTime.Now.Day.ToString();
            string month = DateTime.Now.Month.ToString();
            string year = DateTime.Now.Year.ToString();
            string hour = DateTime.Now.Hour.ToString();
            string minute = DateTime.Now.Minute.ToString();
            string second = DateTime.Now.Second.ToString();



            string trn = ar + year + month + day + hour + minute + second;
            string trn_type = "IMPTI";


            ClsPrgWeb clsWeb = new ClsPrgWeb();
            ArrayList restlt = new ArrayList();
            string qurry1 = "update RINDS.I_TBL_IMPTRN_IN set STATUS='Y',TRNNO='" + trn + "' WHERE TRNID='" + trn_type + "' AND IMPCODE='" + SqlText(importercode) + "' AND TRNTYPE='IR' AND STATUS='N'";
            restlt.Add(qurry1);
            if (restlt.Count > 0)
            {
                clsWeb = new ClsPrgWeb("OraDb");
                // The success text is set once this call returns, and an exception leaves the
                // result empty.
                clsWeb.ExecuteCmdList(restlt);

                result = " Save All Successful! TRN-IN-NO is " + trn;
            }
        }
        catch (Exception ex)
        {

        }
        return result;
    }

    /// <summary>
    /// Removes one line by OID and takes its quantity plus sample quantity back out of the 'NR'
    /// stock row. If the line or the stock row is missing, nothing is written and an empty string
    /// is returned.
    /// </summary>
    [WebMethod(EnableSession = true)]
    public static string deleteTran(string tran)
    {
        ClsPrgWeb.CheckSignedIn();
        string result = "";
        try
        {
            string getsql = "SELECT IMPCODE,ITEM_ID,QTY,SAMPLE_QTY,LANDING_COST FROM RINDS.I_TBL_IMPTRN_IN WHERE OID='" + SqlText(tran) + "'";

            DataSet ds = new DataSet();
            ClsPrgWeb clsWeb = new ClsPrgWeb();
            clsWeb = new ClsPrgWeb("OleDb");
            ds = clsWeb.DataSetOle(getsql, "Cat");


            int count = ds.Tables[0].Rows.Count;
            if (count > 0)
            {
                // Both quantities must parse as integers; a line saved with qty 10 and sample 2
                // removes 12 from stock.
                int qty = Convert.ToInt32(ds.Tables[0].Rows[0]["QTY"].ToString());
                int samqty = Convert.ToInt32(ds.Tables[0].Rows[0]["SAMPLE_QTY"].ToString());
                int trqty = qty + samqty;
                string impcode = ds.Tables[0].Rows[0]["IMPCODE"].ToString();
                string itemid = ds.Tables[0].Rows[0]["ITEM_ID"].ToString();
                decimal landingprice = Convert.ToDecimal(ds.Tables[0].Rows[0]["LANDING_COST"].ToString());


                string stksql = "select QTY from RINDS.I_TBL_STK WHERE TRNTYPE='NR' AND IMPCODE='" + SqlText(impcode) + "' AND ITEM_ID='" + SqlText(itemid) + "'";

                DataSet ds1 = new DataSet();
                clsWeb = new ClsPrgWeb("OleDb");

                ds1 = clsWeb.DataSetOle(stksql, "Cat");

                int count1 = ds1.Tables[0].Rows.Count;
                if (count1 > 0)
                {
                    int qau = Convert.ToInt32(ds1.Tables[0].Rows[0]["QTY"].ToString());
                    int qau1 = qau - trqty;

                    ArrayList restlt1 = new ArrayList();
                    // The subtraction is done by the database on its current QTY, not on the value
                    // read above.
                    string query = "update RINDS.I_TBL_STK set QTY=QTY-" + trqty + " WHERE TRNTYPE='NR' AND IMPCODE='" + SqlText(impcode) + "' AND ITEM_ID='" + SqlText(itemid) + "'";
                    restlt1.Add(query);
                    if (restlt1.Count > 0)
                    {
                        // the stock change and the delete commit together
                        string qurry = "DELETE from RINDS.I_TBL_IMPTRN_IN where OID='" + SqlText(tran) + "'";
                        restlt1.Add(qurry);

                        if (restlt1.Count > 0)
                        {
                            clsWeb = new ClsPrgWeb("OraDb");
                            result = clsWeb.ExecuteCmdList(restlt1);

                            restlt1 = new ArrayList();
                            // Any other result text from ExecuteCmdList is returned unchanged.
                            if (result == "commit_executed") result = "Delete Successfull!";
                        }
                        else
                        {
                            result = "Error!";
                        }

                    }
                }
            }
        }
        catch (Exception ex)
        {
            result = ex.Message;
        }

        return result;
    }
}
