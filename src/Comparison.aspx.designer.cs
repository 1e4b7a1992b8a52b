public partial class Comparison
{
    protected System.Web.UI.WebControls.Label txtAreaCode;
    protected System.Web.UI.WebControls.Label TxtUserName;
    protected System.Web.UI.WebControls.Label lblError;
    protected System.Web.UI.WebControls.Label Label1;
    protected System.Web.UI.WebControls.TextBox txtdate;
    protected System.Web.UI.WebControls.Button btnShow;
    protected System.Web.UI.WebControls.Label lblrst;
    protected System.Web.UI.UpdatePanel Upnl;
}
