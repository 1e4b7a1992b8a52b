/*
 * Signs a user in. The button handler looks up the user row whose name and password match the
 * typed values, bound as :p0 and :p1. On a match it copies that row's fields into Session and goes
 * to home.aspx; otherwise it shows an error label.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;

public partial class signin : System.Web.UI.Page
{
    protected TextBox txtusername;
    protected TextBox txtpassword;
    protected Label lblmsg;

    private ClsPrgWeb clsWeb = new ClsPrgWeb();

    protected void btnsignin_Click(object sender, EventArgs e)
    {
        string sql = "SELECT USERNAME,USERID,USER_TYPE,PRMS,COUNTRY_CODE,COUNTRYID,MANAGER_NAME FROM RINDS.I_TBL_USER WHERE USERNAME=:p0 AND PASSWORD=:p1";
        clsWeb = new ClsPrgWeb("OleDb");
        DataSet ds = clsWeb.DataSetOle(sql, "Cat", txtusername.Text, txtpassword.Text);
        if (ds.Tables[0].Rows.Count > 0)
        {
            DataRow dr = ds.Tables[0].Rows[0];
            // This is the key that PrintBill's Page_Load and ClsPrgWeb.CheckSignedIn test for.
            Session["username"] = dr["USERNAME"].ToString();
            foreach (string key in new string[] { "USERID", "USER_TYPE", "PRMS", "COUNTRY_CODE", "COUNTRYID", "MANAGER_NAME" })
            {
                Session[key] = dr[key].ToString();
            }
            Response.Redirect("home.aspx");
        }
        else
        {
            lblmsg.Text = "Invalid User Name or Password";
        }
    }
}
