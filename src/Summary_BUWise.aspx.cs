/*
 * Shows the rows of the v_basewisesales view for the signed-in user's country in the rpt2
 * repeater, loading them only on the first request of the page. Page_Load sends users without a
 * session name to the sign-in page. LoadBUWiseSales then joins the view to locations, keeping
 * locations whose COUNTRYCODE matches the session value, and binds the result or shows a no-data
 * message.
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

public partial class Summary_BUWise : System.Web.UI.Page
{
    ClsPrgWeb clsWeb = new ClsPrgWeb();
    protected void Page_Load(object sender, EventArgs e)
    {
        // A name stored as the text Null counts as signed out, just like a missing or empty one.
        if (Session["username"] == null || Session["username"].ToString() == "Null" || Session["username"].ToString() == "")
        {
            Response.Redirect("signin.aspx");
            return;
        }

        string COUNTRY_CODE = Session["COUNTRY_CODE"].ToString();
        if (!this.Page.IsPostBack)
        {
            LoadBUWiseSales();
         
        }
    }
    private void LoadBUWiseSales()
    { 
        string COUNTRY_CODE = Session["COUNTRY_CODE"].ToString();
        string sql1 = "SELECT vi.*\r\n" 
        + "FROM RINDS.v_basewisesales  vi,RINDS.I_TBL_LOCATION lc\r\n"
        + "where vi.COUNTRY_CODE=lc.LOCATIONCODE\r\n"
        + "and lc.COUNTRYCODE='" + COUNTRY_CODE.Replace("'", "''") + "'";

        DataSet ds1 = new DataSet();
        clsWeb = new ClsPrgWeb("OleDb");
        ds1 = clsWeb.DataSetOle(sql1, "Cat");


      
        if (ds1.Tables[0].Rows.Count > 0)
        {
            rpt2.DataSource = ds1;
            rpt2.DataBind();
           
        }
        else
        {
            lblError.Text = "No data found";
        }
    }   
}
