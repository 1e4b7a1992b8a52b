public partial class srUpdate
{
    protected global::System.Web.UI.WebControls.Panel Panel1;

    protected global::System.Web.UI.WebControls.Panel Panel4;

    protected global::System.Web.UI.WebControls.DropDownList baseDropDownList;

    protected global::System.Web.UI.WebControls.Button btnEdit;

    protected global::System.Web.UI.WebControls.DropDownList groupDropDownList;

    protected global::System.Web.UI.WebControls.DropDownList impDropDownList;

    protected global::System.Web.UI.WebControls.Label lblmsg;

    protected global::System.Web.UI.WebControls.Repeater rpt1;

    protected global::System.Web.UI.WebControls.DropDownList statusDropDownList;

    protected global::System.Web.UI.WebControls.TextBox txtsoid;

    protected global::System.Web.UI.WebControls.TextBox txtsoname;

    protected global::System.Web.UI.WebControls.TextBox txtsrid;

    protected global::System.Web.UI.WebControls.TextBox txtsrname;
}
