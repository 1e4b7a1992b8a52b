/*
 * Shows a per-business sales report for one importer or for all importers in the signed-in user's
 * country. On the first request the importer list is filled and the total fields are hidden. The
 * Show button then runs a grouped query over outgoing importer transactions between two typed
 * dates. It binds the rows to a repeater and sums quantity and value into the total labels. Every
 * request needs a signed-in session, and the query filters come from session keys.
 */
using System;
using System.Data;

public partial class BusinessWiseRpt : System.Web.UI.Page
{
    private ClsPrgWeb clsWeb = new ClsPrgWeb();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Redirect with one argument ends the response, so a signed-out request never reaches the
        // session reads below. A stored name of "Null" counts the same as a missing one.
        if (Session["username"] == null || Session["username"].ToString() == "Null" || Session["username"].ToString() == "")
        {
            Response.Redirect("signin.aspx");
        }

        String country_code = Session["COUNTRY_CODE"].ToString();
        // The list is filled only on the first request, so a postback does not rebind it and lose
        // the importer the user picked.
        if (!Page.IsPostBack)
        {
            this.LoadImp();
            txttotalqty.Visible = false;
            lbltotalqty.Visible = false;
            txttotalvalue.Visible = false;
            lbltotalvalue.Visible = false;
        }
    }

    /// <summary>
    /// Doubles each single quote so the value stays inside the quoted SQL literal it is joined
    /// into; for example, O'Hara becomes O''Hara. A null value becomes an empty string.
    /// </summary>
    private static string SqlText(string value)
    {
        return value == null ? "" : value.Replace("'", "''");
    }

    /// <summary>
    /// Fills impDropDownList with importers whose COUNTRY_CODE matches a location in the session's
    /// country. Each item shows code--name, for example I01--North, with the code as its value. The
    /// "All" item is inserted after DataBind because binding replaces the items. An empty result or
    /// any exception is reported in lblError.
    /// </summary>
    private void LoadImp()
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
                System.Web.UI.WebControls.ListItem liSelect = new System.Web.UI.WebControls.ListItem("All", "");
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

        lblError.Text = "";
        String fromDate = txtfromdate.Text;
        String toDate = txttodate.Text;
        String importerCode = impDropDownList.SelectedValue.ToString();
        String countryId = Session["COUNTRYID"].ToString();

        // Both dates are required. They go to TO_DATE with the DD/MM/YYYY mask, so text such as
        // 05/03/2024 is expected.
        if (fromDate == "" || toDate == "")
        {
            lblError.Text = "Plz Select From/To Date";
            return;
        }

        string sqlWhere = "";
        // The All item has an empty value, which leaves the query without an importer filter. The
        // leading AND lets this clause sit between the country condition and the join conditions.
        sqlWhere += String.IsNullOrEmpty(impDropDownList.SelectedValue) ? "" : "AND io.IMPCODE='" + SqlText(impDropDownList.SelectedValue) + "'";

        // The innermost query sums quantity, and quantity times landing cost, per business code,
        // distributor code, distributor name and importer. For example, rows of qty 2 at cost 10.5
        // and qty 3 at cost 4 give QTY 5 and Value 33. The middle query regroups without the
        // distributor code, so distributors with the same name are merged. The outer query adds
        // the business name and sorts by it.
        string sqlStr = "select X.IMPORTER_NAME, X.DIST_NAME,ib.BUSINESS_NAME BusinessName,X.ITEM_BUSINESS_CODE BusinessCode,X.qt Qty,X.va Value\r\n"
