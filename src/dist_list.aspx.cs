/*
 * Lists and edits the distributors of one importer in the session's country. The first request,
 * and Tab1, fill the importer list, and Show loads that importer's distributors with region, zone
 * and type names into a repeater. A row's edit command loads one distributor into the Panel4 form,
 * filling the region, zone and type lists before selecting its stored values. Changing the region
 * reloads the zone list. Saving checks the form, updates the distributor by code and country, and
 * reloads the list. Region and type lists are filled only for the admin user type.
 */
using System;
using System.Collections;
using System.Data;


public partial class dist_list : System.Web.UI.Page
{
    private ClsPrgWeb clsWeb = new ClsPrgWeb();

    protected void Page_Load(object sender, EventArgs e)
    {
        // Redirect with one argument ends the response, so a signed-out request never reaches the
        // session reads below.
        if (Session["username"] == null || Session["username"].ToString() == "Null" || Session["username"].ToString() == "")
        {
            Response.Redirect("signin.aspx");
        }
        String country_code = Session["COUNTRY_CODE"].ToString();
        if (!IsPostBack)
        {
            // Panel4 holds the edit form and stays hidden until a distributor's edit command opens
            // it.
            Tab1.CssClass = "Clicked";
            MainView.ActiveViewIndex = 0;
            LoadImpWise();
            Panel4.Visible = false;
        }

    }

    private static string SqlText(string value)
    {
        return value == null ? "" : value.Replace("'", "''");
    }

    /// <summary>
    /// Rebinding the importer list discards the earlier selection. Both the result panel and the
    /// edit form are hidden until Show is pressed again.
    /// </summary>
    protected void Tab1_Click(object sender, EventArgs e)
    {
        Tab1.CssClass = "Clicked";
        MainView.ActiveViewIndex = 0;
        LoadImpWise();
        Panel1.Visible = false;
        Panel4.Visible = false;

    }

    private void LoadImpWise()
    {
        this.ImpLoad();
    }

