/*
 * Shows class-wise sales for the signed-in user's country in a repeater. Page_Load sends anyone
 * without a usable username session value to signin.aspx. On the first request only,
 * LoadClassWiseSales queries the sales view joined to the location table, then either binds the
 * result or shows a message.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public class Summary_ClassWise : System.Web.UI.Page
{
    protected Label lblError;
    protected Repeater rpt2;
    protected UpdatePanel Upnl;

    private ClsPrgWeb clsWeb = new ClsPrgWeb();

    protected void Page_Load(object sender, EventArgs e)
    {

        if (Session["username"] == null || Session["username"].ToString() == "Null" || Session["username"].ToString() == "")
        {

            Response.Redirect("signin.aspx");
            return;

        }

       
        string country_code = Session["COUNTRY_CODE"].ToString();
        if (!Page.IsPostBack)
        {
            LoadClassWiseSales();
            
        }
    }

    /// <summary>
    /// Keeps view rows whose COUNTRY_CODE matches a location code with COUNTRYCODE equal to the
    /// session country. Binding the whole DataSet makes the repeater use its first table.
    /// </summary>
    private void LoadClassWiseSales()
    {
        
        String country_code = Session["COUNTRY_CODE"].ToString();
        string qry = @"SELECT vi.*
FROM RINDS.v_classwisesales vi,RINDS.I_TBL_LOCATION lc
where vi.COUNTRY_CODE=lc.LOCATIONCODE
and lc.COUNTRYCODE='"+country_code+"'";
        DataSet ds = new DataSet();
        clsWeb = new ClsPrgWeb("OleDb");
        ds = clsWeb.DataSetOle(qry, "Cat");
        if (ds.Tables[0].Rows.Count > 0)
        {
            rpt2.DataSource = ds ;
            rpt2.DataBind();
        }
        else
        {
            lblError.Text = "No data found";
        }
    }

}
