public partial class changepassword
{
    protected global::System.Web.UI.WebControls.Label lblmsg;

    protected global::System.Web.UI.WebControls.TextBox txtconpassword;

    protected global::System.Web.UI.WebControls.TextBox txtnewpassword;

    protected global::System.Web.UI.WebControls.TextBox txtoldpassword;
}
