/*
 * Opens a new item master record for one location. On first load, seven loaders fill the class,
 * subclass, group, business, distribution unit, retail unit and location lists, each with "Select"
 * first; six of them fill only for the "admin" user type. btnsave_Click copies the form into an
 * item object and checks that required text fields are filled and no list is left on "Select". It
 * rejects an item code that already exists for the chosen location, inserts one row through
 * ClsPrgWeb.ExecuteCmdList, then calls clearall to reset the form.
 */
using System;
using System.Data;
using System.Collections;
using System.Drawing;
using System.Drawing.Text;
using System.Web.UI;
using System.Web.UI.WebControls;


public class itemopen : System.Web.UI.Page
{
    protected TextBox txtitemcode;
    protected TextBox txtitemname;
    protected DropDownList classDropDownList;
    protected DropDownList subclassDropDownList;
    protected DropDownList groupnameDropDownList;
    protected DropDownList businessnameDropDownList;
    protected TextBox txtfactorcode;
    protected DropDownList distributorDropDownList;
    protected DropDownList retailDropDownList;
    protected TextBox txtimporterprice;
    protected TextBox txtssprice;
    protected TextBox txtdistprice;
    protected DropDownList locationDropDownList;
    protected Button btnsave;
    protected Label lblmsg;
    protected UpdatePanel UpdatePanel1;

