/*
 * Shows how the value of outgoing stock from the first of a chosen month up to a chosen date
 * compares with the same span one month earlier. Page_Load sends users without a session name to
 * signin.aspx and fills the header labels from session values. btnShow_Click runs a chain of
 * ClsPrgWeb queries: the month's first day, the sum of quantity times landing cost up to the date,
 * the prior month's first day, then the matching prior sum. The two totals give a percentage
 * change shown in a green or red label, and any exception's message goes to lblError.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

public partial class Comparison : System.Web.UI.Page
{
    /// <summary>
    /// Replaced by a new "OleDb" instance before each query in btnShow_Click.
    /// </summary>
    private ClsPrgWeb clsWeb = new ClsPrgWeb();

    protected void Page_Load(object sender, EventArgs e)
    {
        // A missing value, the literal text "Null" or an empty string all count as not signed in.
        if (Session["username"] == null || Session["username"].ToString() == "Null" || Session["username"].ToString() == "")
        {
            Response.Redirect("signin.aspx");
            // The return keeps the USERID and MANAGER_NAME reads below from running for a
            // redirected request.
            return;
        }
        string pcode = Session["USERID"].ToString();
        string name = Session["MANAGER_NAME"].ToString();
        txtAreaCode.Text = (pcode);
        TxtUserName.Text = (name);
    }

    protected void btnShow_Click(object sender, EventArgs e)
    {
        try
        {
            // Clears and hides the previous result so that a failed or empty run shows no stale
            // percentage.
            lblrst.Text = "";
            lblrst.Visible = false;
            string date = txtdate.Text;

            if (date == "")
            {

                lblError.Text = "Date is Blank";
            }
            else
            {
                // The parsed value is not kept, so this is only a check: a date not in dd/MM/yyyy
                // throws FormatException, which the catch turns into the message in lblError.
                DateTime.ParseExact(date, "dd/MM/yyyy", null);

                // Asks the database for the first day of the entered month, so 15/03/2024 gives
                // 01/03/2024.
                string FROMDATE = "select '01/' ||to_char(TO_DATE('" + date + "','DD/MM/YYYY'),'MM/YYYY') CMF_DATE from dual";
                DataSet DS1 = new DataSet();
                clsWeb = new ClsPrgWeb("OleDb");
                DS1 = clsWeb.DataSetOle(FROMDATE, "Cat");
                int cnt = DS1.Tables[0].Rows.Count;
                if (cnt > 0)
                {
                    string CMFDATE = DS1.Tables[0].Rows[0]["CMF_DATE"].ToString();

                    string cmv = "select QTY,LANDING_COST CMV,(QTY*LANDING_COST) VALUE from RINDS.I_TBL_IMPTRN_OUT WHERE TO_DATE(UDT,'DD/MM/YY') BETWEEN TO_DATE ('" + CMFDATE + "','DD/MM/YYYY') AND TO_DATE('" + date + "','DD/MM/YY')";
                    DataSet dscmv = new DataSet();
                    clsWeb = new ClsPrgWeb("OleDb");
                    dscmv = clsWeb.DataSetOle(cmv, "Cat");
                    int cntcmv = dscmv.Tables[0].Rows.Count;

                    if (cntcmv > 0)
                    {
                        decimal CMV = 0;

                        // Summed in C# row by row, where each VALUE is that row's QTY times
                        // LANDING_COST.
                        for (int i = 0; i < cntcmv; i++)
                        {
                            CMV = CMV + Convert.ToDecimal(dscmv.Tables[0].Rows[i]["VALUE"].ToString());

                        }

                        DateTime date2;
                        date2 = DateTime.ParseExact(date, "dd/MM/yyyy", null);
                        // AddMonths keeps the day but clamps it to the end of a shorter month, so
                        // 31/03/2024 becomes 29/02/2024.
                        date2 = date2.AddMonths(-1);
                        string LASTMONTHDATE = date2.ToString("dd/MM/yyyy");

                        // Truncating to the month and subtracting one day lands on the previous
                        // month's last day, whose month gives the prior start, so 15/03/2024 gives
                        // 01/02/2024.
                        string FROMDATELMV = "SELECT '01/' || TO_CHAR(TRUNC(TO_DATE('" + date + "','DD/MM/YYYY'),'MM')-1,'MM/YYYY') PMF_DATE FROM DUAL";
                        DataSet DS4 = new DataSet();
                        clsWeb = new ClsPrgWeb("OleDb");
                        DS4 = clsWeb.DataSetOle(FROMDATELMV, "Cat");
                        int cnt1 = DS4.Tables[0].Rows.Count;
                        if (cnt1 > 0)
                        {
                            string PMFDATE = DS4.Tables[0].Rows[0]["PMF_DATE"].ToString();
                            string lmv = "select sum(QTY*LANDING_COST) LMV from RINDS.I_TBL_IMPTRN_OUT WHERE TO_DATE(UDT,'DD/MM/YY') BETWEEN TO_DATE ('" + PMFDATE + "','DD/MM/YYYY') AND TO_DATE('" + LASTMONTHDATE + "','DD/MM/YY')";
                            DataSet dslmv = new DataSet();
                            clsWeb = new ClsPrgWeb("OleDb");
                            dslmv = clsWeb.DataSetOle(lmv, "Cat");
                            int cntlmv = dslmv.Tables[0].Rows.Count;

                            if (cntlmv > 0)
                            {
                                string LMV = dslmv.Tables[0].Rows[0]["LMV"].ToString();
                                // SUM returns null when no rows match, which arrives here as an
                                // empty string, so it is read as zero and the conversion below
                                // succeeds.
                                if (LMV == "")
                                {
                                    LMV = "0";
                                }

                                decimal CMV1 = Convert.ToDecimal(CMV);
                                decimal LMV1 = Convert.ToDecimal(LMV);

                                // Equal totals fall to the else branch and read as 0.00%
                                // decreased.
                                if (CMV1 > LMV1)
                                {
                                    if (LMV1 == 0)
                                    {
                                        lblrst.Text = CMV1.ToString("#0.00") + "% increased";
                                        lblrst.Visible = true;
                                        lblrst.ForeColor = System.Drawing.Color.White;
                                        lblrst.BackColor = System.Drawing.Color.Green;
                                    }
                                    else
                                    {
                                        // With CMV 1200 and LMV 1000 this gives 200 / 1000 = 0.2,
                                        // shown as 20.00% increased.
                                        decimal Diff1 = (CMV1 - LMV1) / LMV1;

                                        decimal Diff = Diff1 * 100;
                                        lblrst.Text = Diff.ToString("#0.00") + "% increased";
                                        lblrst.Visible = true;
                                        lblrst.ForeColor = System.Drawing.Color.White;
                                        lblrst.BackColor = System.Drawing.Color.Green;
                                    }
                                }
                                else
                                {
                                    if (CMV1 == 0)
                                    {
                                        lblrst.Text = LMV1.ToString("#0.00") + "% decreased";
                                        lblrst.Visible = true;
                                        lblrst.ForeColor = System.Drawing.Color.White;
                                        lblrst.BackColor = System.Drawing.Color.Red;
                                    }

                                    // The guard avoids division by zero when the previous month
                                    // has no value.
                                    decimal Diff1 = LMV1 == 0 ? 0 : (CMV1 - LMV1) / LMV1;

                                    // Diff1 is zero or negative in this branch, so it is negated:
                                    // CMV 800 and LMV 1000 give -0.2, shown as 20.00% decreased.
                                    decimal Diff = (Diff1 * -1) * 100;
                                    lblrst.Text = Diff.ToString("#0.00") + "% decreased";
                                    lblrst.Visible = true;
                                    lblrst.ForeColor = System.Drawing.Color.White;
                                    lblrst.BackColor = System.Drawing.Color.Red;
                                }
                            }
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            lblError.Text = ex.Message.ToString();
        }
    }
}
