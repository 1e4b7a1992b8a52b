/*
 * Serves a six-tab transaction report page for signed-in users. Every tab runs Oracle-style SQL
 * through ClsPrgWeb.DataSetOle and binds the rows to its own GridView, with quantity and value
 * totals. Each tab follows the same path: a Tab click switches MainView and fills the importer
 * list, SelectedIndexChanged handlers fill the dependent lists, a button builds one SQL string
 * from the selections and date boxes and binds the grid, and an image button sends the grid back
 * as an .xls download. Between requests the page keeps state only in its controls and in Session
 * values stored at sign-in (username, COUNTRY_CODE, COUNTRYID, USER_TYPE, PRMS). The empty
 * VerifyRenderingInServerForm override at the end is what lets the export methods render a grid on
 * its own.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Services;
using System.Data.OleDb;
using System.IO;
public partial class AllTransaction : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Built with the parameterless constructor, but every query method below replaces it with new
    /// ClsPrgWeb("OleDb") before calling DataSetOle, so each query runs on a freshly built
    /// instance.
    /// </summary>
    ClsPrgWeb clsWeb = new ClsPrgWeb();
    /// <summary>
    /// Runs on every request before any click or SelectedIndexChanged handler, so its session check
    /// guards every handler on the page.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // A missing username, an empty one, or the literal text Null all count as signed out. The
        // other Session reads on this page call ToString directly, so they assume sign-in has also
        // stored COUNTRY_CODE, COUNTRYID, USER_TYPE and PRMS.
        if (Session["username"] == null || Session["username"].ToString() == "Null" || Session["username"].ToString() == "")
        {
            Response.Redirect("signin.aspx");
            // Leaves the handler so the country and tab setup below never runs for a signed-out
            // request.
            return;
        }
        // Set on every request, not only the first, so the area code box shows the session's
        // country code after postbacks too.
        string country = Session["COUNTRY_CODE"].ToString();
        txtAreaCode.Text = country;
        // Only the first load selects tab 1 and fills its importer list. On postbacks the lists
        // keep their items through view state, and only the tab and dropdown handlers refill them.
        if (!IsPostBack)
        {
            Tab1.CssClass = "Clicked";
            MainView.ActiveViewIndex = 0;
            LoadImpIn();
        }
    }
    /// <summary>
    /// Marks tab 1 as Clicked, resets the other five to Initial, shows the first view and reloads
    /// the importer list. Panel1 is hidden so an earlier result stays out of sight until the search
    /// button is pressed again. Tab2_Click to Tab6_Click follow the same steps with view indexes 1
    /// to 5.
    /// </summary>
    protected void Tab1_Click(object sender, EventArgs e)
    {
        Tab1.CssClass = "Clicked";
        Tab2.CssClass = "Initial";
        Tab3.CssClass = "Initial";
        Tab4.CssClass = "Initial";
        Tab5.CssClass = "Initial";
        Tab6.CssClass = "Initial";
        MainView.ActiveViewIndex = 0;
        LoadImpIn();
        Panel1.Visible = false;
    }
    /// <summary>
    /// Hides the export image and both total label pairs before filling the importer list, so
    /// totals appear only after BindImpInGrid finds rows.
    /// </summary>
    private void LoadImpIn()
    {
        ImageImpIn.Visible = false;
        txttotalqty.Visible = false;
        lbltotalqty.Visible = false;
        txttotalvalue.Visible = false;
        lbltotalvalue.Visible = false;
        ImpInLoad();
    }
    private void ImpInLoad()
    {
        try
        {
            string country = Session["COUNTRY_CODE"].ToString();

            // Importers are limited to the session's country by joining each importer's
            // COUNTRY_CODE to a location row whose COUNTRYCODE matches. The shown text joins code
            // and name with two dashes, so code A1 with name North shows as A1--North, while the
            // item value stays the bare code A1.
            string impsql = "SELECT IMPORTER_CODE||'--'|| IMPORTER_NAME AS Name,IMPORTER_CODE FROM " +
              " RINDS.I_TBL_IMPORTER im,RINDS.I_TBL_LOCATION lc" +
              " where im.COUNTRY_CODE=lc.LOCATIONCODE" +
              " and lc.COUNTRYCODE='" + country + "' ORDER BY IMPORTER_CODE ASC";
            DataSet impds = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");
            impds = clsWeb.DataSetOle(impsql, "Cat");
            // When the query returns no rows, the list keeps whatever items it already had and
            // only the message is set.
            int impval = impds.Tables[0].Rows.Count;
            if (impval > 0)
            {
                impInDropDownList.DataSource = impds.Tables[0];
                impInDropDownList.DataValueField = "IMPORTER_CODE";
                impInDropDownList.DataTextField = "Name";
                impInDropDownList.DataBind();
                // The leading Select item has an empty value, so choosing it makes SelectedValue
                // empty, which BindImpInGrid rejects as no importer chosen.
                ListItem li = new ListItem("Select", "");
                impInDropDownList.Items.Insert(0, li);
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
    protected void btnImpIn_Click(object sender, EventArgs e)
    {
        BindImpInGrid();
    }
    /// <summary>
    /// Checks the importer and both dates, queries accepted incoming rows for that importer, binds
    /// GridView1 and sums the totals. Both the search button and the export handler call it.
    /// </summary>
    private void BindImpInGrid()
    {
        lblError.Text = "";
        string imporr = impInDropDownList.SelectedValue.ToString();

        // Single quotes are doubled so a quote typed in a date box stays inside the SQL string
        // literal it is joined into.
        string fromdt = impInFromDate.Text.Replace("'", "''");
        string todt = impInToDate.Text.Replace("'", "''");
        string ADMIN_PRMS = Session["PRMS"].ToString();
        // Checks run in order and stop at the first failure, importer before dates, so only one
        // message shows at a time.
        if (imporr == "Select" || imporr == "")
        {
            lblError.Text = "Plz Select Importer";
            return;
        }
        if (fromdt == "" || todt == "")
        {
            lblError.Text = "Plz Select From/To Date";
            return;
        }
        // Keeps rows with STATUS Y whose UDT falls between the two typed dates, both ends included
        // by BETWEEN. The typed dates are read as day/month/four-digit year. Value is quantity
        // times landing cost divided by 1000, so QTY 200 and LANDING_COST 15 give 3000/1000 = 3.
        string impinqry = "select TRNNO,TO_CHAR(UDT,'DD/MM/YYYY') UDT,ITEM_ID,ITEM_NAME,QTY,SAMPLE_QTY,LANDING_COST,((qty*landing_cost)/1000) value " +
         " from RINDS.I_TBL_IMPTRN_IN " +
         " WHERE IMPCODE='" + imporr + "' " +
        " AND TO_DATE (UDT, 'DD/MM/YY') BETWEEN TO_DATE ('" + fromdt
                   + "','DD/MM/YYYY') AND TO_DATE ('"
                   + todt + "','DD/MM/YYYY') " +
         " and STATUS='Y' order by udt DESC";
        DataSet impinds = new DataSet();
        clsWeb = new ClsPrgWeb("OleDb");
        impinds = clsWeb.DataSetOle(impinqry, "Cat");
        if (impinds.Tables[0].Rows.Count > 0)
        {
            Panel1.Visible = true;
            GridView1.DataSource = impinds;
            GridView1.DataBind();
            decimal val = new decimal();
            decimal totqty = new decimal();
            // Walks every returned row, with j counting up from 0 while i holds the fixed row
            // count. Sample quantity is added to quantity, so a row with QTY 10 and SAMPLE_QTY 2
            // adds 12, and the value column is summed on its own. A DBNull cell turns into an
            // empty string, and Convert.ToDecimal throws on that.
            for (int i = impinds.Tables[0].Rows.Count, j = 0; i > j; j++)
            {
                decimal res = Convert.ToDecimal(impinds.Tables[0].Rows[j]["QTY"].ToString());
                decimal res1 = Convert.ToDecimal(impinds.Tables[0].Rows[j]["SAMPLE_QTY"].ToString());
                totqty += res + res1;

                decimal res2 = Convert.ToDecimal(impinds.Tables[0].Rows[j]["value"].ToString());
                val = val + res2;
            }
            // Quantity is shown with two decimals and value with four, so 12 becomes 12.00 and 3
            // becomes 3.0000. The #0 part keeps the leading zero for amounts under one, as in
            // 0.50.
            lbltotalqty.Text = totqty.ToString("#0.00");
            lbltotalvalue.Text = val.ToString("#0.0000");
            ImageImpIn.Visible = true;
            txttotalqty.Visible = true;
            lbltotalqty.Visible = true;
            txttotalvalue.Visible = true;
            lbltotalvalue.Visible = true;
            // When the session's PRMS is anything but Y, grid columns at zero-based positions 6
            // and 7 are hidden. This runs after DataBind and depends on the order of the grid's
            // declared columns.
            if (ADMIN_PRMS != "Y")
            {
                GridView1.Columns[6].Visible = false;
                GridView1.Columns[7].Visible = false;
            }
        }
        else
        {
            Panel1.Visible = false;
            ImageImpIn.Visible = false;
            txttotalqty.Visible = false;
            lbltotalqty.Visible = false;
            txttotalvalue.Visible = false;
            lbltotalvalue.Visible = false;
            lblError.Text = "No Data Found";
        }
        // The date boxes are emptied after every search that passed the checks, whether or not
        // rows were found.
        impInFromDate.Text = "";
        impInToDate.Text = "";
    }
    /// <summary>
    /// Sends GridView1 back as an HTML table under an .xls file name with a spreadsheet content
    /// type. The file name includes DateTime.Now in the server's current culture format.
    /// </summary>
    protected void ImageImpIn_Click(object sender, ImageClickEventArgs e)
    {
        // Any buffered output is cleared first, so the download holds only the style block and the
        // grid markup written below.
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
            // Rebinding with paging turned off puts every matching row into GridView1, not just
            // one page. BindImpInGrid reads the importer list and date boxes again, so its checks
            // and messages apply here as well.
            BindImpInGrid();

            // Header and row colours are copied from the grid styles onto each cell, so the
            // colours travel inside the rendered markup. Rows with an even RowIndex (0, 2, 4) take
            // the alternating style colour and odd ones take the normal row colour.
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
                    if (row.RowIndex % 2 == 0)
                    {
                        cell.BackColor = GridView1.AlternatingRowStyle.BackColor;
                    }
                    else
                    {
                        cell.BackColor = GridView1.RowStyle.BackColor;
                    }
                    // Each cell gets the textmode class, which the style block written ahead of
                    // the grid defines.
                    cell.CssClass = "textmode";
                }
            }

            // This renders the grid outside the page's form, and the empty
            // VerifyRenderingInServerForm override at the end of the class is what lets the call
            // go ahead.
            GridView1.RenderControl(hw);

            //style to format numbers to string 
            string style = @"<style> .textmode { } </style>";
            Response.Write(style);
            Response.Output.Write(sw.ToString());
            Response.Flush();
            // Response.End stops the rest of the page lifecycle, so the normal page markup is not
            // appended to the downloaded file.
            Response.End();
        }
    }
    /// <summary>
    /// Second view: importer transactions matched to distributors, with extra region, zone and area
    /// filters and the ID total labels.
    /// </summary>
    protected void Tab2_Click(object sender, EventArgs e)
    {
        Tab1.CssClass = "Initial";
        Tab2.CssClass = "Clicked";
        Tab3.CssClass = "Initial";
        Tab4.CssClass = "Initial";
        Tab5.CssClass = "Initial";
        Tab6.CssClass = "Initial";
        MainView.ActiveViewIndex = 1;
        LoadImpDist();
        Panel2.Visible = false;
    }
    /// <summary>
    /// Besides importers, this tab needs the region list, so LoadRgn runs after ImpDistLoad. The
    /// zone and area lists are filled later by their SelectedIndexChanged handlers.
    /// </summary>
    private void LoadImpDist()
    {
        ImageImpToDist.Visible = false;
        IDtxttotalqty.Visible = false;
        IDlbltotalqty.Visible = false;
        IDtxttotalvalue.Visible = false;
        IDlbltotalvalue.Visible = false;
        ImpDistLoad();
        LoadRgn();
    }
    private void ImpDistLoad()
    {
        try
        {
            string country = Session["COUNTRY_CODE"].ToString();

            string impsql = "SELECT IMPORTER_CODE||'--'|| IMPORTER_NAME AS Name,IMPORTER_CODE FROM " +
              " RINDS.I_TBL_IMPORTER im,RINDS.I_TBL_LOCATION lc" +
              " where im.COUNTRY_CODE=lc.LOCATIONCODE" +
              " and lc.COUNTRYCODE='" + country + "' ORDER BY IMPORTER_CODE ASC";
            DataSet impds = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");
            impds = clsWeb.DataSetOle(impsql, "Cat");
            int impval = impds.Tables[0].Rows.Count;
            if (impval > 0)
            {
                ImpDistDropDownList.DataSource = impds.Tables[0];
                ImpDistDropDownList.DataValueField = "IMPORTER_CODE";
                ImpDistDropDownList.DataTextField = "Name";
                ImpDistDropDownList.DataBind();
                // Here the first item reads All with an empty value. BindImpDistGrid drops the
                // importer condition when the value is empty, so All covers every importer.
                ListItem li = new ListItem("All", "");
                ImpDistDropDownList.Items.Insert(0, li);
            }
            else
            {
                lblError.Text = "You have no assign any Importer";
            }
        }
        catch(Exception ex)
        { 
        
        }
    }
    /// <summary>
    /// Fills the distributor list for the chosen importer and clears GridView2 whether or not
    /// distributors are found, so rows from a previous importer do not stay on screen. Binding an
    /// empty string leaves the grid with no rows.
    /// </summary>
    protected void impDistDropDownList_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            string impcode = ImpDistDropDownList.SelectedValue.ToString();


            string ImpDistsql = "SELECT DIST_CODE||'--'|| DIST_NAME AS Name,DIST_CODE FROM " +
            " RINDS.I_TBL_DIST WHERE IMPORTER_CODE='" + impcode + "' ORDER BY DIST_NAME ASC";
            DataSet ImpDistds = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");
            ImpDistds = clsWeb.DataSetOle(ImpDistsql, "Cat");
            int ImpDistval = ImpDistds.Tables[0].Rows.Count;
            if (ImpDistval > 0)
            {
                distDropDownList.DataSource = ImpDistds.Tables[0];
                distDropDownList.DataValueField = "DIST_CODE";
                distDropDownList.DataTextField = "Name";
                distDropDownList.DataBind();
                // Inserting a plain string gives the first item the value Select as well as the
                // text, which is why BindImpDistGrid compares against Select as well as the empty
                // string.
                distDropDownList.Items.Insert(0, "Select");
                GridView2.DataSource = "";
                GridView2.DataBind();
            }
            else
            {
                GridView2.DataSource = "";
                GridView2.DataBind();
            }
        }
        catch (Exception ex)
        {

        }
    }
    /// <summary>
    /// Only a USER_TYPE of exactly admin gets a region list, limited to the session's COUNTRYID.
    /// Any other type sees the permission message, and the list keeps its earlier items.
    /// </summary>
    private void LoadRgn()
    {
        try
        {
            string countryid = Session["COUNTRYID"].ToString();
            string userid = Session["USERID"].ToString();
            string utype = Session["USER_TYPE"].ToString();
            if (utype == "admin")
            {
                string Rgnquery = "select REGION_CODE,REGION_NAME from RINDS.I_TBL_RGNMASTER where COUNTRYID='" + countryid + "' order by REGION_CODE ";
                DataSet Rgnds = new DataSet();
                clsWeb = new ClsPrgWeb("OleDb");
                Rgnds = clsWeb.DataSetOle(Rgnquery, "Cat");
                int Rgnval = Rgnds.Tables[0].Rows.Count;
                if (Rgnval > 0)
                {
                    rgnDropDownList.DataSource = Rgnds.Tables[0];
                    rgnDropDownList.DataValueField = "REGION_CODE";
                    rgnDropDownList.DataTextField = "REGION_NAME";
                    rgnDropDownList.DataBind();
                    // The Select item has an empty value, so leaving it chosen drops the region
                    // condition in BindImpDistGrid.
                    ListItem li = new ListItem("Select", "");
                    rgnDropDownList.Items.Insert(0, li);
                }
                else
                {
                    lblError.Text = "No Data Available";
                }
            }
            else
            {
                lblError.Text = "You have no permission to access this page";
            }
        }
        catch (Exception ex)
        {
            // Unlike the importer loaders, this loader shows the exception message in lblError.
            lblError.Text = ex.Message.ToString();
        }
    }
    /// <summary>
    /// Fills zones for the selected region within the session's COUNTRYID. The leading All item has
    /// an empty value, which later drops the zone condition.
    /// </summary>
    protected void rgnDropDownList_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            string countryid = Session["COUNTRYID"].ToString();
            string userid = Session["USERID"].ToString();
            string utype = Session["USER_TYPE"].ToString();
            string rgncode = rgnDropDownList.SelectedValue.ToString();

            string Zonesql = "select ZONE_CODE,ZONE_NAME from RINDS.I_TBL_ZONEMASTER where REGION_CODE='" + rgncode + "' AND COUNTRYID='" + countryid + "'";
            DataSet Zoneds = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");
            Zoneds = clsWeb.DataSetOle(Zonesql, "Cat");
            int Zoneval = Zoneds.Tables[0].Rows.Count;
            if (Zoneval > 0)
            {
                zoneDropDownList.DataSource = Zoneds.Tables[0];
                zoneDropDownList.DataValueField = "ZONE_CODE";
                zoneDropDownList.DataTextField = "ZONE_NAME";
                zoneDropDownList.DataBind();
                ListItem li = new ListItem("All", "");
                zoneDropDownList.Items.Insert(0, li);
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
    /// Area choices are the distinct ADDR1 values of distributors in the selected region and zone.
    /// ADDR1 serves as both text and value, so BindImpDistGrid filters on the address text itself
    /// and doubles any quote in it.
    /// </summary>
    protected void zoneDropDownList_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            string countryid = Session["COUNTRYID"].ToString();
            string userid = Session["USERID"].ToString();
            string utype = Session["USER_TYPE"].ToString();
            string rgncode = rgnDropDownList.SelectedValue.ToString();
            string zonecode = zoneDropDownList.SelectedValue.ToString();

            string areasql = "SELECT DISTINCT(ADDR1) adrs FROM RINDS.I_TBL_DIST where REGION_CODE='" + rgncode + "' AND ZONE_CODE='" + zonecode + "' AND COUNTRYID='" + countryid + "'";
            DataSet areads = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");
            areads = clsWeb.DataSetOle(areasql, "Cat");
            int areaval = areads.Tables[0].Rows.Count;
            if (areaval > 0)
            {
                areaDropDownList.DataSource = areads.Tables[0];
                areaDropDownList.DataValueField = "adrs";
                areaDropDownList.DataTextField = "adrs";
                areaDropDownList.DataBind();
                ListItem li = new ListItem("All", "");
                areaDropDownList.Items.Insert(0, li);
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
    protected void btnImpDist_Click(object sender, EventArgs e)
    {
        BindImpDistGrid();
    }
    /// <summary>
    /// Builds one of two queries. With no distributor chosen (empty or Select), rows are narrowed
    /// by the optional region, zone, area and importer filters. Otherwise the chosen distributor
    /// code is added and the area filter is left out. Both paths bind GridView2 and fill the ID
    /// total labels.
    /// </summary>
    private void BindImpDistGrid()
    {
        lblError.Text = "";
        string countryid = Session["COUNTRYID"].ToString();
        string imporr = ImpDistDropDownList.SelectedValue.ToString();
        string distrr = distDropDownList.SelectedValue.ToString();
        string fromdt = distfromdate.Text.Replace("'", "''");
        string todt = disttodate.Text.Replace("'", "''");
        string ADMIN_PRMS = Session["PRMS"].ToString();
        // Unlike the importer-in tab, no importer is required here; only the date pair must be
        // filled in.
        if (fromdt == "" || todt == "")
        {
            lblError.Text = "Plz Select From/To Date";
            return;
        }
        if (distrr == "" || distrr == "Select")
        {
            // Each optional filter is appended only when its list holds a non-empty value. For
            // example, region R1 and zone Z2 with area All give AND dt.REGION_CODE='R1'AND
            // dt.ZONE_CODE='Z2'. This parses because each piece follows a space or a closing
            // quote.
            string fltr = "";
            fltr += string.IsNullOrEmpty(rgnDropDownList.SelectedValue) ? "" : "AND dt.REGION_CODE='" + rgnDropDownList.SelectedValue + "'";
            fltr += string.IsNullOrEmpty(zoneDropDownList.SelectedValue) ? "" : "AND dt.ZONE_CODE='" + zoneDropDownList.SelectedValue + "'";
            fltr += string.IsNullOrEmpty(areaDropDownList.SelectedValue) ? "" : "AND dt.ADDR1='" + areaDropDownList.SelectedValue.Replace("'", "''") + "'";

            string filter = "";
            // The importer condition applies to the outer transaction rows, while fltr applies
            // inside the distributor subquery.
            filter += string.IsNullOrEmpty(ImpDistDropDownList.SelectedValue) ? "" : "AND io.IMPCODE='" + ImpDistDropDownList.SelectedValue + "'";

            // The subquery joins each distributor in the session's COUNTRYID to its region and
            // zone names, and the outer query keeps transactions whose impoutcodedi matches one of
            // those distributors. Value here is the plain product with no division by 1000, so QTY
            // 200 and LANDING_COST 15 give 3000.
            string impdoutqry = "SELECT  io.REF_NO,io.trnno,im.IMPORTER_NAME, ds.dist_name,ds.REGION_NAME,ds.ZONE_NAME,ds.ADDR2, TO_CHAR (io.udt, 'DD/MM/YYYY') udt,TO_CHAR(IO.EDATE,'DD/MM/YYYY') EDT,io.item_id, io.item_name,io.GROUP_NAME,io.qty, io.sample_qty, io.landing_cost,(io.qty * io.landing_cost) VALUE" +
" FROM rinds.i_tbl_imptrn_out io,rinds.I_TBL_IMPORTER im,(SELECT DISTINCT dt.dist_code, dt.dist_name,rg.REGION_NAME,zn.ZONE_NAME,dt.ADDR2" +
" FROM rinds.i_tbl_dist dt,rinds.I_TBL_RGNMASTER rg,rinds.I_TBL_ZONEMASTER zn" +
" where dt.COUNTRYID='" + countryid + "' " + fltr +
" and dt.REGION_CODE=rg.REGION_CODE" +
" and dt.COUNTRYID=rg.COUNTRYID" +
" and dt.ZONE_CODE=zn.ZONE_CODE" +
" and dt.COUNTRYID=zn.COUNTRYID) ds" +
"   WHERE io.impoutcodedi = ds.dist_code and io.IMPCODE=im.IMPORTER_CODE " +filter+
"     AND TO_DATE (udt, 'DD/MM/YY') BETWEEN TO_DATE ('" + fromdt
               + "','DD/MM/YYYY') AND TO_DATE ('"
               + todt + "','DD/MM/YYYY')" +
"     AND status = 'Y' ORDER BY REF_NO ASC";
            DataSet impdoutds = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");
            impdoutds = clsWeb.DataSetOle(impdoutqry, "Cat");
            if (impdoutds.Tables[0].Rows.Count > 0)
            {
                Panel2.Visible = true;
                GridView2.DataSource = impdoutds;
                GridView2.DataBind();
                decimal Tvalue = new decimal();
                decimal Tqty = new decimal();
                // On this tab only QTY goes into the quantity total, though SAMPLE_QTY is
                // selected. Both totals use two decimals.
                for (int i = impdoutds.Tables[0].Rows.Count, j = 0; i > j; j++)
                {
                    decimal res = Convert.ToDecimal(impdoutds.Tables[0].Rows[j]["QTY"].ToString());
                    Tqty += res;

                    decimal res1 = Convert.ToDecimal(impdoutds.Tables[0].Rows[j]["value"].ToString());
                    Tvalue = Tvalue + res1;
                }
                IDlbltotalqty.Text = Tqty.ToString("#0.00");
                IDlbltotalvalue.Text = Tvalue.ToString("#0.00");
                ImageImpToDist.Visible = true;
                IDtxttotalqty.Visible = true;
                IDlbltotalqty.Visible = true;
                IDtxttotalvalue.Visible = true;
                IDlbltotalvalue.Visible = true;
                // Users whose PRMS is not Y lose GridView2 columns at zero-based positions 13 and
                // 14.
                if (ADMIN_PRMS != "Y")
                {
                    GridView2.Columns[13].Visible = false;
                    GridView2.Columns[14].Visible = false;
                }
            }
            else
            {
                // Binding an empty string clears rows left over from an earlier search.
                GridView2.DataSource = "";
                GridView2.DataBind();
                ImageImpToDist.Visible = false;
                IDtxttotalqty.Visible = false;
                IDlbltotalqty.Visible = false;
                IDtxttotalvalue.Visible = false;
                IDlbltotalvalue.Visible = false;
                lblError.Text = "No Data Found";
            }
            distfromdate.Text = "";
            disttodate.Text = "";
        }
        else if (distrr != "Select")
        {
            // Handles a specific distributor code picked from the list.
            string fltr = "";
            fltr += string.IsNullOrEmpty(rgnDropDownList.SelectedValue) ? "" : "AND dt.REGION_CODE='" + rgnDropDownList.SelectedValue + "'";
            fltr += string.IsNullOrEmpty(zoneDropDownList.SelectedValue) ? "" : "AND dt.ZONE_CODE='" + zoneDropDownList.SelectedValue + "'";
            string filter = "";
            filter += string.IsNullOrEmpty(ImpDistDropDownList.SelectedValue) ? "" : "AND io.IMPCODE='" + ImpDistDropDownList.SelectedValue + "'";
            // The chosen code must match io.impoutcodedi exactly. Region and zone still narrow the
            // subquery, but the area choice is not applied on this path.
            string impdoutqry = "SELECT  io.REF_NO,io.trnno,im.IMPORTER_NAME, ds.dist_name,ds.REGION_NAME,ds.ZONE_NAME,ds.ADDR2, TO_CHAR (io.udt, 'DD/MM/YYYY') udt,TO_CHAR(IO.EDATE,'DD/MM/YYYY') EDT,io.item_id, io.item_name,io.GROUP_NAME,io.qty, io.sample_qty, io.landing_cost,(io.qty * io.landing_cost) VALUE" +
" FROM rinds.i_tbl_imptrn_out io,rinds.I_TBL_IMPORTER im,(SELECT DISTINCT dt.dist_code, dt.dist_name,rg.REGION_NAME,zn.ZONE_NAME,dt.ADDR2" +
" FROM rinds.i_tbl_dist dt,rinds.I_TBL_RGNMASTER rg,rinds.I_TBL_ZONEMASTER zn" +
" where dt.COUNTRYID='" + countryid + "' " + fltr +
" and dt.REGION_CODE=rg.REGION_CODE" +
" and dt.COUNTRYID=rg.COUNTRYID" +
" and dt.ZONE_CODE=zn.ZONE_CODE" +
" and dt.COUNTRYID=zn.COUNTRYID) ds" +
"   WHERE io.impoutcodedi = ds.dist_code and io.IMPCODE=im.IMPORTER_CODE " + filter +
" AND io.impoutcodedi = '" + distrr + "'" +
"     AND TO_DATE (udt, 'DD/MM/YY') BETWEEN TO_DATE ('" + fromdt
               + "','DD/MM/YYYY') AND TO_DATE ('"
               + todt + "','DD/MM/YYYY')" +
"     AND status = 'Y' ORDER BY REF_NO ASC";
            DataSet impdoutds = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");
            impdoutds = clsWeb.DataSetOle(impdoutqry, "Cat");
            if (impdoutds.Tables[0].Rows.Count > 0)
            {
                Panel2.Visible = true;
                GridView2.DataSource = impdoutds;
                GridView2.DataBind();
                decimal Tvalue = new decimal();
                decimal Tqty = new decimal();
                for (int i = impdoutds.Tables[0].Rows.Count, j = 0; i > j; j++)
                {
                    decimal res = Convert.ToDecimal(impdoutds.Tables[0].Rows[j]["QTY"].ToString());
                    Tqty += res;

                    decimal res1 = Convert.ToDecimal(impdoutds.Tables[0].Rows[j]["value"].ToString());
                    Tvalue = Tvalue + res1;
                }
                IDlbltotalqty.Text = Tqty.ToString("#0.00");
                IDlbltotalvalue.Text = Tvalue.ToString("#0.00");
                ImageImpToDist.Visible = true;
                IDtxttotalqty.Visible = true;
                IDlbltotalqty.Visible = true;
                IDtxttotalvalue.Visible = true;
                IDlbltotalvalue.Visible = true;
                if (ADMIN_PRMS != "Y")
                {
                    GridView2.Columns[13].Visible = false;
                    GridView2.Columns[14].Visible = false;
                }
            }
            else
            {
                // On this path an empty result hides the totals and export image but leaves
                // GridView2 bound as it was.
                ImageImpToDist.Visible = false;
                IDtxttotalqty.Visible = false;
                IDlbltotalqty.Visible = false;
                IDtxttotalvalue.Visible = false;
                IDlbltotalvalue.Visible = false;
                lblError.Text = "No Data Found";
            }
            distfromdate.Text = "";
            disttodate.Text = "";
        }


    }
    protected void ImageImpToDist_Click(object sender, ImageClickEventArgs e)
    {
        ExportGridToImpToDistExcel();
    }
    /// <summary>
    /// Renders GridView2 as it currently stands, without rebinding, so the file holds the rows the
    /// grid has from the last search.
    /// </summary>
    private void ExportGridToImpToDistExcel()
    {
        try
        {
            Response.Clear();
            Response.Buffer = true;
            // Headers are cleared along with content, so headers set earlier in the request are
            // dropped before the download headers are added.
            Response.ClearContent();
            Response.ClearHeaders();
            Response.Charset = "";
            string FileName = "ImpToDist" + DateTime.Now + ".xls";
            StringWriter strwritter = new StringWriter();
            HtmlTextWriter htmltextwrtter = new HtmlTextWriter(strwritter);
            // The response is marked not cacheable, and the grid gets lines on both axes and a
            // bold header for this rendering.
            Response.Cache.SetCacheability(HttpCacheability.NoCache);
            Response.ContentType = "application/vnd.ms-excel";
            Response.AddHeader("Content-Disposition", "attachment;filename=" + FileName);
            GridView2.GridLines = GridLines.Both;
            GridView2.HeaderStyle.Font.Bold = true;
            GridView2.RenderControl(htmltextwrtter);
            Response.Write(strwritter.ToString());
            Response.End();
        }
        catch (Exception ex)
        {
            lblError.Text = ex.Message.ToString();
        }
    }
    /// <summary>
    /// Third view: importer transactions matched to SS codes, shown in GridView3 with the IS total
    /// labels.
    /// </summary>
    protected void Tab3_Click(object sender, EventArgs e)
    {
        Tab1.CssClass = "Initial";
        Tab2.CssClass = "Initial";
        Tab3.CssClass = "Clicked";
        Tab4.CssClass = "Initial";
        Tab5.CssClass = "Initial";
        Tab6.CssClass = "Initial";
        MainView.ActiveViewIndex = 2;
        LoadImpSS();
        Panel3.Visible = false;
    }
    /// <summary>
    /// Hides the export image and IS totals before filling the importer list.
    /// </summary>
    private void LoadImpSS()
    {
        ImageImpSS.Visible = false;
        IStxttotalqty.Visible = false;
        ISlbltotalqty.Visible = false;
        IStxttotalvalue.Visible = false;
        ISlbltotalvalue.Visible = false;
        ImpSSLoad();
    }
    /// <summary>
    /// Same country-limited importer query as the other tabs, bound to ImpSSDropDownList with a
    /// Select item of empty value.
    /// </summary>
    private void ImpSSLoad()
    {
        try
        {
            string country = Session["COUNTRY_CODE"].ToString();

            string impsql = "SELECT IMPORTER_CODE||'--'|| IMPORTER_NAME AS Name,IMPORTER_CODE FROM " +
              " RINDS.I_TBL_IMPORTER im,RINDS.I_TBL_LOCATION lc" +
              " where im.COUNTRY_CODE=lc.LOCATIONCODE" +
              " and lc.COUNTRYCODE='" + country + "' ORDER BY IMPORTER_CODE ASC";
            DataSet impds = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");
            impds = clsWeb.DataSetOle(impsql, "Cat");
            int impval = impds.Tables[0].Rows.Count;
            if (impval > 0)
            {
                ImpSSDropDownList.DataSource = impds.Tables[0];
                ImpSSDropDownList.DataValueField = "IMPORTER_CODE";
                ImpSSDropDownList.DataTextField = "Name";
                ImpSSDropDownList.DataBind();
                ListItem li = new ListItem("Select", "");
                ImpSSDropDownList.Items.Insert(0, li);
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
    /// Lists the SS codes belonging to the chosen importer. If none are found, the SS list keeps
    /// its earlier items.
    /// </summary>
    protected void ImpSSDropDownList_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            string impcode = ImpSSDropDownList.SelectedValue.ToString();


            string ssql = "SELECT SS_CODE||'--'||SS_NAME AS Name,SS_CODE FROM RINDS.I_TBL_SS where IMPORTER_CODE='" + impcode + "' order by SS_NAME ASC";
            DataSet sds = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");
            sds = clsWeb.DataSetOle(ssql, "Cat");
            int sqval = sds.Tables[0].Rows.Count;
            if (sqval > 0)
            {
                SSDropDownList.DataSource = sds.Tables[0];
                SSDropDownList.DataValueField = "SS_CODE";
                SSDropDownList.DataTextField = "Name";
                SSDropDownList.DataBind();
                // The item added here has the value Select, the same as its text.
                SSDropDownList.Items.Insert(0, "Select");
            }
        }
        catch (Exception ex)
        {

        }
    }
    protected void btnImpSS_Click(object sender, EventArgs e)
    {
        BindImpSSGrid();
    }
    /// <summary>
    /// Queries outgoing importer rows that carry an SS code and joins them to a distinct list of SS
    /// codes and names, so each row shows the SS name. Rows are filtered by importer and date range
    /// and sorted by SS name, descending.
    /// </summary>
    private void BindImpSSGrid()
    {
        lblError.Text = "";
        string imporr = ImpSSDropDownList.SelectedValue.ToString();
        // Quotes are doubled for the same reason as on the other tabs, because the dates are
        // joined straight into the SQL text.
        string fromdt = SSFromDate.Text.Replace("'", "''");
        string todt = SSToDate.Text.Replace("'", "''");
        string ADMIN_PRMS = Session["PRMS"].ToString();
        if (imporr == "Select" || imporr == "")
        {
            lblError.Text = "Plz Select Importer";
            return;
        }
        if (fromdt == "" || todt == "")
        {
            lblError.Text = "Plz Select From/To Date";
            return;
        }
        // Value is quantity times landing cost divided by 1000, so QTY 50 and LANDING_COST 40 give
        // 2.
        string impssqry = " select io.TRNNO,ss.SS_NAME name, TO_CHAR(io.UDT,'DD/MM/YYYY') UDT,io.ITEM_ID,io.ITEM_NAME,io.QTY,io.SAMPLE_QTY,io.LANDING_COST,((io.QTY*io.LANDING_COST)/1000) value" +
          " from RINDS.I_TBL_IMPTRN_OUT io, (SELECT DISTINCT ss_code, ss_name FROM RINDS.i_tbl_ss) ss" +
          " WHERE IMPCODE='" + imporr + "'" +
          " AND io.IMPOUTCODESS=ss.SS_CODE" +
          " AND TO_DATE (UDT, 'DD/MM/YY') BETWEEN TO_DATE ('" + fromdt
                   + "','DD/MM/YYYY') AND TO_DATE ('"
                   + todt + "','DD/MM/YYYY') and STATUS='Y' order by SS_NAME DESC";
        DataSet impinds = new DataSet();
        clsWeb = new ClsPrgWeb("OleDb");
        impinds = clsWeb.DataSetOle(impssqry, "Cat");
        if (impinds.Tables[0].Rows.Count > 0)
        {
            Panel3.Visible = true;
            GridView3.DataSource = impinds;
            GridView3.DataBind();
            decimal val = new decimal();
            decimal totqty = new decimal();
            // Same totals as the importer-in tab: quantity plus sample quantity to two decimals,
            // and value to four.
            for (int i = impinds.Tables[0].Rows.Count, j = 0; i > j; j++)
            {
                decimal res = Convert.ToDecimal(impinds.Tables[0].Rows[j]["QTY"].ToString());
                decimal res1 = Convert.ToDecimal(impinds.Tables[0].Rows[j]["SAMPLE_QTY"].ToString());
                totqty += res + res1;
                decimal res2 = Convert.ToDecimal(impinds.Tables[0].Rows[j]["value"].ToString());
                val = val + res2;
            }
            ISlbltotalqty.Text = totqty.ToString("#0.00");
            ISlbltotalvalue.Text = val.ToString("#0.0000");
            ImageImpSS.Visible = true;
            IStxttotalqty.Visible = true;
            ISlbltotalqty.Visible = true;
            IStxttotalvalue.Visible = true;
            ISlbltotalvalue.Visible = true;
            // Users whose PRMS is not Y lose GridView3 columns 7 and 8.
            if (ADMIN_PRMS != "Y")
            {
                GridView3.Columns[7].Visible = false;
                GridView3.Columns[8].Visible = false;
            }
        }
        else
        {
            ImageImpSS.Visible = false;
            IStxttotalqty.Visible = false;
            ISlbltotalqty.Visible = false;
            IStxttotalvalue.Visible = false;
            ISlbltotalvalue.Visible = false;
            lblError.Text = "No Data Found";
        }
        SSFromDate.Text = "";
        SSToDate.Text = "";
    }
    /// <summary>
    /// Same export steps as ImageImpIn_Click, applied to GridView3.
    /// </summary>
    protected void ImageImpSS_Click(object sender, ImageClickEventArgs e)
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
            GridView3.AllowPaging = false;
            // Rebinding with paging off brings every matching row into the file. BindImpSSGrid
            // reads the importer and date boxes again.
            BindImpSSGrid();

            GridView3.HeaderRow.BackColor = System.Drawing.Color.White;
            foreach (TableCell cell in GridView3.HeaderRow.Cells)
            {
                cell.BackColor = GridView3.HeaderStyle.BackColor;
            }
            foreach (GridViewRow row in GridView3.Rows)
            {
                row.BackColor = System.Drawing.Color.White;
                foreach (TableCell cell in row.Cells)
                {
                    if (row.RowIndex % 2 == 0)
                    {
                        cell.BackColor = GridView3.AlternatingRowStyle.BackColor;
                    }
                    else
                    {
                        cell.BackColor = GridView3.RowStyle.BackColor;
                    }
                    cell.CssClass = "textmode";
                }
            }

            GridView3.RenderControl(hw);

            //style to format numbers to string 
            string style = @"<style> .textmode { } </style>";
            Response.Write(style);
            Response.Output.Write(sw.ToString());
            Response.Flush();
            Response.End();
        }
    }

    /// <summary>
    /// Fourth view: SS-to-distributor transactions, with cascading importer, SS and distributor
    /// lists and the SD total labels.
    /// </summary>
    protected void Tab4_Click(object sender, EventArgs e)
    {
        Tab1.CssClass = "Initial";
        Tab2.CssClass = "Initial";
        Tab3.CssClass = "Initial";
        Tab4.CssClass = "Clicked";
        Tab5.CssClass = "Initial";
        Tab6.CssClass = "Initial";
        MainView.ActiveViewIndex = 3;
        LoadSSDist();
        Panel4.Visible = false;
    }
    /// <summary>
    /// Hides the export image and SD totals before filling the importer list.
    /// </summary>
    private void LoadSSDist()
    {
        ImageSD.Visible = false;
        SDtxttotalqty.Visible = false;
        SDlbltotalqty.Visible = false;
        SDtxttotalvalue.Visible = false;
        SDlbltotalvalue.Visible = false;
        SDimpLoad();
    }
    private void SDimpLoad()
    {
        try
        {
            string country = Session["COUNTRY_CODE"].ToString();

            string impsql = "SELECT IMPORTER_CODE||'--'|| IMPORTER_NAME AS Name,IMPORTER_CODE FROM " +
              " RINDS.I_TBL_IMPORTER im,RINDS.I_TBL_LOCATION lc" +
              " where im.COUNTRY_CODE=lc.LOCATIONCODE" +
              " and lc.COUNTRYCODE='" + country + "' ORDER BY IMPORTER_CODE ASC";
            DataSet impds = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");
            impds = clsWeb.DataSetOle(impsql, "Cat");
            int impval = impds.Tables[0].Rows.Count;
            if (impval > 0)
            {
                SDimpDropDownList.DataSource = impds.Tables[0];
                SDimpDropDownList.DataValueField = "IMPORTER_CODE";
                SDimpDropDownList.DataTextField = "Name";
                SDimpDropDownList.DataBind();
                ListItem li = new ListItem("Select", "");
                SDimpDropDownList.Items.Insert(0, li);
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
    /// Fills the SS list for the chosen importer with a leading item whose value is Select.
    /// BindSSDistGrid checks for exactly that value.
    /// </summary>
    protected void SDimpDropDownList_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            string impcode = SDimpDropDownList.SelectedValue.ToString();


            string ssql = "SELECT SS_CODE||'--'||SS_NAME AS Name,SS_CODE FROM RINDS.I_TBL_SS where IMPORTER_CODE='" + impcode + "' order by SS_NAME ASC";
            DataSet sds = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");
            sds = clsWeb.DataSetOle(ssql, "Cat");
            int sqval = sds.Tables[0].Rows.Count;
            if (sqval > 0)
            {
                SDssDropDownList.DataSource = sds.Tables[0];
                SDssDropDownList.DataValueField = "SS_CODE";
                SDssDropDownList.DataTextField = "Name";
                SDssDropDownList.DataBind();
                SDssDropDownList.Items.Insert(0, "Select");
            }
        }
        catch (Exception ex)
        {

        }
    }
    /// <summary>
    /// Fills distributors for the chosen SS code, sorted by name, with a leading item valued
    /// Select.
    /// </summary>
    protected void SDssDropDownList_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            string sscode = SDssDropDownList.SelectedValue.ToString();


            string distsql = "SELECT DIST_CODE||'--'|| DIST_NAME AS Name,DIST_CODE FROM RINDS.I_TBL_DIST WHERE SS_CODE='" + sscode + "' ORDER BY DIST_NAME ASC";
            DataSet distds = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");
            distds = clsWeb.DataSetOle(distsql, "Cat");
            int distsqval = distds.Tables[0].Rows.Count;
            if (distsqval > 0)
            {
                SDdistDropDownList.DataSource = distds.Tables[0];
                SDdistDropDownList.DataValueField = "DIST_CODE";
                SDdistDropDownList.DataTextField = "Name";
                SDdistDropDownList.DataBind();
                // Inserted as a plain string, so its value is Select.
                SDdistDropDownList.Items.Insert(0, "Select");
            }
        }
        catch (Exception ex)
        {

        }
    }
    protected void btnSD_Click(object sender, EventArgs e)
    {
        BindSSDistGrid();
    }
    /// <summary>
    /// Requires an importer and an SS choice before it checks the dates. The query itself filters
    /// on the SS code and the date range only, reading I_TBL_SS_OUT joined to distinct distributor
    /// names.
    /// </summary>
    private void BindSSDistGrid()
    {
        lblError.Text = "";
        string imporr = SDimpDropDownList.SelectedValue.ToString();
        string ssr = SDssDropDownList.SelectedValue.ToString();
        string fromdt = SDFromDate.Text.Replace("'", "''");

        string todt = SDToDate.Text.Replace("'", "''");
        string ADMIN_PRMS = Session["PRMS"].ToString();
        if (imporr == "Select" || imporr == "")
        {
            lblError.Text = "Plz Select Importer";
            return;
        }
        else if (ssr == "Select")
        {
            // ssr equals Select when the SS list still shows its first item, because that item was
            // inserted as a plain string.
            lblError.Text = "Plz Select SS";
            return;
        }
        if (fromdt == "" || todt == "")
        {
            lblError.Text = "Plz Select From/To Date";
            return;
        }
        // Value is divided by 1000 as on the importer tabs, and rows are ordered by distributor
        // name, descending.
        string impssqry = "select io.TRNNO,ds.DIST_NAME name, TO_CHAR(io.UDT,'DD/MM/YYYY') UDT,io.ITEM_ID,io.ITEM_NAME,io.QTY,io.SAMPLE_QTY,io.LANDING_COST,"+
        "((io.QTY*io.LANDING_COST)/1000) value from RINDS.I_TBL_SS_OUT io, (SELECT DISTINCT DIST_CODE,DIST_NAME FROM RINDS.I_TBL_DIST) ds "+
        "WHERE io.SSCODE='" + ssr + "' "+
        "AND io.DISTCODE=ds.DIST_CODE "+
        "AND TO_DATE (UDT, 'DD/MM/YY') BETWEEN TO_DATE ('" + fromdt + "','DD/MM/YYYY') AND TO_DATE ('" + todt + "','DD/MM/YYYY') and STATUS='Y' "+
        "order by DIST_NAME DESC";
        DataSet impinds = new DataSet();
        clsWeb = new ClsPrgWeb("OleDb");
        impinds = clsWeb.DataSetOle(impssqry, "Cat");
        if (impinds.Tables[0].Rows.Count > 0)
        {
            Panel4.Visible = true;
            GridView4.DataSource = impinds;
            GridView4.DataBind();
            decimal val = new decimal();
            decimal totqty = new decimal();
            // Quantity plus sample quantity per row: QTY 8 and SAMPLE_QTY 1 add 9 to the total.
            for (int i = impinds.Tables[0].Rows.Count, j = 0; i > j; j++)
            {
                decimal res = Convert.ToDecimal(impinds.Tables[0].Rows[j]["QTY"].ToString());
                decimal res1 = Convert.ToDecimal(impinds.Tables[0].Rows[j]["SAMPLE_QTY"].ToString());
                totqty += res + res1;
                decimal res2 = Convert.ToDecimal(impinds.Tables[0].Rows[j]["value"].ToString());
                val = val + res2;
            }
            SDlbltotalqty.Text = totqty.ToString("#0.00");
            SDlbltotalvalue.Text = val.ToString("#0.0000");
            ImageSD.Visible = true;
            SDtxttotalqty.Visible = true;
            SDlbltotalqty.Visible = true;
            SDtxttotalvalue.Visible = true;
            SDlbltotalvalue.Visible = true;
            // Users whose PRMS is not Y lose GridView4 columns 7 and 8.
            if (ADMIN_PRMS != "Y")
            {
                GridView4.Columns[7].Visible = false;
                GridView4.Columns[8].Visible = false;
            }
        }
        else
        {
            ImageSD.Visible = false;
            SDtxttotalqty.Visible = false;
            SDlbltotalqty.Visible = false;
            SDtxttotalvalue.Visible = false;
            SDlbltotalvalue.Visible = false;
            lblError.Text = "No Data Found";
        }
        SDFromDate.Text = "";
        SDToDate.Text = "";
    }
    /// <summary>
    /// Same export steps as the other rebinding exports, applied to GridView4.
    /// </summary>
    protected void ImageSD_Click(object sender, ImageClickEventArgs e)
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
            GridView4.AllowPaging = false;
            // Turning paging off and rebinding through BindSSDistGrid puts every matching row into
            // the file.
            BindSSDistGrid();

            GridView4.HeaderRow.BackColor = System.Drawing.Color.White;
            foreach (TableCell cell in GridView4.HeaderRow.Cells)
            {
                cell.BackColor = GridView4.HeaderStyle.BackColor;
            }
            foreach (GridViewRow row in GridView4.Rows)
            {
                row.BackColor = System.Drawing.Color.White;
                foreach (TableCell cell in row.Cells)
                {
                    if (row.RowIndex % 2 == 0)
                    {
                        cell.BackColor = GridView4.AlternatingRowStyle.BackColor;
                    }
                    else
                    {
                        cell.BackColor = GridView4.RowStyle.BackColor;
                    }
                    cell.CssClass = "textmode";
                }
            }

            GridView4.RenderControl(hw);

            //style to format numbers to string 
            string style = @"<style> .textmode { } </style>";
            Response.Write(style);
            Response.Output.Write(sw.ToString());
            Response.Flush();
            Response.End();
        }
    }
    /// <summary>
    /// Fifth view: lookup of outgoing importer rows by reference number, shown in GridView5.
    /// </summary>
    protected void Tab5_Click(object sender, EventArgs e)
    {
        Tab1.CssClass = "Initial";
        Tab2.CssClass = "Initial";
        Tab3.CssClass = "Initial";
        Tab4.CssClass = "Initial";
        Tab5.CssClass = "Clicked";
        Tab6.CssClass = "Initial";
        MainView.ActiveViewIndex = 4;
        LoadRef();
        Panel5.Visible = false;
    }
    /// <summary>
    /// Hides the export image and ref totals before filling the importer list.
    /// </summary>
    private void LoadRef()
    {
        ImageRef.Visible = false;
        reftxttotalqty.Visible = false;
        reflbltotalqty.Visible = false;
        reftxttotalvalue.Visible = false;
        reflbltotalvalue.Visible = false;
        ImpRefLoad();
    }
    private void ImpRefLoad()
    {
        try
        {
            string country = Session["COUNTRY_CODE"].ToString();

            string impsql = "SELECT IMPORTER_CODE||'--'|| IMPORTER_NAME AS Name,IMPORTER_CODE FROM " +
              " RINDS.I_TBL_IMPORTER im,RINDS.I_TBL_LOCATION lc" +
              " where im.COUNTRY_CODE=lc.LOCATIONCODE" +
              " and lc.COUNTRYCODE='" + country + "' ORDER BY IMPORTER_CODE ASC";
            DataSet impds = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");
            impds = clsWeb.DataSetOle(impsql, "Cat");
            int impval = impds.Tables[0].Rows.Count;
            if (impval > 0)
            {
                impRefDropDownList.DataSource = impds.Tables[0];
                impRefDropDownList.DataValueField = "IMPORTER_CODE";
                impRefDropDownList.DataTextField = "Name";
                impRefDropDownList.DataBind();
                ListItem li = new ListItem("Select", "");
                impRefDropDownList.Items.Insert(0, li);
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
    protected void btnRef_Click(object sender, EventArgs e)
    {
        BindRefGrid();
    }
    /// <summary>
    /// Looks up accepted outgoing rows by importer and exact reference number, with no date range.
    /// </summary>
    private void BindRefGrid()
    {
        lblError.Text = "";
        string refno = txtRefNo.Text.Replace("'", "''");
        string ADMIN_PRMS = Session["PRMS"].ToString();
        string imporr = impRefDropDownList.SelectedValue.ToString();
        // The reference number is checked first, so an empty box is reported even when no importer
        // is chosen.
        if (refno == "")
        {

            lblError.Text = "Plz Input Reference No";
            return;
        }
        if (imporr == "Select" || imporr == "")
        {

            lblError.Text = "Plz Select Importer";
            return;
        }
        // Both conditions must match and STATUS must be Y. Value is divided by 1000, so QTY 100
        // and LANDING_COST 25 give 2.5, shown in the total as 2.5000.
        string impRefqry = "SELECT TO_CHAR (io.udt, 'DD/MM/YYYY') udt,"+
        "io.item_id, io.item_name, io.qty, io.sample_qty, io.landing_cost,"+
        "((io.qty * io.landing_cost) / 1000) VALUE"+
        " FROM rinds.i_tbl_imptrn_out io"+
        " WHERE impcode = '" + imporr + "'" +
        " AND REF_NO = '" + refno + "'"+
        " AND status = 'Y'";
        DataSet impinds = new DataSet();
        clsWeb = new ClsPrgWeb("OleDb");
        impinds = clsWeb.DataSetOle(impRefqry, "Cat");
        if (impinds.Tables[0].Rows.Count > 0)
        {
            Panel5.Visible = true;
            GridView5.DataSource = impinds;
            GridView5.DataBind();
            decimal val = new decimal();
            decimal totqty = new decimal();
            for (int i = impinds.Tables[0].Rows.Count, j = 0; i > j; j++)
            {
                decimal res = Convert.ToDecimal(impinds.Tables[0].Rows[j]["QTY"].ToString());
                decimal res1 = Convert.ToDecimal(impinds.Tables[0].Rows[j]["SAMPLE_QTY"].ToString());
                totqty += res + res1;

                decimal res2 = Convert.ToDecimal(impinds.Tables[0].Rows[j]["value"].ToString());
                val = val + res2;
            }
            reflbltotalqty.Text = totqty.ToString("#0.00");
            reflbltotalvalue.Text = val.ToString("#0.0000");
            ImageRef.Visible = true;
            reftxttotalqty.Visible = true;
            reflbltotalqty.Visible = true;
            reftxttotalvalue.Visible = true;
            reflbltotalvalue.Visible = true;
            if (ADMIN_PRMS != "Y")
            {
                // Users whose PRMS is not Y lose GridView5 columns 5 and 6.
                GridView5.Columns[5].Visible = false;
                GridView5.Columns[6].Visible = false;
            }
        }
        else
        {
            Panel5.Visible = false;
            ImageRef.Visible = false;
            reftxttotalqty.Visible = false;
            reflbltotalqty.Visible = false;
            reftxttotalvalue.Visible = false;
            reflbltotalvalue.Visible = false;
            lblError.Text = "No Data Found";
        }
        // Only the reference box is emptied. The importer choice stays for the next lookup.
        txtRefNo.Text = "";
    }
    /// <summary>
    /// Same export steps as the other rebinding exports, applied to GridView5 through BindRefGrid.
    /// </summary>
    protected void ImageRef_Click(object sender, ImageClickEventArgs e)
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
            GridView5.AllowPaging = false;
            BindRefGrid();

            GridView5.HeaderRow.BackColor = System.Drawing.Color.White;
            foreach (TableCell cell in GridView5.HeaderRow.Cells)
            {
                cell.BackColor = GridView5.HeaderStyle.BackColor;
            }
            foreach (GridViewRow row in GridView5.Rows)
            {
                row.BackColor = System.Drawing.Color.White;
                foreach (TableCell cell in row.Cells)
                {
                    if (row.RowIndex % 2 == 0)
                    {
                        cell.BackColor = GridView5.AlternatingRowStyle.BackColor;
                    }
                    else
                    {
                        cell.BackColor = GridView5.RowStyle.BackColor;
                    }
                    cell.CssClass = "textmode";
                }
            }

            GridView5.RenderControl(hw);

            //style to format numbers to string 
            string style = @"<style> .textmode { } </style>";
            Response.Write(style);
            Response.Output.Write(sw.ToString());
            Response.Flush();
            Response.End();
        }
    }
    /// <summary>
    /// Sixth view: distributor-to-retailer transactions, with importer, distributor and retailer
    /// lists, shown in GridView6.
    /// </summary>
    protected void Tab6_Click(object sender, EventArgs e)
    {
        Tab1.CssClass = "Initial";
        Tab2.CssClass = "Initial";
        Tab3.CssClass = "Initial";
        Tab4.CssClass = "Initial";
        Tab5.CssClass = "Initial";
        Tab6.CssClass = "Clicked";
        MainView.ActiveViewIndex = 5;
        LoadDistRtl();
        Panel6.Visible = false;
    }
    /// <summary>
    /// Hides the export image and the DistRtl totals before filling the importer list.
    /// </summary>
    private void LoadDistRtl()
    {
        ImageDisttoRtl.Visible = false;
        lbltotalqtyDistRtl.Visible = false;
        txttotalqtyDistRtl.Visible = false;
        lbltotalvalueDistRtl.Visible = false;
        txttotalvalueDistRtl.Visible = false;

        ImpRtlLoad();
    }
    private void ImpRtlLoad()
    {
        try
        {
            string country = Session["COUNTRY_CODE"].ToString();

            string impsql = "SELECT IMPORTER_CODE||'--'|| IMPORTER_NAME AS Name,IMPORTER_CODE FROM " +
              " RINDS.I_TBL_IMPORTER im,RINDS.I_TBL_LOCATION lc" +
              " where im.COUNTRY_CODE=lc.LOCATIONCODE" +
              " and lc.COUNTRYCODE='" + country + "' ORDER BY IMPORTER_CODE ASC";
            DataSet impds = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");
            impds = clsWeb.DataSetOle(impsql, "Cat");
            int impval = impds.Tables[0].Rows.Count;
            if (impval > 0)
            {
                ImpRtlDropDownList.DataSource = impds.Tables[0];
                ImpRtlDropDownList.DataValueField = "IMPORTER_CODE";
                ImpRtlDropDownList.DataTextField = "Name";
                ImpRtlDropDownList.DataBind();
                // All carries an empty value, so BindDistRtlGrid leaves out the importer condition
                // when it is chosen.
                ListItem li = new ListItem("All", "");
                ImpRtlDropDownList.Items.Insert(0, li);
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
    /// Lists the distributors of the chosen importer with a leading All item of empty value, and
    /// clears GridView6 whether or not any are found.
    /// </summary>
    protected void ImpRtlDropDownList_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            string impcode = ImpRtlDropDownList.SelectedValue.ToString();


            string Distsql = "SELECT DIST_CODE||'--'|| DIST_NAME AS Name,DIST_CODE FROM RINDS.I_TBL_DIST WHERE IMPORTER_CODE='" + impcode + "' ORDER BY DIST_NAME ASC";
            DataSet Rds = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");
            Rds = clsWeb.DataSetOle(Distsql, "Cat");
            int Rval = Rds.Tables[0].Rows.Count;
            if (Rval > 0)
            {
                DistRtlDropDownList.DataSource = Rds.Tables[0];
                DistRtlDropDownList.DataValueField = "DIST_CODE";
                DistRtlDropDownList.DataTextField = "Name";
                DistRtlDropDownList.DataBind();
                ListItem li = new ListItem("All", "");
                DistRtlDropDownList.Items.Insert(0, li);
                GridView6.DataSource = "";
                GridView6.DataBind();
            }
            else
            {
                GridView6.DataSource = "";
                GridView6.DataBind();
            }
        }
        catch (Exception ex)
        {

        }
    }
    /// <summary>
    /// Lists the retailers for the chosen importer and distributor pair, and clears GridView6 in
    /// both outcomes.
    /// </summary>
    protected void DistRtlDropDownList_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            string impcode = ImpRtlDropDownList.SelectedValue.ToString();
            string distcode = DistRtlDropDownList.SelectedValue.ToString();

            string Rsql = "SELECT   RETL_CODE || '--' || RETL_NAME AS NAME, RETL_CODE FROM rinds.I_TBL_RETL WHERE importer_code = '" + impcode + "' AND dist_code = '" + distcode + "' ORDER BY RETL_NAME ASC";
            DataSet Rds = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");
            Rds = clsWeb.DataSetOle(Rsql, "Cat");
            int Rval = Rds.Tables[0].Rows.Count;
            if (Rval > 0)
            {
                RtlDropDownList.DataSource = Rds.Tables[0];
                RtlDropDownList.DataValueField = "RETL_CODE";
                RtlDropDownList.DataTextField = "Name";
                RtlDropDownList.DataBind();
                // Inserted as a plain string, so the first retailer item has the value Select.
                RtlDropDownList.Items.Insert(0, "Select");
                GridView6.DataSource = "";
                GridView6.DataBind();
            }
            else
            {
                GridView6.DataSource = "";
                GridView6.DataBind();
            }
        }
        catch (Exception ex)
        {

        }
    }
    protected void btnDistRtl_Click(object sender, EventArgs e)
    {
        BindDistRtlGrid();
    }
    /// <summary>
    /// Only the dates are required here. Importer and distributor narrow the rows only when their
    /// lists hold non-empty values, so All in either list leaves that condition out.
    /// </summary>
    private void BindDistRtlGrid()
    {
        lblError.Text = "";
        string countryid = Session["COUNTRYID"].ToString();
        string imporr = ImpRtlDropDownList.SelectedValue.ToString();
        string fromdt = DistRtlFromDate.Text.Replace("'", "''");

        string todt = DistRtlToDate.Text.Replace("'", "''");
        string ADMIN_PRMS = Session["PRMS"].ToString();

        if (fromdt == "" || todt == "")
        {
            lblError.Text = "Plz Select From/To Date";
            return;
        }
        string filter = "";
        // Each condition starts with AND and follows the fixed country condition, so either can be
        // missing without breaking the WHERE clause.
        filter += string.IsNullOrEmpty(imporr) ? "" : "AND io.IMPCODE='" + imporr + "'";
        filter += string.IsNullOrEmpty(DistRtlDropDownList.SelectedValue) ? "" : "AND io.DISTCODE='" + DistRtlDropDownList.SelectedValue + "'";

        // Joins distributor output rows to the item master (matched on item code and on the
        // distributor's country code), the distributor, and distinct retailer names. Sorting is by
        // distributor name ascending, then retailer name descending, because DESC applies only to
        // the last key.
        string impssqry = "select IO.REF_NO,io.TRNNO,dt.DIST_NAME,rt.RETL_NAME name, TO_CHAR (io.udt, 'DD/MM/YYYY') udt,TO_CHAR(IO.EDATE,'DD/MM/YYYY') EDT,"+
        "   io.ITEM_ID,im.ITEM_NAME,io.QTY,io.SAMPLE_QTY,io.GROUP_NAME,io.LANDING_COST,"+
        "((io.QTY*io.LANDING_COST)/1000) value from RINDS.I_TBL_DIST_OUT io,RINDS.I_TBL_ITEM_MASTER im,RINDS.I_TBL_DIST dt,(SELECT DISTINCT RETL_CODE,RETL_NAME FROM RINDS.I_TBL_RETL) rt "+
        "WHERE dt.COUNTRYID='" + countryid + "' AND im.COUNTRY_CODE=dt.COUNTRY_CODE " + filter+" AND io.RTLCODE=rt.RETL_CODE and io.ITEM_ID=im.ITEM_CODE and io.DISTCODE=dt.DIST_CODE  "+
        "AND TO_DATE (UDT, 'DD/MM/YY') BETWEEN TO_DATE ('" + fromdt
                   + "','DD/MM/YYYY') AND TO_DATE ('"
                   + todt + "','DD/MM/YYYY') and STATUS='Y' "+
        "order by dt.DIST_NAME,rt.RETL_NAME DESC";
        DataSet impinds = new DataSet();
        clsWeb = new ClsPrgWeb("OleDb");
        impinds = clsWeb.DataSetOle(impssqry, "Cat");
        if (impinds.Tables[0].Rows.Count > 0)
        {
            Panel6.Visible = true;
            GridView6.DataSource = impinds;
            GridView6.DataBind();
            decimal Tvalue = new decimal();
            decimal Tqty = new decimal();
            // Only QTY counts toward the quantity total, and both totals use two decimals.
            for (int i = impinds.Tables[0].Rows.Count, j = 0; i > j; j++)
            {
                decimal res = Convert.ToDecimal(impinds.Tables[0].Rows[j]["QTY"].ToString());
                Tqty += res;
                decimal res2 = Convert.ToDecimal(impinds.Tables[0].Rows[j]["value"].ToString());
                Tvalue = Tvalue + res2;
            }
            // On this tab the numbers go into the txt controls rather than the lbl controls.
            txttotalqtyDistRtl.Text = Tqty.ToString("#0.00");
            txttotalvalueDistRtl.Text = Tvalue.ToString("#0.00");
            ImageDisttoRtl.Visible = true;
            txttotalqtyDistRtl.Visible = true;
            lbltotalqtyDistRtl.Visible = true;
            txttotalvalueDistRtl.Visible = true;
            lbltotalvalueDistRtl.Visible = true;
            if (ADMIN_PRMS != "Y")
            {
                // Users whose PRMS is not Y lose GridView6 columns 10 and 11.
                GridView6.Columns[10].Visible = false;
                GridView6.Columns[11].Visible = false;
            }
        }
        else
        {
            GridView6.DataSource = "";
            GridView6.DataBind();
            ImageDisttoRtl.Visible = false;
            txttotalqtyDistRtl.Visible = false;
            lbltotalqtyDistRtl.Visible = false;
            txttotalvalueDistRtl.Visible = false;
            lbltotalvalueDistRtl.Visible = false;
            lblError.Text = "No Data Found";
        }
        DistRtlFromDate.Text = "";
        DistRtlToDate.Text = "";
    }
    protected void ImageDisttoRtl_Click(object sender, ImageClickEventArgs e)
    {
        ExportGridDistToRtlExcel();
    }
    /// <summary>
    /// Renders GridView6 as it stands, without rebinding, using the same header, cache and gridline
    /// steps as ExportGridToImpToDistExcel.
    /// </summary>
    private void ExportGridDistToRtlExcel()
    {
        try
        {
            Response.Clear();
            Response.Buffer = true;
            Response.ClearContent();
            Response.ClearHeaders();
            Response.Charset = "";
            string FileName = "DistToRtl" + DateTime.Now + ".xls";
            StringWriter strwritter = new StringWriter();
            HtmlTextWriter htmltextwrtter = new HtmlTextWriter(strwritter);
            Response.Cache.SetCacheability(HttpCacheability.NoCache);
            Response.ContentType = "application/vnd.ms-excel";
            Response.AddHeader("Content-Disposition", "attachment;filename=" + FileName);
            GridView6.GridLines = GridLines.Both;
            GridView6.HeaderStyle.Font.Bold = true;
            GridView6.RenderControl(htmltextwrtter);
            Response.Write(strwritter.ToString());
            Response.End();
        }
        catch (Exception ex)
        {
            lblError.Text = ex.Message.ToString();
        }
    }
    /// <summary>
    /// The base method throws when a server control renders outside a form with runat=server. The
    /// empty body lets every export method call RenderControl on a grid directly.
    /// </summary>
    public override void VerifyRenderingInServerForm(Control control)
    {
    }
}
