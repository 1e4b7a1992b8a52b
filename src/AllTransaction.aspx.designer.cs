public partial class AllTransaction
{
    protected global::System.Web.UI.WebControls.DropDownList DistRtlDropDownList;

    protected global::System.Web.UI.WebControls.TextBox DistRtlFromDate;

    protected global::System.Web.UI.WebControls.TextBox DistRtlToDate;

    protected global::System.Web.UI.WebControls.GridView GridView1;

    protected global::System.Web.UI.WebControls.GridView GridView2;

    protected global::System.Web.UI.WebControls.GridView GridView3;

    protected global::System.Web.UI.WebControls.GridView GridView4;

    protected global::System.Web.UI.WebControls.GridView GridView5;

    protected global::System.Web.UI.WebControls.GridView GridView6;

    protected global::System.Web.UI.WebControls.Label IDlbltotalqty;

    protected global::System.Web.UI.WebControls.Label IDlbltotalvalue;

    protected global::System.Web.UI.WebControls.Label IDtxttotalqty;

    protected global::System.Web.UI.WebControls.Label IDtxttotalvalue;

    protected global::System.Web.UI.WebControls.Label ISlbltotalqty;

    protected global::System.Web.UI.WebControls.Label ISlbltotalvalue;

    protected global::System.Web.UI.WebControls.Label IStxttotalqty;

    protected global::System.Web.UI.WebControls.Label IStxttotalvalue;

    protected global::System.Web.UI.WebControls.ImageButton ImageDisttoRtl;

    protected global::System.Web.UI.WebControls.ImageButton ImageImpIn;

    protected global::System.Web.UI.WebControls.ImageButton ImageImpSS;

    protected global::System.Web.UI.WebControls.ImageButton ImageImpToDist;

    protected global::System.Web.UI.WebControls.ImageButton ImageRef;

    protected global::System.Web.UI.WebControls.ImageButton ImageSD;

    protected global::System.Web.UI.WebControls.DropDownList ImpDistDropDownList;

    protected global::System.Web.UI.WebControls.DropDownList ImpRtlDropDownList;

    protected global::System.Web.UI.WebControls.DropDownList ImpSSDropDownList;

    protected global::System.Web.UI.WebControls.MultiView MainView;

    protected global::System.Web.UI.WebControls.Panel Panel1;

    protected global::System.Web.UI.WebControls.Panel Panel2;

    protected global::System.Web.UI.WebControls.Panel Panel3;

    protected global::System.Web.UI.WebControls.Panel Panel4;

    protected global::System.Web.UI.WebControls.Panel Panel5;

    protected global::System.Web.UI.WebControls.Panel Panel6;

    protected global::System.Web.UI.WebControls.DropDownList RtlDropDownList;

    protected global::System.Web.UI.WebControls.TextBox SDFromDate;

    protected global::System.Web.UI.WebControls.TextBox SDToDate;

    protected global::System.Web.UI.WebControls.DropDownList SDdistDropDownList;

    protected global::System.Web.UI.WebControls.DropDownList SDimpDropDownList;

    protected global::System.Web.UI.WebControls.Label SDlbltotalqty;

    protected global::System.Web.UI.WebControls.Label SDlbltotalvalue;

    protected global::System.Web.UI.WebControls.DropDownList SDssDropDownList;

    protected global::System.Web.UI.WebControls.Label SDtxttotalqty;

    protected global::System.Web.UI.WebControls.Label SDtxttotalvalue;

    protected global::System.Web.UI.WebControls.DropDownList SSDropDownList;

    protected global::System.Web.UI.WebControls.TextBox SSFromDate;

    protected global::System.Web.UI.WebControls.TextBox SSToDate;

    protected global::System.Web.UI.WebControls.Button Tab1;

    protected global::System.Web.UI.WebControls.Button Tab2;

    protected global::System.Web.UI.WebControls.Button Tab3;

    protected global::System.Web.UI.WebControls.Button Tab4;

    protected global::System.Web.UI.WebControls.Button Tab5;

    protected global::System.Web.UI.WebControls.Button Tab6;

    protected global::System.Web.UI.WebControls.DropDownList areaDropDownList;

    protected global::System.Web.UI.WebControls.DropDownList distDropDownList;

    protected global::System.Web.UI.WebControls.TextBox distfromdate;

    protected global::System.Web.UI.WebControls.TextBox disttodate;

    protected global::System.Web.UI.WebControls.DropDownList impInDropDownList;

    protected global::System.Web.UI.WebControls.TextBox impInFromDate;

    protected global::System.Web.UI.WebControls.TextBox impInToDate;

    protected global::System.Web.UI.WebControls.DropDownList impRefDropDownList;

    protected global::System.Web.UI.WebControls.Label lblError;

    protected global::System.Web.UI.WebControls.Label lbltotalqty;

    protected global::System.Web.UI.WebControls.Label lbltotalqtyDistRtl;

    protected global::System.Web.UI.WebControls.Label lbltotalvalue;

    protected global::System.Web.UI.WebControls.Label lbltotalvalueDistRtl;

    protected global::System.Web.UI.WebControls.Label reflbltotalqty;

    protected global::System.Web.UI.WebControls.Label reflbltotalvalue;

    protected global::System.Web.UI.WebControls.Label reftxttotalqty;

    protected global::System.Web.UI.WebControls.Label reftxttotalvalue;

    protected global::System.Web.UI.WebControls.DropDownList rgnDropDownList;

    protected global::System.Web.UI.WebControls.Label txtAreaCode;

    protected global::System.Web.UI.WebControls.TextBox txtRefNo;

    protected global::System.Web.UI.WebControls.Label txttotalqty;

    protected global::System.Web.UI.WebControls.Label txttotalqtyDistRtl;

    protected global::System.Web.UI.WebControls.Label txttotalvalue;

    protected global::System.Web.UI.WebControls.Label txttotalvalueDistRtl;

    protected global::System.Web.UI.WebControls.DropDownList zoneDropDownList;
}
