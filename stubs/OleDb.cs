// Stand-in for the Microsoft Access engine behind System.Data.OleDb, compiled into the program
// only away from Windows (Mono has no OleDb, and the Access engine runs on Windows alone). It
// holds just the members that the program calls and hands storage and SQL to SQLite: the
// "Data Source" file is a SQLite database, and main.mnm is its empty template. Besides plain SQL
// it carries out the Access forms that the program sends: SELECT TOP n, and SELECT * INTO /
// INSERT INTO ... SELECT * FROM a delimited text file through the Text driver.
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace System.Data.OleDb
{
    public enum OleDbType
    {
        Integer = 3,
        VarWChar = 202
    }

    public class OleDbParameter
    {
        public string ParameterName { get; set; }
        public string SourceColumn { get; set; }
        public OleDbType OleDbType { get; set; }
        public object Value { get; set; }
    }

    public class OleDbParameterCollection : List<OleDbParameter>
    {
    }

    public class OleDbConnection
    {
        private SqliteConnection sqlite;

        public string ConnectionString { get; set; }

        public ConnectionState State
        {
            get { return sqlite == null ? ConnectionState.Closed : sqlite.State; }
        }

        internal SqliteConnection Sqlite
        {
            get
            {
                if (sqlite == null)
                    throw new InvalidOperationException("The connection is not open.");
                return sqlite;
            }
        }

        public void Open()
        {
            DbConnectionStringBuilder access = new DbConnectionStringBuilder { ConnectionString = ConnectionString };
            // SQLite opens the file itself, so the program's Windows separators are mapped here.
            // Without pooling, Close lets go of the file, so a template copied over it is read anew.
            SqliteConnectionStringBuilder builder = new SqliteConnectionStringBuilder
            {
                DataSource = ((string)access["Data Source"]).Replace('\\', Path.DirectorySeparatorChar),
                Mode = SqliteOpenMode.ReadWrite,
                Pooling = false
            };
            sqlite = new SqliteConnection(builder.ToString());
            sqlite.Open();
        }

        public void Close()
        {
            if (sqlite != null)
                sqlite.Dispose();
            sqlite = null;
        }

        /// <summary>
        /// The "Tables" collection: TABLE_CATALOG, TABLE_SCHEMA, TABLE_NAME and TABLE_TYPE, each
        /// restriction that is not null keeping only the rows that equal it.
        /// </summary>
        public DataTable GetSchema(string collectionName, string[] restrictionValues)
        {
            if (!string.Equals(collectionName, "Tables", StringComparison.OrdinalIgnoreCase))
                throw new NotSupportedException(collectionName);
            DataTable tables = new DataTable("Tables");
            foreach (string column in new[] { "TABLE_CATALOG", "TABLE_SCHEMA", "TABLE_NAME", "TABLE_TYPE" })
                tables.Columns.Add(column);
            using (SqliteCommand cmd = Sqlite.CreateCommand())
            {
                cmd.CommandText = "SELECT name FROM sqlite_master WHERE type = 'table' AND name NOT LIKE 'sqlite%' ORDER BY name";
                using (SqliteDataReader reader = cmd.ExecuteReader())
                    while (reader.Read())
                    {
                        object[] row = { null, null, reader.GetString(0), "TABLE" };
                        bool kept = true;
                        for (int i = 0; i < restrictionValues.Length && i < row.Length; i++)
                            kept &= restrictionValues[i] == null || restrictionValues[i].Equals(row[i]);
                        if (kept)
                            tables.Rows.Add(row);
                    }
            }
            return tables;
        }
    }

    public class OleDbCommand
    {
        private static readonly Regex TopForm = new Regex(@"^\s*SELECT\s+TOP\s+(\d+)\s+(.*?)[\s;]*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex TextImport = new Regex(
            @"^\s*(?:(?<create>SELECT\s+\*\s+INTO)\s+(?<table>\S+)|INSERT\s+INTO\s+(?<table>\S+)\s+SELECT\s+\*)\s+FROM\s+" +
            @"\[Text;[^\]]*?Database=(?<folder>[^;\]]*)[^\]]*\]\.\[(?<file>[^\]]+)\]\s*;?\s*$", RegexOptions.IgnoreCase);

        private readonly OleDbParameterCollection parameters = new OleDbParameterCollection();

        public OleDbConnection Connection { get; set; }
        public string CommandText { get; set; }

        public OleDbParameterCollection Parameters
        {
            get { return parameters; }
        }

        public int ExecuteNonQuery()
        {
            Match import = TextImport.Match(CommandText);
            if (import.Success)
                return ImportText(import.Groups["table"].Value, import.Groups["folder"].Value, import.Groups["file"].Value,
                                  import.Groups["create"].Success);
            using (SqliteCommand cmd = Prepare())
                return cmd.ExecuteNonQuery();
        }

        public object ExecuteScalar()
        {
            using (SqliteCommand cmd = Prepare())
                return AccessValue(cmd.ExecuteScalar());
        }

        /// <summary>Each execution makes and disposes its own SQLite command: nothing is held here.</summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// The SQLite command for CommandText. As OleDb does, each placeholder takes the next
        /// parameter in the order they were added, whatever its name, with its value in its type.
        /// </summary>
        internal SqliteCommand Prepare()
        {
            SqliteCommand cmd = Connection.Sqlite.CreateCommand();
            string sql = CommandText;
            Match top = TopForm.Match(sql);
            if (top.Success)
                sql = "SELECT " + top.Groups[2].Value + " LIMIT " + top.Groups[1].Value;
            int next = 0;
            cmd.CommandText = Regex.Replace(sql, @"@\w+", placeholder =>
            {
                OleDbParameter p = parameters[next];
                string name = "@p" + next++;
                object value = p.Value == null || p.Value is DBNull ? DBNull.Value
                    : p.OleDbType == OleDbType.Integer ? (object)Convert.ToInt32(p.Value) : Convert.ToString(p.Value);
                cmd.Parameters.AddWithValue(name, value);
                return name;
            });
            return cmd;
        }

        /// <summary>Access has no 64-bit integer: SQLite's integers come back as Int32.</summary>
        internal static object AccessValue(object value)
        {
            return value is long ? Convert.ToInt32(value) : value;
        }

        /// <summary>
        /// The Text driver: the file's first line names the columns, each other line is a row,
        /// split on the delimiter that schema.ini in the same folder gives the file (a comma when
        /// none). SELECT INTO creates the table first, its columns NUMERIC so that numbers are
        /// stored as numbers and other text as text, as the driver's type guess does; INSERT INTO
        /// appends to it.
        /// </summary>
        private int ImportText(string table, string folder, string file, bool create)
        {
            char delimiter = Delimiter(folder, file);
            int rows = 0;
            SqliteCommand insert = null;
            using (SqliteTransaction transaction = Connection.Sqlite.BeginTransaction())
            {
                foreach (string line in File.ReadLines(Path.Combine(folder, file)))
                {
                    if (line.Trim().Length == 0)
                        continue;
                    string[] fields = line.Split(delimiter);
                    if (insert == null)
                    {
                        insert = Connection.Sqlite.CreateCommand();
                        string columns = "", values = "";
                        for (int i = 0; i < fields.Length; i++)
                        {
                            string name = fields[i].Trim().Length > 0 ? fields[i].Trim() : "F" + (i + 1);
                            columns += (i > 0 ? "," : "") + "\"" + name.Replace("\"", "\"\"") + "\" NUMERIC";
                            values += (i > 0 ? "," : "") + "@p" + i;
                            insert.Parameters.Add(new SqliteParameter("@p" + i, DBNull.Value));
                        }
                        if (create)
                            using (SqliteCommand cmd = Connection.Sqlite.CreateCommand())
                            {
                                cmd.CommandText = "CREATE TABLE " + table + " (" + columns + ")";
                                cmd.ExecuteNonQuery();
                            }
                        insert.CommandText = "INSERT INTO " + table + " VALUES (" + values + ")";
                        continue;
                    }
                    for (int i = 0; i < insert.Parameters.Count; i++)
                        insert.Parameters[i].Value = i < fields.Length && fields[i].Trim().Length > 0 ? (object)fields[i].Trim() : DBNull.Value;
                    rows += insert.ExecuteNonQuery();
                }
                transaction.Commit();
            }
            if (insert != null)
                insert.Dispose();
            return rows;
        }

        private static char Delimiter(string folder, string file)
        {
            string schema = Path.Combine(folder, "schema.ini");
            bool inSection = false;
            if (File.Exists(schema))
                foreach (string line in File.ReadLines(schema))
                {
                    string entry = line.Trim();
                    Match format = Regex.Match(entry, @"^Format\s*=\s*Delimited\((.)\)$", RegexOptions.IgnoreCase);
                    if (entry.StartsWith("["))
                        inSection = string.Equals(entry, "[" + file + "]", StringComparison.OrdinalIgnoreCase);
                    else if (inSection && format.Success)
                        return format.Groups[1].Value[0];
                }
            return ',';
        }
    }

    public class OleDbDataAdapter
    {
        private readonly OleDbCommand command;

        public OleDbDataAdapter(OleDbCommand selectCommand)
        {
            command = selectCommand;
        }

        /// <summary>
        /// Adds the rows to the named table, creating it and any missing column. A closed
        /// connection is opened for the call and closed again.
        /// </summary>
        public int Fill(DataSet dataSet, string srcTable)
        {
            bool wasClosed = command.Connection.State == ConnectionState.Closed;
            if (wasClosed)
                command.Connection.Open();
            try
            {
                DataTable table = dataSet.Tables[srcTable] ?? dataSet.Tables.Add(srcTable);
                int rows = 0;
                using (SqliteCommand cmd = command.Prepare())
                using (SqliteDataReader reader = cmd.ExecuteReader())
                {
                    for (int i = 0; i < reader.FieldCount; i++)
                        if (!table.Columns.Contains(reader.GetName(i)))
                            table.Columns.Add(reader.GetName(i), typeof(object));
                    for (; reader.Read(); rows++)
                    {
                        DataRow row = table.NewRow();
                        for (int i = 0; i < reader.FieldCount; i++)
                            row[reader.GetName(i)] = OleDbCommand.AccessValue(reader.GetValue(i));
                        table.Rows.Add(row);
                    }
                }
                return rows;
            }
            finally
            {
                if (wasClosed)
                    command.Connection.Close();
            }
        }
    }
}
