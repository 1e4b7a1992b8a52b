/*
 * Runs a receiving page. A signed-in user picks a sender kind, then an importer or SS, then a
 * distributor, then a transaction number. Each choice posts back, runs one SELECT and binds the
 * result into the next drop-down. Two static web methods work on the same choice from client
 * script: LoadDR returns the open outgoing lines of one transaction. SaveY writes each of those
 * lines into RINDS.I_TBL_DIST_IN, adds its quantity to the distributor's NR row in RINDS.I_TBL_STK
 * and flags the outgoing line so the flag filters drop it from later lists. Sender value "1" goes
 * through I_TBL_IMPTRN_OUT and its S_SS flag, while the SS path uses I_TBL_SS_OUT and its S_DIST
 * flag.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Collections;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using System.Linq;
using System.Web.Security;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Web.Services;

public partial class DistTI : System.Web.UI.Page
{
    protected Label txtAreaCode;
    protected Label lblError;
    protected DropDownList senderDropDownList;
    protected DropDownList impDropDownList;
    protected DropDownList distDropDownList;
    protected DropDownList TrnNoDropDownList;
    protected UpdatePanel Upnl;

    /// <summary>
    /// Each query method replaces this with a new ClsPrgWeb("OleDb"), so every query runs on its
    /// own instance.
    /// </summary>
    ClsPrgWeb clsWeb = new ClsPrgWeb();
    /// <summary>
    /// Page_Load copies this into the Zone it builds, and no other handler shown here reads it.
    /// </summary>
    public string sr { get; set; }

    /// <summary>
    /// Every request, postbacks included, passes the session check before any handler runs. The
    /// country code label is refilled on each request too.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // A username that is missing, empty or the literal text "Null" counts as not signed in.
        if ((Session["username"] == null) || (Session["username"].ToString() == "Null") || (Session["username"].ToString() == ""))
        {
            // The return keeps the rest of Page_Load from running for a visitor who is not signed
            // in.
            Response.Redirect("signin.aspx");
            return;
        }
        Zone zoneObj = new Zone();
        zoneObj.SR_ID = sr;
        // Indexing a missing COUNTRY_CODE entry gives null, so ToString throws
        // NullReferenceException here and the page fails to load.
        string countrycode = Session["COUNTRY_CODE"].ToString();
        txtAreaCode.Text = countrycode;

        // The sender list is filled only on the first GET. On postbacks the controls keep their
        // items from view state, so rebinding would reset the user's choice.
        if (!this.Page.IsPostBack)
        {
            LoadSender();
        }

    }
    /// <summary>
    /// Fills the first drop-down, whose values ("1" or another id) decide which tables every later
    /// step reads. If the query returns no rows, the list stays unbound and no "Select" entry is
    /// added.
    /// </summary>
    private void LoadSender()
    {
        string category;
        try
        {
            category = "SELECT SENDER_ID,SENDER_NAME FROM RINDS.I_TBL_SENDER ORDER BY SENDER_ID ASC";
            DataSet ds = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");
            ds = clsWeb.DataSetOle(category, "Cat");
            int cntItem = ds.Tables[0].Rows.Count;
            if (cntItem > 0)
            {
                senderDropDownList.DataSource = ds.Tables[0];
                senderDropDownList.DataValueField = "SENDER_ID";
                senderDropDownList.DataTextField = "SENDER_NAME";
                // DataBind replaces the items, so the "Select" prompt has to be inserted after it,
                // not before.
                senderDropDownList.DataBind();

                // The prompt's value is empty. The later checks treat an empty SelectedValue as
                // nothing chosen.
                System.Web.UI.WebControls.ListItem List3 = new System.Web.UI.WebControls.ListItem("Select", "");
                senderDropDownList.Items.Insert(0, List3);
            }
        }
        catch (Exception ex)
        {
            // Any failure, such as a lost connection, shows only the exception message and leaves
            // the list as it was.
            lblError.Text = ex.Message.ToString();
        }
    }

    /// <summary>
    /// Only the value "1" loads importers. Every other value, including the empty "Select" entry,
    /// loads the SS list into the same second drop-down.
    /// </summary>
    protected void senderDropDownList_SelectedIndexChanged(object sender, EventArgs e)
    {
        string a = senderDropDownList.SelectedValue.ToString();
        if (a == "1")
        {
            Loadimpname();
        }
        else
        {
            LoadSS();
        }
    }

    /// <summary>
    /// Lists the importers whose location belongs to the session's country, joined through
    /// I_TBL_LOCATION. The list shows "code--name" and uses the code as the value.
    /// </summary>
    private void Loadimpname()
    {
        string category;
        try
        {
            string userid;
            string usertype, Prms;
            // USERID, USER_TYPE and PRMS are read from session but not used in the query. A
            // missing entry still throws here, and the catch shows that error.
            userid = Session["USERID"].ToString();
            usertype = Session["USER_TYPE"].ToString();
            Prms = Session["PRMS"].ToString();
            string countrycode = Session["COUNTRY_CODE"].ToString();

            // In Oracle SQL, || joins strings, so an importer "A1" named "North" shows as
            // "A1--North".
            category = "SELECT im.IMPORTER_CODE||'--'|| im.IMPORTER_NAME AS Name,im.IMPORTER_CODE FROM \r\n" +
                       "RINDS.I_TBL_IMPORTER im,RINDS.I_TBL_LOCATION lc\r\n" +
                       "where im.COUNTRY_CODE=lc.LOCATIONCODE\r\n" +
                       "and lc.COUNTRYCODE='" + SqlText(countrycode) + "' ORDER BY IMPORTER_CODE ASC";
            DataSet ds = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");
            ds = clsWeb.DataSetOle(category, "Cat");
            int cntItem = ds.Tables[0].Rows.Count;
            if (cntItem > 0)
            {
                impDropDownList.DataSource = ds.Tables[0];
                impDropDownList.DataValueField = "IMPORTER_CODE";
                impDropDownList.DataTextField = "Name";
                impDropDownList.DataBind();

                System.Web.UI.WebControls.ListItem List3 = new System.Web.UI.WebControls.ListItem("Select", "");
                impDropDownList.Items.Insert(0, List3);
            }
            else
            {
                // With no rows the list is not rebound, so whatever it held before stays in place
                // beneath this message.
                lblError.Text = "You have no assign any Importer";
            }
        }
        catch (Exception ex)
        {
            lblError.Text = ex.Message.ToString();
        }
    }
    /// <summary>
    /// Mirrors Loadimpname for the SS table. It binds the same impDropDownList with SS_CODE values,
    /// sorts by name instead of code and shows the same message when nothing matches.
    /// </summary>
    private void LoadSS()
    {
        string category;
        try
        {
            string userid;
            string usertype, Prms;
            userid = Session["USERID"].ToString();
            usertype = Session["USER_TYPE"].ToString();
            Prms = Session["PRMS"].ToString();
            string countrycode = Session["COUNTRY_CODE"].ToString();

            category = "SELECT ss.SS_CODE ||'--'|| ss.SS_NAME AS Name,ss.SS_CODE FROM \r\n" +
                       "RINDS.I_TBL_SS ss,RINDS.I_TBL_LOCATION lc\r\n" +
                       "where ss.COUNTRY_CODE=lc.LOCATIONCODE\r\n" +
                       "and lc.COUNTRYCODE='" + SqlText(countrycode) + "' ORDER BY SS_NAME ASC";

            DataSet ds = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");
            ds = clsWeb.DataSetOle(category, "Cat");
            int cntItem = ds.Tables[0].Rows.Count;
            if (cntItem > 0)
            {
                // The importer list is reused here, so impDropDownList_SelectedIndexChanged must
                // read senderDropDownList to know which kind of code it holds.
                impDropDownList.DataSource = ds.Tables[0];
                impDropDownList.DataValueField = "SS_CODE";
                impDropDownList.DataTextField = "Name";
                impDropDownList.DataBind();

                System.Web.UI.WebControls.ListItem List3 = new System.Web.UI.WebControls.ListItem("Select", "");
                impDropDownList.Items.Insert(0, List3);
            }
            else
            {
                lblError.Text = "You have no assign any Importer";
            }
        }
        catch (Exception ex)
        {
            lblError.Text = ex.Message.ToString();
        }
    }
    /// <summary>
    /// Lists the distributors that still have open outgoing lines from the chosen importer or SS.
    /// An open line has STATUS 'Y' and has not yet been flagged received; SaveY flags it.
    /// </summary>
    protected void impDropDownList_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            string category = "";
            string imp = impDropDownList.SelectedValue.ToString();

            string senderId = senderDropDownList.SelectedValue.ToString();
            // This branch tests the sender's value, while distDropDownList_SelectedIndexChanged
            // tests the visible text "Importer". The two must stay in step with the I_TBL_SENDER
            // data.
            if (senderId == "1")
            {
                // DISTINCT folds the many item lines of one distributor into one entry. The join
                // also requires the distributor row to belong to the same importer.
                category = "select distinct(io.IMPOUTCODEDI) DIST_CODE, dt.DIST_NAME Name from RINDS.I_TBL_IMPTRN_OUT io, RINDS.I_TBL_DIST dt \r\n" +
                 "     WHERE io.IMPOUTCODEDI=dt.DIST_CODE and io.IMPCODE=dt.IMPORTER_CODE and io.STATUS='Y' and io.S_SS='N' AND io.IMPCODE='" + SqlText(imp) + "'";
            }
            else
            {
                // The SS path filters on S_DIST instead of S_SS, the flag SaveY sets for sender
                // "2".
                category = "select distinct(so.DISTCODE) DIST_CODE, dt.DIST_NAME Name from RINDS.I_TBL_SS_OUT so, RINDS.I_TBL_DIST dt \r\n" +
                 "     WHERE so.DISTCODE=dt.DIST_CODE and so.SSCODE=dt.SS_CODE and so.STATUS='Y' and so.S_DIST='N' AND so.SSCODE='" + SqlText(imp) + "'";

            }
            DataSet ds = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");
            ds = clsWeb.DataSetOle(category, "Cat");
            // There is no row-count check here: an empty result binds an empty list, which then
            // holds only the "Select" prompt.
            distDropDownList.DataSource = ds.Tables[0];
            distDropDownList.DataValueField = "DIST_CODE";
            distDropDownList.DataTextField = "Name";
            distDropDownList.DataBind();

            System.Web.UI.WebControls.ListItem List3 = new System.Web.UI.WebControls.ListItem("Select", "");
            distDropDownList.Items.Insert(0, List3);
        }
        catch (Exception ext)
        {
            lblError.Text = ext.Message.ToString();
        }
    }
    /// <summary>
    /// Fills the transaction drop-down with the distinct TRNNO values the chosen distributor has
    /// not yet received. Before any query, it stops with a message if the sender or distributor is
    /// still on its prompt.
    /// </summary>
    protected void distDropDownList_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Clears any message left by an earlier step so a stale error does not show next to a
        // valid result.
        lblError.Text = "";
        string distcode = distDropDownList.SelectedValue.ToString();

        // This uses the item's text, not its value. The "Select" prompt's text is "Select", which
        // the next check catches.
        string sender1 = senderDropDownList.SelectedItem.ToString();
        if (sender1 == "Select" || sender1 == "")
        {
            lblError.Text = "Please Select Sender";
            return;
        }
        // The distributor prompt's value is empty, so the empty-string test is what catches the
        // unselected case.
        if (distcode == "Select" || distcode == "")
        {
            lblError.Text = "Please Select SS/dist Code-Name";
            return;
        }

        // Any sender text other than "Importer" is treated as SS.
        if (sender1 == "Importer")
        {
            string category = "select DISTINCT(TRNNO) from RINDS.I_TBL_IMPTRN_OUT WHERE IMPOUTCODEDI='" + SqlText(distcode) + "' AND S_SS='N'";
            DataSet ds = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");
            ds = clsWeb.DataSetOle(category, "Cat");
            int cntItem = ds.Tables[0].Rows.Count;
            if (cntItem > 0)
            {
                TrnNoDropDownList.DataSource = ds.Tables[0];
                TrnNoDropDownList.DataValueField = "TRNNO";
                TrnNoDropDownList.DataTextField = "TRNNO";
                TrnNoDropDownList.DataBind();

                System.Web.UI.WebControls.ListItem List3 = new System.Web.UI.WebControls.ListItem("Select", "");
                TrnNoDropDownList.Items.Insert(0, List3);
            }
            else
            {
                // Binding an empty string enumerates no characters, so this clears the old
                // transaction numbers without adding any.
                TrnNoDropDownList.DataSource = "";
                TrnNoDropDownList.DataValueField = "";
                TrnNoDropDownList.DataTextField = "";
                TrnNoDropDownList.DataBind();

                lblError.Text = "There is no Transaction";
            }
        }
        else
        {
            string category = "select DISTINCT(TRNNO) from RINDS.I_TBL_SS_OUT WHERE DISTCODE='" + SqlText(distcode) + "' AND S_DIST='N'";
            DataSet ds = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");
            ds = clsWeb.DataSetOle(category, "Cat");
            int cntItem = ds.Tables[0].Rows.Count;
            if (cntItem > 0)
            {
                TrnNoDropDownList.DataSource = ds.Tables[0];
                TrnNoDropDownList.DataValueField = "TRNNO";
                TrnNoDropDownList.DataTextField = "TRNNO";
                TrnNoDropDownList.DataBind();

                System.Web.UI.WebControls.ListItem List3 = new System.Web.UI.WebControls.ListItem("Select", "");
                TrnNoDropDownList.Items.Insert(0, List3);
            }
            else
            {
                // Unlike the importer branch, this path puts back the "Select" prompt and shows no
                // message when there are no transactions.
                TrnNoDropDownList.DataSource = "";
                TrnNoDropDownList.DataValueField = "";
                TrnNoDropDownList.DataTextField = "";
                TrnNoDropDownList.DataBind();

                System.Web.UI.WebControls.ListItem List3 = new System.Web.UI.WebControls.ListItem("Select", "");
                TrnNoDropDownList.Items.Insert(0, List3);
            }
        }
    }
    protected void TrnNoDropDownList_SelectedIndexChanged(object sender, EventArgs e)
    {
    }
    /// <summary>
    /// Called from client script with session state on, so CheckSignedIn can read the session of
    /// the caller. The method is static, so no page controls are available and everything comes
    /// from the arguments.
    /// </summary>
    [WebMethod(EnableSession = true)]
    public static List<Zone> LoadDR(string distcode, string trnno, string sender)
    {
        ClsPrgWeb.CheckSignedIn();
        List<Zone> Item = new List<Zone>();
        Zone obj = null;
        try
        {

            ClsPrgWeb clsWeb = new ClsPrgWeb();
            if (sender == "2")
            {
                DataSet ds;
                string category = "SELECT SSCODE,DISTCODE,ITEM_ID,ITEM_NAME,QTY,SAMPLE_QTY,LANDING_COST,OID,TRNNO FROM " +
                              "RINDS.I_TBL_SS_OUT " +
                              "WHERE  TRNTYPE='IO' AND DISTCODE='" + SqlText(distcode) + "' AND TRNNO='" + SqlText(trnno) + "' AND S_DIST='N'";
                ds = new DataSet();
                clsWeb = new ClsPrgWeb("OleDb");
                ds = clsWeb.DataSetOle(category, "Cat");
                int count = ds.Tables[0].Rows.Count;
                if (count > 0)
                {
                    // Each column is turned into text with ToString, so a database NULL arrives at
                    // the client as an empty string.
                    for (int i = 0; i < count; i++)
                    {
                        obj = new Zone();
                        obj.impcode = "";
                        obj.impoutcodess = ds.Tables[0].Rows[i]["SSCODE"].ToString();
                        obj.impcode = ds.Tables[0].Rows[i]["DISTCODE"].ToString();
                        obj.ITEM_ID = ds.Tables[0].Rows[i]["ITEM_ID"].ToString();
                        obj.ITEM_NAME = ds.Tables[0].Rows[i]["ITEM_NAME"].ToString();
                        obj.QTY = ds.Tables[0].Rows[i]["QTY"].ToString();
                        obj.SAM_QTY = ds.Tables[0].Rows[i]["SAMPLE_QTY"].ToString();
                        obj.LANDING_COST = ds.Tables[0].Rows[i]["LANDING_COST"].ToString();
                        obj.OID = ds.Tables[0].Rows[i]["OID"].ToString();
                        obj.TRN_NO = ds.Tables[0].Rows[i]["TRNNO"].ToString();
                        Item.Add(obj);
                    }
                }
            }
            else if (sender == "1")
            {

                DataSet ds;
                string category = "SELECT IMPCODE,IMPOUTCODESS,IMPOUTCODEDI,ITEM_ID,ITEM_NAME,QTY,SAMPLE_QTY,LANDING_COST,OID,TRNNO FROM " +
                        "RINDS.I_TBL_IMPTRN_OUT " +
                        "WHERE  TRNTYPE='IO' AND IMPOUTCODEDI='" + SqlText(distcode) + "' AND TRNNO='" + SqlText(trnno) + "' AND S_SS='N'";
                ds = new DataSet();
                clsWeb = new ClsPrgWeb("OleDb");
                ds = clsWeb.DataSetOle(category, "Cat");
                int count = ds.Tables[0].Rows.Count;
                if (count > 0)
                {
                    for (int i = 0; i < count; i++)
                    {
                        obj = new Zone();
                        obj.impcode = ds.Tables[0].Rows[i]["IMPCODE"].ToString();
                        obj.SS_CODE = ds.Tables[0].Rows[i]["IMPOUTCODESS"].ToString();
                        obj.DIST_CODE = ds.Tables[0].Rows[i]["IMPOUTCODEDI"].ToString();
                        obj.ITEM_ID = ds.Tables[0].Rows[i]["ITEM_ID"].ToString();
                        obj.ITEM_NAME = ds.Tables[0].Rows[i]["ITEM_NAME"].ToString();
                        obj.QTY = ds.Tables[0].Rows[i]["QTY"].ToString();
                        obj.SAM_QTY = ds.Tables[0].Rows[i]["SAMPLE_QTY"].ToString();
                        obj.LANDING_COST = ds.Tables[0].Rows[i]["LANDING_COST"].ToString();
                        obj.OID = ds.Tables[0].Rows[i]["OID"].ToString();
                        obj.TRN_NO = ds.Tables[0].Rows[i]["TRNNO"].ToString();
                        Item.Add(obj);
                    }

                }
            }
        }

        catch (Exception)
        { throw; }

        return (Item.ToList());
    }
    /// <summary>
    /// Records the receipt of every open line in one transaction and returns a text status: "Add
    /// Successful!", "No Data", the database layer's message, or an exception's message. The caller
    /// has to compare against these strings, because nothing is thrown.
    /// </summary>
    [WebMethod(EnableSession = true)]
    public static string SaveY(string trnno, string distcode,string sender)
    {
        ClsPrgWeb.CheckSignedIn();
        List<Zone> Item = new List<Zone>();
        Zone obj = null;
        string message = "";
        try
        {

            ClsPrgWeb clsWeb = new ClsPrgWeb();

            // The importer path reads the same open lines LoadDR returns for sender "1", so the
            // user receives exactly what they were shown, unless the data changed in between.
            if (sender == "1")
            {

                DataSet ds1;
                string category = "SELECT IMPCODE,IMPOUTCODESS,IMPOUTCODEDI,ITEM_ID,ITEM_NAME,QTY,SAMPLE_QTY,LANDING_COST,OID,TRNNO FROM " +
                        "RINDS.I_TBL_IMPTRN_OUT " +
                        "WHERE  TRNTYPE='IO' AND IMPOUTCODEDI='" + SqlText(distcode) + "' AND TRNNO='" + SqlText(trnno) + "' AND S_SS='N'";
                ds1 = new DataSet();
                clsWeb = new ClsPrgWeb("OleDb");
                ds1 = clsWeb.DataSetOle(category, "Cat");
                int count = ds1.Tables[0].Rows.Count;
                if (count > 0)
                {
                    // Each line gets its own batch: the receipt row, then the stock insert or
                    // update, then the S_SS flag. Lines before a failing one have already run
                    // their batches and stay recorded.
                    for (int i = 0; i < count; i++)
                    {
                        obj = new Zone();
                        obj.impcode = ds1.Tables[0].Rows[i]["IMPCODE"].ToString();
                        obj.SS_CODE = ds1.Tables[0].Rows[i]["IMPOUTCODESS"].ToString();
                        obj.DIST_CODE = ds1.Tables[0].Rows[i]["IMPOUTCODEDI"].ToString();
                        obj.ITEM_ID = ds1.Tables[0].Rows[i]["ITEM_ID"].ToString();
                        obj.ITEM_NAME = ds1.Tables[0].Rows[i]["ITEM_NAME"].ToString();
                        obj.QTY = ds1.Tables[0].Rows[i]["QTY"].ToString();
                        obj.SAM_QTY = ds1.Tables[0].Rows[i]["SAMPLE_QTY"].ToString();
                        obj.LANDING_COST = ds1.Tables[0].Rows[i]["LANDING_COST"].ToString();
                        obj.OID = ds1.Tables[0].Rows[i]["OID"].ToString();
                        obj.TRN_NO = ds1.Tables[0].Rows[i]["TRNNO"].ToString();
                        Item.Add(obj);
                        // Received lines are stored with TRNTYPE 'IR' and STATUS 'Y', in contrast
                        // to the 'IO' type of the outgoing lines they come from.
                        string trntype = "IR";
                        ArrayList liststr = new ArrayList();
                       // IMPCODE, SSCODE and DISTCODE are taken from the outgoing line, so the
                       // receipt records which importer and SS the stock came through.
                       string cmdText = "insert into RINDS.I_TBL_DIST_IN(IMPCODE,SSCODE,DISTCODE,ITEM_ID,ITEM_NAME,QTY,SAMPLE_QTY,LANDING_COST,OID,TRNNO,TRNTYPE,STATUS) values('" + SqlText(obj.impcode) + "','" + SqlText(obj.SS_CODE) + "','" + SqlText(obj.DIST_CODE) + "','" + SqlText(obj.ITEM_ID) + "',  '" + SqlText(obj.ITEM_NAME) + "','" + SqlText(obj.QTY) + "','" + SqlText(obj.SAM_QTY) + "','" + SqlText(obj.LANDING_COST) +  "','" + SqlText(obj.OID) + "','" + SqlText(obj.TRN_NO) + "','" + trntype + "','Y')";
                        liststr.Add(cmdText);
                        if (liststr.Count > 0)
                        {
                            // the receipt, its stock change and the sent line's mark commit together
                            string strqty = "SELECT QTY FROM RINDS.I_TBL_STK WHERE TRNTYPE='NR' AND IMPCODE='" + SqlText(obj.DIST_CODE) + "' AND ITEM_ID='" + SqlText(obj.ITEM_ID) + "'";
                            DataSet ds2 = new DataSet();
                            clsWeb = new ClsPrgWeb("OleDb");
                            ds2 = clsWeb.DataSetOle(strqty, "Cat");
                            int count2 = ds2.Tables[0].Rows.Count;
                            if (count2 > 0)
                            {
                                // Convert.ToInt32 throws FormatException on non-integer text, such
                                // as a decimal quantity. The outer catch turns that into the
                                // returned message and the line's batch is never run.
                                int qty = Convert.ToInt32(ds2.Tables[0].Rows[0]["QTY"].ToString());
                                // Sample units count as stock too: a line with QTY 10 and
                                // SAMPLE_QTY 2 gives Qty1 = 12.
                                int Qty1 = Convert.ToInt32(obj.QTY) + Convert.ToInt32(obj.SAM_QTY);
                                int Qty = Qty1 + qty;
                                Decimal landingcost = Convert.ToDecimal(obj.LANDING_COST);

                                // The update adds Qty1 inside SQL instead of writing the value
                                // read above, so with 30 in stock and Qty1 = 12 the row becomes 42
                                // even if the row changed since the read.
                                string cmdText1 = "update RINDS.I_TBL_STK set QTY=QTY+" + Qty1 + " WHERE TRNTYPE='NR' AND IMPCODE='" + SqlText(obj.DIST_CODE) + "' AND ITEM_ID='" + SqlText(obj.ITEM_ID) + "'";
                                liststr.Add(cmdText1);
                            }
                            else
                            {
                                // With no existing NR row, the first receipt creates one holding
                                // the line's full quantity plus samples, for example 10 + 2 = 12.
                                int Qty = Convert.ToInt32(obj.QTY) + Convert.ToInt32(obj.SAM_QTY);
                                string strInsrt = "insert into RINDS.I_TBL_STK(TRNTYPE,IMPCODE,ITEM_ID,QTY) values('NR','" + SqlText(obj.DIST_CODE) + "','" + SqlText(obj.ITEM_ID) + "','" + Qty + "')";
                                liststr.Add(strInsrt);
                            }
                            // Setting S_SS to 'Y' is what keeps this line out of LoadDR, the
                            // transaction list and the distributor list from now on. The key is
                            // distributor, transaction and item.
                            string update = "update RINDS.I_TBL_IMPTRN_OUT set  S_SS='Y' WHERE TRNTYPE='IO' AND IMPOUTCODEDI='" + SqlText(obj.DIST_CODE) + "' AND TRNNO='" + SqlText(obj.TRN_NO) + "' AND ITEM_ID='" + SqlText(obj.ITEM_ID) + "'";
                            liststr.Add(update);
                            if (liststr.Count > 0)
                            {
                                // Writes go through an "OraDb" instance, while every read in this
                                // method uses "OleDb".
                                clsWeb = new ClsPrgWeb("OraDb");
                                message = clsWeb.ExecuteCmdList(liststr);
                                // Any result other than "commit_executed" stops the loop and is
                                // returned as it is, so later lines in the transaction stay open
                                // and can be saved again.
                                if (message != "commit_executed") return message;
                               
                            }
                        }
                    }
                    // Reached only after every line's batch reported "commit_executed".
                    message = "Add Successful!";
                }
                else
                {
                    // Also returned when all lines were already received, since the query only
                    // selects lines still flagged 'N'.
                    message= "No Data";
                }
            }
            else if (sender == "2")
            {

                DataSet ds;
                string category = "SELECT SSCODE,DISTCODE,ITEM_ID,ITEM_NAME,QTY,SAMPLE_QTY,LANDING_COST,OID,TRNNO FROM " +
                              "RINDS.I_TBL_SS_OUT " +
                              "WHERE TRNTYPE='IO' AND DISTCODE='" + SqlText(distcode) + "' AND TRNNO='" + SqlText(trnno) + "' AND S_DIST='N'";
                ds = new DataSet();
                clsWeb = new ClsPrgWeb("OleDb");
                ds = clsWeb.DataSetOle(category, "Cat");
                int count = ds.Tables[0].Rows.Count;
                if (count > 0)
                {
                    for (int i = 0; i < count; i++)
                    {
                        obj = new Zone();
                        // The SS table has no importer column, so the receipt is written with an
                        // empty IMPCODE.
                        obj.impcode = "";
                        obj.SS_CODE = ds.Tables[0].Rows[i]["SSCODE"].ToString();
                        obj.DIST_CODE = ds.Tables[0].Rows[i]["DISTCODE"].ToString();
                        obj.ITEM_ID = ds.Tables[0].Rows[i]["ITEM_ID"].ToString();
                        obj.ITEM_NAME = ds.Tables[0].Rows[i]["ITEM_NAME"].ToString();
                        obj.QTY = ds.Tables[0].Rows[i]["QTY"].ToString();
                        obj.SAM_QTY = ds.Tables[0].Rows[i]["SAMPLE_QTY"].ToString();
                        obj.LANDING_COST = ds.Tables[0].Rows[i]["LANDING_COST"].ToString();
                        obj.OID = ds.Tables[0].Rows[i]["OID"].ToString();
                        obj.TRN_NO = ds.Tables[0].Rows[i]["TRNNO"].ToString();
                        Item.Add(obj);
                        string trntype = "IR";
                        ArrayList liststr = new ArrayList();
                        string cmdText = "insert into RINDS.I_TBL_DIST_IN(IMPCODE,SSCODE,DISTCODE,ITEM_ID,ITEM_NAME,QTY,SAMPLE_QTY,LANDING_COST,OID,TRNNO,TRNTYPE,STATUS) values('" + SqlText(obj.impcode) + "','" + SqlText(obj.SS_CODE) + "','" + SqlText(obj.DIST_CODE) + "','" + SqlText(obj.ITEM_ID) + "',  '" + SqlText(obj.ITEM_NAME) + "','" + SqlText(obj.QTY) + "','" + SqlText(obj.SAM_QTY) + "','" + SqlText(obj.LANDING_COST)  + "','" + SqlText(obj.OID) + "','" + SqlText(obj.TRN_NO) + "','" + trntype + "','Y')";
                        liststr.Add(cmdText);
                        if (liststr.Count > 0)
                        {
                            // the receipt, its stock change and the sent line's mark commit together
                            string strqty = "SELECT QTY FROM RINDS.I_TBL_STK WHERE TRNTYPE='NR' AND IMPCODE='" + SqlText(obj.DIST_CODE) + "' AND ITEM_ID='" + SqlText(obj.ITEM_ID) + "'";
                            DataSet ds3 = new DataSet();
                            clsWeb = new ClsPrgWeb("OleDb");
                            ds3 = clsWeb.DataSetOle(strqty, "Cat");
                            int count3 = ds3.Tables[0].Rows.Count;
                            if (count3 > 0)
                            {
                                // As on the importer path, QTY 10 with SAMPLE_QTY 2 and 30 already
                                // in stock leaves 42 after the update below.
                                int qty = Convert.ToInt32(ds3.Tables[0].Rows[0]["QTY"].ToString());
                                int Qty1 = Convert.ToInt32(obj.QTY) + Convert.ToInt32(obj.SAM_QTY);
                                int Qty = Qty1 + qty;
                                Decimal landingcost = Convert.ToDecimal(obj.LANDING_COST);

                                string cmdText1 = "update RINDS.I_TBL_STK set QTY=QTY+" + Qty1 + " WHERE TRNTYPE='NR' AND IMPCODE='" + SqlText(obj.DIST_CODE) + "' AND ITEM_ID='" + SqlText(obj.ITEM_ID) + "'";
                                liststr.Add(cmdText1);
                            }
                            else
                            {
                                int Qty = Convert.ToInt32(obj.QTY) + Convert.ToInt32(obj.SAM_QTY);
                                string strInsrt = "insert into RINDS.I_TBL_STK(TRNTYPE,IMPCODE,ITEM_ID,QTY) values('NR','" + SqlText(obj.DIST_CODE) + "','" + SqlText(obj.ITEM_ID) + "','" + Qty + "')";
                                liststr.Add(strInsrt);
                            }

                            // This flag is the S_DIST filter that
                            // impDropDownList_SelectedIndexChanged,
                            // distDropDownList_SelectedIndexChanged and LoadDR use for SS lines.
                            string update = "update RINDS.I_TBL_SS_OUT set  S_DIST='Y' WHERE TRNTYPE='IO' AND DISTCODE='" + SqlText(obj.DIST_CODE) + "' AND TRNNO='" + SqlText(obj.TRN_NO) + "' AND ITEM_ID='" + SqlText(obj.ITEM_ID) + "'";
                            liststr.Add(update);
                            if (liststr.Count > 0)
                            {
                                clsWeb = new ClsPrgWeb("OraDb");
                                message = clsWeb.ExecuteCmdList(liststr);
                                if (message != "commit_executed") return message;
                               
                            }
                           
                        }

                    }
                    message = "Add Successful!";

                }
                else
                {
                    message = "No Data";
                }
            }
        }
        catch (Exception ex)
        { message = ex.Message; }

        return message;
    }

    /// <summary>
    /// Doubles every single quote so a value stays inside its quoted SQL literal: a'b becomes a''b.
    /// Null is returned as null, and string concatenation then adds nothing for it.
    /// </summary>
    private static string SqlText(string value)
    {
        if (value == null)
        {
            return value;
        }
        return value.Replace("'", "''");
    }
}
