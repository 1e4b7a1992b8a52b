/*
 * Lets a user pick an importer and one of its open outgoing transfers, then view and receive the
 * transfer's lines. Page_Load redirects users without a username session value, shows the user id,
 * and on the first request fills the importer list for the session country. Choosing an importer
 * fills the transfer list with TRNNO values whose lines still have S_SS='N'. The page methods
 * LoadDR and SaveY read those open lines. SaveY records each line as a receipt, adds it to stock
 * and marks it received, so it drops out of later queries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Services;

public class imptimp : System.Web.UI.Page
{
    protected Label txtAreaCode;
    protected Label lblError;
    protected DropDownList impDropDownList;
    protected DropDownList TrnNoDropDownList;
    protected UpdatePanel Upnl;

    private ClsPrgWeb clsWeb = new ClsPrgWeb();
    public String sr { get; set; }

    protected void Page_Load(object sender, EventArgs e)
    {

        if (Session["username"] == null || Session["username"].ToString() == "Null" || Session["username"].ToString() == "")
        {

            Response.Redirect("signin.aspx");
            return;

        }
        // Runs on every request, postbacks included, so the label always shows the session user
        // id. It throws if USERID is missing.
        string usrid = Session["USERID"].ToString();
        txtAreaCode.Text = usrid;
        if (!Page.IsPostBack)
        {
            LoadIMP();
        }
    }
    /// <summary>
    /// Lists importers whose location belongs to the session country, shown as code--name and keyed
    /// by code, with a blank-valued Select entry first. Any exception, including a missing session
    /// key, is shown in lblError instead of propagating.
    /// </summary>
    private void LoadIMP()
    {
        try
        {
            String usrid = Session["USERID"].ToString();
            String usrty = Session["USER_TYPE"].ToString();
            String acc = Session["PRMS"].ToString();
            String country_code = Session["COUNTRY_CODE"].ToString();
            string qry = @"SELECT im.IMPORTER_CODE||'--'|| im.IMPORTER_NAME AS Name,im.IMPORTER_CODE FROM 
RINDS.I_TBL_IMPORTER im,RINDS.I_TBL_LOCATION lc
where im.COUNTRY_CODE=lc.LOCATIONCODE
and lc.COUNTRYCODE='" + country_code + "' ORDER BY IMPORTER_CODE ASC";
            DataSet ds = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");
            ds = clsWeb.DataSetOle(qry, "Cat");
            int imprecount = ds.Tables[0].Rows.Count;
            if (imprecount > 0)
            {
                impDropDownList.DataSource = ds.Tables[0];
                impDropDownList.DataValueField = "IMPORTER_CODE";
                impDropDownList.DataTextField = "Name";
                impDropDownList.DataBind();
                ListItem lstitem = new ListItem("Select", "");
                impDropDownList.Items.Insert(0, lstitem);
            }
            else
            {
                lblError.Text = "You have no assign any Importer";
            }
        }
        catch (Exception ex)
        {
            lblError.Text = ex.Message;
        }
    }

   #region Dropdownlistbox
    //===========Selectindexchanged to show transaction list dropdownlist===============
    protected void impDropDownList_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblError.Text = "";
        String imp = impDropDownList.SelectedValue.ToString();
        // Treats both the blank-valued Select entry from LoadIMP and a literal Select value as no
        // choice.
        if (imp == "Select" || imp == "")
        {
            lblError.Text = "Please Select SS Code-Name";
            return;
        }

        // DISTINCT lists each transfer number once even when it has many item lines. S_SS='N'
        // keeps only lines not yet received.
        string qry = "select DISTINCT(TRNNO) from RINDS.I_TBL_IMPTRN_OUT WHERE IMPOUTIMP='" + imp.Replace("'", "''") + "' AND S_SS='N'";
        DataSet ds = new DataSet();
        clsWeb = new ClsPrgWeb("OleDb");
        ds = clsWeb.DataSetOle(qry, "Cat");
        int count = ds.Tables[0].Rows.Count;
        if (count > 0)
        {
            TrnNoDropDownList.DataSource = ds.Tables[0];
            TrnNoDropDownList.DataValueField = "TRNNO";
            TrnNoDropDownList.DataTextField = "TRNNO";
            TrnNoDropDownList.DataBind();
            // Inserted from a string, this item has Select as both its text and its value.
            TrnNoDropDownList.Items.Insert(0, "Select");
        }
        else
        {
            // Binding an empty string clears the old transfer numbers, so numbers from the
            // previous importer cannot still be chosen.
            TrnNoDropDownList.DataSource = "";
            TrnNoDropDownList.DataValueField = "";
            TrnNoDropDownList.DataTextField = "";
            TrnNoDropDownList.DataBind();
            lblError.Text = "There is no Transaction";
       }
    }

    protected void TrnNoDropDownList_SelectedIndexChanged(object sender, EventArgs e)
    {

    }
    #endregion
#region Page Method
   

    /// <summary>
    /// Returns the open outgoing lines (TRNTYPE IO, S_SS N) for one receiving importer and transfer
    /// number as Zone objects. Null arguments become empty strings, and single quotes are doubled
    /// before both go into the SQL. No matching rows gives an empty list.
    /// </summary>
    [WebMethod(EnableSession = true)]
    public static List<Zone> LoadDR(string impcode, string trnno)
    {
        ClsPrgWeb.CheckSignedIn();
        List<Zone> obj = new List<Zone>();
        Zone sobj = null;
        try
        {
            impcode = (impcode ?? "").Replace("'", "''");
            trnno = (trnno ?? "").Replace("'", "''");
            ClsPrgWeb ctx = new ClsPrgWeb();
            DataSet ds = new DataSet();

            string cmd = @"SELECT TRNID,IMPCODE,IMPOUTIMP,ITEM_ID,ITEM_NAME,QTY,LANDING_COST,OID,SAMPLE_QTY,TRNNO FROM RINDS.I_TBL_IMPTRN_OUT WHERE TRNTYPE='IO' AND IMPOUTIMP='" + impcode + "' AND TRNNO='" + trnno + "' AND S_SS='N'";

            ctx = new ClsPrgWeb("OleDb");
            ds = ctx.DataSetOle(cmd, "Cat");
            int recordcount = ds.Tables[0].Rows.Count;
            if (recordcount > 0)
            {
                for (int i = 0; i < recordcount; i++)
                {

                    sobj = new Zone();
                    sobj.TRN_ID = ds.Tables[0].Rows[i]["TRNID"].ToString();
                    sobj.impcode = ds.Tables[0].Rows[i]["IMPCODE"].ToString();
                    sobj.impoutcodeimp = ds.Tables[0].Rows[i]["IMPOUTIMP"].ToString();
                    sobj.ITEM_ID = ds.Tables[0].Rows[i]["ITEM_ID"].ToString();
                    sobj.ITEM_NAME = ds.Tables[0].Rows[i]["ITEM_NAME"].ToString();
                    sobj.QTY = ds.Tables[0].Rows[i]["QTY"].ToString();
                    sobj.LANDING_COST = ds.Tables[0].Rows[i]["LANDING_COST"].ToString();
                    sobj.OID = ds.Tables[0].Rows[i]["OID"].ToString();
                    sobj.SAM_QTY = ds.Tables[0].Rows[i]["SAMPLE_QTY"].ToString();
                    sobj.TRN_NO = ds.Tables[0].Rows[i]["TRNNO"].ToString();
                    obj.Add(sobj);


                }
            }
        }
        catch (Exception)
        {
            throw;
        }
        return obj.ToList();       
    }

    /// <summary>
    /// Receives every open line of a transfer. For each line it queues an IR insert into
    /// I_TBL_IMPTRN_IN, a stock change and the S_SS='Y' update, then runs them with ExecuteCmdList
    /// on an OraDb context. Each line is a separate call, so if a later line fails its message is
    /// returned after earlier lines' calls have already run. The result is Add Successful!, No
    /// Data, the ExecuteCmdList result or an exception message.
    /// </summary>
    [WebMethod(EnableSession = true)]
    public static string SaveY(string trnno, string impcode)
    {
        ClsPrgWeb.CheckSignedIn();
        List<Zone> obj = new List<Zone>();
        Zone sobj = null;
        String rslt = "";
        try
        {
            impcode = (impcode ?? "").Replace("'", "''");
            trnno = (trnno ?? "").Replace("'", "''");
            ClsPrgWeb ctx = new ClsPrgWeb();
            DataSet ds = new DataSet();

            string cmd = @"SELECT TRNID,IMPCODE,ITEM_ID,ITEM_NAME,QTY,LANDING_COST,OID,SAMPLE_QTY,TRNNO,IMPOUTIMP FROM RINDS.I_TBL_IMPTRN_OUT WHERE TRNTYPE='IO' AND IMPOUTIMP='" + impcode + "' AND TRNNO='" + trnno + "' AND S_SS='N'";

            ctx = new ClsPrgWeb("OleDb");
            ds = ctx.DataSetOle(cmd, "Cat");
            int recordcount = ds.Tables[0].Rows.Count;

            if (recordcount > 0)
            {
                for (int i = 0; i < recordcount; i++)
                {
                    sobj = new Zone();
                    sobj.TRN_ID = ds.Tables[0].Rows[i]["TRNID"].ToString();
                    // Here impcode takes IMPOUTIMP, the receiving importer, so the receipt, the
                    // stock row and the received mark are keyed by it rather than by the sending
                    // IMPCODE.
                    sobj.impcode = ds.Tables[0].Rows[i]["IMPOUTIMP"].ToString();
                    sobj.ITEM_ID = ds.Tables[0].Rows[i]["ITEM_ID"].ToString();
                    sobj.ITEM_NAME = ds.Tables[0].Rows[i]["ITEM_NAME"].ToString();
                    sobj.QTY = ds.Tables[0].Rows[i]["QTY"].ToString();
                    sobj.LANDING_COST = ds.Tables[0].Rows[i]["LANDING_COST"].ToString();
                    sobj.OID = ds.Tables[0].Rows[i]["OID"].ToString();
                    sobj.SAM_QTY = ds.Tables[0].Rows[i]["SAMPLE_QTY"].ToString();
                    sobj.TRN_NO = ds.Tables[0].Rows[i]["TRNNO"].ToString();
                    obj.Add(sobj);
                    // Insert receipt transaction
                    string tt = "IR";
                    ArrayList arr = new ArrayList();
                    // The receipt copies the line's id, item, quantities, cost, OID and transfer
                    // number, and sets STATUS to Y.
                    string cmd1 = "insert into RINDS.I_TBL_IMPTRN_IN(TRNID,IMPCODE,ITEM_ID,ITEM_NAME,QTY,LANDING_COST,OID,SAMPLE_QTY,TRNNO,TRNTYPE,STATUS) values('" + sobj.TRN_ID + "','" + sobj.impcode + "','" + sobj.ITEM_ID + "',  '" + sobj.ITEM_NAME.Replace("'", "''") + "','" + sobj.QTY + "','" + sobj.LANDING_COST + "','" + sobj.OID + "','" + sobj.SAM_QTY + "','" + sobj.TRN_NO + "','" + tt + "','Y')";
                    arr.Add(cmd1);
                    if (arr.Count > 0)
                    {
                        // the receipt, its stock change and the sent line's mark commit together
                        //Stock update=============

                        string strqry = "SELECT QTY FROM RINDS.I_TBL_STK WHERE TRNTYPE='NR' AND IMPCODE='" + sobj.impcode + "' AND ITEM_ID='" + sobj.ITEM_ID + "'";
                        DataSet dsstk = new DataSet();
                        ctx = new ClsPrgWeb("OleDb");
                        dsstk = ctx.DataSetOle(strqry, "Cat");
                        int recordcount1 = dsstk.Tables[0].Rows.Count;
                        // Stock is kept per importer and item under TRNTYPE NR. If a row exists,
                        // the update adds QTY plus SAMPLE_QTY in SQL, so 10 sent plus 2 samples
                        // raises a stock of 40 to 52. Otherwise a new NR row starts at that sum.
                        if (recordcount1 > 0)
                        {
                            // Both quantities must parse as whole numbers. An empty or decimal
                            // value makes Convert.ToInt32 throw, and the exception message is
                            // returned.
                            int stockqty = Convert.ToInt32(dsstk.Tables[0].Rows[0]["QTY"].ToString());
                            int qty = Convert.ToInt32(sobj.QTY) + Convert.ToInt32(sobj.SAM_QTY);
                            int total_qty = qty + stockqty;
                            Decimal landingcost = Convert.ToDecimal(sobj.LANDING_COST);

                            string cmd11 = "update RINDS.I_TBL_STK set QTY=QTY+" + qty + " WHERE TRNTYPE='NR' AND IMPCODE='" + sobj.impcode + "' AND ITEM_ID='" + sobj.ITEM_ID + "'";
                            arr.Add(cmd11);
                        }
                        else
                        {
                            int total_qty = Convert.ToInt32( sobj.QTY) + Convert.ToInt32(sobj.SAM_QTY);
                            string cmmd11 = "insert into RINDS.I_TBL_STK(TRNTYPE,IMPCODE,ITEM_ID,QTY) values('NR','" + sobj.impcode + "','" + sobj.ITEM_ID + "','" + total_qty + "')";
                            arr.Add(cmmd11);
                        }
                       
                        // The mark matches on transfer number and item, so every line with that
                        // item in the transfer is marked. LoadDR and the transfer list then stop
                        // returning it.
                        string cmmd1 = "update RINDS.I_TBL_IMPTRN_OUT set  S_SS='Y' WHERE TRNTYPE='IO' AND IMPOUTIMP='" + sobj.impcode + "' AND TRNNO='" + sobj.TRN_NO + "' AND ITEM_ID='" + sobj.ITEM_ID + "'";
                        arr.Add(cmmd1);
                        if (arr.Count > 0)
                        {
                            ctx = new ClsPrgWeb("OraDb");
                            rslt = ctx.ExecuteCmdList(arr);
                            // Any result other than commit_executed goes back to the caller at
                            // once, and later lines are not processed.
                            if (rslt != "commit_executed") return rslt;
                        }
                    }

                }
                rslt = "Add Successful!";
            }
            else
            {

                rslt = "No Data";
            }

        }
        catch (Exception ex)
        {
            rslt = ex.Message;
        }
        return rslt;
    }
#endregion

 
}