+ "from\r\n"
+ "(\r\n"
+ "select A.IMPORTER_NAME, A.DIST_NAME, A.ITEM_BUSINESS_CODE,sum(A.QTY) qt,sum(A.Value) va\r\n"
+ "from\r\n"
+ "(\r\n"
+ "SELECT imp.IMPORTER_NAME, dt.DIST_NAME,im.ITEM_BUSINESS_CODE,sum(io.QTY) QTY,sum(io.QTY*io.LANDING_COST) Value\r\n"
+ "FROM RINDS.I_TBL_IMPTRN_OUT io, RINDS.I_TBL_ITEM_MASTER im,rinds.I_TBL_IMPORTER imp,RINDS.I_TBL_DIST dt\r\n"
+ "where im.COUNTRY_CODE in (select COUNTRY_CODE from rinds.I_TBL_IMPORTER where COUNTRYID='" + SqlText(countryId) + "')\r\n"
+ sqlWhere+"\r\n"
+ "and io.ITEM_ID=im.ITEM_CODE\r\n"
+ "and io.IMPCODE=imp.IMPORTER_CODE\r\n"
+ "and im.COUNTRY_CODE=imp.COUNTRY_CODE\r\n"
+ "and io.IMPOUTCODEDI=dt.DIST_CODE\r\n"
+ "and io.IMPCODE=dt.IMPORTER_CODE\r\n"
+ "and io.STATUS='Y'\r\n"
+ "and TO_DATE (io.udt, 'DD/MM/YY') BETWEEN TO_DATE ('"+SqlText(fromDate)+"','DD/MM/YYYY') \r\n"
+ "AND TO_DATE ('"+SqlText(toDate)+"','DD/MM/YYYY')\r\n"
+ "group by im.ITEM_BUSINESS_CODE,io.IMPOUTCODEDI,dt.DIST_NAME,imp.IMPORTER_NAME\r\n"
+ ") A \r\n"
+ "group by A.ITEM_BUSINESS_CODE,A.DIST_NAME,A.IMPORTER_NAME\r\n"
+ ") X, rinds.I_BUSINESS_NAME ib\r\n"
+ "where X.ITEM_BUSINESS_CODE=ib.BUSINESS_CODE \r\n"
+ "group by X.IMPORTER_NAME,X.DIST_NAME,ib.BUSINESS_NAME,X.ITEM_BUSINESS_CODE,X.qt,X.va\r\n"
+ "order by ib.BUSINESS_NAME asc";

        DataSet dataSet = new DataSet();

        clsWeb = new ClsPrgWeb("OleDb");

        dataSet = clsWeb.DataSetOle(sqlStr, "Cat");

        if (dataSet.Tables[0].Rows.Count > 0)
        {
            rpt2.DataSource = dataSet;
            rpt2.DataBind();

            decimal total=0,totalqty=0;
            int count= dataSet.Tables[0].Rows.Count;

            // Columns are read as qty and value although the query aliases them Qty and Value;
            // DataRow lookup by name falls back to a case-insensitive match.
            for (int i = 0; count > i;i++ )
            {
                decimal qty = Convert.ToDecimal(dataSet.Tables[0].Rows[i]["qty"].ToString());
                totalqty = totalqty + qty;
                decimal value=Convert.ToDecimal(dataSet.Tables[0].Rows[i]["value"].ToString());
                total = total + value;
            }

            // The #0.00 format keeps two decimals and at least one integer digit, so 1234.5 shows
            // as 1234.50.
            lbltotalqty.Text = totalqty.ToString("#0.00");
            lbltotalvalue.Text = total.ToString("#0.00");

            txttotalqty.Visible = true;
            lbltotalqty.Visible = true;
            txttotalvalue.Visible = true;
            lbltotalvalue.Visible = true;

            // The date boxes are cleared only after a report with rows, so a "No data found"
            // result leaves them filled for another try.
            txtfromdate.Text = "";
            txttodate.Text = "";
            lblError.Text = "";

        }
        else
        {
            // Hiding the totals keeps figures from an earlier report from showing beside the "No
            // data found" message.
            txttotalqty.Visible = false;
            lbltotalqty.Visible = false;
            txttotalvalue.Visible = false;
            lbltotalvalue.Visible = false;
            lblError.Text = "No data found";
        }
    }
}
