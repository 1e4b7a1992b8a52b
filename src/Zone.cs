/// <summary>
/// One transaction line as the LoadDR page methods hand it to the page scripts (JSON keys as named).
/// </summary>
public class Zone
{
    public string SR_ID { get; set; }
    public string TRN_ID { get; set; }
    public string impcode { get; set; }
    public string impoutcodeimp { get; set; }
    public string impoutcodess { get; set; }
    public string SS_CODE { get; set; }
    public string DIST_CODE { get; set; }
    public string ITEM_ID { get; set; }
    public string ITEM_NAME { get; set; }
    public string QTY { get; set; }
    public string SAM_QTY { get; set; }
    public string LANDING_COST { get; set; }
    public string OID { get; set; }
    public string TRN_NO { get; set; }
}
