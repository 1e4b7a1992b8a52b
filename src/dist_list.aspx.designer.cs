public partial class dist_list
{
    protected global::System.Web.UI.WebControls.MultiView MainView;

    protected global::System.Web.UI.WebControls.Panel Panel1;

    protected global::System.Web.UI.WebControls.Panel Panel4;

    protected global::System.Web.UI.WebControls.Button Tab1;

    protected global::System.Web.UI.WebControls.Button btnEdit;

    protected global::System.Web.UI.WebControls.DropDownList impDropDownList;

    protected global::System.Web.UI.WebControls.Label lblError;

    protected global::System.Web.UI.WebControls.DropDownList rgnDropDownList;

    protected global::System.Web.UI.WebControls.Repeater rpt2;

    protected global::System.Web.UI.WebControls.DropDownList statusDropDownList;

    protected global::System.Web.UI.WebControls.TextBox txtContactNo;

    protected global::System.Web.UI.WebControls.TextBox txtImpCode;

    protected global::System.Web.UI.WebControls.TextBox txtName;

    protected global::System.Web.UI.WebControls.TextBox txtbase;

    protected global::System.Web.UI.WebControls.TextBox txtdistcode;

    protected global::System.Web.UI.WebControls.DropDownList zoneDropDownList;
}
