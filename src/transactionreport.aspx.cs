/*
 * Serves a transaction report page. After a session check, it fills the importer and
 * transaction-type dropdowns on the first request and loads distributors when an importer is
 * picked. On Show it runs one of several Oracle queries, chosen by importer, distributor,
 * transaction type and an SS/DIST choice. BindGrid is the single path that clears the page,
 * validates input, queries through ClsPrgWeb.DataSetOle, binds GridView1 or GridView2, and totals
 * quantity and value. The session value PRMS decides whether cost and value figures are shown.
 * Paging and both Excel exports rerun BindGrid from the posted control values, since no result set
 * is kept between requests.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Data.OleDb;
using System.Data;
using System.Drawing;
using System.Net.Mail;
using System.Security.Cryptography;

public partial class transactionreport : System.Web.UI.Page
{
    /// <summary>
    /// Query helper. Every method here that queries assigns a new ClsPrgWeb("OleDb") to this field
    /// right before calling DataSetOle, so the instance created at this line is never the one a
    /// query uses.
    /// </summary>
    ClsPrgWeb clsWeb = new ClsPrgWeb();

    /// <summary>
    /// Runs on every request. A missing username, an empty one or the literal text "Null" sends the
    /// user to signin.aspx, and Response.Redirect ends the request there, so nothing below runs for
    /// a user who is not signed in.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["username"] == null || Session["username"].ToString() == "Null" || Session["username"].ToString() == "")
        {
            Response.Redirect("signin.aspx");
        }
        else
        {

            // COUNTRY_CODE is read without a null check, so a session without it throws here
            // before any event handler runs. txtAreaCode is refilled on every request, postbacks
            // included.
            string area_code = Session["COUNTRY_CODE"].ToString();
            txtAreaCode.Text = area_code;

            // Lists are loaded, and the export buttons and total fields hidden, only on the first
            // request. On postbacks the dropdowns keep their items and selections, which the
            // change and click handlers read through SelectedValue.
            if (!Page.IsPostBack)
            {
                LoadTrnType();
                Loadimpname();
                btnExport.Visible = false;
                btnExport2.Visible = false;
                txttotalqty.Visible = false;
                lbltotalqty.Visible = false;
                txttotalvalue.Visible = false;
                lbltotalvalue.Visible = false;
            }

        }
    }

    /// <summary>
    /// Lets a value sit inside a single-quoted SQL literal by doubling each apostrophe: A'B becomes
    /// A''B, which the database reads back as A'B. Null becomes an empty string instead of
    /// throwing. Every session or user value concatenated into the queries in this class goes
    /// through it.
    /// </summary>
    private static string SqlText(string value)
    {
        return value == null ? "" : value.Replace("'", "''");
    }

    /// <summary>
    /// Fills impDropDownList with importers whose COUNTRY_CODE is a location code under the
    /// session's country. The query joins I_TBL_IMPORTER to I_TBL_LOCATION on im.COUNTRY_CODE =
    /// lc.LOCATIONCODE and filters on lc.COUNTRYCODE. Each item shows "code--name", built with
    /// Oracle's || concatenation, and carries IMPORTER_CODE as its value.
    /// </summary>
    private void Loadimpname()
    {
        try
        {

            // These session reads sit inside the try, so a missing key throws a
            // NullReferenceException that ends up as the lblError text, and the list is left
            // unbound.
            string userid = Session["USERID"].ToString();
            string usertype = Session["USER_TYPE"].ToString();
            string prms = Session["PRMS"].ToString();
            string area_code = Session["COUNTRY_CODE"].ToString();

            String imp = "SELECT im.IMPORTER_CODE||'--'|| im.IMPORTER_NAME AS Name,im.IMPORTER_CODE FROM \r\n"
            + "RINDS.I_TBL_IMPORTER im,RINDS.I_TBL_LOCATION lc\r\n"
            + "where im.COUNTRY_CODE=lc.LOCATIONCODE\r\n"
            + "and lc.COUNTRYCODE='" + SqlText(area_code) + "' ORDER BY IMPORTER_CODE ASC";

            DataSet ds1 = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");
            ds1 = clsWeb.DataSetOle(imp, "Cat");

            Int32 Count = ds1.Tables[0].Rows.Count;

            if (Count > 0)
            {
                impDropDownList.DataSource = ds1.Tables[0];
                impDropDownList.DataValueField = "IMPORTER_CODE";
                impDropDownList.DataTextField = "Name";
                impDropDownList.DataBind();
                // The placeholder is inserted after DataBind so it lands at index 0, above the
                // bound rows. Its value is "", which BindGrid treats the same as "Select": no
                // importer chosen.
                ListItem item = new ListItem("Select", "");
                impDropDownList.Items.Insert(0, item);
            }
            else
            {

                // With no rows the dropdown is not bound; only this message shows.
                lblError.Text = "You have no assign any Importer";
            }
        }
        catch (Exception ex)
        {
            // Any failure, a database error included, is shown as the raw exception message rather
            // than rethrown, so the page still renders.
            lblError.Text = ex.Message.ToString();
        }
    }



    /// <summary>
    /// Reloads distributors for the chosen importer and clears GridView1 so a report for the
    /// previous importer does not stay on screen. Each item shows "code--name" with DIST_CODE as
    /// its value.
    /// </summary>
    protected void impDropDownList_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            string impcode = impDropDownList.SelectedValue.ToString();

            string dist = "SELECT DIST_CODE||'--'|| DIST_NAME AS Name,DIST_CODE FROM RINDS.I_TBL_DIST WHERE IMPORTER_CODE='" + SqlText(impcode) + "' ORDER BY DIST_CODE ASC";

            DataSet ds1 = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");
            ds1 = clsWeb.DataSetOle(dist, "Cat");

            Int32 Count = ds1.Tables[0].Rows.Count;

            if (Count > 0)
            {
                distDropDownList.DataSource = ds1.Tables[0];
                distDropDownList.DataValueField = "DIST_CODE";
                distDropDownList.DataTextField = "Name";
                distDropDownList.DataBind();
                // Items.Insert(int, string) creates an item whose text and value are both
                // "Select". BindGrid relies on that value: distcode == "Select" picks the
                // importer-level reports, and any other distributor value picks the distributor
                // reports.
                distDropDownList.Items.Insert(0, "Select");
                GridView1.DataSource = null;
                GridView1.DataBind();

            }
            else
            {
                // The list is cleared before the placeholder goes in, so the previous importer's
                // distributors cannot stay selectable. The placeholder is then the only item.
                distDropDownList.Items.Clear();
                distDropDownList.Items.Insert(0, "Select");
                GridView1.DataSource = null;
                GridView1.DataBind();
            }
        }
        catch (Exception ex)
        {
            lblError.Text = ex.Message.ToString();
        }
    }

    /// <summary>
    /// Binds transaction types with TRNTYPE_ID as the value and TRNTYPE_NAME as the text. BindGrid
    /// acts only on the values "1" and "2", so other ids in the table produce no report and no
    /// message. The placeholder at index 0 has both text and value "Select". An empty table leaves
    /// just that placeholder, with no error.
    /// </summary>
    private void LoadTrnType()
    {
        try
        {
            string trntype = "SELECT TRNTYPE_ID,TRNTYPE_NAME FROM RINDS.I_TBL_TRNTYPE order by TRNTYPE_ID ASC";
            DataSet ds1 = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");
            ds1 = clsWeb.DataSetOle(trntype, "Cat");

            trntypeDropDownList.DataSource = ds1.Tables[0];
            trntypeDropDownList.DataValueField = "TRNTYPE_ID";
            trntypeDropDownList.DataTextField = "TRNTYPE_NAME";

            trntypeDropDownList.DataBind();
            trntypeDropDownList.Items.Insert(0, "Select");
        }
        catch (Exception ex)
        {
            lblError.Text = ex.Message.ToString();
        }
    }



    /// <summary>
    /// All report logic lives in BindGrid so that paging and both exports can rerun it with the
    /// same inputs.
    /// </summary>
    protected void btnShow_Click(object sender, EventArgs e)
    {
        BindGrid();
    }

    /// <summary>
    /// Builds the report from the posted controls and the session. It resets every result control,
    /// reads the inputs, and validates importer, dates and type; the first failure sets lblError
    /// and returns. It then takes the first matching branch of an else-if chain. Importer inbound
    /// and distributor inbound bind GridView1; importer outbound binds GridView2. When no branch
    /// matches, for example a type id other than "1" or "2", the page stays cleared with no
    /// message. There is no try/catch, so query or conversion errors propagate.
    /// </summary>
    private void BindGrid()
    {
        // The reset comes first so an earlier result, its totals and its export buttons do not
        // stay visible when validation fails or the new query returns no rows.
        lblmsg.Text = "";
        lblmsg1.Text = "";
        lbltotalvalue.Text = "";
        btnExport.Visible = false;
        btnExport2.Visible = false;
        txttotalqty.Visible = false;
        lbltotalqty.Visible = false;
        txttotalvalue.Visible = false;
        lbltotalvalue.Visible = false;
        GridView1.DataSource = null;
        GridView1.DataBind();
        GridView2.DataSource = null;
        GridView2.DataBind();

        lblError.Text = "";
        String fromdate = txtfromdate.Text;
        String todate = txttodate.Text;
        String impcode = impDropDownList.SelectedValue.ToString();
        String distcode = distDropDownList.SelectedValue.ToString();
        String trntype = trntypeDropDownList.SelectedValue.ToString();
        // PRMS and COUNTRY_CODE must be in the session; a missing key throws here.
        string prms = Session["PRMS"].ToString();
        string area_code = Session["COUNTRY_CODE"].ToString();


        // PRMS "Y" gives the full report, with landing cost, value and a visible total value. Any
        // other value runs the same validation and queries, but keeps total value hidden and hides
        // two grid columns.
        if (prms == "Y")
        {
            // The importer placeholder has value "", and "Select" is also rejected; either one
            // stops the report.
            if (impcode == "Select" || impcode == "")
            {
                lblError.Text = "Plz Select Importer";
                return;
            }

            // Dates are only checked for being non-empty. Their format is left to Oracle's
            // TO_DATE(..., 'DD/MM/YYYY') in the query, so text in another layout fails there
            // rather than here.
            if (fromdate == "" || todate == "")
            {
                lblError.Text = "Plz Select From/To Date";
                return;
            }

            if (trntype == "Select")
            {
                lblError.Text = "Plz Select Transaction Type";
                return;
            }

            /////IMPORTER TRN IN//////
            if (impcode != "" && distcode == "Select" && trntype == "1")
            {

                // Reached for type "1" while the distributor list still shows its "Select"
                // placeholder. SelectedItem.ToString returns the item text, the "code--name"
                // string, which is used in the heading.
                String impname1 = impDropDownList.SelectedItem.ToString();

                // Lists importer inbound rows with STATUS 'Y' in the date range, newest first. UDT
                // is parsed with a date-only mask and compared with BETWEEN, so rows on both end
                // dates are included. Value is qty times landing_cost rounded to 2 places: 3 ×
                // 12.345 = 37.035 gives 37.04.
                string select = "select TRNNO,TO_CHAR(UDT,'DD/MM/YYYY') UDT,ITEM_ID,ITEM_NAME,QTY,SAMPLE_QTY,round(io.landing_cost,2) landing_cost,round((io.qty * io.landing_cost),2) Value from RINDS.I_TBL_IMPTRN_IN io  " +
                "WHERE IMPCODE='" + SqlText(impcode) + "'" +
                "  AND TO_DATE (UDT, 'DD/MM/YY') BETWEEN TO_DATE ('" + SqlText(fromdate) + "','DD/MM/YYYY') AND TO_DATE ('" + SqlText(todate) + "','DD/MM/YYYY')" +
                "  and STATUS='Y'  order by udt DESC";

                DataSet ds = new DataSet();
                clsWeb = new ClsPrgWeb("OleDb");
                ds = clsWeb.DataSetOle(select, "Cat");

                // An empty result keeps the grid cleared from the reset and shows only the "is
                // Empty" heading, with the export button still hidden.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    GridView1.DataSource = ds;
                    GridView1.DataBind();

                    decimal sum = 0;
                    decimal sumqty = 0;
                    // i only holds the row count; j runs from 0 to Count-1. The quantity total
                    // counts both QTY and SAMPLE_QTY, so rows (10, 2) and (5, 0) total 17. A NULL
                    // in QTY, SAMPLE_QTY or Value comes back as DBNull, whose string is empty, and
                    // Convert.ToDecimal("") throws FormatException.
                    for (int i = ds.Tables[0].Rows.Count, j = 0; i > j; j++)
                    {
                        decimal qty2 = Convert.ToDecimal(ds.Tables[0].Rows[j]["QTY"].ToString());
                        decimal qtysam = Convert.ToDecimal(ds.Tables[0].Rows[j]["SAMPLE_QTY"].ToString());
                        sumqty = sumqty + qty2 + qtysam;

                        // The lookup "value" finds the VALUE alias because DataRow column lookup
                        // falls back to a case-insensitive match. Summing the already-rounded
                        // Value of each row makes the total equal the sum of the figures shown in
                        // the grid.
                        decimal sum2 = Convert.ToDecimal(ds.Tables[0].Rows[j]["value"].ToString());
                        sum = sum + sum2;
                    }
                    // "#0.00" keeps at least one integer digit and exactly two decimals: 17 prints
                    // as "17.00" and 0.5 as "0.50".
                    lbltotalqty.Text = sumqty.ToString("#0.00");
                    lbltotalvalue.Text = sum.ToString("#0.00");
                    lblmsg.Text = "Transaction In for " + impname1;
                    lblmsg1.Text = "From " + fromdate + " To " + todate;
                    // Only btnExport is shown because this report is in GridView1, the grid Export
                    // renders.
                    btnExport.Visible = true;
                    txttotalqty.Visible = true;
                    lbltotalqty.Visible = true;
                    txttotalvalue.Visible = true;
                    lbltotalvalue.Visible = true;
                }
                else
                {
                    lblmsg.Text = "Transaction is Empty for " + impname1;
                    lblmsg1.Text = "From " + fromdate + " To " + todate;
                }
            }

            /////IMPORTER TRN OUT//////
            else if (impcode != "" && distcode == "Select" && trntype == "2")
            {
                // Outbound reports need an SS/DIST choice. "0" is the prompt. "1" joins the SS
                // table on IMPOUTCODESS, "2" joins the distributor table on IMPOUTCODEDI, and any
                // other value falls to the last branch, which joins importers on IMPOUTIMP. Each
                // of these binds GridView2, whose extra name column holds the joined name.
                if (ssdistDropDownList.SelectedValue == "0")
                {
                    lblError.Text = "Plz Select SS/DIST";
                    return;
                }
                /////TO_SS//////
                else if (ssdistDropDownList.SelectedValue == "1")
                {
                    String impname1 = impDropDownList.SelectedItem.ToString();

                    // The DISTINCT code/name derived table collapses repeated rows in the SS
                    // table. A code stored with two different names still matches twice, though,
                    // so each of its transactions appears twice in the grid and in both totals.
                    // Rows are ordered by SS name, descending.
                    string select = " select io.TRNNO,ss.SS_NAME name, TO_CHAR(io.UDT,'DD/MM/YYYY') UDT,io.ITEM_ID,io.ITEM_NAME,io.QTY,io.SAMPLE_QTY,round(io.landing_cost,2) landing_cost,round((io.qty * io.landing_cost),2) Value from RINDS.I_TBL_IMPTRN_OUT io, "
                     + "(SELECT DISTINCT ss_code, ss_name FROM RINDS.i_tbl_ss) ss "
                     + "WHERE IMPCODE='" + SqlText(impcode) + "' "
                     + "AND io.IMPOUTCODESS=ss.SS_CODE "
                     + "AND TO_DATE (UDT, 'DD/MM/YY') BETWEEN TO_DATE ('" + SqlText(fromdate) + "','DD/MM/YYYY') AND TO_DATE ('" + SqlText(todate) + "','DD/MM/YYYY')"
                     + " and STATUS='Y' order by SS_NAME DESC";

                    DataSet ds1 = new DataSet();
                    clsWeb = new ClsPrgWeb("OleDb");
                    ds1 = clsWeb.DataSetOle(select, "Cat");

                    if (ds1.Tables[0].Rows.Count > 0)
                    {
                        GridView2.DataSource = ds1;
                        GridView2.DataBind();

                        decimal sum = 0;
                        decimal sumqty = 0;
                        for (int i = ds1.Tables[0].Rows.Count, j = 0; i > j; j++)
                        {
                            decimal qty2 = Convert.ToDecimal(ds1.Tables[0].Rows[j]["QTY"].ToString());
                            decimal qtysam = Convert.ToDecimal(ds1.Tables[0].Rows[j]["SAMPLE_QTY"].ToString());
                            sumqty = sumqty + qty2 + qtysam;

                            decimal sum2 = Convert.ToDecimal(ds1.Tables[0].Rows[j]["value"].ToString());
                            sum = sum + sum2;
                        }
                        lbltotalqty.Text = sumqty.ToString("#0.00");
                        lbltotalvalue.Text = sum.ToString("#0.00");
                        lblmsg.Text = "Transaction In for " + impname1;
                        lblmsg1.Text = "From " + fromdate + " To " + todate;
                        // btnExport2 is shown because these reports fill GridView2, the grid
                        // Export2 renders.
                        btnExport2.Visible = true;
                        txttotalqty.Visible = true;
                        lbltotalqty.Visible = true;
                        txttotalvalue.Visible = true;
                        lbltotalvalue.Visible = true;
                    }
                    else
                    {

                        lblmsg.Text = "Transaction is Empty for " + impname1;
                        lblmsg1.Text = "From " + fromdate + " To " + todate;

                    }
                }
                /////TO_DIST//////

                else if (ssdistDropDownList.SelectedValue == "2")
            {
                String impname1 = impDropDownList.SelectedItem.ToString();


                    // Same shape as the SS query, except that the outbound row's IMPOUTCODEDI is
                    // matched to DIST_CODE and rows are ordered by distributor name, descending.
                    string select = "select io.TRNNO,ds.DIST_NAME name, TO_CHAR(io.UDT,'DD/MM/YYYY') UDT,io.ITEM_ID,io.ITEM_NAME,io.QTY,io.SAMPLE_QTY,round(io.landing_cost,2) landing_cost,round((io.qty * io.landing_cost),2) Value  from RINDS.I_TBL_IMPTRN_OUT io, " +
                        "(SELECT DISTINCT DIST_CODE,DIST_NAME FROM RINDS.I_TBL_DIST) ds " +
                        " WHERE IMPCODE='" + SqlText(impcode) + "' "
                        + " AND io.IMPOUTCODEDI=ds.DIST_CODE"
                        + " AND TO_DATE (UDT, 'DD/MM/YY') BETWEEN TO_DATE ('" + SqlText(fromdate) + "','DD/MM/YYYY') AND TO_DATE ('" + SqlText(todate) + "','DD/MM/YYYY')"
                        + "  and STATUS='Y'  order by DIST_NAME DESC";

                DataSet ds1 = new DataSet();
                clsWeb = new ClsPrgWeb("OleDb");
                ds1 = clsWeb.DataSetOle(select, "Cat");

                if (ds1.Tables[0].Rows.Count > 0)
                {
                    GridView2.DataSource = ds1;
                    GridView2.DataBind();

                    decimal sum = 0;
                    decimal sumqty = 0;
                    for (int i = ds1.Tables[0].Rows.Count, j = 0; i > j; j++)
                    {
                        decimal qty2 = Convert.ToDecimal(ds1.Tables[0].Rows[j]["QTY"].ToString());
                        decimal qtysam = Convert.ToDecimal(ds1.Tables[0].Rows[j]["SAMPLE_QTY"].ToString());
                        sumqty = sumqty + qty2 + qtysam;

                        decimal sum2 = Convert.ToDecimal(ds1.Tables[0].Rows[j]["value"].ToString());
                        sum = sum + sum2;
                    }
                    lbltotalqty.Text = sumqty.ToString("#0.00");
                    lbltotalvalue.Text = sum.ToString("#0.00");
                    lblmsg.Text = "Transaction In for " + impname1;
                    lblmsg1.Text = "From " + fromdate + " To " + todate;
                    btnExport2.Visible = true;
                    txttotalqty.Visible = true;
                    lbltotalqty.Visible = true;
                    txttotalvalue.Visible = true;
                    lbltotalvalue.Visible = true;
                }
                else
                {
                    lblmsg.Text = "Transaction is Empty for " + impname1;
                    lblmsg1.Text = "From " + fromdate + " To " + todate;
                }
            }
            /////TO_IMPORTER//////
            else
            {
                // Taken for any SS/DIST value other than "0", "1" and "2".
                String impname1 = impDropDownList.SelectedItem.ToString();

                    // The outbound row's IMPOUTIMP is matched to IMPORTER_CODE, so the name column
                    // shows the importer named by IMPOUTIMP, ordered by that name, descending.
                    string select = " select io.TRNNO,im.IMPORTER_NAME name, TO_CHAR(io.UDT,'DD/MM/YYYY') UDT,io.ITEM_ID,io.ITEM_NAME,io.QTY,io.SAMPLE_QTY,round    (io.landing_cost,2) landing_cost, round((io.qty * io.landing_cost),2) Value  from RINDS.I_TBL_IMPTRN_OUT io, "
                    + "(SELECT DISTINCT IMPORTER_CODE,IMPORTER_NAME FROM RINDS.I_TBL_IMPORTER) im "
                    + " WHERE IMPCODE='" + SqlText(impcode) + "' "
                    + "  AND io.IMPOUTIMP =im.IMPORTER_CODE"
                    + "  AND TO_DATE (UDT, 'DD/MM/YY') BETWEEN TO_DATE ('" + SqlText(fromdate) + "','DD/MM/YYYY') AND TO_DATE ('" + SqlText(todate) + "','DD/MM/YYYY')"
                    + "  and STATUS='Y'   order by IMPORTER_NAME DESC";

                DataSet ds1 = new DataSet();
                clsWeb = new ClsPrgWeb("OleDb");
                ds1 = clsWeb.DataSetOle(select, "Cat");

                if (ds1.Tables[0].Rows.Count > 0)
                {
                    GridView2.DataSource = ds1;
                    GridView2.DataBind();

                    decimal sum = 0;
                    decimal sumqty = 0;
                    for (int i = ds1.Tables[0].Rows.Count, j = 0; i > j; j++)
                    {
                        decimal qty2 = Convert.ToDecimal(ds1.Tables[0].Rows[j]["QTY"].ToString());
                        decimal qtysam = Convert.ToDecimal(ds1.Tables[0].Rows[j]["SAMPLE_QTY"].ToString());
                        sumqty = sumqty + qty2 + qtysam;

                        decimal sum2 = Convert.ToDecimal(ds1.Tables[0].Rows[j]["value"].ToString());
                        sum = sum + sum2;
                    }
                    lbltotalqty.Text = sumqty.ToString("#0.00");
                    lbltotalvalue.Text = sum.ToString("#0.00");
                    lblmsg.Text = "Transaction In for " + impname1;
                    lblmsg1.Text = "From " + fromdate + " To " + todate;
                    btnExport2.Visible = true;
                    txttotalqty.Visible = true;
                    lbltotalqty.Visible = true;
                    txttotalvalue.Visible = true;
                    lbltotalvalue.Visible = true;
                }
                else
                {
                    lblmsg.Text = "Transaction is Empty for " + impname1;
                    lblmsg1.Text = "From " + fromdate + " To " + todate;
                }
            }
        }
            /////DIST TRN IN//////
            else if (impcode != "" && distcode != "" && trntype == "1")
            {

                // distcode != "" is also true for the "Select" placeholder, so this branch depends
                // on the importer branches above being tested first. If the distributor list was
                // never filled, SelectedValue is "" and none of the branches run.
                String distname1 = distDropDownList.SelectedItem.ToString();

                // Filters on DISTCODE alone; the chosen importer only limits which distributors
                // were offered. Dates, STATUS, rounding and ordering follow the importer inbound
                // query.
                string select = "select TRNNO,TO_CHAR(UDT,'DD/MM/YYYY') UDT,ITEM_ID,ITEM_NAME,QTY,SAMPLE_QTY,round(io.landing_cost,2) landing_cost,\r\n" +
                "         round((io.qty * io.landing_cost),2) Value  from RINDS.I_TBL_DIST_IN io  " +
                "WHERE DISTCODE='" + SqlText(distcode) + "'" +
                "  AND TO_DATE (UDT, 'DD/MM/YY') BETWEEN TO_DATE ('" + SqlText(fromdate) + "','DD/MM/YYYY') AND TO_DATE ('" + SqlText(todate) + "','DD/MM/YYYY')" +
                "  and STATUS='Y'  order by udt DESC";


                DataSet ds1 = new DataSet();
                clsWeb = new ClsPrgWeb("OleDb");
                ds1 = clsWeb.DataSetOle(select, "Cat");

                if (ds1.Tables[0].Rows.Count > 0)
                {
                    GridView1.DataSource = ds1;
                    GridView1.DataBind();

                    decimal sum = 0;
                    decimal sumqty = 0;
                    for (int i = ds1.Tables[0].Rows.Count, j = 0; i > j; j++)
                    {
                        decimal qty2 = Convert.ToDecimal(ds1.Tables[0].Rows[j]["QTY"].ToString());
                        decimal qtysam = Convert.ToDecimal(ds1.Tables[0].Rows[j]["SAMPLE_QTY"].ToString());
                        sumqty = sumqty + qty2 + qtysam;

                        decimal sum2 = Convert.ToDecimal(ds1.Tables[0].Rows[j]["value"].ToString());
                        sum = sum + sum2;
                    }
                    lbltotalqty.Text = sumqty.ToString("#0.00");
                    lbltotalvalue.Text = sum.ToString("#0.00");
                    lblmsg.Text = "Transaction In for " + distname1;
                    lblmsg1.Text = "From " + fromdate + " To " + todate;
                    btnExport.Visible = true;
                    txttotalqty.Visible = true;
                    lbltotalqty.Visible = true;
                    txttotalvalue.Visible = true;
                    lbltotalvalue.Visible = true;
                }
                else
                {
                    lblmsg.Text = "Transaction is Empty for " + distname1;
                    lblmsg1.Text = "From " + fromdate + " To " + todate;
                }
            }
            /////DIST TRN OUT//////
            else if (impcode != "" && distcode != "" && trntype == "2")
            {

                String distname1 = distDropDownList.SelectedItem.ToString();

                // Distributor outbound runs no query: only this heading is set, the grids stay
                // cleared and no export button appears.
                lblmsg.Text = "Transaction out record for" + distname1 + "is not available";


            }
        }

        else
        {



            // Non-"Y" users pass through the same checks in the same order, so error messages and
            // branch selection match the branch above.
            if (impcode == "Select" || impcode == "")
            {
                lblError.Text = "Plz Select Importer";
                return;
            }

            if (fromdate == "" || todate == "")
            {
                lblError.Text = "Plz Select From/To Date";
                return;
            }

            if (trntype == "Select")
            {
                lblError.Text = "Plz Select Transaction Type";
                return;
            }

            /////IMPORTER TRN IN//////
            if (impcode != "" && distcode == "Select" && trntype == "1")
            {

                String impname1 = impDropDownList.SelectedItem.ToString();

                // Same inbound query as for PRMS "Y": landing_cost and Value are still selected
                // and summed. The total value goes into lbltotalvalue, but the label stays hidden
                // from the reset.
                string select = "select TRNNO,TO_CHAR(UDT,'DD/MM/YYYY') UDT,ITEM_ID,ITEM_NAME,QTY,SAMPLE_QTY,round(io.landing_cost,2) landing_cost,\r\n" +
                "         round((io.qty * io.landing_cost),2) Value  from RINDS.I_TBL_IMPTRN_IN io  " +
                "WHERE IMPCODE='" + SqlText(impcode) + "'" +
                "  AND TO_DATE (UDT, 'DD/MM/YY') BETWEEN TO_DATE ('" + SqlText(fromdate) + "','DD/MM/YYYY') AND TO_DATE ('" + SqlText(todate) + "','DD/MM/YYYY')" +
                "  and STATUS='Y'  order by udt DESC";


                DataSet ds = new DataSet();
                clsWeb = new ClsPrgWeb("OleDb");
                ds = clsWeb.DataSetOle(select, "Cat");

                if (ds.Tables[0].Rows.Count > 0)
                {
                    GridView1.DataSource = ds;
                    GridView1.DataBind();

                    decimal sum = 0;
                    decimal sumqty = 0;
                    for (int i = ds.Tables[0].Rows.Count, j = 0; i > j; j++)
                    {
                        decimal qty2 = Convert.ToDecimal(ds.Tables[0].Rows[j]["QTY"].ToString());
                        decimal qtysam = Convert.ToDecimal(ds.Tables[0].Rows[j]["SAMPLE_QTY"].ToString());
                        sumqty = sumqty + qty2 + qtysam;

                        decimal sum2 = Convert.ToDecimal(ds.Tables[0].Rows[j]["value"].ToString());
                        sum = sum + sum2;
                    }
                    lbltotalqty.Text = sumqty.ToString("#0.00");
                    lbltotalvalue.Text = sum.ToString("#0.00");
                    lblmsg.Text = "Transaction In for " + impname1;
                    lblmsg1.Text = "From " + fromdate + " To " + todate;
                    // The export reruns BindGrid, which hides these columns again, and hidden
                    // columns are not rendered, so the file leaves them out as well.
                    btnExport.Visible = true;
                    txttotalqty.Visible = true;
                    lbltotalqty.Visible = true;
                    // Columns are hidden by index. Counting the select list from 0, indices 6 and
                    // 7 are landing_cost and Value, so this depends on GridView1's declared
                    // columns following the query's order. Nothing in this class sets them visible
                    // again.
                    GridView1.Columns[6].Visible = false;
                    GridView1.Columns[7].Visible = false;
                }
                else
                {
                   

                    lblmsg.Text = "Transaction is Empty for " + impname1;
                    lblmsg1.Text = "From " + fromdate + " To " + todate;


                }
            }

            /////IMPORTER TRN OUT//////
            else if (impcode != "" && distcode == "Select" && trntype == "2")
            {
                if (ssdistDropDownList.SelectedValue == "0")
                {
                    lblError.Text = "Plz Select SS/DIST";
                    return;
                }
                /////TO_SS//////
                else if (ssdistDropDownList.SelectedValue == "1")
                {
                    String impname1 = impDropDownList.SelectedItem.ToString();

                    string select = " select io.TRNNO,ss.SS_NAME name, TO_CHAR(io.UDT,'DD/MM/YYYY') UDT,io.ITEM_ID,io.ITEM_NAME,io.QTY,io.SAMPLE_QTY,round(io.landing_cost,2) landing_cost,round((io.qty * io.landing_cost),2) Value from RINDS.I_TBL_IMPTRN_OUT io, "
                     + "(SELECT DISTINCT ss_code, ss_name FROM RINDS.i_tbl_ss) ss "
                     + "WHERE IMPCODE='" + SqlText(impcode) + "' "
                     + "AND io.IMPOUTCODESS=ss.SS_CODE "
                     + "AND TO_DATE (UDT, 'DD/MM/YY') BETWEEN TO_DATE ('" + SqlText(fromdate) + "','DD/MM/YYYY') AND TO_DATE ('" + SqlText(todate) + "','DD/MM/YYYY')"
                     + " and STATUS='Y' order by SS_NAME DESC";

                    DataSet ds1 = new DataSet();
                    clsWeb = new ClsPrgWeb("OleDb");
                    ds1 = clsWeb.DataSetOle(select, "Cat");

                    if (ds1.Tables[0].Rows.Count > 0)
                    {
                        GridView2.DataSource = ds1;
                        GridView2.DataBind();

                        decimal sum = 0;
                        decimal sumqty = 0;
                        for (int i = ds1.Tables[0].Rows.Count, j = 0; i > j; j++)
                        {
                            decimal qty2 = Convert.ToDecimal(ds1.Tables[0].Rows[j]["QTY"].ToString());
                            decimal qtysam = Convert.ToDecimal(ds1.Tables[0].Rows[j]["SAMPLE_QTY"].ToString());
                            sumqty = sumqty + qty2 + qtysam;

                            decimal sum2 = Convert.ToDecimal(ds1.Tables[0].Rows[j]["value"].ToString());
                            sum = sum + sum2;
                        }
                        lbltotalqty.Text = sumqty.ToString("#0.00");
                        lbltotalvalue.Text = sum.ToString("#0.00");
                        lblmsg.Text = "Transaction In for " + impname1;
                        lblmsg1.Text = "From " + fromdate + " To " + todate;
                        btnExport2.Visible = true;
                        txttotalqty.Visible = true;
                        lbltotalqty.Visible = true;
                        // GridView2 has the name column right after TRNNO, so landing_cost and
                        // Value sit one index later, at 7 and 8.
                        GridView2.Columns[7].Visible = false;
                        GridView2.Columns[8].Visible = false;
                    }
                    else
                    {


                        lblmsg.Text = "Transaction is Empty for " + impname1;
                        lblmsg1.Text = "From " + fromdate + " To " + todate;

                    }
                }
                /////TO_DIST//////

                else if (ssdistDropDownList.SelectedValue == "2")
                {
                    String impname1 = impDropDownList.SelectedItem.ToString();


                    string select = "select io.TRNNO,ds.DIST_NAME name, TO_CHAR(io.UDT,'DD/MM/YYYY') UDT,io.ITEM_ID,io.ITEM_NAME,io.QTY,io.SAMPLE_QTY,round(io.landing_cost,2) landing_cost,round((io.qty * io.landing_cost),2) Value  from RINDS.I_TBL_IMPTRN_OUT io, " +
                        "(SELECT DISTINCT DIST_CODE,DIST_NAME FROM RINDS.I_TBL_DIST) ds " +
                        " WHERE IMPCODE='" + SqlText(impcode) + "' "
                        + " AND io.IMPOUTCODEDI=ds.DIST_CODE"
                        + " AND TO_DATE (UDT, 'DD/MM/YY') BETWEEN TO_DATE ('" + SqlText(fromdate) + "','DD/MM/YYYY') AND TO_DATE ('" + SqlText(todate) + "','DD/MM/YYYY')"
                        + "  and STATUS='Y'  order by DIST_NAME DESC";

                    DataSet ds1 = new DataSet();
                    clsWeb = new ClsPrgWeb("OleDb");
                    ds1 = clsWeb.DataSetOle(select, "Cat");

                    if (ds1.Tables[0].Rows.Count > 0)
                    {
                        GridView2.DataSource = ds1;
                        GridView2.DataBind();

                        decimal sum = 0;
                        decimal sumqty = 0;
                        for (int i = ds1.Tables[0].Rows.Count, j = 0; i > j; j++)
                        {
                            decimal qty2 = Convert.ToDecimal(ds1.Tables[0].Rows[j]["QTY"].ToString());
                            decimal qtysam = Convert.ToDecimal(ds1.Tables[0].Rows[j]["SAMPLE_QTY"].ToString());
                            sumqty = sumqty + qty2 + qtysam;

                            decimal sum2 = Convert.ToDecimal(ds1.Tables[0].Rows[j]["value"].ToString());
                            sum = sum + sum2;
                        }
                        lbltotalqty.Text = sumqty.ToString("#0.00");
                        lbltotalvalue.Text = sum.ToString("#0.00");
                        lblmsg.Text = "Transaction In for " + impname1;
                        lblmsg1.Text = "From " + fromdate + " To " + todate;
                        btnExport2.Visible = true;
                        txttotalqty.Visible = true;
                        lbltotalqty.Visible = true;
                        // Same column hiding as the SS branch; the distributor query keeps the
                        // same select order, so indices 7 and 8 still fall on landing_cost and
                        // Value.
                        GridView2.Columns[7].Visible = false;
                        GridView2.Columns[8].Visible = false;
                    }
                    else
                    {
                        lblmsg.Text = "Transaction is Empty for " + impname1;
                        lblmsg1.Text = "From " + fromdate + " To " + todate;
                    }
                }
                /////TO_IMPORTER//////
                else
                {
                    String impname1 = impDropDownList.SelectedItem.ToString();

                    string select = " select io.TRNNO,im.IMPORTER_NAME name, TO_CHAR(io.UDT,'DD/MM/YYYY') UDT,io.ITEM_ID,io.ITEM_NAME,io.QTY,io.SAMPLE_QTY,round(io.landing_cost,2) landing_cost, round((io.qty * io.landing_cost),2) Value  from RINDS.I_TBL_IMPTRN_OUT io, "
                    + "(SELECT DISTINCT IMPORTER_CODE,IMPORTER_NAME FROM RINDS.I_TBL_IMPORTER) im "
                    + " WHERE IMPCODE='" + SqlText(impcode) + "' "
                    + "  AND io.IMPOUTIMP =im.IMPORTER_CODE"
                    + "  AND TO_DATE (UDT, 'DD/MM/YY') BETWEEN TO_DATE ('" + SqlText(fromdate) + "','DD/MM/YYYY') AND TO_DATE ('" + SqlText(todate) + "','DD/MM/YYYY')"
                    + "  and STATUS='Y'   order by IMPORTER_NAME DESC";

                    DataSet ds1 = new DataSet();
                    clsWeb = new ClsPrgWeb("OleDb");
                    ds1 = clsWeb.DataSetOle(select, "Cat");

                    if (ds1.Tables[0].Rows.Count > 0)
                    {
                        GridView2.DataSource = ds1;
                        GridView2.DataBind();

                        decimal sum = 0;
                        decimal sumqty = 0;
                        for (int i = ds1.Tables[0].Rows.Count, j = 0; i > j; j++)
                        {
                            decimal qty2 = Convert.ToDecimal(ds1.Tables[0].Rows[j]["QTY"].ToString());
                            decimal qtysam = Convert.ToDecimal(ds1.Tables[0].Rows[j]["SAMPLE_QTY"].ToString());
                            sumqty = sumqty + qty2 + qtysam;

                            decimal sum2 = Convert.ToDecimal(ds1.Tables[0].Rows[j]["value"].ToString());
                            sum = sum + sum2;
                        }
                        lbltotalqty.Text = sumqty.ToString("#0.00");
                        lbltotalvalue.Text = sum.ToString("#0.00");
                        lblmsg.Text = "Transaction In for " + impname1;
                        lblmsg1.Text = "From " + fromdate + " To " + todate;
                        btnExport2.Visible = true;
                        txttotalqty.Visible = true;
                        lbltotalqty.Visible = true;
                        // The importer outbound query also keeps that select order, so the same
                        // two indices hide the cost figures here.
                        GridView2.Columns[7].Visible = false;
                        GridView2.Columns[8].Visible = false;
                    }
                    else
                    {
                        lblmsg.Text = "Transaction is Empty for " + impname1;
                        lblmsg1.Text = "From " + fromdate + " To " + todate;
                    }
                }
            }
            /////DIST TRN IN//////
            else if (impcode != "" && distcode != "" && trntype == "1")
            {

                String distname1 = distDropDownList.SelectedItem.ToString();

                // Same distributor inbound query as for PRMS "Y"; only the visible controls
                // differ.
                string select = "select TRNNO,TO_CHAR(UDT,'DD/MM/YYYY') UDT,ITEM_ID,ITEM_NAME,QTY,SAMPLE_QTY,round(io.landing_cost,2) landing_cost,\r\n" +
                "     round((io.qty * io.landing_cost),2) Value  from RINDS.I_TBL_DIST_IN io  " +
                "WHERE DISTCODE='" + SqlText(distcode) + "'" +
                "  AND TO_DATE (UDT, 'DD/MM/YY') BETWEEN TO_DATE ('" + SqlText(fromdate) + "','DD/MM/YYYY') AND TO_DATE ('" + SqlText(todate) + "','DD/MM/YYYY')" +
                "  and STATUS='Y'  order by udt DESC";


                DataSet ds1 = new DataSet();
                clsWeb = new ClsPrgWeb("OleDb");
                ds1 = clsWeb.DataSetOle(select, "Cat");

                if (ds1.Tables[0].Rows.Count > 0)
                {
                    GridView1.DataSource = ds1;
                    GridView1.DataBind();

                    decimal sum = 0;
                    decimal sumqty = 0;
                    for (int i = ds1.Tables[0].Rows.Count, j = 0; i > j; j++)
                    {
                        decimal qty2 = Convert.ToDecimal(ds1.Tables[0].Rows[j]["QTY"].ToString());
                        decimal qtysam = Convert.ToDecimal(ds1.Tables[0].Rows[j]["SAMPLE_QTY"].ToString());
                        sumqty = sumqty + qty2 + qtysam;

                        decimal sum2 = Convert.ToDecimal(ds1.Tables[0].Rows[j]["value"].ToString());
                        sum = sum + sum2;
                    }
                    lbltotalqty.Text = sumqty.ToString("#0.00");
                    lbltotalvalue.Text = sum.ToString("#0.00");
                    lblmsg.Text = "Transaction In for " + distname1;
                    lblmsg1.Text = "From " + fromdate + " To " + todate;
                    btnExport.Visible = true;
                    txttotalqty.Visible = true;
                    lbltotalqty.Visible = true;
                    // Same indices as the importer inbound case, because the distributor inbound
                    // select list has the same column order.
                    GridView1.Columns[6].Visible = false;
                    GridView1.Columns[7].Visible = false;
                }
                else
                {              
                    lblmsg.Text = "Transaction is Empty for " + distname1;
                    lblmsg1.Text = "From " + fromdate + " To " + todate;
                }
            }
            /////DIST TRN OUT//////
            else if (impcode != "" && distcode != "" && trntype == "2")
            {

                String distname1 = distDropDownList.SelectedItem.ToString();

                // As for PRMS "Y", distributor outbound runs no query and shows only this heading.
                lblmsg.Text = "Transaction out record for" + distname1 + "is not available";


            }
        }
    
    }

    /// <summary>
    /// Each export button renders the grid its reports fill: btnExport appears only after GridView1
    /// reports, and btnExport2 only after GridView2 reports.
    /// </summary>
    protected void btnExport_Click(object sender, EventArgs e)
    {
        Export(GridView1);
    }

    protected void btnExport2_Click(object sender, EventArgs e)
    {
        Export2(GridView2);
    }

    /// <summary>
    /// Sends GridView1 as an HTML table with the Excel MIME type and an attachment header, so the
    /// browser downloads it as an .xls file. The file name is "trnrpt", then DateTime.Now's default
    /// string for the server's culture, then ".xls".
    /// </summary>
    private void Export(GridView gv1)
    {
        // Clear drops any page output already buffered so the download holds only the style block
        // and the grid markup.
        Response.Clear();
        Response.Buffer = true;
        Response.AddHeader("content-disposition",
         "attachment;filename=trnrpt" + DateTime.Now + ".xls");
        Response.Charset = "";
        Response.ContentType = "application/vnd.ms-excel";
        using (StringWriter sw = new StringWriter())
        {
            HtmlTextWriter hw = new HtmlTextWriter(sw);

            //To Export all pages
            GridView1.AllowPaging = false;

            // Paging is turned off before the rebind so the grid holds every row, not one page.
            // BindGrid reads the filters as posted with the export click, so if they were changed
            // after the report was shown, the file reflects the new values. The styling below
            // reads HeaderRow, which needs that rebind to have produced a grid.
            this.BindGrid();

            // The grid's style colors are copied onto the row and onto each cell, so every td
            // element in the rendered markup carries its own background.
            GridView1.HeaderRow.BackColor = System.Drawing.Color.White;
            foreach (TableCell cell in GridView1.HeaderRow.Cells)
            {
                cell.BackColor = GridView1.HeaderStyle.BackColor;
            }
            foreach (GridViewRow row in GridView1.Rows)
            {
                row.BackColor = System.Drawing.Color.White;
                foreach (TableCell cell in row.Cells)
                {
                    // Even RowIndex values (0, 2, 4, ...) take AlternatingRowStyle's color and odd
                    // ones take RowStyle's, so the first data row gets the alternating color.
                    if (row.RowIndex % 2 == 0)
                    {
                        cell.BackColor = GridView1.AlternatingRowStyle.BackColor;
                    }
                    else
                    {
                        cell.BackColor = GridView1.RowStyle.BackColor;
                    }
                    // The class textmode is tied to the style block written ahead of the table.
                    cell.CssClass = "textmode";
                }
            }

            // Rendering a control outside the page's normal render pass works only because of the
            // VerifyRenderingInServerForm override below. Without it, ASP.NET throws because the
            // grid is not being rendered inside a runat=server form.
            GridView1.RenderControl(hw);

            //style to format numbers to string
            string style = @"<style> .textmode { } </style>";
            // The style block goes out before the table markup so the class is defined ahead of
            // the cells that use it.
            Response.Write(style);
            Response.Output.Write(sw.ToString());
            Response.Flush();
            // Response.End stops the request after the flush, so the normal page markup is never
            // added to the download. It does this by throwing ThreadAbortException, so no code
            // after this line runs.
            Response.End();
        }
    }
    /// <summary>
    /// Same steps as Export, applied to GridView2, the grid for the importer outbound reports with
    /// the extra name column.
    /// </summary>
    private void Export2(GridView gv2)
    {
        Response.Clear();
        Response.Buffer = true;
        Response.AddHeader("content-disposition",
         "attachment;filename=trnrpt" + DateTime.Now + ".xls");
        Response.Charset = "";
        Response.ContentType = "application/vnd.ms-excel";
        using (StringWriter sw = new StringWriter())
        {
            HtmlTextWriter hw = new HtmlTextWriter(sw);

            //To Export all pages
            GridView2.AllowPaging = false;

            // Rebinding with paging off fills GridView2 with every row for the posted filters;
            // ssdistDropDownList is read again here, so its current value picks the SS,
            // distributor or importer query.
            this.BindGrid();

            GridView2.HeaderRow.BackColor = System.Drawing.Color.White;
            foreach (TableCell cell in GridView2.HeaderRow.Cells)
            {
                cell.BackColor = GridView2.HeaderStyle.BackColor;
            }
            foreach (GridViewRow row in GridView2.Rows)
            {
                row.BackColor = System.Drawing.Color.White;
                foreach (TableCell cell in row.Cells)
                {
                    if (row.RowIndex % 2 == 0)
                    {
                        cell.BackColor = GridView2.AlternatingRowStyle.BackColor;
                    }
                    else
                    {
                        cell.BackColor = GridView2.RowStyle.BackColor;
                    }
                    cell.CssClass = "textmode";
                }
            }

            GridView2.RenderControl(hw);

            //style to format numbers to string
            string style = @"<style> .textmode { } </style>";
            Response.Write(style);
            Response.Output.Write(sw.ToString());
            Response.Flush();
            Response.End();
        }
    }

    /// <summary>
    /// Results are not kept between requests, so after the new page index is set the whole query
    /// reruns. BindGrid's reset does not touch PageIndex, so the rebind shows the requested page.
    /// </summary>
    protected void OnPageIndexChanging(Object sender, GridViewPageEventArgs e)
    {
        GridView1.PageIndex = e.NewPageIndex;
        this.BindGrid();
    }

    /// <summary>
    /// Same as for GridView1. BindGrid rebinds whichever grid the current filters select, and the
    /// index set here applies when that grid is GridView2.
    /// </summary>
    protected void OnPageIndexChanging2(Object sender, GridViewPageEventArgs e)
    {
        GridView2.PageIndex = e.NewPageIndex;
        this.BindGrid();
    }


    /// <summary>
    /// This empty override turns off the page's check that a control being rendered sits inside a
    /// runat=server form. Export and Export2 need that, because they render grids into a
    /// StringWriter.
    /// </summary>
    public override void VerifyRenderingInServerForm(Control control)
    {
   }
}
