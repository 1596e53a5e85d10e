// Stands in for the outside DB library (Jet/OleDb layer): DBI.DBInterface, the database interface behind DBA,
// here over SQLite (Mono.Data.Sqlite). It takes the Jet SQL as the code gives it and translates the forms SQLite lacks.
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Dial.Data.OleDatabases;
using Mono.Data.Sqlite;

namespace DBI
{
    public class DBInterface
    {
        private readonly SqliteConnection _connection;
        private SqliteTransaction _transaction;

        static DBInterface()
        {
            SqliteFunction.RegisterFunction(typeof(JetLeft));
            SqliteFunction.RegisterFunction(typeof(JetStrComp));
            SqliteFunction.RegisterFunction(typeof(JetFirst));
        }

        public DBInterface(string dbPath)
        {
            DatabasePath = dbPath;
            _connection = Connect(dbPath, false);
            Connection = new JetConnection(_connection);
        }

        public string DatabasePath { get; }

        /// <summary>The connection as Jet's OleDbConnection showed it (GetSchema takes Jet's restriction order).</summary>
        public DbConnection Connection { get; }

        public ConnectionState State => _connection.State;

        // The code gives Windows paths; the SQLite library opens the file itself, so they are turned into this system's form.
        internal static string FilePath(string path) => path.Replace('\\', Path.DirectorySeparatorChar);

        /// <summary>A connection to the file; like Jet, a missing file fails to open unless it is to be created.</summary>
        internal static SqliteConnection Connect(string path, bool create) => new SqliteConnection("Data Source=" + FilePath(path) + (create ? "" : ";FailIfMissing=True"));

        /// <summary>Makes a new database file from an SQLite script (the schema).</summary>
        public static void CreateDatabase(string path, string sqlScript)
        {
            using (var connection = Connect(path, true))
            {
                connection.Open();
                using (var transaction = connection.BeginTransaction())
                using (var command = new SqliteCommand(sqlScript, connection, transaction))
                {
                    command.ExecuteNonQuery();
                    transaction.Commit();
                }
            }
        }

        public void OpenDBConnection()
        {
            if (_connection.State != ConnectionState.Open)
                _connection.Open();
        }

        public void CloseDBConnection()
        {
            _transaction = null;
            _connection.Close();
        }

        /// <summary>One transaction at a time: a second Begin joins the open one.</summary>
        public void BeginTransaction()
        {
            if (_transaction == null)
                _transaction = _connection.BeginTransaction();
        }

        public void EndTransaction()
        {
            _transaction?.Commit();
            _transaction = null;
        }

        public void RollBackTransaction()
        {
            _transaction?.Rollback();
            _transaction = null;
        }

        // The transaction flag asked Jet to run inside the open transaction; every command here takes part in it anyway.
        public DataTable ExecuteDBQuery(string sql, OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameters, bool transaction) => Query(Command(JetSql.Translate(sql), parameters));

        public int ExecuteDBNonQuery(string sql, OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameters, bool transaction)
        {
            using (var command = Command(JetSql.Translate(sql), parameters))
                return command.ExecuteNonQuery();
        }

        public DataTable ExecuteDBQueryRaw(string sql, bool transaction) => Query(Command(sql, null));

        public int ExecuteDBNonQueryRaw(string sql, bool transaction)
        {
            using (var command = Command(sql, null))
                return command.ExecuteNonQuery();
        }

        private SqliteCommand Command(string sql, OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter> parameters)
        {
            var command = new SqliteCommand(sql, _connection, _transaction);
            foreach (var parameter in parameters ?? Enumerable.Empty<OleDatabaseCommandParameter>())
            {
                string name = "@" + parameter.Name.Trim('[', ']', ':').ToLowerInvariant();
                // An enum or a char goes in as its number, as OleDb converted it for an Integer parameter.
                if (!command.Parameters.Contains(name))
                    command.Parameters.Add(new SqliteParameter(name, parameter.Value is Enum || parameter.Value is char ? Convert.ToInt32(parameter.Value) : parameter.Value ?? DBNull.Value));
            }
            return command;
        }

        /// <summary>
        /// Reads the result as Jet did: a column that stands twice (SELECT * over a join) is named Table.Column;
        /// expression columns (no declared type) are typed object. SQLite names a column that a parenthesised join
        /// holds twice Column:1; Jet names it Column.
        /// </summary>
        private static DataTable Query(SqliteCommand command)
        {
            using (command)
            using (var reader = command.ExecuteReader())
            {
                var table = new DataTable();
                var names = Enumerable.Range(0, reader.FieldCount).Select(i => Regex.Replace(reader.GetName(i), @":\d+$", "")).ToList();
                var schema = names.Distinct(StringComparer.OrdinalIgnoreCase).Count() < names.Count ? reader.GetSchemaTable() : null;
                for (int i = 0; i < names.Count; i++)
                    table.Columns.Add(names.Count(n => string.Equals(n, names[i], StringComparison.OrdinalIgnoreCase)) > 1 ? schema.Rows[i]["BaseTableName"] + "." + names[i] : names[i],
                        reader.GetDataTypeName(i) == "" ? typeof(object) : reader.GetFieldType(i));
                var values = new object[names.Count];
                while (reader.Read())
                {
                    reader.GetValues(values);
                    table.Rows.Add(values);
                }
                return table;
            }
        }
    }

    /// <summary>The Jet SQL forms that SQLite lacks, rewritten; all else passes unchanged.</summary>
    internal static class JetSql
    {
        private const RegexOptions Options = RegexOptions.IgnoreCase | RegexOptions.Singleline;

