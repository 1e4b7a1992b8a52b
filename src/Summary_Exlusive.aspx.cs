/*
 * Lets a signed-in user pick an exclusive distributor and a date range, then lists that
 * distributor's outgoing item movements in the rpt2 repeater. Page_Load fills the distributor list
 * only on the first request, so the user's choice survives postbacks. btnShow_Click checks the
 * choice and both dates, builds the query from them, and either binds the rows or shows a message
 * in lblError.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.OleDb;

public partial class Summary_Exlusive : System.Web.UI.Page
{
    ClsPrgWeb clsWeb = new ClsPrgWeb();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["username"] == null || Session["username"].ToString() == "Null" || Session["username"].ToString() == "")
        {
            Response.Redirect("signin.aspx");
            return;
        }

        string COUNTRY_CODE = Session["COUNTRY_CODE"].ToString();
        if (!this.Page.IsPostBack)
        {
            LoadExclusive();
        }
    }
    /// <summary>
    /// Lists every distributor whose DIST_TYPE is E, with the text built from name and second
    /// address joined by two dashes. It puts a Select item with an empty value at the top, and any
    /// exception text lands in lblError.
    /// </summary>
    private void LoadExclusive()
    {
        try
        {
            string USERID = Session["USERID"].ToString();
            string USER_TYPE = Session["USER_TYPE"].ToString();
            string PRMS = Session["PRMS"].ToString();
            string COUNTRY_CODE = Session["COUNTRY_CODE"].ToString();

            string sql1 = "SELECT DIST_CODE,DIST_NAME||'--'||ADDR2 DIST_NAME FROM RINDS.I_TBL_DIST WHERE DIST_TYPE='E'";
            DataSet ds1 = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");
            ds1 = clsWeb.DataSetOle(sql1, "Cat");
            int rec1count = ds1.Tables[0].Rows.Count;

            if (rec1count > 0)
            {
                ExclusiveDropDownList.DataSource = ds1.Tables[0];
                ExclusiveDropDownList.DataValueField = "DIST_CODE";
                ExclusiveDropDownList.DataTextField = "DIST_NAME";
                ExclusiveDropDownList.DataBind();
                ListItem li1 = new ListItem("Select", "");
                ExclusiveDropDownList.Items.Insert(0, li1);
            }
            else
            {
                lblError.Text = "You have no assign any Exclusive Showroom";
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
        string fdate = txtfromdate.Text;
        string tdate = txttodate.Text;
        string ss = ExclusiveDropDownList.SelectedValue.ToString();

        // The Select item carries an empty value, so the empty check is what catches a distributor
        // that was never chosen.
        if (ss == "Select" || ss == "")
        {
            lblError.Text = "Plz Select Exclusive Dealer";
            return;
        }
        if (fdate == "" || tdate == "")
        {
            lblError.Text = "Plz Select From/To Date";
            return;
        }

        // Dates are expected as DD/MM/YYYY text, and the BETWEEN range includes both ends. Value
        // is quantity times landing cost, so 4 units at 250 give 1000. Single quotes in each value
        // are doubled so the value stays inside its SQL literal.
        string sql1 = "SELECT TO_CHAR(io.UDT,'DD/MM/YYYY') UDT,io.ITEM_ID,io.ITEM_NAME,io.QTY,io.LANDING_COST,(io.QTY*io.LANDING_COST) Value FROM RINDS.I_TBL_IMPTRN_OUT io " +
           "WHERE io.IMPOUTCODEDI='" + ss.Replace("'", "''") + "' AND TO_DATE (io.udt, 'DD/MM/YY') BETWEEN TO_DATE ('" + fdate.Replace("'", "''") + "','DD/MM/YYYY') AND TO_DATE ('" + tdate.Replace("'", "''") + "','DD/MM/YYYY') order by io.udt asc";

        DataSet ds1 = new DataSet();
        clsWeb = new ClsPrgWeb("OleDb");
        ds1 = clsWeb.DataSetOle(sql1, "Cat");

        // The message is cleared only when rows come back; otherwise it says no data was found.
        if (ds1.Tables[0].Rows.Count > 0)
        {

            rpt2.DataSource = ds1;
            rpt2.DataBind();
            lblError.Text = "";

        }
        else
        {
            lblError.Text = "No data found";
        }
    }
}
