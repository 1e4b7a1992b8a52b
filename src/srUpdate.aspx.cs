/*
 * Lets an admin pick an importer, list its SR rows from rinds.I_TBL_SR, and then edit one row or
 * add a new one. Page_Load checks the session and, on first load only, fills the importer list.
 * Show binds the SR repeater and fills the status, base and group lists. The edit command copies
 * one row into the text boxes, and Update and Add validate the inputs, run one SQL statement
 * through ClsPrgWeb built with "OraDb", and reload everything. Reads use a ClsPrgWeb built with
 * "OleDb", and the shared clsWeb field is replaced on every query.
 */
using System;
using System.Data; 
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections; 

public partial class srUpdate : System.Web.UI.Page
{
    /// <summary>
    /// Shared data-access helper that each loader and write handler replaces with a new instance,
    /// so it holds no state between calls.
    /// </summary>
    ClsPrgWeb clsWeb = new ClsPrgWeb();

    protected void Page_Load(object sender, EventArgs e)
    {
        #region Check Session

        // A null value, an empty string or the literal text "Null" all count as not signed in and
        // send the user to the sign-in page.
        if ((Session["username"] == null || Session["username"].ToString() == "Null" || Session["username"].ToString() == ""))
        {
            Response.Redirect("signin.aspx");
            return;
        }
        String cntycode = Session["COUNTRY_CODE"].ToString();
        
        #endregion

        // The lists and panels are set up only on the first request. Postbacks keep their items
        // and selections through view state, which the handlers rely on.
        if (!IsPostBack)
        {
            Panel1.Visible = false;
            Panel4.Visible = false;
            LoadImp();
        }
    }

    /// <summary>
    /// Returns "" for null and doubles each single quote, so a value such as O'Neil becomes O''Neil
    /// inside the quoted SQL literals the page builds.
    /// </summary>
    private static string SqlText(string value)
    {
        return value == null ? "" : value.Replace("'", "''");
    }

    /// <summary>
    /// Fills the importer list for admins, scoped to the session's country code. Any other user
    /// type, an empty result or an exception only sets lblmsg.
    /// </summary>
    private void LoadImp()
    {
        try
        {
            String userid = Session["USERID"].ToString();
            String Typeofpuser = Session["USER_TYPE"].ToString();
            String cnid = Session["COUNTRYID"].ToString();
            string cntycode = Session["COUNTRY_CODE"].ToString();
            if (Typeofpuser == "admin")
            {

                // Each importer is joined to a location through the importer's COUNTRY_CODE =
                // LOCATIONCODE, then filtered on the location's COUNTRYCODE. The display text is
                // built with || as "CODE--NAME", for example "I01--Alpha".
                string strSql = "SELECT im.IMPORTER_CODE||'--'|| im.IMPORTER_NAME AS Name,im.IMPORTER_CODE FROM \r\n" +
                    "RINDS.I_TBL_IMPORTER im,RINDS.I_TBL_LOCATION lc\r\n" +
                    "where im.COUNTRY_CODE=lc.LOCATIONCODE\r\n" +
                    "and lc.COUNTRYCODE='" + SqlText(cntycode) + "' ORDER BY IMPORTER_CODE ASC";
                DataSet dscat = new DataSet();
                clsWeb = new ClsPrgWeb("OleDb");
                dscat = clsWeb.DataSetOle(strSql, "Cat");
                int count = dscat.Tables[0].Rows.Count;
                if (count > 0)
                {
                    impDropDownList.DataSource = dscat.Tables[0];
                    impDropDownList.DataValueField = "IMPORTER_CODE";
                    impDropDownList.DataTextField = "Name";
                    impDropDownList.DataBind();
                    // The placeholder is inserted after binding, so it sits at index 0 with both
                    // text and value "Select". Every handler checks for that value to detect a
                    // missing choice.
                    impDropDownList.Items.Insert(0, "Select");
                }
                else
                {
                    lblmsg.Text = "No Data Available";
                }
            }

            else
            {
                lblmsg.Text = "You have no permission to access this page";
            }
        }
        catch (Exception ex)
        {
            lblmsg.Text = ex.Message.ToString();
        }
    }

