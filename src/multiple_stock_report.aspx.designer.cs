public partial class multiple_stock_report
{
    protected global::System.Web.UI.WebControls.GridView GridView1;

    protected global::System.Web.UI.WebControls.Label TxtUserName;

    protected global::System.Web.UI.WebControls.DropDownList fromimpDropDownList;

    protected global::System.Web.UI.WebControls.Label lblError;

    protected global::System.Web.UI.WebControls.Label lblmsg;

    protected global::System.Web.UI.WebControls.Label lblmsg1;

    protected global::System.Web.UI.WebControls.DropDownList toimpDropDownList;

    protected global::System.Web.UI.WebControls.Label txtUserId;
}
