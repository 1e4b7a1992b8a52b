// Stand-in for System.Data.OracleClient: Oracle cannot be had here, so these classes (only the
// members the site calls) hand the program's Oracle SQL on to PostgreSQL through Npgsql.
// The connection string is Npgsql's. Before a statement is sent, only what PostgreSQL's parser
// cannot take is rewritten (see OracleSql.Rewrite); rows come back as Oracle returns them.
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using Npgsql;

namespace System.Data.OracleClient
{
    public sealed class OracleConnection : IDisposable
    {
        internal readonly NpgsqlConnection Inner;

        public OracleConnection(string connectionString)
        {
            Inner = new NpgsqlConnection(connectionString);
        }

        public void Open() { Inner.Open(); }

        public void Close() { Inner.Close(); }

        public void Dispose() { Inner.Dispose(); }

        public OracleTransaction BeginTransaction()
        {
            return new OracleTransaction(Inner.BeginTransaction());
        }
    }

    public sealed class OracleTransaction
    {
        internal readonly NpgsqlTransaction Inner;

        internal OracleTransaction(NpgsqlTransaction inner) { Inner = inner; }

        public void Commit() { Inner.Commit(); }

        public void Rollback() { Inner.Rollback(); }
    }

    public sealed class OracleParameterCollection
    {
        private readonly NpgsqlParameterCollection inner;

        internal OracleParameterCollection(NpgsqlParameterCollection inner) { this.inner = inner; }

        /// <summary>
        /// Returns nothing here, while System.Data.OracleClient's AddWithValue returns the
        /// OracleParameter it adds.
        /// </summary>
        public void AddWithValue(string parameterName, object value)
        {
            inner.AddWithValue(parameterName, value);
        }
    }

    public sealed class OracleCommand
    {
        internal readonly NpgsqlCommand Inner;

        public OracleCommand(string commandText, OracleConnection connection)
        {
            Inner = new NpgsqlCommand(OracleSql.Rewrite(commandText), connection.Inner);
            Parameters = new OracleParameterCollection(Inner.Parameters);
        }

        public OracleParameterCollection Parameters { get; private set; }

        /// <summary>
        /// The Transaction property can only be written in this stub; the library's property can
        /// also be read.
        /// </summary>
        public OracleTransaction Transaction
        {
            set { Inner.Transaction = value.Inner; }
        }

        public int ExecuteNonQuery() { return Inner.ExecuteNonQuery(); }
    }

    public sealed class OracleDataAdapter
    {
        public OracleCommand SelectCommand { get; set; }

        public int Fill(DataTable dataTable)
        {
            int rows;
            using (NpgsqlDataAdapter adapter = new NpgsqlDataAdapter(SelectCommand.Inner))
                rows = adapter.Fill(dataTable);
            OracleSql.AsOracleReturnsIt(dataTable);
            return rows;
        }
    }

    internal static class OracleSql
    {
        private static readonly Regex NextVal = new Regex(@"\b([A-Za-z_][\w$]*(?:\.[A-Za-z_][\w$]*)?)\.NEXTVAL\b", RegexOptions.IgnoreCase);
        private static readonly Regex SysDate = new Regex(@"\bSYSDATE\b", RegexOptions.IgnoreCase);
        private static readonly Regex UpdateAlias = new Regex(@"^\s*UPDATE\s+[\w$.]+\s+(?!SET\b)([A-Za-z_]\w*)\s+SET\b", RegexOptions.IgnoreCase);
        private static readonly Regex FromParen = new Regex(@"\bFROM\s*\(", RegexOptions.IgnoreCase);
        private static readonly Regex AliasFollows = new Regex(@"^\s*(?!(?:WHERE|ORDER|GROUP|HAVING|UNION|MINUS|INTERSECT|CONNECT|START)\b)[A-Za-z_]", RegexOptions.IgnoreCase);

        // Oracle SQL -> PostgreSQL, outside string literals only.
        public static string Rewrite(string sql)
        {
            StringBuilder code = new StringBuilder();
            System.Collections.Generic.List<string> literals = new System.Collections.Generic.List<string>();
            for (int i = 0; i < sql.Length; i++)
            {
                if (sql[i] != '\'') { code.Append(sql[i]); continue; }
                int start = i++;
                while (i < sql.Length && !(sql[i] == '\'' && (i + 1 >= sql.Length || sql[i + 1] != '\''))) i += sql[i] == '\'' ? 2 : 1;
                string literal = sql.Substring(start, Math.Min(i, sql.Length - 1) - start + 1);
                // Oracle's empty string is NULL.
                code.Append('\u0001').Append(literals.Count).Append('\u0002');
                literals.Add(literal == "''" ? "NULL" : literal);
            }
            string text = code.ToString();
            // The library sends command text unchanged; here, outside literals, name.NEXTVAL
            // becomes nextval('name'), so ORD_SEQ.NEXTVAL turns into nextval('ORD_SEQ'), and
            // SYSDATE becomes LOCALTIMESTAMP.
            text = NextVal.Replace(text, "nextval('$1')");
            text = SysDate.Replace(text, "LOCALTIMESTAMP");
            Match update = UpdateAlias.Match(text);
            if (update.Success)
                text = Regex.Replace(text, @"\b" + update.Groups[1].Value + @"\.(?=[A-Za-z_]\w*\s*=)", "", RegexOptions.IgnoreCase);
            text = AliasDerivedTables(text);
            return Regex.Replace(text, "\u0001(\\d+)\u0002", m => literals[int.Parse(m.Groups[1].Value)]);
        }

        private static string AliasDerivedTables(string text)
        {
            int n = 0;
            for (Match m = FromParen.Match(text); m.Success; m = FromParen.Match(text, m.Index + 1))
            {
                int depth = 0, close = -1;
                for (int i = m.Index + m.Length - 1; i < text.Length && close < 0; i++)
                {
                    if (text[i] == '(') depth++;
                    else if (text[i] == ')' && --depth == 0) close = i;
                }
                if (close > 0 && !AliasFollows.IsMatch(text.Substring(close + 1)))
                    text = text.Insert(close + 1, " sq" + (++n));
            }
            return text;
        }

        // Column names upper case, numbers without trailing zeros, as Oracle's NUMBER reads.
        public static void AsOracleReturnsIt(DataTable table)
        {
            foreach (DataColumn column in table.Columns)
            {
                column.ColumnName = column.ColumnName.ToUpperInvariant();
                if (column.DataType != typeof(decimal)) continue;
                foreach (DataRow row in table.Rows)
                    if (row[column] != DBNull.Value) row[column] = (decimal)row[column] / 1.000000000000000000000000000000000m;
            }
            table.AcceptChanges();
        }
    }
}
