/*
 * Lets a signed-in user upload an Excel workbook, shows its first sheet in a grid, then writes
 * each row as an outbound transaction and adjusts an item stock balance. btnUpload_Click saves the
 * file, FillDatasetExcel reads it through OLE DB into a DataTable, and that table is kept in
 * Session["dtt"]. btnImport_Click reads it on a later request, so it only works after a successful
 * upload. For each row it builds SQL text quoted by SqlText and hands that row's statements to
 * ClsPrgWeb.ExecuteCmdList.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Configuration;
using System.Collections;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;

public class ExcelUploadImpDist : System.Web.UI.Page
{
    protected FileUpload fUpload;
    protected RadioButtonList rbHDR;
    protected Button btnUpload;
    protected Button btnImport;
    protected Label lblError;
    protected Label lblMsg;
    protected GridView GridView1;
    protected UpdatePanel Upnl;

    ClsPrgWeb clsWeb = new ClsPrgWeb();

    protected void Page_Load(object sender, EventArgs e)
    {


        // No session value, the literal text "Null" or an empty string all count as not signed in.
        if (Session["username"] == null || Session["username"].ToString() == "Null" || Session["username"].ToString() == "")
        {


            Response.Redirect("signin.aspx");
        }
        else
        {

            if (!IsPostBack)
            {
                // Import stays hidden until an upload has filled the grid and the session table.
                btnImport.Visible = false;

            }
        }
    }
    protected void btnUpload_Click(object sender, EventArgs e)
    {
        try
        {

            lblError.Text = "";

            if (fUpload.HasFile)

            {

                string FileName = Path.GetFileName(fUpload.PostedFile.FileName);

                string Extension = Path.GetExtension(fUpload.PostedFile.FileName);

                // The comparison is case-sensitive, so "Sales.XLSX" is rejected. Only these two
                // extensions have a connection string in FillDatasetExcel.
                if (Extension != ".xls" && Extension != ".xlsx")
                {
                    lblError.Text = "Please upload an Excel file (.xls or .xlsx)";
                    return;
                }

                // The sequence value is used only to make the saved file name distinct.
                string SqlExcel = "SELECT rinds.EXCELID.NEXTVAL Xid FROM DUAL";

                DataSet dsnextval = new DataSet();

                clsWeb = new ClsPrgWeb("OleDb");

                dsnextval = clsWeb.DataSetOle(SqlExcel, "Cat");

                int RowCountNextVal = dsnextval.Tables[0].Rows.Count; //getting rows count

                if (RowCountNextVal > 0)//Checking if any data is there or nn
                {
                    string xid = dsnextval.Tables[0].Rows[0]["Xid"].ToString();
                    // The name is a twelve-digit day-month-year-hour-minute stamp, then the
                    // sequence value, then the extension. For example, Xid 57 with ".xlsx" ends in
                    // "57.xlsx", so two uploads in the same minute still differ.
                    string FilePath = Server.MapPath("~/Uploads/" + DateTime.Now.ToString("ddMMyyyyHHmm") + xid + Extension);

                    fUpload.SaveAs(FilePath);

                  
                    GridView1.DataSource = FillDatasetExcel(FilePath, Extension, rbHDR.SelectedItem.Text);
                    GridView1.DataBind();
                    btnImport.Visible = true;

                  // The bound DataTable is kept because btnImport_Click runs on a later request
                  // and reads it under this key.
                  Session["dtt"] = GridView1.DataSource;
                  
                }
                else
                {
                    lblError.Text = "Missing Nextval";
                 }

                
               
                
            }

        }

        catch (Exception ex)
        {

            throw ex;

        }

    }

   

    /// <summary>
    /// Reads the first sheet the provider's schema reports into a DataTable. The configured
    /// connection string takes {0} as the file path and {1} as the header setting; any other
    /// extension leaves it empty. A workbook whose schema lists no tables makes Rows[0] throw, and
    /// all exceptions are rethrown.
    /// </summary>
    public DataTable FillDatasetExcel(string FilePath, string Extension, string isHDR)

    {

        try
        {


            string conStr = "";

            switch (Extension)
            {

                case ".xls": //Excel 97-03

                    conStr = ConfigurationManager.ConnectionStrings["Excel03ConString"]
                              .ConnectionString;

                    break;

                case ".xlsx": //Excel 07

                    conStr = ConfigurationManager.ConnectionStrings["Excel07ConString"]

                              .ConnectionString;

                    break;

            }


            conStr = String.Format(conStr, FilePath, isHDR);

            using (OleDbConnection connExcel = new OleDbConnection(conStr))
            {

                OleDbCommand cmdExcel = new OleDbCommand();

                OleDbDataAdapter oda = new OleDbDataAdapter();

                DataTable dt = new DataTable();

                cmdExcel.Connection = connExcel;

            

                //Getting the Excel file Sheet Name
                connExcel.Open();

                DataTable dtExcelSchema;

                dtExcelSchema = connExcel.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);

                // Only the first table in the schema is read; other sheets are ignored.
                string SheetName = dtExcelSchema.Rows[0]["TABLE_NAME"].ToString();

                connExcel.Close();
       
                //Reading Data from Excel File
                connExcel.Open();

                cmdExcel.CommandText = "SELECT * From [" + SheetName + "]";

                oda.SelectCommand = cmdExcel;

                oda.Fill(dt);

                connExcel.Close();

                // The table is also stored under "datatb", separate from the "dtt" key the import
                // reads.
                Session["datatb"] = dt;
                return dt;
            }



        }

        catch (Exception ex)
        {

            throw ex;
        }



    }


    /// <summary>
    /// Columns are read by position: 0 importer code, 1 outbound code, 2 item id, 3 item name, 4
    /// quantity, 5 landing cost, 6 sample quantity, 7 group, 8 a DD/MM/YYYY date, and 10
    /// transaction number. Column 9 is skipped, so the sheet needs at least 11 columns.
    /// </summary>
    protected void btnImport_Click(object sender, EventArgs e)
    {
        try
        {
            DataTable tb = (DataTable)Session["dtt"];
            lblMsg.Text = "";
            if (tb.Rows.Count > 0)
            {
                for (int i = 0; i < tb.Rows.Count; i++)
                {
                    // A blank sample quantity becomes "0", so it is inserted as zero and the
                    // Convert.ToDecimal below does not fail on it.
                    if (tb.Rows[i][6].ToString() == "")
                    {
                        tb.Rows[i][6] = "0";
                    }
                    ArrayList arrIntall = new ArrayList();
                    // TRNID, STATUS and TRNTYPE are fixed as '1', 'Y' and 'IO'. Every cell goes
                    // through SqlText before it is placed inside the quotes.
                    string  mastersave1 = @"INSERT INTO rinds.I_TBL_IMPTRN_OUT(TRNID,STATUS,TRNTYPE,IMPCODE,IMPOUTCODEDI,ITEM_ID,ITEM_NAME,QTY,LANDING_COST,
                       SAMPLE_QTY,GROUP_NAME,UDT,TRNNO) VALUES( '1','Y','IO',  '" + SqlText(tb.Rows[i][0]) + "','" + SqlText(tb.Rows[i][1]) +
                        "', '" + SqlText(tb.Rows[i][2]) + "','" + SqlText(tb.Rows[i][3]) + "', '" + SqlText(tb.Rows[i][4]) + "','" + SqlText(tb.Rows[i][5]) +
                        "', '" + SqlText(tb.Rows[i][6]) + "','" + SqlText(tb.Rows[i][7]) + "',  TO_DATE('" + SqlText(tb.Rows[i][8]) + "','DD/MM/YYYY'),'" + 
                        SqlText(tb.Rows[i][10]) + "')";
                
                    
                    //master
                    arrIntall.Add(mastersave1);
                    if (arrIntall.Count > 0)
                    {
                        // the row and its stock change commit together
                        string qty = tb.Rows[i][4].ToString();
                        string sampleqty = tb.Rows[i][6].ToString();
                        string landingcost = tb.Rows[i][5].ToString();

                        string sqlStr2 = "SELECT QTY,AVG_PRICE FROM rinds.I_TBL_STK WHERE TRNTYPE='NR' AND IMPCODE='" +
                                           SqlText(tb.Rows[i][0]) + "' AND ITEM_ID='" + SqlText(tb.Rows[i][2]) + "'";
                        DataSet ds2 = new DataSet();

                        clsWeb = new ClsPrgWeb("OleDb");

                        ds2 = clsWeb.DataSetOle(sqlStr2, "Cat");

                        int RowCount2 = ds2.Tables[0].Rows.Count; //getting rows count
                        // Stock falls by both the sold and the sample quantity; for example, QTY
                        // 10 and sample 2 give 12.
                        decimal issusqty = Convert.ToDecimal(qty) + Convert.ToDecimal(sampleqty);
                        if (RowCount2 > 0)
                        {

                            decimal stkqty = Convert.ToDecimal(ds2.Tables[0].Rows[0]["QTY"].ToString());
                            // Existing stock of 50 with an issue of 12 leaves 38, which is written
                            // back as QTY.
                            decimal bal = stkqty - issusqty;
                            string upqty = "update rinds.I_TBL_STK set QTY='" + bal + "' WHERE TRNTYPE='NR' AND IMPCODE='" +
                                SqlText(tb.Rows[i][0]) + "' AND ITEM_ID='" + SqlText(tb.Rows[i][2]) + "'";
                            arrIntall.Add(upqty);
                        }
                        else
                        {
                            // With no stock row yet, one is created holding the negative issue,
                            // for example -12.
                            arrIntall.Add("insert into rinds.I_TBL_STK(TRNTYPE,IMPCODE,ITEM_ID,QTY) values('NR','" + SqlText(tb.Rows[i][0]) + "','" +
                                SqlText(tb.Rows[i][2]) + "','" + -issusqty + "')");
                        }

                        clsWeb = new ClsPrgWeb("OraDb");
                        // Only the return text "commit_executed" counts as success; any other text
                        // is appended to the message shown.
                        string tst = clsWeb.ExecuteCmdList(arrIntall);
                        if (tst == "commit_executed")
                        {
                            arrIntall = new ArrayList();
                        }
                        else
                        {
                            // A failure does not stop the loop. Later rows are still attempted,
                            // and each failure replaces the message, so only the last one is
                            // shown.
                            lblMsg.Text = "There are problem here, Please check." + tst;
                                 lblMsg.ForeColor = Color.Red;
                              arrIntall = new ArrayList();
                        }
                    }

                    


                }


                // The success text appears only if no row set lblMsg during the loop.
                lblError.Text = lblMsg.Text == "" ? "Data Transaction Successfully" : "";
                GridView1.DataSource = "";
                GridView1.DataBind();
                btnImport.Visible = false;

            }
        }


        catch (Exception ex)
        {

            throw ex;
        }
       

    }

    /// <summary>
    /// Converts any value to text and doubles each single quote so it fits inside a '...' SQL
    /// literal; for example, O'Neil becomes O''Neil. Null and DBNull give an empty string.
    /// </summary>
    private static string SqlText(object value)
    {
        return Convert.ToString(value).Replace("'", "''");
    }
}
