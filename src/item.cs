/// <summary>
/// An item master record as itemopen collects it before saving.
/// </summary>
public class item
{
    /// <summary>
    /// Every field, the factor and the three prices included, is a plain string, so nothing checks
    /// or converts a value when it is set; anyone who needs a number must parse it.
    /// </summary>
    public string itemcode { get; set; }
    public string itemname { get; set; }
    public string classcode { get; set; }
    public string classname { get; set; }
    public string subclasscode { get; set; }
    public string subclassname { get; set; }
    public string groupname { get; set; }
    public string businessunit { get; set; }
    public string factor { get; set; }
    public string dunit { get; set; }
    public string runit { get; set; }
    public string impoterprice { get; set; }
    public string ssprice { get; set; }
    public string distprice { get; set; }
}
