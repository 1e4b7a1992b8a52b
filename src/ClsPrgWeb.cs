using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Data.OracleClient;
using System.Web;

/// <summary>
/// Database access for every page: reads through DataSetOle, writes through ExecuteCmdList,
/// on the web.config connection string named by the constructor ("OleDb" or "OraDb").
/// </summary>
public class ClsPrgWeb
{
    private readonly string conString;

    /// <summary>
    /// No connection string is set here; every caller replaces this instance with one built from a
    /// web.config name before it runs a query.
    /// </summary>
    public ClsPrgWeb()
    {
    }

    public ClsPrgWeb(string name)
    {
        // ConnectionStrings[name] is null for a name missing from web.config, so an unknown name
        // throws a NullReferenceException here.
        conString = ConfigurationManager.ConnectionStrings[name].ConnectionString;
    }

    /// Page methods skip Page_Load's sign-in check, so each one calls this first: no signed-in session, no answer.
    public static void CheckSignedIn()
    {
        object user = HttpContext.Current.Session["username"];
        if (user == null || user.ToString() == "Null" || user.ToString() == "")
            throw new HttpException(401, "Please sign in");
    }

    /// values, when given, are bound in order to :p0, :p1, ... in sql.
    public DataSet DataSetOle(string sql, string table, params string[] values)
    {
        DataSet ds = new DataSet();
        DataTable dt = new DataTable(table);
        using (OracleConnection conn = new OracleConnection(conString))
        {
            conn.Open();
            OracleDataAdapter sda = new OracleDataAdapter();
            sda.SelectCommand = new OracleCommand(sql, conn);
            // Parameter names are positional: values[0] binds to :p0, values[1] to :p1, so the
            // order of values must follow the placeholders.
            for (int i = 0; i < values.Length; i++)
                sda.SelectCommand.Parameters.AddWithValue("p" + i, values[i]);
            sda.Fill(dt);
        }
        ds.Tables.Add(dt);
        return ds;
    }

    public string ExecuteCmdList(ArrayList sqlList)
    {
        using (OracleConnection conn = new OracleConnection(conString))
        {
            conn.Open();
            // Every statement in the list shares one transaction. Any failure rolls back the whole
            // list and returns the error text instead of throwing, so callers compare the result
            // with "commit_executed".
            OracleTransaction tran = conn.BeginTransaction();
            try
            {
                foreach (object sql in sqlList)
                {
                    OracleCommand cmd = new OracleCommand(sql.ToString(), conn);
                    cmd.Transaction = tran;
                    cmd.ExecuteNonQuery();
                }
                tran.Commit();
                return "commit_executed";
            }
            catch (Exception ex)
            {
                tran.Rollback();
                return ex.Message;
            }
        }
    }
}
