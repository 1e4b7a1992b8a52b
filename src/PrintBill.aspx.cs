/*
 * Prints one transaction's lines. Page_Load sends a request with no signed-in session to
 * signin.aspx. Otherwise it reads the TrnNo query value, loads that transaction's lines joined to
 * their distributor, binds them to the grid, and sums quantity and value into the two total
 * labels.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;

public partial class PrintBill : System.Web.UI.Page
{
    protected Label lblTrnNo;
    protected GridView GridView1;
    protected Label lblTotalQty;
    protected Label lblTotalValue;

    ClsPrgWeb clsWeb = new ClsPrgWeb();

    /// <summary>
    /// Doubles each single quote so the value stays one SQL string literal, e.g. O'Brien becomes
    /// O''Brien; null becomes an empty string.
    /// </summary>
    private static string SqlText(string value)
    {
        return value == null ? "" : value.Replace("'", "''");
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["username"] == null || Session["username"].ToString() == "Null" || Session["username"].ToString() == "")
        {
            Response.Redirect("signin.aspx");
            return;
        }
        string trnno = Request.QueryString["TrnNo"];
        // VALUE is computed per line as QTY*LANDING_COST, and the distributor match needs both the
        // code and the importer.
        string cmd = "SELECT TO_CHAR(io.UDT,'DD/MM/YYYY') UDT,ds.DIST_NAME,io.ITEM_ID,io.ITEM_NAME,io.QTY,io.SAMPLE_QTY,io.LANDING_COST,io.QTY*io.LANDING_COST VALUE\r\n"
                     + "FROM RINDS.I_TBL_IMPTRN_OUT io,RINDS.I_TBL_DIST ds\r\n"
                     + "WHERE io.IMPOUTCODEDI=ds.DIST_CODE and io.IMPCODE=ds.IMPORTER_CODE and io.TRNNO='" + SqlText(trnno) + "' order by io.ITEM_ID";
        // The field's parameterless instance has no connection string, so a configured one is made
        // before querying.
        clsWeb = new ClsPrgWeb("OleDb");
        DataTable dt = clsWeb.DataSetOle(cmd, "Cat").Tables[0];
        decimal totalqty = 0, totalvalue = 0;
        foreach (DataRow dr in dt.Rows)
        {
            totalqty += Convert.ToDecimal(dr["QTY"]);
            totalvalue += Convert.ToDecimal(dr["VALUE"]);
        }
        // The query value is echoed back, so it is HTML-encoded first.
        lblTrnNo.Text = Server.HtmlEncode(trnno);
        GridView1.DataSource = dt;
        GridView1.DataBind();
        lblTotalQty.Text = totalqty.ToString("#0.00");
        lblTotalValue.Text = totalvalue.ToString("#0.00");
    }
}