    /// <summary>
    /// LoadAllSR runs first so that it sets the "select" message or binds the grid. The early
    /// return then stops the lists from loading when no importer is chosen.
    /// </summary>
    protected void btnShow_Click(object sender, EventArgs e)
    {
        LoadAllSR();
        if (impDropDownList.SelectedValue.ToString() == "Select") return;
        LoadAllType();
        LoadAllBase();
        LoadAllGroup();
    }
    /// <summary>
    /// Binds every SR row of the selected importer to the repeater. Both panels are shown only when
    /// rows come back and hidden otherwise.
    /// </summary>
    private void LoadAllSR()
    {
        string cnid = Session["COUNTRYID"].ToString();
        string impcode = impDropDownList.SelectedValue.ToString();

        if (impcode == "Select")
        {
            lblmsg.Text = "Plz Select Region";
            return;
        }
            // The inner join on STATUS = TYPEID swaps the status id for its type name. An SR whose
            // STATUS matches no TYPEID is left out of the grid.
            string strSql = "select s.SR_ID,s.SR_NAME,s.BASE_NAME,s.GROUP_NAME,s.SO_ID,s.SO_NAME,t.TYPENAME from rinds.I_TBL_SR s, T_DIST_TYPE t where s.IMP_CODE='" + SqlText(impcode) + "' and s.STATUS=t.TYPEID";
            DataSet dscat = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");
            dscat = clsWeb.DataSetOle(strSql, "Cat");
            if (dscat.Tables[0].Rows.Count > 0)
            {
                rpt1.DataSource = dscat;
                rpt1.DataBind();
                lblmsg.Text = "";
                Panel1.Visible = true;
                Panel4.Visible = true;
            }
            else
            {
                lblmsg.Text = "No data found";
                Panel1.Visible = false;
                Panel4.Visible = false;
            }
    }
    /// <summary>
    /// Fills the base list with the bases of the selected importer, for admins only. With "Select"
    /// chosen, the query uses IMP_CODE='Select'.
    /// </summary>
    private void LoadAllBase()
    {
        try
        {
            String userid = Session["USERID"].ToString();
            String Typeofpuser = Session["USER_TYPE"].ToString();
            String cnid = Session["COUNTRYID"].ToString();
            string impcode = impDropDownList.SelectedValue.ToString();
            if (Typeofpuser == "admin")
            {

                string strSql = "select BASE_ID,BASE_NAME from rinds.I_TBL_BASE where IMP_CODE='"+ SqlText(impcode) +"'";

                DataSet dscat = new DataSet();
                clsWeb = new ClsPrgWeb("OleDb");
                dscat = clsWeb.DataSetOle(strSql, "Cat");
                int count = dscat.Tables[0].Rows.Count;
                if (count > 0)
                {
                    baseDropDownList.DataSource = dscat.Tables[0];
                    baseDropDownList.DataValueField = "BASE_ID";
                    baseDropDownList.DataTextField = "BASE_NAME";
                    baseDropDownList.DataBind();
                    baseDropDownList.Items.Insert(0, "Select");
                }
                else
                {
                    lblmsg.Text = "No Data Available";
                }

            }

            else
            {
                lblmsg.Text = "You have no permission to access this page";
            }
        }
        catch (Exception ex)
        {
            lblmsg.Text = ex.Message.ToString();
        }

    }
    /// <summary>
    /// Fills the group list from every row of rinds.I_GROUP_NAME, with no importer filter, for
    /// admins only.
    /// </summary>
    private void LoadAllGroup()
    {
        try
        {
            String userid = Session["USERID"].ToString();
            String Typeofpuser = Session["USER_TYPE"].ToString();
            String cnid = Session["COUNTRYID"].ToString();
            if (Typeofpuser == "admin")
            {

                string strSql = "select GROUP_CODE,GROUP_NAME from rinds.I_GROUP_NAME";

                DataSet dscat = new DataSet();
                clsWeb = new ClsPrgWeb("OleDb");
                dscat = clsWeb.DataSetOle(strSql, "Cat");
                int count = dscat.Tables[0].Rows.Count;
                if (count > 0)
                {
                    groupDropDownList.DataSource = dscat.Tables[0];
                    groupDropDownList.DataValueField = "GROUP_CODE";
                    groupDropDownList.DataTextField = "GROUP_NAME";
                    groupDropDownList.DataBind();
                    groupDropDownList.Items.Insert(0, "Select");
                }
                else
                {
                    lblmsg.Text = "No Data Available";
                }
            }
            else
            {
                lblmsg.Text = "You have no permission to access this page";
            }
        }
        catch (Exception ex)
        {
            lblmsg.Text = ex.Message.ToString();
        }

    }

