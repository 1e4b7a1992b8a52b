/*
 * Lists SS records of one importer, with their region and zone names, in the rpt1 repeater inside
 * Panel1. On the first request the panel is hidden and ImpLoad fills the importer list with
 * importers of the session's country. btnSearch_Click then queries the chosen importer and shows
 * the panel only when rows come back.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.OleDb;

public partial class ss_list : System.Web.UI.Page
{
    ClsPrgWeb clsWeb = new ClsPrgWeb();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["username"] == null || Session["username"].ToString() == "Null" || Session["username"].ToString() == "")
        {
            Response.Redirect("signin.aspx");
            return;
        }
        if (!this.Page.IsPostBack)
        {
            Panel1.Visible = false;
            ImpLoad();
        }

     }
    /// <summary>
    /// Importers are limited to the country by joining their COUNTRY_CODE to a location whose
    /// COUNTRYCODE is the session value. The Select item at the top has an empty value.
    /// </summary>
    private void ImpLoad()
    {
        try
        {
            string USERID = Session["USERID"].ToString();
            string USER_TYPE = Session["USER_TYPE"].ToString();
            string PRMS = Session["PRMS"].ToString();
            string COUNTRY_CODE = Session["COUNTRY_CODE"].ToString();

            string sql1 = "SELECT im.IMPORTER_CODE||'--'|| im.IMPORTER_NAME AS Name,im.IMPORTER_CODE FROM \r\n" +
            "RINDS.I_TBL_IMPORTER im,RINDS.I_TBL_LOCATION lc\r\n" +
            "where im.COUNTRY_CODE=lc.LOCATIONCODE\r\n" +
            "and lc.COUNTRYCODE='" + COUNTRY_CODE.Replace("'", "''") + "' ORDER BY IMPORTER_CODE ASC";
            DataSet ds1 = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");
            ds1 = clsWeb.DataSetOle(sql1, "Cat");
            int rec1count = ds1.Tables[0].Rows.Count;

            if (rec1count > 0)
            {
                impDropDownList.DataSource = ds1.Tables[0];
                impDropDownList.DataValueField = "IMPORTER_CODE";
                impDropDownList.DataTextField = "Name";
                impDropDownList.DataBind();
                ListItem li1 = new ListItem("Select", "");
                impDropDownList.Items.Insert(0, li1);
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

    protected void btnSearch_Click(object sender, EventArgs e)
    {
        try
        {
            lblError.Text = "";
            string COUNTRYID = Session["COUNTRYID"].ToString();
            string imp = impDropDownList.SelectedValue.ToString();
            // DISTINCT applies to the whole selected row, not just SS_CODE, so a code repeats if
            // its other columns differ. The inner joins drop any SS row whose region or zone code
            // has no master row.
            string sql1 = "select distinct(ss.SS_CODE) ss_code, ss.SS_NAME ss_name,ss.ADDR1 addr1, ss.ADDR2 addr2, ss.ADDR3 addr3,ss.CONTACT_PERSON contact_person, ss.CONTACT_NUMBER contact_number, ss.EMAIL email,\r\n"
		+ "rm.REGION_NAME rgn_name, zm.ZONE_NAME zone_name \r\n"
		+ "from rinds.I_TBL_SS ss, rinds.I_TBL_IMPORTER imp, rinds.I_TBL_RGNMASTER rm, rinds.I_TBL_ZONEMASTER zm\r\n"
		+ "where ss.IMPORTER_CODE=imp.IMPORTER_CODE\r\n"
		+ "and ss.IMPORTER_CODE='" + imp.Replace("'", "''") + "'\r\n"
        + "and ss.REGION_CODE = rm.REGION_CODE\r\n"
        + "and ss.ZONE_CODE = zm.ZONE_CODE\r\n"
		+ "order by ss.SS_CODE asc";

            DataSet ds1 = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");
            ds1 = clsWeb.DataSetOle(sql1, "Cat");

            if (ds1.Tables[0].Rows.Count > 0)
            {
                // Panel1 is made visible only here, so the table appears once a search returns
                // rows.
                Panel1.Visible = true;
                rpt1.DataSource = ds1;
                rpt1.DataBind();
                lblError.Text = "";
            }
            else
            {
                // Hiding the panel and binding an empty string clear any rows left from an earlier
                // search.
                Panel1.Visible = false;
                rpt1.DataSource = "";
                rpt1.DataBind();

                lblError.Text = "No Data Available";
            }
        }

        catch (Exception ex)
        {
            // Any failure, including a missing session value that makes ToString throw, shows its
            // message here and leaves the panel as it was.
            lblError.Text = ex.Message.ToString();
        }
    }

}
