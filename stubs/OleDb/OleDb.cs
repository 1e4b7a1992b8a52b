// Stand-in for System.Data.OleDb with the Excel OLE DB provider: Mono's System.Data.OleDb throws
// NotImplementedException and the provider is Windows-only. Only the members ExcelUploadImpDist
// calls, reading the workbook named by the connection string's Data Source with ExcelDataReader.
// Compiled into the site's assembly, these types take precedence over Mono's (warning CS0436).
using System.Data;
using System.IO;
using System.Text.RegularExpressions;
using ExcelDataReader;

namespace System.Data.OleDb
{
    public static class OleDbSchemaGuid
    {
        public static readonly Guid Tables = new Guid("c8b52229-5cf3-11ce-ade5-00aa0044773d");
    }

    public sealed class OleDbConnection : IDisposable
    {
        private readonly string file;
        internal readonly bool Header;

        public OleDbConnection(string connectionString)
        {
            file = Regex.Match(connectionString, @"Data Source=([^;]*)", RegexOptions.IgnoreCase).Groups[1].Value;
            Header = !Regex.IsMatch(connectionString, @"HDR=No", RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Open does nothing in this stub, unlike System.Data.OleDb, where it opens the connection;
        /// here each Read reopens the workbook file.
        /// </summary>
        public void Open() { }

        public void Close() { }

        public void Dispose() { }

        internal IExcelDataReader Read()
        {
            return ExcelReaderFactory.CreateReader(File.OpenRead(file));
        }

        /// The workbook's sheets as OLE DB names them: "Name$".
        public DataTable GetOleDbSchemaTable(Guid schema, object[] restrictions)
        {
            // This stub ignores schema and restrictions and always lists every sheet, whereas
            // System.Data.OleDb filters by them.
            DataTable tables = new DataTable();
            tables.Columns.Add("TABLE_NAME");
            using (IExcelDataReader reader = Read())
                do tables.Rows.Add(reader.Name + "$"); while (reader.NextResult());
            return tables;
        }
    }

    public sealed class OleDbCommand
    {
        public OleDbConnection Connection { get; set; }
        public string CommandText { get; set; }
    }

    public sealed class OleDbDataAdapter
    {
        public OleDbCommand SelectCommand { get; set; }

        /// Runs "SELECT * From [Sheet$]": the sheet's rows, the first one naming the columns when HDR=Yes (else F1, F2, ...).
        public int Fill(DataTable dataTable)
        {
            string sheet = Regex.Match(SelectCommand.CommandText, @"\[(.*)\$\]").Groups[1].Value;
            bool header = SelectCommand.Connection.Header;
            using (IExcelDataReader reader = SelectCommand.Connection.Read())
            {
                while (reader.Name != sheet && reader.NextResult()) { }
                while (reader.Read())
                {
                    while (dataTable.Columns.Count < reader.FieldCount)
                    {
                        object name = header ? reader.GetValue(dataTable.Columns.Count) : null;
                        dataTable.Columns.Add(name == null ? "F" + (dataTable.Columns.Count + 1) : name.ToString());
                    }
                    if (header) { header = false; continue; }
                    DataRow row = dataTable.NewRow();
                    for (int i = 0; i < reader.FieldCount; i++)
                        row[i] = reader.GetValue(i) == null ? (object)DBNull.Value : Convert.ToString(reader.GetValue(i), Globalization.CultureInfo.InvariantCulture);
                    dataTable.Rows.Add(row);
                }
            }
            return dataTable.Rows.Count;
        }
    }
}