        internal static string Translate(string sql)
        {
            // '…' stays; "…" is a string literal in Jet; [Name:] is a parameter marker, bound by name whatever its case.
            sql = Regex.Replace(sql.Trim().TrimEnd(';'), @"'[^']*'|""((?:[^""]|"""")*)""|\[(\w+):\]", m =>
                m.Value[0] == '\'' ? m.Value : m.Value[0] == '"' ? "'" + m.Groups[1].Value.Replace("\"\"", "\"").Replace("'", "''") + "'" : "@" + m.Groups[2].Value.ToLowerInvariant());
            if (Regex.IsMatch(sql, @"^ALTER\s+TABLE\s+\S+\s+ALTER\s+COLUMN", Options))
                return "SELECT 0 WHERE 0"; // SQLite keeps any length in a column: nothing to change
            if (Regex.IsMatch(sql, @"^(CREATE|ALTER)\s+TABLE", Options))
            {
                sql = Regex.Replace(sql, @"\bLong\b", "INT", Options);
                sql = Regex.Replace(sql, @"\b(Text|VarChar)(\(\d+\))?(?!\w)", "TEXT COLLATE NOCASE", Options);
                sql = Regex.Replace(sql, @"\bCOUNTER\b", "INTEGER PRIMARY KEY AUTOINCREMENT", Options);
                var add = Regex.Match(sql, @"^ALTER\s+TABLE\s+(\S+)\s+ADD\s+(?:COLUMN\s+)?(.*)$", Options);
                if (add.Success)
                    sql = string.Join(";", add.Groups[2].Value.Split(',').Select(column => "ALTER TABLE " + add.Groups[1].Value + " ADD COLUMN " + column.Trim()));
            }
            var top = Regex.Match(sql, @"^SELECT\s+(DISTINCT\s+)?TOP\s+(\d+)\s", Options);
            if (top.Success)
                sql = "SELECT " + top.Groups[1].Value + sql.Substring(top.Length) + " LIMIT " + top.Groups[2].Value;
            var delete = Regex.Match(sql, @"^DELETE\s+(?:DISTINCTROW\s+)?(?:(\w+)\.)?\*\s+FROM\s+(.*)$", Options);
            if (delete.Success)
                sql = delete.Groups[1].Success && Regex.IsMatch(delete.Groups[2].Value, @"\bJOIN\b", Options)
                    ? "DELETE FROM " + delete.Groups[1].Value + " WHERE rowid IN (SELECT " + delete.Groups[1].Value + ".rowid FROM " + delete.Groups[2].Value + ")"
                    : "DELETE FROM " + delete.Groups[2].Value;
            sql = Regex.Replace(sql, @"\bLeft\(", "JetLeft(", Options); // LEFT is a join keyword in SQLite
            return Regex.Replace(sql, @"\bMSysObjects\b", "(SELECT name AS Name, 1 AS Type, 0 AS Flags FROM sqlite_master WHERE type = 'table' AND name NOT LIKE 'sqlite%')", Options);
        }
    }

    [SqliteFunction(Name = "JetLeft", Arguments = 2, FuncType = FunctionType.Scalar)]
    internal class JetLeft : SqliteFunction
    {
        public override object Invoke(object[] args) => args[0] is string s ? s.Substring(0, Math.Min(s.Length, Convert.ToInt32(args[1]))) : args[0];
    }

    /// <summary>Jet's StrComp(a, b, mode): -1, 0 or 1; mode 0 compares binary, else ignoring case; Null when a side is Null.</summary>
    [SqliteFunction(Name = "StrComp", Arguments = 3, FuncType = FunctionType.Scalar)]
    internal class JetStrComp : SqliteFunction
    {
        public override object Invoke(object[] args) => args[0] is DBNull || args[1] is DBNull ? (object)DBNull.Value
            : Math.Sign(Convert.ToInt32(args[2]) == 0 ? string.CompareOrdinal(args[0].ToString(), args[1].ToString()) : string.Compare(args[0].ToString(), args[1].ToString(), StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>Jet's First(x): the value of the first row of the group.</summary>
    [SqliteFunction(Name = "First", Arguments = 1, FuncType = FunctionType.Aggregate)]
    internal class JetFirst : SqliteFunction
    {
        public override void Step(object[] args, int stepNumber, ref object contextData)
        {
            if (stepNumber == 1)
                contextData = args[0];
        }

        public override object Final(object contextData) => contextData;
    }

    /// <summary>The SQLite connection as Jet's OleDbConnection offered it to the code: GetSchema takes Jet's restriction order.</summary>
    internal class JetConnection : DbConnection
    {
        private readonly SqliteConnection _inner;

        internal JetConnection(SqliteConnection inner) => _inner = inner;

        public override string ConnectionString { get => _inner.ConnectionString; set => _inner.ConnectionString = value; }
        public override string Database => _inner.Database;
        public override string DataSource => _inner.DataSource;
        public override string ServerVersion => _inner.ServerVersion;
        public override ConnectionState State => _inner.State;
        public override void ChangeDatabase(string databaseName) => _inner.ChangeDatabase(databaseName);
        public override void Open() => _inner.Open();
        public override void Close() => _inner.Close();
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => _inner.BeginTransaction(isolationLevel);
        protected override DbCommand CreateDbCommand() => _inner.CreateCommand();

        // Jet: catalog, schema, index name, type, table name; SQLite: catalog, schema, table name, index name.
        public override DataTable GetSchema(string collectionName, string[] restrictionValues) =>
            _inner.GetSchema(collectionName, collectionName == "Indexes" ? new[] { restrictionValues[0], restrictionValues[1], restrictionValues[4], restrictionValues[2] } : restrictionValues);
    }
}
