public partial class Summary_Exlusive
{
    protected global::System.Web.UI.WebControls.DropDownList ExclusiveDropDownList;

    protected global::System.Web.UI.WebControls.Label lblError;

    protected global::System.Web.UI.WebControls.Repeater rpt2;

    protected global::System.Web.UI.WebControls.TextBox txtfromdate;

    protected global::System.Web.UI.WebControls.TextBox txttodate;
}