     ClsPrgWeb clsWeb = new ClsPrgWeb();
    protected void Page_Load(object sender, EventArgs e)
    {


        if (Session["username"] == null || Session["username"].ToString() == "Null" || Session["username"].ToString() == "")
        {


            Response.Redirect("signin.aspx");
        }
        else
        {

            // Lists are bound only on the first request, so a user's selections are kept across
            // postbacks. The loaders share lblmsg, so a later loader's message replaces an earlier
            // one.
            if (!this.Page.IsPostBack)
            {
                LoadAllClass();
                LoadAllSubClass();
                LoadGroup();
                LoadBusinessUnit();
                LoadDistributorUnit();
                LoadRetailUnit();
                LoadAllLocation();
               
            }
        }

    }
    /// <summary>
    /// Lists the session country's importers through the location table. The value kept is the
    /// importer's COUNTRY_CODE, which becomes the item's COUNTRY_CODE and limits the duplicate
    /// check. There is no admin check and no try/catch here, so a query error propagates to the
    /// caller.
    /// </summary>
    private void LoadAllLocation()
    {
        string COUNTRY_CODE = Session["COUNTRY_CODE"].ToString();
        string sqlStr = @"SELECT  im.COUNTRY_CODE,im.IMPORTER_NAME FROM RINDS.I_TBL_IMPORTER im,RINDS.I_TBL_LOCATION lc 
where im.COUNTRY_CODE=lc.LOCATIONCODE
and lc.COUNTRYCODE='" + COUNTRY_CODE + "' ORDER BY IMPORTER_CODE ASC";
        DataSet ds = new DataSet();
        clsWeb = new ClsPrgWeb("OleDb");
        ds = clsWeb.DataSetOle(sqlStr, "Cat");

        int RowCount = ds.Tables[0].Rows.Count; //getting rows count
        if (RowCount > 0)
        {
            locationDropDownList.DataSource = ds.Tables[0];
            locationDropDownList.DataValueField = "COUNTRY_CODE";
            locationDropDownList.DataTextField = "IMPORTER_NAME";
            locationDropDownList.DataBind();
            // Insert(0, string) creates an item whose text and value are both "Select", which is
            // what btnsave_Click tests for.
            locationDropDownList.Items.Insert(0, "Select");
        }
        else
        {

            lblmsg.Text = "No Data Available";

        }


    }
    /// <summary>
    /// Fills the retail unit list for admins; btnsave_Click stores the chosen item's display text,
    /// not RUNIT_CODE. Non-admins get a message and an unbound list, and query errors go to lblmsg
    /// instead of being thrown.
    /// </summary>
    private void LoadRetailUnit()
    {

        try
        {

            string Userid = Session["USERID"].ToString();
            string PERMISSION = Session["USER_TYPE"].ToString();

            if (PERMISSION == "admin")
            {

                string sqlStr = "select RUNIT_CODE,RUNIT_NAME from RINDS.I_RETAIL_UNIT order by RUNIT_NAME";
                DataSet ds = new DataSet();
                clsWeb = new ClsPrgWeb("OleDb");

                ds = clsWeb.DataSetOle(sqlStr, "Cat");

                int RowCount = ds.Tables[0].Rows.Count; //getting rows count
                if (RowCount > 0)
                {
                    retailDropDownList.DataSource = ds.Tables[0];
                    retailDropDownList.DataValueField = "RUNIT_CODE";
                    retailDropDownList.DataTextField = "RUNIT_NAME";
                    retailDropDownList.DataBind();
                    retailDropDownList.Items.Insert(0, "Select");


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
    /// Same admin-only pattern for distribution units; the display text, not DUNIT_CODE, is what
    /// gets stored.
    /// </summary>
    private void LoadDistributorUnit()
    {

        try
        {

            string Userid = Session["USERID"].ToString();
            string PERMISSION = Session["USER_TYPE"].ToString();

            if (PERMISSION == "admin")
            {

                string sqlStr = "select DUNIT_CODE,DUNIT_NAME from RINDS.I_DISTRIBUTOR_UNIT order by DUNIT_NAME";
                DataSet ds = new DataSet();
                clsWeb = new ClsPrgWeb("OleDb");

                ds = clsWeb.DataSetOle(sqlStr, "Cat");
                int RowCount = ds.Tables[0].Rows.Count; //getting rows count

                if (RowCount > 0)
                {
                    distributorDropDownList.DataSource = ds.Tables[0];
                    distributorDropDownList.DataValueField = "DUNIT_CODE";
                    distributorDropDownList.DataTextField = "DUNIT_NAME";
                    distributorDropDownList.DataBind();
                    distributorDropDownList.Items.Insert(0, "Select");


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
    /// Same admin-only pattern for groups; the selected display text is stored as GROUP_NAME.
    /// </summary>
    private void LoadGroup()
    {

        try
        {

            string Userid = Session["USERID"].ToString();
            string PERMISSION = Session["USER_TYPE"].ToString();

            if (PERMISSION == "admin")
            {

                string sqlStr = "select GROUP_CODE,GROUP_NAME from RINDS.I_GROUP_NAME order by GROUP_NAME";
                DataSet ds = new DataSet();
                clsWeb = new ClsPrgWeb("OleDb");

                ds = clsWeb.DataSetOle(sqlStr, "Cat");

                int RowCount = ds.Tables[0].Rows.Count; //getting rows count
                if (RowCount > 0)
                {
                    groupnameDropDownList.DataSource = ds.Tables[0];
                    groupnameDropDownList.DataValueField = "GROUP_CODE";
                    groupnameDropDownList.DataTextField = "GROUP_NAME";
                    groupnameDropDownList.DataBind();
                    groupnameDropDownList.Items.Insert(0, "Select");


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
    /// Same admin-only pattern for business units; here the stored value is BUSINESS_CODE, taken
    /// from the selected item's value.
    /// </summary>
    private void LoadBusinessUnit()
    {

        try
        {

            string Userid = Session["USERID"].ToString();
            string PERMISSION = Session["USER_TYPE"].ToString();

            if (PERMISSION == "admin")
            {

                string sqlStr = "select BUSINESS_CODE,BUSINESS_NAME from RINDS.I_BUSINESS_NAME order by BUSINESS_NAME";
                DataSet ds = new DataSet();
                clsWeb = new ClsPrgWeb("OleDb");

                ds = clsWeb.DataSetOle(sqlStr, "Cat");

                int RowCount = ds.Tables[0].Rows.Count; //getting rows count
                if (RowCount > 0)
                {
                    businessnameDropDownList.DataSource = ds.Tables[0];
                    businessnameDropDownList.DataValueField = "BUSINESS_CODE";
                    businessnameDropDownList.DataTextField = "BUSINESS_NAME";
                    businessnameDropDownList.DataBind();
                    businessnameDropDownList.Items.Insert(0, "Select");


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
    /// Same admin-only pattern for classes; the code goes to ITEM_CLASS_CODE, and the name is only
    /// used for the "Select" check.
    /// </summary>
    private void LoadAllClass()
    {

        try
        {

            string Userid = Session["USERID"].ToString();
            string PERMISSION = Session["USER_TYPE"].ToString();

            if (PERMISSION == "admin")
            {

                string sqlStr = "select CLASS_CODE,CLASS_NAME from RINDS.I_ITEM_CLASS order by CLASS_NAME";
                DataSet ds = new DataSet();
                clsWeb = new ClsPrgWeb("OleDb");

                ds = clsWeb.DataSetOle(sqlStr, "Cat");

                int RowCount = ds.Tables[0].Rows.Count; //getting rows count
                if (RowCount > 0)
                {
                    classDropDownList.DataSource = ds.Tables[0];
                    classDropDownList.DataValueField = "CLASS_CODE";
                    classDropDownList.DataTextField = "CLASS_NAME";
                    classDropDownList.DataBind();
                    classDropDownList.Items.Insert(0, "Select");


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
    /// Same admin-only pattern for subclasses; both the code and the display text are stored.
    /// </summary>
    private void LoadAllSubClass()
    {

        try
        {

            string Userid = Session["USERID"].ToString();
            string PERMISSION = Session["USER_TYPE"].ToString();

            if (PERMISSION == "admin")
            {

                string sqlStr = "select SUBCLASS_CODE,SUBCLASS_NAME from RINDS.I_ITEM_SUBCLASS order by SUBCLASS_NAME";
                DataSet ds = new DataSet();
                clsWeb = new ClsPrgWeb("OleDb");

                ds = clsWeb.DataSetOle(sqlStr, "Cat");

                int RowCount = ds.Tables[0].Rows.Count; //getting rows count
                if (RowCount > 0)
                {
                    subclassDropDownList.DataSource = ds.Tables[0];
                    subclassDropDownList.DataValueField = "SUBCLASS_CODE";
                    subclassDropDownList.DataTextField = "SUBCLASS_NAME";
                    subclassDropDownList.DataBind();
                    subclassDropDownList.Items.Insert(0, "Select");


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
    protected void btnsave_Click(object sender, EventArgs e)
    {
        lblmsg.Text = "";
        lblmsg.Visible = false;

        item iinfo = new item();
        iinfo.itemcode = txtitemcode.Text;
        iinfo.itemname = txtitemname.Text;
        iinfo.classcode = classDropDownList.SelectedValue.ToString();
        // A list with no items has no SelectedItem. Substituting a "Select" item makes that case
        // fail the check below, and ToString returns the item's text.
        iinfo.classname = (classDropDownList.SelectedItem ?? new ListItem("Select")).ToString();
        iinfo.subclasscode = subclassDropDownList.SelectedValue.ToString();
        iinfo.subclassname = (subclassDropDownList.SelectedItem ?? new ListItem("Select")).ToString();
        iinfo.groupname = (groupnameDropDownList.SelectedItem ?? new ListItem("Select")).ToString();
        // Business unit and location take the item's value, while the other lists take its text.
        // For the inserted first entry both are "Select", so the check works either way.
        iinfo.businessunit = (businessnameDropDownList.SelectedItem ?? new ListItem("Select")).Value;
        iinfo.factor = txtfactorcode.Text;
        iinfo.dunit = (distributorDropDownList.SelectedItem ?? new ListItem("Select")).ToString();
        iinfo.runit = (retailDropDownList.SelectedItem ?? new ListItem("Select")).ToString();
        iinfo.impoterprice = txtimporterprice.Text;
        iinfo.ssprice = txtssprice.Text;
        iinfo.distprice = txtdistprice.Text;
     string  location = (locationDropDownList.SelectedItem ?? new ListItem("Select")).Value;
       
        // The five text fields here must be non-empty; the SS price may be blank. Numbers are not
        // validated here.
        if (iinfo.itemcode == "" || iinfo.itemname == "" || iinfo.factor == "" || iinfo.impoterprice == "" || iinfo.distprice=="")
        {
            lblmsg.Text = "Please input Required Field";
            lblmsg.Visible = true;
            lblmsg.ForeColor = Color.White;
            lblmsg.BackColor = Color.Red;
            return;
        }
        // Any list still on its first entry stops the save before any database call.
        if (iinfo.classname == "Select" ||iinfo.subclassname=="Select"|| iinfo.groupname == "Select" ||  iinfo.dunit == "Select" ||  iinfo.runit == "Select" || location== "Select" || iinfo.businessunit == "Select" )
        {
            lblmsg.Text = "Please Select Required Field";
            lblmsg.Visible = true;
            lblmsg.ForeColor = Color.White;
            lblmsg.BackColor = Color.Red;
            return;
        }
        
        // A code may exist once per location; the same ITEM_CODE under another COUNTRY_CODE is
        // accepted.
        string sqlStr = "select ITEM_CODE,ITEM_NAME from RINDS.I_TBL_ITEM_MASTER where ITEM_CODE='" + SqlText(iinfo.itemcode) + "' and COUNTRY_CODE='" + SqlText(location) + "'";
        DataSet ds = new DataSet();
        clsWeb = new ClsPrgWeb("OleDb");

        ds = clsWeb.DataSetOle(sqlStr, "Cat");
        int RowCount = ds.Tables[0].Rows.Count; //getting rows count
        if (RowCount > 0)
        {
            lblmsg.Text = "This Item Code Already Exist";
            lblmsg.Visible = true;
            lblmsg.ForeColor = Color.White;
            lblmsg.BackColor = Color.Red;
            return;
        }

        ArrayList arrIntall = new ArrayList();

        // The item name is escaped inline the same way SqlText does. GROUP_NAME, DISTRIBUTION_UNIT
        // and RETAIL_UNIT receive display texts, while the class, subclass and business columns
        // receive codes.
        string mastersave1 = @"INSERT INTO RINDS.I_TBL_ITEM_MASTER (ITEM_CODE,ITEM_NAME,ITEM_CLASS_CODE,  GROUP_NAME,ITEM_BUSINESS_CODE,DISTRIBUTION_UNIT,RETAIL_UNIT,FACTOR,  IMP_LAND_PRICE,SS_LAND_PRICE,DIST_LAND_PRICE,SUB_CLASS_CODE,SUB_CLASS_NAME,COUNTRY_CODE) values ('" + SqlText(iinfo.itemcode) + "','" + iinfo.itemname.Replace("'", "''") + "',  '" + SqlText(iinfo.classcode) +
                          "','" + SqlText(iinfo.groupname) + "','" + SqlText(iinfo.businessunit) + "','" + SqlText(iinfo.dunit) + "','" + SqlText(iinfo.runit) + "','" + SqlText(iinfo.factor) + "',  '" + SqlText(iinfo.impoterprice) + "','" + SqlText(iinfo.ssprice) + "','" + SqlText(iinfo.distprice) + "','" + SqlText(iinfo.subclasscode) + "','" + SqlText(iinfo.subclassname) + "','" + SqlText(location) + "')";


        //master
        arrIntall.Add(mastersave1);
        if (arrIntall.Count > 0)
        {

            // The insert goes through a ClsPrgWeb built with "OraDb", while the lookups above use
            // one built with "OleDb".
            clsWeb = new ClsPrgWeb("OraDb");
            clsWeb.ExecuteCmdList(arrIntall);
            lblmsg.Text = "New Item Open Successfully";
            lblmsg.Visible = true;
            lblmsg.ForeColor = Color.White;
            lblmsg.BackColor = Color.Green;
            // clearall runs after the success text is set, so a loader that reports no data or no
            // permission replaces that text.
            clearall();
        }
    }

    /// <summary>
    /// Empties the text boxes and rebinds every list. DataBind replaces the old items and each
    /// loader puts "Select" back first, so the form returns to its first-load state.
    /// </summary>
    private void clearall()
    {
      txtitemcode.Text="";
  txtitemname.Text="";    
txtfactorcode.Text="";  
  txtimporterprice.Text="";
  txtssprice.Text="";
  txtdistprice.Text="";
  LoadAllClass();
  LoadAllSubClass();
        LoadGroup();
        LoadBusinessUnit();
        LoadDistributorUnit();
        LoadRetailUnit();
        LoadAllLocation();

    }

    /// <summary>
    /// Doubles single quotes so the value fits inside a '...' SQL literal; null gives an empty
    /// string.
    /// </summary>
    private static string SqlText(object value)
    {
        return Convert.ToString(value).Replace("'", "''");
    }
}
