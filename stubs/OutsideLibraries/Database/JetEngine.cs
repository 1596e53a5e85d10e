// Stands in for the outside DB library (Jet/OleDb layer): JRO.JetEngine, which compacted an Access file;
// here the SQLite file is compacted into the new file by VACUUM INTO.
using System.Text.RegularExpressions;
using DBI;
using Mono.Data.Sqlite;

namespace JRO
{
    public class JetEngine
    {
        /// <summary>Takes Jet connection strings ("Data Source=path;…") or plain paths; the destination must not exist.</summary>
        public void CompactDatabase(string sourceConnection, string destConnection)
        {
            using (var connection = DBInterface.Connect(PathOf(sourceConnection), false))
            {
                connection.Open();
                using (var command = new SqliteCommand("VACUUM INTO @destination", connection))
                {
                    command.Parameters.Add(new SqliteParameter("@destination", DBInterface.FilePath(PathOf(destConnection))));
                    command.ExecuteNonQuery();
                }
            }
        }

        private static string PathOf(string connection) => Regex.Match(connection, @"Data Source=([^;]*)", RegexOptions.IgnoreCase) is var m && m.Success ? m.Groups[1].Value : connection;
    }
}
