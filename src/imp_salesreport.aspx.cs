/*
 * Builds a sales report page: after checking that a user is signed in, the first request fills an
 * importer list and two item class lists from the RINDS tables. The first group of lists
 * (importer, class, subclass, plus date boxes) feeds btnShow_Click, which totals quantity and
 * value per item into GridView1. The second group (class, subclass, item) chains by selection and
 * feeds btnNatShow_Click, which lists each importer's quantities for one item in GridView2. Each
 * report clears the other grid, so only one shows at a time, and every query reads the first table
 * of the DataSet that DataSetOle returns.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;

public partial class imp_salesreport : System.Web.UI.Page
{
    /// <summary>
    /// Shared helper, replaced by a fresh OleDb instance before each query, so it holds whichever
    /// instance ran last.
    /// </summary>
    ClsPrgWeb clsWeb = new ClsPrgWeb();
    
   
    /// <summary>
    /// Runs on every request, postbacks included, so the session check and the user boxes are
    /// refreshed each time.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // The literal text "Null" is treated like a missing or empty name; return stops the rest
        // of the load after the redirect call.
        if (Session["username"] == null || Session["username"].ToString() == "Null" || Session["username"].ToString() == "")
        {
            Response.Redirect("signin.aspx");
            return;
        }
        
            String userid = Session["USERID"].ToString();           
            String username = Session["MANAGER_NAME"].ToString();            
            txtUserId.Text = userid;
            this.TxtUserName.Text = username;

            // Lists are bound only on the first request; rebinding on a postback would reset the
            // selections that the change handlers and buttons read.
            if (!Page.IsPostBack)
            {
                Loadimpname();
                LoadClass();
                LoadClass2();
            }
           
    }

    /// <summary>
    /// Doubles each single quote so the value stays inside a quoted SQL literal, e.g. O'Neil
    /// becomes O''Neil; null is returned as null and adds nothing when concatenated.
    /// </summary>
    private static string SqlQuote(string value)
    {
        return value == null ? value : value.Replace("'", "''");
    }
  
    
    /// <summary>
    /// Fills the importer list, showing all importers when the session PRMS flag is "Y" and only
    /// those with the session COUNTRY_CODE otherwise.
    /// </summary>
    private void Loadimpname()
    { 
        try
        {
            String userid = Session["USERID"].ToString();
            String usertype = Session["USER_TYPE"].ToString();
            String prms = Session["PRMS"].ToString();
            String cuntcode = Session["COUNTRY_CODE"].ToString();

            if (prms == "Y")
            {

                // The || operator joins the code and name into display text such as "code--name",
                // while IMPORTER_CODE stays the submitted value.
                string sel = "SELECT IMPORTER_CODE||'--'|| IMPORTER_NAME AS Name,IMPORTER_CODE FROM RINDS.I_TBL_IMPORTER ORDER BY IMPORTER_CODE ASC";
                DataSet ds = new DataSet();
                // "Cat" is the table name passed along with the query; the result is still read as
                // Tables[0].
                clsWeb = new ClsPrgWeb("OleDb");

                ds = clsWeb.DataSetOle(sel, "Cat");
                int cnt = ds.Tables[0].Rows.Count;

                if (cnt > 0)
                {
                    impDropDownList.DataSource = ds.Tables[0];
                    impDropDownList.DataValueField = "IMPORTER_CODE";
                    impDropDownList.DataTextField = "Name";
                    impDropDownList.DataBind();

                    // Inserted after DataBind, because binding replaces all items; its empty value
                    // is one of the two values btnShow_Click treats as no importer.
                    ListItem newItem = new ListItem("Select", "");
                    impDropDownList.Items.Insert(0, newItem);
                }
                else
                {
                    // With no rows the list keeps whatever items it had and only this message
                    // shows.
                    lblError.Text = "You have no assign any Importer";
                }
            }
            else
            {
                string sel = "SELECT IMPORTER_CODE||'--'|| IMPORTER_NAME AS Name,IMPORTER_CODE FROM RINDS.I_TBL_IMPORTER where COUNTRY_CODE='" + SqlQuote(cuntcode) + "' ORDER BY IMPORTER_CODE ASC";
                DataSet ds = new DataSet();
                clsWeb = new ClsPrgWeb("OleDb");

                ds = clsWeb.DataSetOle(sel, "Cat");
                int cnt = ds.Tables[0].Rows.Count;

                if (cnt > 0)
                {
                    impDropDownList.DataSource = ds.Tables[0];
                    impDropDownList.DataValueField = "IMPORTER_CODE";
                    impDropDownList.DataTextField = "Name";
                    impDropDownList.DataBind();

                    ListItem newItem = new ListItem("Select", "");
                    impDropDownList.Items.Insert(0, newItem);
                }
                else
                {
                    lblError.Text = "You have no assign any Importer";
                }
            }

           

        }
         
        catch (Exception ex)
        {
            // Any failure while loading shows its message in lblError instead of the list.
            lblError.Text = ex.Message.ToString();
        }

    }   

    protected void impDropDownList_SelectedIndexChanged(object sender, EventArgs e)
    {
        
    }

    /// <summary>
    /// Fills the first class list with each distinct ITEM_CLASS of the outgoing transaction table.
    /// </summary>
    private void LoadClass()
    {
        try
        {
            String sel = "SELECT DISTINCT(ITEM_CLASS) class_name FROM RINDS.I_TBL_IMPTRN_OUT ORDER BY ITEM_CLASS ASC";
            DataSet ds = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");

            ds = clsWeb.DataSetOle(sel, "Cat");
            int cnt = ds.Tables[0].Rows.Count;

            if (cnt > 0)
            {
                classDropDownList.DataSource = ds.Tables[0];
                classDropDownList.DataValueField = "class_name";
                classDropDownList.DataTextField = "class_name";
                classDropDownList.DataBind();

                // Insert with a plain string gives the placeholder "Select" as both text and
                // value, which is the value btnShow_Click compares against.
                classDropDownList.Items.Insert(0, "Select");
            }
        }
        catch (Exception ex)
        {

        }
    }
    /// <summary>
    /// Same query as LoadClass, bound to the second group's class list used by btnNatShow_Click.
    /// </summary>
    private void LoadClass2()
    {
        try
        {
            String sel = "SELECT DISTINCT(ITEM_CLASS) class_name FROM RINDS.I_TBL_IMPTRN_OUT ORDER BY ITEM_CLASS ASC";
            DataSet ds = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");

            ds = clsWeb.DataSetOle(sel, "Cat");
            int cnt = ds.Tables[0].Rows.Count;

            if (cnt > 0)
            {
                classDropDownList2.DataSource = ds.Tables[0];
                classDropDownList2.DataValueField = "class_name";
                classDropDownList2.DataTextField = "class_name";
                classDropDownList2.DataBind();

                classDropDownList2.Items.Insert(0, "Select");
            }
        }
        catch (Exception ex)
        {

        }
    }
    /// <summary>
    /// Reloads the first subclass list with the subclasses of the chosen class; when the query
    /// returns no rows, or an exception is caught, the list keeps its previous items.
    /// </summary>
    protected void classDropDownList_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            String classs = classDropDownList.SelectedValue.ToString();
            
                String del = "SELECT DISTINCT(SUB_CLASS) subclass_name FROM RINDS.I_TBL_IMPTRN_OUT WHERE ITEM_CLASS='" + SqlQuote(classs) + "' ORDER BY SUB_CLASS ASC";
          


            DataSet ds1 = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");
            ds1 = clsWeb.DataSetOle(del, "Cat");
            int cntd = ds1.Tables[0].Rows.Count;

            if (cntd > 0)
            {
                subclassDropDownList.DataSource = ds1.Tables[0];
                subclassDropDownList.DataValueField = "subclass_name";
                subclassDropDownList.DataTextField = "subclass_name";
                subclassDropDownList.DataBind();

                subclassDropDownList.Items.Insert(0, "Select");
            }
        }
        catch (Exception ex)
        {

        }
    }
    /// <summary>
    /// Same as the first class handler, but for the second group, whose subclass choice then drives
    /// the item list.
    /// </summary>
    protected void classDropDownList2_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            String classs = classDropDownList2.SelectedValue.ToString();

            String del = "SELECT DISTINCT(SUB_CLASS) subclass_name FROM RINDS.I_TBL_IMPTRN_OUT WHERE ITEM_CLASS='" + SqlQuote(classs) + "' ORDER BY SUB_CLASS ASC";
            


            DataSet ds1 = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");
            ds1 = clsWeb.DataSetOle(del, "Cat");
            int cntd = ds1.Tables[0].Rows.Count;

            if (cntd > 0)
            {
                subclassDropDownList2.DataSource = ds1.Tables[0];
                subclassDropDownList2.DataValueField = "subclass_name";
                subclassDropDownList2.DataTextField = "subclass_name";
                subclassDropDownList2.DataBind();

                subclassDropDownList2.Items.Insert(0, "Select");
            }
        }
        catch (Exception ex)
        {

        }
    }
    /// <summary>
    /// Fills the item list for the chosen subclass with ITEM_ID as the value and the name as the
    /// text; DISTINCT applies to the name and id pair, so one name with two ids appears twice.
    /// </summary>
    protected void subclassDropDownList2_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            String subclass = subclassDropDownList2.SelectedValue.ToString();

           
            String del = "SELECT DISTINCT(ITEM_NAME) item_name,ITEM_ID FROM RINDS.I_TBL_IMPTRN_OUT WHERE SUB_CLASS='" + SqlQuote(subclass) + "' ORDER BY ITEM_NAME ASC";


            DataSet ds1 = new DataSet();
            clsWeb = new ClsPrgWeb("OleDb");
            ds1 = clsWeb.DataSetOle(del, "Cat");
            int cntd = ds1.Tables[0].Rows.Count;

            if (cntd > 0)
            {
                itemDropDownList.DataSource = ds1.Tables[0];
                itemDropDownList.DataValueField = "ITEM_ID";
                itemDropDownList.DataTextField = "item_name";
                itemDropDownList.DataBind();

                itemDropDownList.Items.Insert(0, "Select");
            }
        }
        catch (Exception ex)
        {

        }
    }
   

    /// <summary>
    /// Checks the importer, then both dates, then class, then subclass, and stops at the first one
    /// missing; binding an empty string gives the grid no rows.
    /// </summary>
    protected void btnShow_Click(object sender, EventArgs e)
    {
        try
        {
            String importe = impDropDownList.SelectedValue.ToString();
            String frmdate = txtfromdate.Text;
            String todate = txttodate.Text;
            String classs = classDropDownList.SelectedValue.ToString();
            String subclass = subclassDropDownList.SelectedValue.ToString();

            if (importe == "Select" || importe == "")
            {

                lblError.Text = "Please select Importer code";
                GridView1.DataSource = "";
                GridView1.DataBind();
            }
            else if (frmdate == "" || todate == "")
            {

                lblError.Text = "Please select Date";
                GridView1.DataSource = "";
                GridView1.DataBind();
            }
            else if (classs == "Select")
            {

                lblError.Text = "Please select class";
                GridView1.DataSource = "";
                GridView1.DataBind();
            }
            else if (subclass == "Select")
            {

                lblError.Text = "Please select Subclass";
                GridView1.DataSource = "";
                GridView1.DataBind();
            }
            
            else
            {

                // The innermost select keeps rows for the importer, class and subclass whose UDT,
                // read as DD/MM/YY, falls between the two DD/MM/YYYY inputs inclusive; the middle
                // level sums qty and landing cost per item; the outer join to the item master
                // supplies factor and distribution unit. Value is qty divided by factor times
                // summed cost, e.g. qty 50, factor 10, cost 200 gives 5 × 200 = 1000.
                String selsql = "select item_id,item_name,unit,qty,round(((qty/fac)*c),2) value    from (    select item_id,ITEM_NAME,qty,c,im.FACTOR fac,im.DISTRIBUTION_UNIT unit    " +
                      "from (  select item_id,sum(qty) QTY,sum(c) c    from (    select ITEM_ID,qty,LANDING_COST c    " +
                       "FROM RINDS.I_TBL_IMPTRN_OUT    WHERE TO_DATE(UDT,'DD/MM/YY') " +
                        "BETWEEN TO_DATE ('" + SqlQuote(frmdate) + "','DD/MM/YYYY') AND TO_DATE('" + SqlQuote(todate) + "','DD/MM/YYYY') AND IMPCODE='" + SqlQuote(importe) + "'   " +
                        "AND ITEM_CLASS='" + SqlQuote(classs) + "'   " +
                        "AND SUB_CLASS='" + SqlQuote(subclass) + "') x   " +
                        "group by ITEM_ID ) y,RINDS.I_TBL_ITEM_MASTER im   " +
                        "WHERE y.ITEM_ID = im.ITEM_CODE)  " + "order by ITEM_ID ASC";
                   

                    DataSet ds = new DataSet();
                    clsWeb = new ClsPrgWeb("OleDb");

                ds = clsWeb.DataSetOle(selsql, "Cat");
                int cnt = ds.Tables[0].Rows.Count;

                if (cnt > 0)
                {
                   
                    // Clears the other report before binding this one, and clears the date boxes
                    // only when rows were found.
                    GridView2.DataSource = "";
                    GridView2.DataBind();
                    GridView1.DataSource = ds;
                    GridView1.DataBind();
                    txtfromdate.Text = "";
                    txttodate.Text = "";
                    lblError.Text = "";
                }
                else
                {
                    GridView1.DataSource = "";
                    GridView1.DataBind();
                    // Shown whenever the filters match no rows, not only when the dates are the
                    // cause.
                    lblError.Text = "No sales between this date";
                      
                }
            }
                

        }

        catch (Exception ex)
        {
            lblError.Text = ex.Message.ToString();
        }
    }

    /// <summary>
    /// Lists every outgoing transaction of the chosen item with its importer's name; class and
    /// subclass are only checked as selected, since the item id alone filters the query.
    /// </summary>
    protected void btnNatShow_Click(object sender, EventArgs e)
    {
        try
        {
            String classs2 = classDropDownList2.SelectedValue.ToString();
            String subclass2 = subclassDropDownList2.SelectedValue.ToString();
            String item2 = itemDropDownList.SelectedValue.ToString();
            // This local variable hides the clsWeb field for the rest of the method, so the field
            // keeps its last instance.
            ClsPrgWeb clsWeb = new ClsPrgWeb();

            if (classs2 == "Select")
            {

                lblError.Text = "Please select class";
                GridView1.DataSource = "";
                GridView1.DataBind();
            }
            else if (subclass2 == "Select")
            {

                lblError.Text = "Please select Subclass";
                GridView1.DataSource = "";
                GridView1.DataBind();
            }
            else if (item2 == "Select")
            {

                // Reached when no item is chosen, since item2 holds the item list's value.
                lblError.Text = "Please select Importer code";
                GridView1.DataSource = "";
                GridView1.DataBind();
            }
            

            else
            {



                // One row per transaction rather than per importer, with quantity plus sample
                // quantity, e.g. 10 and 2 give 12; the join to I_TBL_IMPORTER supplies the name.
                String selsql2 = "select io.IMPCODE Importer_Code,i.IMPORTER_NAME Importer_Name,(io.QTY+io.SAMPLE_QTY) QTY FROM RINDS.I_TBL_IMPTRN_OUT io, RINDS.I_TBL_IMPORTER i " +
                                 " where ITEM_ID='" + SqlQuote(item2) + "'  AND io.IMPCODE=i.IMPORTER_CODE  order by io.IMPCODE";


                    DataSet ds2 = new DataSet();
                    clsWeb = new ClsPrgWeb("OleDb");

                    ds2 = clsWeb.DataSetOle(selsql2, "Cat");
                    int cnt2 = ds2.Tables[0].Rows.Count;

                    if (cnt2 > 0)
                    {
                        // Empties GridView1 so only the item report is visible.
                        GridView1.DataSource = "";
                        GridView1.DataBind();
                        GridView2.DataSource = ds2;
                        GridView2.DataBind();
                        lblError.Text = "";
                    }
                    else
                    {
                        // With no matching transactions only GridView2 is emptied, and GridView1
                        // keeps any earlier report.
                        GridView2.DataSource = "";
                        GridView2.DataBind();
                        lblError.Text = "No sales between this date";

                    }
                }
           


        }

        catch (Exception ex)
        {

        }
    }
    protected void subclassDropDownList_SelectedIndexChanged(object sender, EventArgs e)
    {

    }

}