    /// <summary>
    /// Fills the status list from every distribution type. Unlike the other loaders, it makes no
    /// user-type check.
    /// </summary>
    private void LoadAllType()
    {
        try
        {
            string strCat = "select TYPEID,TYPENAME from rinds.T_DIST_TYPE";
            DataSet dscat = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");
            dscat = clsWeb.DataSetOle(strCat, "Cat");
            int count = dscat.Tables[0].Rows.Count;
            if (count > 0)
            {
                statusDropDownList.DataSource = dscat.Tables[0];
                statusDropDownList.DataValueField = "TYPEID";
                statusDropDownList.DataTextField = "TYPENAME";
                statusDropDownList.DataBind();
                statusDropDownList.Items.Insert(0, "Select");
            }
            else
            {
                lblmsg.Text = "No Data Available";
            }
        }
        catch (Exception ex)
        {
            lblmsg.Text = ex.Message.ToString();
        }
    }
    /// <summary>
    /// Loads the row whose SR_ID equals the command argument under the selected importer into the
    /// edit fields and shows the edit panel. Any exception is absorbed with no message.
    /// </summary>
    protected void btnEdit_Command(Object sender, CommandEventArgs e)
    {
        try
        {
            string srid = e.CommandArgument.ToString();
            string impcode = impDropDownList.SelectedValue.ToString();
            string sql = "select SR_ID,SR_NAME,BASE_NAME,GROUP_NAME,SO_ID,SO_NAME,STATUS from rinds.I_TBL_SR where IMP_CODE='" + SqlText(impcode) + "' and SR_ID='" + SqlText(srid) + "'";
      
            DataSet dscat2 = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");
            dscat2 = clsWeb.DataSetOle(sql, "Cat");
            int count2 = dscat2.Tables[0].Rows.Count;
            DataTable dtcat = dscat2.Tables[0];
            if (count2 > 0)
            {
                Panel4.Visible = true;
                txtsrid.Text = dtcat.Rows[0]["SR_ID"].ToString();
                txtsrname.Text = dtcat.Rows[0]["SR_NAME"].ToString();
                txtsoid.Text = dtcat.Rows[0]["SO_ID"].ToString();
                txtsoname.Text = dtcat.Rows[0]["SO_NAME"].ToString();
                btnEdit.Visible = true;

                // The status list is refilled before its selection is set, so the stored STATUS
                // can match an item. Setting a value that is not in the list raises an exception,
                // which the catch block absorbs.
                LoadAllType();
                statusDropDownList.SelectedValue = dtcat.Rows[0]["STATUS"].ToString();
            }
            else
            {
                Panel4.Visible = false;
            }

        }
        catch (Exception)
        {
            
        }
    }

    /// <summary>
    /// Saves the edit fields back to the SR row identified by the SR ID text box and the selected
    /// importer.
    /// </summary>
    protected void btnEdit_Click(object sender, EventArgs e)
    {
        string srid = txtsrid.Text;
        string srname = txtsrname.Text;
        string soid = txtsoid.Text;
        string soname = txtsoname.Text;
        // Convert.ToString on a ListItem gives its Text, so BASE_NAME and GROUP_NAME store the
        // shown names, not BASE_ID or GROUP_CODE. A null SelectedItem becomes "" and is caught by
        // the checks below.
        string baseid = Convert.ToString(baseDropDownList.SelectedItem);
        string groupid = Convert.ToString(groupDropDownList.SelectedItem);
        string statusid = statusDropDownList.SelectedValue.ToString();
        string impcode = impDropDownList.SelectedValue.ToString();

        // The checks run in a fixed order and stop at the first failure, so only one message shows
        // at a time. The SO fields are not required.
        if (srid == "")
        {
            lblmsg.Text = "Please input SR ID";
            return;
        }
        if (srname == "")
        {
            lblmsg.Text = "Please input SR Name";
            return;
        }

        if (impcode == "" || impcode == "Select")
        {
            lblmsg.Text = "Please Select Importer";
            return;
        }
        if (baseid == "" || baseid == "Select")
        {
            lblmsg.Text = "Please Select Base";
            return;
        }
        if (groupid == "" || groupid == "Select")
        {
            lblmsg.Text = "Please Select Group";
            return;
        }        
        if (statusid == "" || statusid == "Select")
        {
            lblmsg.Text = "Please Select Status";
            return;
        }

        string cnid = Session["COUNTRYID"].ToString();

        ArrayList obj_Array = new ArrayList();

        String checktxt;
        // The WHERE clause uses SR_ID from the text box together with the current importer.
        // Editing the SR ID text therefore targets a different row, or none.
        checktxt = "UPDATE rinds.I_TBL_SR SET SR_NAME='" + SqlText(srname) + "',BASE_NAME='" + SqlText(baseid) + "',GROUP_NAME='" + SqlText(groupid) + "',SO_ID='" + SqlText(soid) + "',SO_NAME='" + SqlText(soname) + "',STATUS='" + SqlText(statusid) + "' WHERE SR_ID='" + SqlText(srid) + "' AND IMP_CODE='" + SqlText(impcode) + "'";
        obj_Array.Add(checktxt);

        // The list always holds the single statement added above when this runs. Writes use the
        // "OraDb" connection, while reads use "OleDb".
        if (obj_Array.Count > 0)
        {

            clsWeb = new ClsPrgWeb("OraDb");

            clsWeb.ExecuteCmdList(obj_Array);
            obj_Array = new ArrayList();
        }

        // The chained assignments clear both the text boxes and the local copies.
        txtsrid.Text = ""; srname = txtsrname.Text = ""; soid = txtsoid.Text = ""; soname = txtsoname.Text = "";
        // Reloads run after the write so the grid and lists reflect the stored data. The success
        // message is set last, so it replaces any text the loaders wrote.
        LoadAllSR();
        LoadAllBase();
        LoadAllGroup();
        LoadAllType();

        lblmsg.Text = "Update Done";
        btnEdit.Visible = false;
    }

