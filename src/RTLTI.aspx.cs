/*
 * ASP.NET page code-behind whose load handler runs no code of its own.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.OleDb;

public partial class RTLTI : System.Web.UI.Page
{
    /// <summary>
    /// Built again on every request, since ASP.NET creates a new page object each time.
    /// </summary>
    ClsPrgWeb clsWeb = new ClsPrgWeb();
    protected void Page_Load(object sender, EventArgs e)
    {
      
    }
}
