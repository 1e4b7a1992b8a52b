public partial class transactionreport
{
    protected global::System.Web.UI.WebControls.GridView GridView1;

    protected global::System.Web.UI.WebControls.GridView GridView2;

    protected global::System.Web.UI.WebControls.Button btnExport;

    protected global::System.Web.UI.WebControls.Button btnExport2;

    protected global::System.Web.UI.WebControls.DropDownList distDropDownList;

    protected global::System.Web.UI.WebControls.DropDownList impDropDownList;

    protected global::System.Web.UI.WebControls.Label lblError;

    protected global::System.Web.UI.WebControls.Label lblmsg;

    protected global::System.Web.UI.WebControls.Label lblmsg1;

    protected global::System.Web.UI.WebControls.Label lbltotalqty;

    protected global::System.Web.UI.WebControls.Label lbltotalvalue;

    protected global::System.Web.UI.WebControls.DropDownList ssdistDropDownList;

    protected global::System.Web.UI.WebControls.DropDownList trntypeDropDownList;

    protected global::System.Web.UI.WebControls.Label txtAreaCode;

    protected global::System.Web.UI.WebControls.TextBox txtfromdate;

    protected global::System.Web.UI.WebControls.TextBox txttodate;

    protected global::System.Web.UI.WebControls.Label txttotalqty;

    protected global::System.Web.UI.WebControls.Label txttotalvalue;
}
