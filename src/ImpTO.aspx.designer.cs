public partial class ImpTO
{
    protected global::System.Web.UI.WebControls.Label txtAreaCode;

    protected global::System.Web.UI.WebControls.Label lblError;

    protected global::System.Web.UI.WebControls.DropDownList impDropDownList;

    protected global::System.Web.UI.WebControls.DropDownList TRNDropDownList;

    protected global::System.Web.UI.WebControls.HiddenField hfCustomerName;

    protected global::System.Web.UI.UpdatePanel Upnl;
}
