/*
 * Builds the dashboard's chart scripts as HTML text for literal controls. Page_Load sends visitors
 * with no usable username session value to signin.aspx. On the first request, LoadChart draws the
 * charts only when the session PRMS flag is "Y". Each Bind method turns rows into a Google
 * Visualization arrayToDataTable literal, appends chart options and a draw callback, and writes
 * the result to its own literal, aimed at a fixed element id. CheckUser is a page method that
 * returns the session user type to client script.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Text;
using System.Web.Services;

public class home : System.Web.UI.Page
{
    protected Literal ltScripts;
    protected Literal ltScriptslm;
    protected Literal ltDonutScript;
    protected Literal Literal2;

    private ClsPrgWeb clsWeb = new ClsPrgWeb();

    protected void Page_Load(object sender, EventArgs e)
    {

        // A missing value, an empty string or the text "Null" all count as signed out. The return
        // stops the rest of the load from running after the redirect.
        if (Session["username"] == null || Session["username"].ToString() == "Null" || Session["username"].ToString() == "")
        {
            Response.Redirect("signin.aspx");
            return;
        }
        if (!IsPostBack)
        {
            LoadChart();
           
        }
    }

    /// <summary>
    /// Any failure reading the session is swallowed, such as a missing USER_TYPE key making
    /// ToString throw. The caller then gets an empty string instead of an error.
    /// </summary>
    [WebMethod(EnableSession = true)]
    public static string CheckUser()
    {
        string prms="";
        try
        {
            string usr = HttpContext.Current.Session["USER_TYPE"].ToString();
            prms = usr;
        }
        catch (Exception)
        {
        }
        return prms;
    }

    private void LoadChart()
    {
        // This throws if the PRMS key is absent. With any value other than "Y", none of the three
        // literals is filled, so the page has no chart scripts.
        string prms = Session["PRMS"].ToString();
        if (prms == "Y")
        {
            BindDivChartlm();
            BindDivChart();
            BindPieChart();
            
        }
    }
    /// <summary>
    /// Reads last-month and this-month values per importer for the session country and renders them
    /// as a bar chart in chart_div. Values are rounded in SQL and divided by 1000, so an LMVALUE of
    /// 125000 shows as 125 under PM.
    /// </summary>
    private void BindDivChart()
    {
        string country_code = Session["COUNTRY_CODE"].ToString();
        string country_id = Session["COUNTRYID"].ToString();
        String qry = "select mc.IMPORTER_CODE, mc.SHORT_NAME Importer,round(mc.LMVALUE,0) lmv,round(mc.TMVALUE,0) tmv from RINDS.v_monthc mc,RINDS.I_TBL_LOCATION lc\r\nwhere lc.COUNTRYID='" + country_id + "'\r\nand lc.COUNTRYID=mc.COUNTRYID\r\nand mc.LOCATION_CODE=lc.LOCATIONCODE\r\nand lc.COUNTRYCODE='" + country_code + "' order by mc.IMPORTER_CODE asc";
        DataSet ds = new DataSet();
        clsWeb = new ClsPrgWeb("OleDb");
        ds = clsWeb.DataSetOle(qry, "Cat");
        int recordcount = ds.Tables[0].Rows.Count;
        DataTable dtmonth = ds.Tables[0];
        DataTable dtcat = new DataTable();
        dtcat.Columns.Add("Importer");
        dtcat.Columns.Add("PM");
        dtcat.Columns.Add("CM");
       

        // Column positions follow the SELECT list: 1 is the importer short name, 2 the last-month
        // value, 3 the current-month value. A DBNull value makes Convert.ToDecimal throw before
        // the try block starts.
        for (int i = 0; i < recordcount; i++)
        {
            DataRow dr = dtcat.NewRow();
            dr[0] = dtmonth.Rows[i][1];
            dr[1] = (Convert.ToDecimal(dtmonth.Rows[i][2]) / 1000);
            dr[2] = (Convert.ToDecimal(dtmonth.Rows[i][3]) / 1000);
            dtcat.Rows.Add(dr);

        }
        StringBuilder sb = new StringBuilder();
        // An exception while building the script is swallowed and the literal is left unset. The
        // finally block disposes both tables either way.
        try
        {
            sb.Append("<script type='text/javascript'>  \r\n                    google.load('visualization', '1', {packages: ['corechart']});</script>  \r\n  \r\n                    <script type='text/javascript'>  \r\n                    function drawVisualization() {         \r\n                    var data = google.visualization.arrayToDataTable([  \r\n                    ['Importer', 'PM', 'CM'],");
            foreach (DataRow dr in dtcat.Rows)
            {
                // The name is JavaScript-encoded because it sits inside a single-quoted script
                // string. The numbers are appended as they are, and each row ends in a comma.
                sb.Append("['" + HttpUtility.JavaScriptStringEncode(dr["Importer"].ToString()) + "'," + dr["PM"] + "," + dr["CM"] + "],");
            }
            // Drops the last comma. With no rows, this removes the comma after the header row, so
            // the chart gets a header-only table.
            sb.Remove(sb.Length - 1, 1);
            sb.Append("]);");
            sb.Append("var options = { title : '', vAxis: {title: 'Sales'},  hAxis: {title: 'Importer'}, seriesType: 'bars', series: {3: {type: 'area'}} };");
            sb.Append(" var chart = new google.visualization.ComboChart(document.getElementById('chart_div'));  chart.draw(data, options); } google.setOnLoadCallback(drawVisualization);");
            sb.Append(" </script>");
            ltScripts.Text = sb.ToString();
        }
        catch
        {
        }
        finally
        {
            dtcat.Dispose();
            dtmonth.Dispose();
            sb.Clear();
        }
    }
    /// <summary>
    /// Follows the BindDivChart pattern with one series: last-month sales per importer from
    /// last_monthc, divided by 1000 and drawn in chart_divlm. LoadChart calls it before
    /// BindDivChart.
    /// </summary>
    private void BindDivChartlm()
    {
        string country_code = Session["COUNTRY_CODE"].ToString();
        string country_id = Session["COUNTRYID"].ToString();
        String qry = "select mc.IC , mc.SHORT_IMP_NAME Importer,round(mc.LMS ,0) tmv from RINDS.last_monthc mc,RINDS.I_TBL_LOCATION lc\r\nwhere lc.COUNTRYID='" + country_id + "'\r\nand lc.COUNTRYID=mc.CCODE  \r\nand mc.LC =lc.LOCATIONCODE\r\nand lc.COUNTRYCODE='" + country_code + "' order by mc.IC asc";
        DataSet ds = new DataSet();
        clsWeb = new ClsPrgWeb("OleDb");
        ds = clsWeb.DataSetOle(qry, "Cat");
        int recordcount = ds.Tables[0].Rows.Count;
        DataTable dtmonth = ds.Tables[0];
        DataTable dtcat = new DataTable();
        dtcat.Columns.Add("Importer");
        dtcat.Columns.Add("PM");
       

        for (int i = 0; i < recordcount; i++)
        {
            DataRow dr = dtcat.NewRow();
            dr[0] = dtmonth.Rows[i][1];
            dr[1] = (Convert.ToDecimal(dtmonth.Rows[i][2]) / 1000);
            dtcat.Rows.Add(dr);

        }
        StringBuilder sb = new StringBuilder();
        try
        {
            sb.Append("<script type='text/javascript'>  \r\n                    google.load('visualization', '1', {packages: ['corechart']});</script>  \r\n  \r\n                    <script type='text/javascript'>  \r\n                    function drawVisualization() {         \r\n                    var data = google.visualization.arrayToDataTable([  \r\n                    ['Importer', 'PM'],");
            foreach (DataRow dr in dtcat.Rows)
            {
                sb.Append("['" + HttpUtility.JavaScriptStringEncode(dr["Importer"].ToString()) + "'," + dr["PM"] + ",],");
            }
            sb.Remove(sb.Length - 1, 1);
            sb.Append("]);");
            sb.Append("var options = { title : '', vAxis: {title: 'Sales'},  hAxis: {title: 'Importer'}, seriesType: 'bars', series: {3: {type: 'area'}} };");
            sb.Append(" var chart = new google.visualization.ComboChart(document.getElementById('chart_divlm'));  chart.draw(data, options); } google.setOnLoadCallback(drawVisualization);");
            sb.Append(" </script>");
            ltScriptslm.Text = sb.ToString();
        }
        catch
        {
        }
        finally
        {
            dtcat.Dispose();
            dtmonth.Dispose();
            sb.Clear();
        }
    }

    /// <summary>
    /// Builds the 3D pie chart for the DonutChart element from five rows set in the method, not
    /// from a query. Names here are not JavaScript-encoded.
    /// </summary>
    private void BindPieChart()
    { 
        DataTable dtcat = new DataTable();
        dtcat.Columns.Add("Importer");
        dtcat.Columns.Add("Sales");
        dtcat.Rows.Add("Popular", 500);
        dtcat.Rows.Add("Prime", 300);
        dtcat.Rows.Add("power", 520);
        dtcat.Rows.Add("Magic", 600);
        dtcat.Rows.Add("TEL", 200);

        StringBuilder sb = new StringBuilder();
        try
        {
            sb.Append("<script type='text/javascript'>  \r\n                        google.load('visualization', '1.1', {packages: ['corechart']}); </script>  \r\n    \r\n                        <script type='text/javascript'>  \r\n    \r\n                        function drawChart() {         \r\n                        var data = google.visualization.arrayToDataTable([  \r\n                        ['Importer Name', 'Number of Sales'],");
            foreach (DataRow dr in dtcat.Rows)
            {
                sb.Append("['" + dr["Importer"] + "'," + dr["Sales"] + "],");
            }
            // Removes the trailing comma left by the last data row.
            sb.Remove(sb.Length - 1, 1);
            sb.Append("]);");
            sb.Append(" var options = {     \r\n                                        title: '',            \r\n                                        is3D: true,          \r\n                                        };   ");
            sb.Append("var chart = new google.visualization.PieChart(document.getElementById('DonutChart'));          \r\n                                    chart.draw(data, options);        \r\n                                    }    \r\n                                google.setOnLoadCallback(drawChart);  \r\n                                ");
            sb.Append(" </script>");
            ltDonutScript.Text = sb.ToString();
        }

        catch
        {
        }
        finally
        {
            dtcat.Dispose();
            sb.Clear();
        }
    }



    
}