    /// <summary>
    /// Inserts a new SR row under the selected importer, using the same inputs and validation as
    /// the update.
    /// </summary>
    protected void btnAddNew_Click(object sender, EventArgs e)
    {
        string srid = txtsrid.Text;
        string srname = txtsrname.Text;
        string soid = txtsoid.Text;
        string soname = txtsoname.Text;
        // As in the update, the base and group columns receive the selected item's text, and the
        // status column receives the selected TYPEID value.
        string baseid = Convert.ToString(baseDropDownList.SelectedItem);
        string groupid = Convert.ToString(groupDropDownList.SelectedItem);
        string statusid = statusDropDownList.SelectedValue.ToString();
        string impcode = impDropDownList.SelectedValue.ToString();

        if (srid == "")
        {
            lblmsg.Text = "Please input SR ID";
            return;
        }
        if (srname == "")
        {
            lblmsg.Text = "Please input SR Name";
            return;
        }

        if (impcode == "" || impcode == "Select")
        {
            lblmsg.Text = "Please Select Importer";
            return;
        }
        if (baseid == "" || baseid == "Select")
        {
            lblmsg.Text = "Please Select Base";
            return;
        }
        if (groupid == "" || groupid == "Select")
        {
            lblmsg.Text = "Please Select Group";
            return;
        }
        if (statusid == "" || statusid == "Select")
        {
            lblmsg.Text = "Please Select Status";
            return;
        }

        string cnid = Session["COUNTRYID"].ToString();

        ArrayList obj_Array = new ArrayList();

        String checktxt;
        // The insert supplies all eight columns from the form. An SR_ID that already exists is
        // sent to the database unchanged.
        checktxt = "insert into rinds.I_TBL_SR(SR_ID,SR_NAME,BASE_NAME,GROUP_NAME,IMP_CODE,SO_ID,SO_NAME,STATUS) values('" + SqlText(srid) + "','" + SqlText(srname) + "','" + SqlText(baseid) + "','" + SqlText(groupid) + "','" + SqlText(impcode) + "','" + SqlText(soid) + "','" + SqlText(soname) + "','" + SqlText(statusid) + "')";
        obj_Array.Add(checktxt);
        if (obj_Array.Count > 0)
        {

            clsWeb = new ClsPrgWeb("OraDb");

            clsWeb.ExecuteCmdList(obj_Array);
            obj_Array = new ArrayList();
        }

        // The fields are cleared and the grid and lists reloaded, as after an update. Unlike the
        // update, the edit button's visibility is left as it was.
        txtsrid.Text = ""; srname = txtsrname.Text = ""; soid = txtsoid.Text = ""; soname = txtsoname.Text = "";
        LoadAllSR();
        LoadAllBase();
        LoadAllGroup();
        LoadAllType();

        lblmsg.Text = "Add Successfully";
    }
}
