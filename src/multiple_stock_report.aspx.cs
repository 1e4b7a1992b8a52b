/*
 * Lists importer stock for a range of importer codes in GridView1. Page_Load writes the session
 * user id and manager name into text boxes on every request, and fills the two importer lists only
 * on the first one. btnShow_Click needs both lists set, then queries V_IMP for codes between the
 * two choices. Changing either list clears the grid, so it never shows rows for an old range.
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

public partial class multiple_stock_report : System.Web.UI.Page
{
    ClsPrgWeb clsWeb = new ClsPrgWeb();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["username"] == null || Session["username"].ToString() == "Null" || Session["username"].ToString() == "")
        {
            Response.Redirect("signin.aspx");
            return;
        }
        // These session values are read on postbacks too, so they must stay in the session while
        // the page is in use.
        String USRID = Session["USERID"].ToString();
        String UNAME = Session["MANAGER_NAME"].ToString();
       
        txtUserId.Text = USRID;
        TxtUserName.Text = UNAME;
        if (!this.Page.IsPostBack)
        {
            LoadFromImporter();
            LoadToImporter();
        }

    }
    /// <summary>
    /// Fills the from list with all importers as code--name, ordered by code, and clears the grid
    /// and the message labels. An empty table or an exception only sets lblError.
    /// </summary>
    private void LoadFromImporter()
    {
        try
        {
            lblmsg.Text = "";
            lblmsg1.Text = "";
            string USERID = Session["USERID"].ToString();
            string sql1 = "SELECT IMPORTER_CODE||'--'|| IMPORTER_NAME AS Name,IMPORTER_CODE FROM " +
            "RINDS.I_TBL_IMPORTER ORDER BY IMPORTER_CODE ASC";
            DataSet ds1 = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");
            ds1 = clsWeb.DataSetOle(sql1, "Cat");
            int rec1count = ds1.Tables[0].Rows.Count;

            if (rec1count > 0)
            {
                fromimpDropDownList.DataSource = ds1.Tables[0];
                fromimpDropDownList.DataValueField = "IMPORTER_CODE";
                fromimpDropDownList.DataTextField = "Name";
                fromimpDropDownList.DataBind();
                // Inserting a plain string makes an item whose text and value are both Select,
                // which is the value btnShow_Click tests for.
                fromimpDropDownList.Items.Insert(0, "Select");
                // An empty string enumerates no characters, so binding it leaves the grid with no
                // rows.
                GridView1.DataSource = "";
                GridView1.DataBind();
                lblmsg1.Text = "";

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
    /// Runs the same importer query as LoadFromImporter with its own fetch, and fills the to list
    /// in the same way.
    /// </summary>
    private void LoadToImporter()
    {
        try
        {
            lblmsg.Text = ""; lblmsg1.Text = "";
            string USERID = Session["USERID"].ToString();
            string sql1 = "SELECT IMPORTER_CODE||'--'|| IMPORTER_NAME AS Name,IMPORTER_CODE FROM " +
            "RINDS.I_TBL_IMPORTER ORDER BY IMPORTER_CODE ASC";
            DataSet ds1 = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");
            ds1 = clsWeb.DataSetOle(sql1, "Cat");
            int rec1count = ds1.Tables[0].Rows.Count;

            if (rec1count > 0)
            {
                toimpDropDownList.DataSource = ds1.Tables[0];
                toimpDropDownList.DataValueField = "IMPORTER_CODE";
                toimpDropDownList.DataTextField = "Name";
                toimpDropDownList.DataBind();
                toimpDropDownList.Items.Insert(0, "Select");
                GridView1.DataSource = "";
                GridView1.DataBind();
                lblmsg1.Text = "";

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
        try
        {
            String fimport = fromimpDropDownList.SelectedValue.ToString();
            String timport = toimpDropDownList.SelectedValue.ToString();
            // When neither list is chosen, only the from list is reported, because the checks stop
            // at the first failure.
            if (fimport == "Select")
            {
                lblmsg1.Text = "Plz Select From Importer";
            }
            else if (timport == "Select")
            {
                lblmsg1.Text = "Plz Select To Importer";
            }
            else
            {
                // BETWEEN compares the codes as text and includes both ends, so a range from B100
                // to B300 also takes B2. If the from code sorts after the to code, no row matches
                // and the empty-stock message is shown.
                string sql1 = "SELECT CODE Importer_Code,Importer_Name,ITEM_ID,ITEM_NAME,UNIT,QTY,VALUE FROM RINDS.V_IMP WHERE CODE between '" + fimport.Replace("'", "''") + "' and '" + timport.Replace("'", "''") + "' ORDER by CODE";
                DataSet ds1 = new DataSet();
                clsWeb = new ClsPrgWeb("OleDb");
                ds1 = clsWeb.DataSetOle(sql1, "Cat");

                if (ds1.Tables[0].Rows.Count > 0)
                {
                    GridView1.DataSource = ds1;
                    GridView1.DataBind();
                    // The heading is built from the raw selected codes, not from the quote-doubled
                    // copies used in the query.
                    lblmsg.Text = "Stocks for " + fimport + " T0 " + timport;
                    lblmsg1.Text = "";
                }
                else
                {
                    lblmsg1.Text = "Stocks is Empty " + fimport + " T0 " + timport;
                }
            }
        }
        catch (Exception ex)
        {
            lblError.Text = ex.Message.ToString();
        }
    }
    /// <summary>
    /// Clears the old rows and the warning but keeps lblmsg; the to list handler below also clears
    /// lblmsg.
    /// </summary>
    protected void fromimpDropDownList_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblmsg1.Text = "";
        GridView1.DataSource = "";
        GridView1.DataBind(); 
    }
    protected void toimpDropDownList_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblmsg.Text = "";
        lblmsg1.Text = "";
        GridView1.DataSource = "";
        GridView1.DataBind(); 
    }
}
