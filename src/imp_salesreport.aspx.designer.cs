public partial class imp_salesreport
{
    protected global::System.Web.UI.WebControls.GridView GridView1;

    protected global::System.Web.UI.WebControls.GridView GridView2;

    protected global::System.Web.UI.WebControls.Label TxtUserName;

    protected global::System.Web.UI.WebControls.DropDownList classDropDownList;

    protected global::System.Web.UI.WebControls.DropDownList classDropDownList2;

    protected global::System.Web.UI.WebControls.DropDownList impDropDownList;

    protected global::System.Web.UI.WebControls.DropDownList itemDropDownList;

    protected global::System.Web.UI.WebControls.Label lblError;

    protected global::System.Web.UI.WebControls.DropDownList subclassDropDownList;

    protected global::System.Web.UI.WebControls.DropDownList subclassDropDownList2;

    protected global::System.Web.UI.WebControls.Label txtUserId;

    protected global::System.Web.UI.WebControls.TextBox txtfromdate;

    protected global::System.Web.UI.WebControls.TextBox txttodate;
}
