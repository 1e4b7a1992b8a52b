/*
 * Lets a signed-in user pick an importer in their session's country, list that importer's outgoing
 * transfers to distributors over a date range, open one transfer's items and load one item into an
 * edit panel. Page_Load checks the session and fills the importer list once. btnSearch_Click binds
 * the transfer repeater. btnTrn_Command saves the chosen transfer number in ViewState and shows
 * its items, and btnEdit_Command reads that saved number, so it needs a transfer opened first.
 * Every query goes through ClsPrgWeb over OleDb, with single quotes doubled in any text built into
 * the SQL.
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


public partial class AdjusmentImptoDist : System.Web.UI.Page
{
    ClsPrgWeb clsWeb = new ClsPrgWeb();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Check Session First.........

        if (Session["username"] == null || Session["username"].ToString() == "Null" || Session["username"].ToString() == "")
        {
            // A missing user name, an empty one or the text "Null" all send the user to sign-in
            // before any other session value is read.
            Response.Redirect("signin.aspx");
            return;
        }
        string COUNTRY_CODE = Session["COUNTRY_CODE"].ToString();

        // The list is filled and the panels hidden only on first load, because rebinding on a
        // postback would reset the user's selection.
        if (!Page.IsPostBack)
        {
            LoadImp();
            Panel1.Visible = false;
            Panel2.Visible = false;
        }
    }

    private void LoadImp()
    {
        try
        {
            string USERID = Session["USERID"].ToString();
            string USER_TYPE = Session["USER_TYPE"].ToString();
            string PRMS = Session["PRMS"].ToString();
            string COUNTRY_CODE = Session["COUNTRY_CODE"].ToString();
            // Importers are matched to the session country through the location table: the
            // importer's COUNTRY_CODE is a location code whose COUNTRYCODE is the session value.
            // The shown text is "code--name".
            string sql = "SELECT im.IMPORTER_CODE||'--'|| im.IMPORTER_NAME AS Name,im.IMPORTER_CODE FROM \r\n"
                      + "RINDS.I_TBL_IMPORTER im,RINDS.I_TBL_LOCATION lc\r\n"
                       + "where im.COUNTRY_CODE=lc.LOCATIONCODE\r\n"
                       + "and lc.COUNTRYCODE='" + COUNTRY_CODE.Replace("'", "''") + "' ORDER BY IMPORTER_CODE ASC";

            DataSet dsDestin = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");
            dsDestin = clsWeb.DataSetOle(sql, "Cat");
            int count = dsDestin.Tables[0].Rows.Count;
            if (count > 0)
            {

                impDropDownList.DataSource = dsDestin.Tables[0];
                impDropDownList.DataValueField = "IMPORTER_CODE";
                impDropDownList.DataTextField = "Name";
                impDropDownList.DataBind();

                // The placeholder is inserted after DataBind so that it stays first, and its empty
                // value is what btnSearch_Click rejects.
                ListItem li = new ListItem("Select", "");
                impDropDownList.Items.Insert(0, li);

            }
            else
            {
                // With no matching importers, the dropdown is left unbound.
                lblError.Text = "You have no assign any Importer";
                return;

            }
        }
        catch (Exception ex)
        { lblError.Text = ex.Message; }
    }

   

    protected void btnSearch_Click(object sender, EventArgs e)
    {
        string ImpC = impDropDownList.SelectedValue.ToString();
        string frmDt = txtfromdate.Text;
        string toDt = txttodate.Text;
        if (ImpC == "Select" || ImpC == "") { lblError.Text = "Plz Select Importer Code"; return; }

        // The dates are read as DD/MM/YYYY, and BETWEEN includes both ends. Only rows with STATUS
        // 'Y' and a transfer number count. Quantity and quantity times landing cost are summed per
        // date, transfer, distributor and group, so rows with qty 3 at cost 10 and qty 2 at cost 5
        // give qty 5 and value 40.
        string cmd = "SELECT TO_CHAR(io.UDT,'DD/MM/YYYY') UDT,io.TRNNO,ds.DIST_NAME,ds.ADDR2, io.IMPOUTCODEDI,sum(io.qty) qty,sum(io.qty*io.LANDING_COST) value, io.GROUP_NAME \r\n"
                     + "FROM RINDS.I_TBL_IMPTRN_OUT io,RINDS.I_TBL_DIST ds\r\n"
                     + "WHERE io.IMPOUTCODEDI= ds.DIST_CODE\r\n"
                     + "and io.IMPCODE=ds.IMPORTER_CODE\r\n"
                     + "and TO_DATE (io.udt, 'DD/MM/YY') BETWEEN TO_DATE ('" + frmDt.Replace("'", "''") + "','DD/MM/YYYY') AND TO_DATE ('" + toDt.Replace("'", "''") + "','DD/MM/YYYY') AND io.impcode = '" + ImpC.Replace("'", "''") + "' and io.TRNNO is not null and io.STATUS='Y'\r\n"
                     + "group by io.udt,io.TRNNO,io.IMPOUTCODEDI,io.GROUP_NAME,ds.DIST_NAME,ds.ADDR2\r\n"
                     + "order by io.UDT desc";
        DataSet ds = new DataSet();
        clsWeb = new ClsPrgWeb("OleDb");
        ds = clsWeb.DataSetOle(cmd, "Cat");

        if (ds.Tables[0].Rows.Count > 0)
        {
            rpt.DataSource = ds;
            rpt.DataBind();
        }
        else
        {
            // Binding an empty source clears rows left from an earlier search.
            rpt.DataSource = "";
            rpt.DataBind();
            lblError.Text = "No data Found";
        }
    }
    protected void btnBillPrint_Click(object sender, ImageClickEventArgs e)
    {
        // The button's CommandArgument holds the row's transfer number. It is URL-encoded and
        // opened in a new tab by a startup script.
        string trnno = ((ImageButton)sender).CommandArgument;
        string url = "PrintBill.aspx?TrnNo=" + HttpUtility.UrlEncode(trnno);
        ScriptManager.RegisterStartupScript(this, GetType(), "openInNewTab", "window.open('" + url + "', '_blank');", true); 
    }
    protected void btnTrn_Command(Object sender, CommandEventArgs e)
    {
        // The transfer number is kept in ViewState because btnEdit_Command runs on a later
        // postback and needs it.
        ViewState["TrnNo"] = e.CommandArgument.ToString();
        string cmd = "SELECT ITEM_ID,ITEM_NAME,QTY,SAMPLE_QTY,LANDING_COST FROM RINDS.I_TBL_IMPTRN_OUT where TRNNO='" + e.CommandArgument.ToString().Replace("'", "''") + "' order by ITEM_ID";
        clsWeb = new ClsPrgWeb("OleDb");
        rptItems.DataSource = clsWeb.DataSetOle(cmd, "Cat");
        rptItems.DataBind();
        Panel2.Visible = true;
    }
    protected void btnEdit_Command(Object sender, CommandEventArgs e)
    {

        try
        {
            string OID = e.CommandArgument.ToString();
  
            // If no transfer has been opened, this ViewState entry is null, and the exception's
            // message is shown in lblError.
            string TrnNo = ViewState["TrnNo"].ToString();
            string ImpCode = impDropDownList.SelectedValue.ToString();

            // An item is found by item id within the saved transfer, and only the first returned
            // row is used.
            string cmd = "SELECT ITEM_ID,ITEM_NAME,QTY,SAMPLE_QTY,LANDING_COST,IMPCODE FROM RINDS.I_TBL_IMPTRN_OUT where ITEM_ID='"+ OID.Replace("'", "''") + "' AND TRNNO='"+ TrnNo.Replace("'", "''") + "'" ;
            DataSet ds = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");
            ds = clsWeb.DataSetOle(cmd, "Cat");
            int count = ds.Tables[0].Rows.Count;

            if (count > 0)
            {
                Panel1.Visible = true;
                txtItemId.Text = ds.Tables[0].Rows[0]["ITEM_ID"].ToString();
                txtItemName.Text = ds.Tables[0].Rows[0]["ITEM_NAME"].ToString();
                txtQty.Text = ds.Tables[0].Rows[0]["QTY"].ToString();
                txtLandingCost.Text = ds.Tables[0].Rows[0]["LANDING_COST"].ToString();
                // chkQty and ChkImpCode hold the loaded quantity and importer code next to the
                // editable fields, and ViewState keeps the item id for later postbacks.
                chkQty.Text = ds.Tables[0].Rows[0]["QTY"].ToString();
                ChkImpCode.Text = ds.Tables[0].Rows[0]["IMPCODE"].ToString();
                ViewState["OID"] = OID;
            }
            else
            {
                Panel1.Visible = false;
            }

        }
        catch (Exception ex)
        { lblError.Text = ex.Message; }

    }
   
}
