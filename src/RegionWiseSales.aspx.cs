/*
 * Builds a region-wise sales report for one importer over a date range. On first load, LoadRgn and
 * LoadImp fill the region and importer lists from the session's country values. Changing the
 * region fills the zone list. btnShow_Click turns the selections into an optional filter and runs
 * one grouped query that sums quantity and sample quantity per region, zone, distributor and item.
 * It then binds the rows to the repeater and shows the total QTY.
 */
using System;
using System.Data;
using System.Drawing.Text;
using System.Web.UI;
using System.Web.UI.WebControls;

public class RegionWiseSales : System.Web.UI.Page
{
    protected Label Label1;
    protected DropDownList impDropDownList;
    protected Label Label4;
    protected DropDownList rgnDropDownList;
    protected DropDownList zoneDropDownList;
    protected Label Label8;
    protected TextBox txtfromdate;
    protected Label Label9;
    protected TextBox txttodate;
    protected Button btnShow;
    protected Label txttotalqty;
    protected Label lbltotalqty;
    protected Label lblError;
    protected Repeater rpt2;
    protected UpdatePanel Upnl;

    ClsPrgWeb clsWeb = new ClsPrgWeb();
    protected void Page_Load(object sender, EventArgs e)
    {


        if (Session["username"] == null || Session["username"].ToString() == "Null" || Session["username"].ToString() == "")
        {


            Response.Redirect("signin.aspx");
        }
        else
        {
            // A signed-in session must hold COUNTRY_CODE; if it is missing, ToString throws here.
            string COUNTRY_CODE = Session["COUNTRY_CODE"].ToString();
            if (!this.Page.IsPostBack)
            {
                LoadRgn();
                LoadImp();


                txttotalqty.Visible = false;
                lbltotalqty.Visible = false;

            }
        }
    }
    /// <summary>
    /// Importers are tied to the session country through the location table: the importer's
    /// COUNTRY_CODE is a location code whose COUNTRYCODE must equal the session value. Each entry
    /// shows "code--name" with the code as its value. An empty result or an error is reported in
    /// lblError instead of being thrown.
    /// </summary>
    private void LoadImp()
    {
        try
        {
            string COUNTRY_CODE = Session["COUNTRY_CODE"].ToString();
            string sqlStr = @"SELECT IMPORTER_CODE||'--'|| IMPORTER_NAME AS Name,IMPORTER_CODE FROM 
RINDS.I_TBL_IMPORTER im,RINDS.I_TBL_LOCATION lc
where im.COUNTRY_CODE=lc.LOCATIONCODE
and lc.COUNTRYCODE='" + COUNTRY_CODE + "' ORDER BY IMPORTER_CODE ASC";
            DataSet ds = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");

            ds = clsWeb.DataSetOle(sqlStr, "Cat");

            int RowCount = ds.Tables[0].Rows.Count; //getting rows count
            if (RowCount > 0)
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
        catch (Exception ex)
        {
            lblError.Text = ex.Message.ToString();
        }
    }

    private void LoadRgn()
    {
        try
        {
            string COUNTRYID = Session["COUNTRYID"].ToString();
            string USERID = Session["USERID"].ToString();
            string PERMISSION = Session["USER_TYPE"].ToString();



            // Only the user type "admin" gets regions; anyone else sees a message and an empty
            // list.
            if (PERMISSION == "admin")
            {
                string sqlStr = "select REGION_CODE,REGION_NAME from RINDS.I_TBL_RGNMASTER where COUNTRYID='" + COUNTRYID + "' order by REGION_CODE ";

                DataSet ds = new DataSet();
                clsWeb = new ClsPrgWeb("OleDb");

                ds = clsWeb.DataSetOle(sqlStr, "Cat");

                int RowCount = ds.Tables[0].Rows.Count; //getting rows count
                if (RowCount > 0)
                {
                    rgnDropDownList.DataSource = ds.Tables[0];
                    rgnDropDownList.DataValueField = "REGION_CODE";
                    rgnDropDownList.DataTextField = "REGION_NAME";
                    rgnDropDownList.DataBind();
                    // This leading entry has an empty value, which btnShow_Click treats as no
                    // region filter.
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
            lblError.Text = ex.Message.ToString();
        }
    }
    
    
    /// <summary>
    /// Refills the zone list for the selected region within the session's COUNTRYID whenever the
    /// region selection changes.
    /// </summary>
    protected void rgnDropDownList_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            string COUNTRYID = Session["COUNTRYID"].ToString();
            string USERID = Session["USERID"].ToString();
            string PERMISSION = Session["USER_TYPE"].ToString();

            string rgncode = rgnDropDownList.SelectedValue.ToString();

            string sqlStr ="select ZONE_CODE,ZONE_NAME from RINDS.I_TBL_ZONEMASTER where REGION_CODE='"+SqlText(rgncode)+"' AND COUNTRYID='"+COUNTRYID+"'";
            DataSet ds = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");

            ds = clsWeb.DataSetOle(sqlStr, "Cat");

            int RowCount = ds.Tables[0].Rows.Count; //getting rows count
            if (RowCount > 0)
            {
                zoneDropDownList.DataSource = ds.Tables[0];
                zoneDropDownList.DataValueField = "ZONE_CODE";
                zoneDropDownList.DataTextField = "ZONE_NAME";
                zoneDropDownList.DataBind();
                // The "All" entry's empty value means btnShow_Click adds no zone condition.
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
            lblError.Text = ex.Message.ToString();
        }
    }
    
    
    protected void btnShow_Click(object sender, EventArgs e)
    {



        lblError.Text = "";
        string COUNTRYID = Session["COUNTRYID"].ToString();
        
       string fromDate = txtfromdate.Text;
       string todate = txttodate.Text;
       string rgn = rgnDropDownList.SelectedValue.ToString();
       string zone = zoneDropDownList.SelectedValue.ToString();
       string imp = impDropDownList.SelectedValue.ToString();

       // Both dates are required. They are passed to the query as DD/MM/YYYY text and are not
       // otherwise checked here.
       if (fromDate == "" || todate == "")
       {
           lblError.Text = "Plz Select From/To Date";
           return;
       }

       // Each non-empty region or zone adds one AND condition on the distributor table; for
       // example, region R1 alone adds AND dt.REGION_CODE='R1'.
       string filter = "";
       filter += string.IsNullOrEmpty(rgnDropDownList.SelectedValue) ? "" : "AND dt.REGION_CODE='" + SqlText(rgnDropDownList.SelectedValue) + "'";

       filter += string.IsNullOrEmpty(zoneDropDownList.SelectedValue) ? "" : "AND dt.ZONE_CODE='" + SqlText(zoneDropDownList.SelectedValue) + "'";
 
       DataSet ds = new DataSet();
       // The inner query lists the country's distinct distributors with their region and zone
       // names, narrowed by the filter. The outer query keeps the chosen importer's status Y rows
       // whose udt, read as DD/MM/YY, falls in the range, and sums them per region, zone,
       // distributor and item.
       string sqlStr = @"SELECT  ds.REGION_NAME,ds.ZONE_NAME,ds.dist_name,io.item_id, io.item_name, sum(io.qty) QTY, sum(io.sample_qty) SAMPLE_QTY
FROM RINDS.i_tbl_imptrn_out io,(SELECT DISTINCT dt.dist_code, dt.dist_name,rg.REGION_NAME,zn.ZONE_NAME
FROM RINDS.i_tbl_dist dt,RINDS.I_TBL_RGNMASTER rg,RINDS.I_TBL_ZONEMASTER zn
where dt.COUNTRYID='" + COUNTRYID + @"' " + filter + @"
and dt.REGION_CODE=rg.REGION_CODE
and dt.ZONE_CODE=zn.ZONE_CODE
and dt.COUNTRYID=rg.COUNTRYID
and dt.COUNTRYID=zn.COUNTRYID) ds
WHERE impcode = '" + SqlText(imp) + @"' AND io.impoutcodedi = ds.dist_code
     AND TO_DATE (udt, 'DD/MM/YY') BETWEEN TO_DATE ('" + SqlText(fromDate) + @"','DD/MM/YYYY')AND TO_DATE ('" + SqlText(todate) + @"','DD/MM/YYYY')
     AND status = 'Y'
     group by ds.REGION_NAME,ds.ZONE_NAME,ds.dist_name,io.ITEM_ID,io.ITEM_NAME
     order by ds.REGION_NAME,ds.ZONE_NAME,ds.dist_name";


       clsWeb = new ClsPrgWeb("OleDb");
        ds = clsWeb.DataSetOle(sqlStr, "Cat");
        if (ds.Tables[0].Rows.Count > 0)
        {
            rpt2.DataSource = ds;
            rpt2.DataBind();
            // The total adds only the QTY column, not SAMPLE_QTY. For example, rows of 10 and 2.5
            // give 12.5, which {0:n} shows with two decimals and group separators under the
            // current culture, such as "12.50".
            decimal totalqty = 0;
            int rows = ds.Tables[0].Rows.Count;
            for (int i = 0; i < rows; i++)
            {
                 decimal  sale = Convert.ToDecimal(ds.Tables[0].Rows[i]["QTY"].ToString());
                totalqty += sale;

            }

            lbltotalqty.Text = String.Format("{0:n}", totalqty);

            txttotalqty.Visible = true;
            lbltotalqty.Visible = true;
            lblError.Text = "";

        }
        else
        {
            txttotalqty.Visible = false;
            lbltotalqty.Visible = false;
            // Binding an empty source clears rows left from a previous search.
            rpt2.DataSource = "";
            rpt2.DataBind();
            lblError.Text = "No data found";
            
        }
    }

    /// <summary>
    /// Doubles single quotes so a value fits inside a SQL string literal; for example, R'1 becomes
    /// R''1.
    /// </summary>
    private static string SqlText(object value)
    {
        return Convert.ToString(value).Replace("'", "''");
    }
}