    /// <summary>
    /// Uses the same importer query as the report page, but its placeholder is "Select" with an
    /// empty value, which LoadAllDist rejects. An empty result or an exception is shown in lblError
    /// rather than thrown.
    /// </summary>
    private void ImpLoad()
    {

        try
        {
            String userId = Session["USERID"].ToString();
            String UserType = Session["USER_TYPE"].ToString();
            String PRMS = Session["PRMS"].ToString();
            String country_code = Session["COUNTRY_CODE"].ToString();
            String sqlstr = "";
            {
                sqlstr = "SELECT im.IMPORTER_CODE||'--'|| im.IMPORTER_NAME AS Name,im.IMPORTER_CODE FROM \r\n" +
                         "RINDS.I_TBL_IMPORTER im,RINDS.I_TBL_LOCATION lc\r\n" +
                         "where im.COUNTRY_CODE=lc.LOCATIONCODE\r\n" +
                         "and lc.COUNTRYCODE='" + SqlText(country_code) + "' ORDER BY IMPORTER_CODE ASC";
            }
            DataSet impDataSet = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");
            impDataSet = clsWeb.DataSetOle(sqlstr, "Cat");

            int count = impDataSet.Tables[0].Rows.Count;
            if (count > 0)
            {
                impDropDownList.DataSource = impDataSet.Tables[0];
                impDropDownList.DataValueField = "IMPORTER_CODE";
                impDropDownList.DataTextField = "Name";
                impDropDownList.DataBind();
                System.Web.UI.WebControls.ListItem liSelect = new System.Web.UI.WebControls.ListItem("Select", "");
                impDropDownList.Items.Insert(0, liSelect);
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
        this.LoadAllDist();
    }

    private void LoadAllDist()
    {
        lblError.Text = "";
        String countryId = Session["COUNTRYID"].ToString();
        String importerCode = impDropDownList.SelectedValue.ToString();


        // The Select item's value is empty, so the empty-string test is the one that catches it.
        if (importerCode == "Select" || importerCode == "")
        {
            lblError.Text = "Plz Select Importer";
            return;
        }

        // These are inner joins, so a distributor is left out when it lacks a matching region, a
        // zone within that region, or a type for its ACTIVE value. ACTIVE is matched against
        // TYPEID, so it holds a type id.
        string sqlstr = "select dt.DIST_CODE,dt.DIST_NAME,dt.ADDR2,dt.ADDR1,RG.REGION_NAME,ZN.ZONE_NAME,DT.CONTACT_NUMBER,TY.TYPENAME\r\n"
                      + "from rinds.I_TBL_DIST dt,rinds.I_TBL_RGNMASTER RG,rinds.I_TBL_ZONEMASTER ZN,ALDAVAN.T_DIST_TYPE TY\r\n"
                      + "where DT.COUNTRYID='" + SqlText(countryId) + "'\r\n"
                      + "AND DT.IMPORTER_CODE='" + SqlText(importerCode) + "'\r\n"
                      + "AND DT.COUNTRYID=RG.COUNTRYID\r\n"
                      + "AND DT.REGION_CODE=RG.REGION_CODE\r\n"
                      + "AND DT.COUNTRYID=ZN.COUNTRYID\r\n"
                      + "AND DT.ZONE_CODE=ZN.ZONE_CODE\r\n"
                      + "AND RG.REGION_CODE=ZN.REGION_CODE\r\n"
                      + "AND DT.ACTIVE=TY.TYPEID\r\n"
                      + "order by DT.DIST_CODE asc";

        DataSet dataSet = new DataSet();

        clsWeb = new ClsPrgWeb("OleDb");

        dataSet = clsWeb.DataSetOle(sqlstr, "Cat");

        // Panel1 is shown only when rows come back, so an importer with no distributors leaves
        // just the "No data found" message.
        if (dataSet.Tables[0].Rows.Count > 0)
        {
            rpt2.DataSource = dataSet;
            rpt2.DataBind();

            lblError.Text = "";
            Panel1.Visible = true;

        }
        else
        {
            lblError.Text = "No data found";
            Panel1.Visible = false;
        }
    }

    /// <summary>
    /// CommandArgument carries the clicked row's distributor code. The query joins that distributor
    /// with its region, and only the first row returned is used.
    /// </summary>
    protected void btnEdit_Command(object sender, System.Web.UI.WebControls.CommandEventArgs e)
    {
        try
        {

            String distId = e.CommandArgument.ToString();
            String countryId = Session["COUNTRYID"].ToString();

            string sqlStr = "select distinct(DT.DIST_NAME), dt.DIST_CODE,DT.ADDR2,DT.REGION_CODE,rg.REGION_NAME,DT.ZONE_CODE,DT.CONTACT_NUMBER,DT.ACTIVE,dt.IMPORTER_CODE"
                            + " from rinds.I_TBL_DIST DT, rinds.I_TBL_RGNMASTER rg"
                            + " where DT.COUNTRYID='" + SqlText(countryId) + "'"
                            + " and  DT.DIST_CODE='" + SqlText(distId) + "' and dt.REGION_CODE=rg.REGION_CODE and dt.COUNTRYID=rg.COUNTRYID";

            DataSet dataSet = new DataSet();

            clsWeb = new ClsPrgWeb("OleDb");

            dataSet = clsWeb.DataSetOle(sqlStr, "Cat");

            DataTable dataTable = dataSet.Tables[0];

            int count = dataSet.Tables[0].Rows.Count;

            if (count > 0)
            {
                btnEdit.Visible = true;
                Panel4.Visible = true;
                txtName.Text = dataTable.Rows[0]["DIST_NAME"].ToString();
                txtContactNo.Text = dataTable.Rows[0]["CONTACT_NUMBER"].ToString();
                // The code is kept in txtdistcode because btnEdit_Click uses it as the update key.
                txtdistcode.Text= dataTable.Rows[0]["DIST_CODE"].ToString();
                txtImpCode.Text = dataTable.Rows[0]["IMPORTER_CODE"].ToString();

                // Each list is bound before its SelectedValue is set, because the stored value
                // must already be an item. Zones are loaded for the distributor's stored region. A
                // stored code with no matching item makes the setter throw, and the catch below
                // shows that in lblError.
                LoadAllRegion();
                rgnDropDownList.SelectedValue = dataTable.Rows[0]["REGION_CODE"].ToString();
                string region_code = dataTable.Rows[0]["REGION_CODE"].ToString();
                LoadAllZone(region_code);
                zoneDropDownList.SelectedValue = dataTable.Rows[0]["ZONE_CODE"].ToString();
                LoadAllType();
                statusDropDownList.SelectedValue = dataTable.Rows[0]["ACTIVE"].ToString();
                txtbase.Text = dataTable.Rows[0]["ADDR2"].ToString();

                string user=Session["username"].ToString();

                // Only these two user names may edit the base field. For everyone else it is
                // read-only, and the loaded value is what gets saved.
                if (user == "100001" || user == "nepal")
                {
                    txtbase.ReadOnly = false;
                }
                else
                {
                    txtbase.ReadOnly = true;
                }
             

            }
            else
            {
                Panel4.Visible = false;
            }


        }
        catch (Exception ex)
        {
            lblError.Text = ex.Message.ToString();
        }
    }

    /// <summary>
    /// Binds the regions of the session's country only when USER_TYPE is admin; other users get a
    /// permission message. Inserting the string "Select" adds it as both text and value, which is
    /// why btnEdit_Click compares the selection to "Select".
    /// </summary>
    private void LoadAllRegion()
    {
        try
        {
            String userId = Session["USERID"].ToString();
            String UserType = Session["USER_TYPE"].ToString();
            String countryId = Session["COUNTRYID"].ToString();
            if (UserType == "admin")
            {
                string sqlstr = "select REGION_CODE,REGION_NAME from rinds.I_TBL_RGNMASTER where COUNTRYID='" + SqlText(countryId) + "' order by REGION_CODE";
                DataSet impDataSet = new DataSet();

                clsWeb = new ClsPrgWeb("OleDb");

                impDataSet = clsWeb.DataSetOle(sqlstr, "Cat");

                int count = impDataSet.Tables[0].Rows.Count;

                if (count > 0)
                {
                    rgnDropDownList.DataSource = impDataSet.Tables[0];
                    rgnDropDownList.DataValueField = "REGION_CODE";
                    rgnDropDownList.DataTextField = "REGION_NAME";
                    rgnDropDownList.DataBind();

                    rgnDropDownList.Items.Insert(0, "Select");
                }
                else
                {
                    lblError.Text = "No Region Available";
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
    /// Rebinds the zones when the user picks a region in the edit form. Picking the Select item
    /// queries region code Select, which finds no zones, so only the placeholder remains with "No
    /// Zone Available".
    /// </summary>
    protected void rgnDropDownList_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            string region_code = rgnDropDownList.SelectedValue.ToString();
            string country_id = Session["COUNTRYID"].ToString();
            string sqlstr = "select ZONE_CODE,ZONE_NAME from rinds.I_TBL_ZONEMASTER where REGION_CODE='" + SqlText(region_code) + "'" +
                            " and COUNTRYID='" + SqlText(country_id) + "' order by ZONE_NAME";
            DataSet impDataSet = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");
            impDataSet = clsWeb.DataSetOle(sqlstr, "Cat");
            int count = impDataSet.Tables[0].Rows.Count;

            if (count > 0)
            {
                zoneDropDownList.DataSource = impDataSet.Tables[0];
                zoneDropDownList.DataValueField = "ZONE_CODE";
                zoneDropDownList.DataTextField = "ZONE_NAME";
                zoneDropDownList.DataBind();

                zoneDropDownList.Items.Insert(0, "Select");
                lblError.Text = "";

            }
            else
            {

                // Binding to an empty source clears the previous region's zones, so a zone from
                // the old region cannot stay selected.
                zoneDropDownList.DataSource = "";
                zoneDropDownList.DataValueField = "";
                zoneDropDownList.DataTextField = "";
                zoneDropDownList.DataBind();

                zoneDropDownList.Items.Insert(0, "Select");
                lblError.Text = "No Zone Available";
            }
        }
        catch (Exception ex)
        {
            lblError.Text = ex.Message.ToString();
        }
    }

    /// <summary>
    /// Does the same zone binding as the region-change handler. The query takes the region from the
    /// rgncode argument, so btnEdit_Command can load zones for the stored region.
    /// </summary>
    private void LoadAllZone(String rgncode)
    {
        try
        {
            String region_code = rgnDropDownList.SelectedValue.ToString();
            String country_id = Session["COUNTRYID"].ToString();
            string sqlstr = "select ZONE_CODE,ZONE_NAME from rinds.I_TBL_ZONEMASTER where REGION_CODE='" + SqlText(rgncode) + "' and COUNTRYID='" + SqlText(country_id) + "' order by ZONE_NAME";
            DataSet impDataSet = new DataSet();

            clsWeb = new ClsPrgWeb("OleDb");

            impDataSet = clsWeb.DataSetOle(sqlstr, "Cat");

            int count = impDataSet.Tables[0].Rows.Count;

            if (count > 0)
            {
                zoneDropDownList.DataSource = impDataSet.Tables[0];
                zoneDropDownList.DataValueField = "ZONE_CODE";
                zoneDropDownList.DataTextField = "ZONE_NAME";
                zoneDropDownList.DataBind();

                zoneDropDownList.Items.Insert(0, "Select");
                lblError.Text = "";
            }
            else
            {

                zoneDropDownList.DataSource = "";
                zoneDropDownList.DataValueField = "";
                zoneDropDownList.DataTextField = "";
                zoneDropDownList.DataBind();

                zoneDropDownList.Items.Insert(0, "Select");
                lblError.Text = "No Zone Available";
            }
        }
        catch (Exception ex)
        {
            lblError.Text = ex.Message.ToString();
        }
    }

    /// <summary>
    /// Fills statusDropDownList from the distributor type table for admin users. The chosen TYPEID
    /// is written to the ACTIVE column on save, and "Select" is inserted as both text and value to
    /// match the placeholder test in btnEdit_Click.
    /// </summary>
    private void LoadAllType()
    {
        try
        {
            String userId = Session["USERID"].ToString();
            String UserType = Session["USER_TYPE"].ToString();
            String countryId = Session["COUNTRYID"].ToString();
            if (UserType == "admin")
            {
                string sqlstr = "select TYPEID,TYPENAME from aldavan.T_DIST_TYPE";
                DataSet impDataSet = new DataSet();

                clsWeb = new ClsPrgWeb("OleDb");

                impDataSet = clsWeb.DataSetOle(sqlstr, "Cat");

                int count = impDataSet.Tables[0].Rows.Count;

                if (count > 0)
                {
                    statusDropDownList.DataSource = impDataSet.Tables[0];
                    statusDropDownList.DataValueField = "TYPEID";
                    statusDropDownList.DataTextField = "TYPENAME";
                    statusDropDownList.DataBind();

                    statusDropDownList.Items.Insert(0, "Select");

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

    protected void btnEdit_Click(object sender, EventArgs e)
    {

        String dist_name = txtName.Text;
        string base_name = txtbase.Text;
        String Contact_number = txtContactNo.Text;
        String region_code = rgnDropDownList.SelectedValue.ToString();
        String zone_code = zoneDropDownList.SelectedValue.ToString();
        String type = statusDropDownList.SelectedValue.ToString();

        // The checks run in order and stop at the first failure. The contact number has no check,
        // so it may be saved empty.
        if (dist_name == "")
        {
            lblError.Text = "Please input Dist Name";
            return;
        }

        if (base_name == "")
        {
            lblError.Text = "Please input Base Name";
            return;
        }
       
        if (region_code == "Select")
        {
            lblError.Text = "Please select Region name";
            return;
        }
       
        if (zone_code == "Select")
        {
            lblError.Text = "Please select Zone name";
            return;
        }
       
        if (type == "Select")
        {
            lblError.Text = "Please select Status Type";
            return;
        }

        string dist_code = txtdistcode.Text;
        string country_id = Session["COUNTRYID"].ToString();

        ArrayList arrylist = new ArrayList();

        // The update is keyed by the code held in txtdistcode and the session country. It
        // therefore touches only the distributor that btnEdit_Command loaded, within this country.
        String sqlimp = "update rinds.i_tbl_dist dt set dt.DIST_NAME='" + SqlText(dist_name) + "',dt.ADDR2='"+ SqlText(base_name) +"',dt.REGION_CODE='" + SqlText(region_code) + "',dt.ZONE_CODE='" + SqlText(zone_code) + "',dt.CONTACT_NUMBER='" + SqlText(Contact_number) + "',dt.ACTIVE='" + SqlText(type) + "' where DIST_CODE='" + SqlText(dist_code) + "' and COUNTRYID='" + SqlText(country_id) + "'";

        arrylist.Add(sqlimp);
        if (arrylist.Count > 0)
        {
            clsWeb = new ClsPrgWeb("OraDb");
            clsWeb.ExecuteCmdList(arrylist);
            arrylist = new ArrayList();
        }

        // Clearing and hiding the form means a second save needs a fresh edit command to reload a
        // distributor.
        txtName.Text = "";
        txtContactNo.Text = "";
        txtdistcode.Text = "";
        Panel4.Visible = false;
        // LoadAllDist reloads the list for the importer still selected and clears lblError on
        // success. "Update Done" is set after it so the message stays visible.
        LoadAllDist();
        lblError.Text = "Update Done"; 

    }
}
