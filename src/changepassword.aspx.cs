/*
 * Lets a signed-in user replace their password after confirming the old one. The handler checks
 * the inputs and builds the update statement first. It then runs a parameterised lookup of the
 * user name with the old password. Only when that lookup finds a row does it execute the update
 * through a second ClsPrgWeb instance. Each outcome is shown in lblmsg on a green or red
 * background.
 */
using System;
using System.Collections;

public partial class changepassword : System.Web.UI.Page
{
    private ClsPrgWeb clsWeb = new ClsPrgWeb();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["username"] == null || Session["username"].ToString() == "Null" || Session["username"].ToString() == "")
        {
            Response.Redirect("signin.aspx");
        }
    }

    private static string SqlText(string value)
    {
        return value == null ? "" : value.Replace("'", "''");
    }

    protected void btnchange_Click(object sender, EventArgs e)
    {
        try
        {
            string old = txtoldpassword.Text;
            string neww = txtnewpassword.Text;
            string conf = txtconpassword.Text;

            // The checks run in order, and only the first failing one sets the message: old
            // password missing, then new or confirm missing, then new and confirm differing.
            if (string.IsNullOrEmpty(old))
            { lblmsg.Text = "Please input Old Password"; lblmsg.ForeColor = System.Drawing.Color.White; lblmsg.BackColor = System.Drawing.Color.Red; }
            else if (string.IsNullOrEmpty(neww) || string.IsNullOrEmpty(conf))
            { lblmsg.Text = "Please Input New Password/Confirm Password"; lblmsg.ForeColor = System.Drawing.Color.White; lblmsg.BackColor = System.Drawing.Color.Red; }
            else if (neww == conf)
            {
                ArrayList arrylist = new ArrayList();
                // The WHERE clause also matches the old password, so the update only affects the
                // row the lookup below confirms.
                String sqlimp = "update RINDS.I_TBL_USER set PASSWORD='" + SqlText(neww) + "' where USERNAME='" + SqlText(Session["username"].ToString()) + "' and PASSWORD='" + SqlText(old) + "'";
                arrylist.Add(sqlimp);
                clsWeb = new ClsPrgWeb("OleDb");
                // The extra arguments fill :p0 with the user name and :p1 with the old password. A
                // row count above zero confirms the old password before the update runs.
                if (clsWeb.DataSetOle("select USERNAME from RINDS.I_TBL_USER where USERNAME=:p0 and PASSWORD=:p1", "Cat", Session["username"].ToString(), old).Tables[0].Rows.Count > 0)
                {
                    clsWeb = new ClsPrgWeb("OraDb");
                    clsWeb.ExecuteCmdList(arrylist);
                    lblmsg.Text = "Password change successfully";
                    lblmsg.Visible = true;
                    lblmsg.ForeColor = System.Drawing.Color.White;
                    lblmsg.BackColor = System.Drawing.Color.Green;
                }
                else { lblmsg.Text = "Old Password is not Match"; lblmsg.ForeColor = System.Drawing.Color.White; lblmsg.BackColor = System.Drawing.Color.Red; }
            }
            else { lblmsg.Text = "Password is not Match"; lblmsg.ForeColor = System.Drawing.Color.White; lblmsg.BackColor = System.Drawing.Color.Red; }
        }
        catch (Exception)
        {
            // A bare throw rethrows with the original stack, so errors leave this handler instead
            // of appearing in lblmsg.
            throw;
        }

    }

}
