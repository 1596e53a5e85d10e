// Stands in for the outside DB library (Jet/OleDb layer): DBStructureComparer, which compared the structure of the
// template database with a product database and added what the product lacked; here both are SQLite files.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using DBI;
using Mono.Data.Sqlite;

namespace DBStructureComparer
{
    [Flags]
    public enum CompareResult
    {
        /// <summary>The product has every table and column of the template (after the changes, when they were applied).</summary>
        DBStructureEqual = 1,
        TablesMissing = 2,
        ColumnsMissing = 4
    }

    public class DBStructureCompare
    {
        /// <summary>Compares the template's tables and columns with the product's; applyChanges adds the missing ones to the product.</summary>
        public CompareResult Compare(string templatePath, string templatePassword, string productPath, string productPassword, bool applyChanges)
        {
            var result = (CompareResult)0;
            using (var template = DBInterface.Connect(templatePath, false))
            using (var product = DBInterface.Connect(productPath, false))
            {
                template.Open();
                product.Open();
                var productTables = Tables(product);
                foreach (var table in Tables(template))
                {
                    if (!productTables.ContainsKey(table.Key))
                    {
                        result |= CompareResult.TablesMissing;
                        if (applyChanges)
                            Execute(product, table.Value);
                        continue;
                    }
                    var productColumns = Columns(product, table.Key);
                    foreach (var column in Columns(template, table.Key).Where(c => !productColumns.Contains(c, StringComparer.OrdinalIgnoreCase)))
                    {
                        result |= CompareResult.ColumnsMissing;
                        if (applyChanges)
                            Execute(product, "ALTER TABLE [" + table.Key + "] ADD COLUMN " + Definition(table.Value, column));
                    }
                }
            }
            return result == 0 || applyChanges ? result | CompareResult.DBStructureEqual : result;
        }

        /// <summary>The column's definition in the template's CREATE TABLE (split at the commas outside parentheses).</summary>
        private static string Definition(string createTable, string column)
        {
            int start = createTable.IndexOf('(') + 1;
            return Regex.Split(createTable.Substring(start, createTable.LastIndexOf(')') - start), @",(?![^(]*\))")
                .First(definition => Regex.Match(definition, @"^\s*[\[""`]?(\w+)").Groups[1].Value.Equals(column, StringComparison.OrdinalIgnoreCase));
        }

        private static Dictionary<string, string> Tables(SqliteConnection connection) =>
            Query(connection, "SELECT name, sql FROM sqlite_master WHERE type = 'table' AND name NOT LIKE 'sqlite%'").Rows.Cast<DataRow>()
                .ToDictionary(row => (string)row[0], row => (string)row[1], StringComparer.OrdinalIgnoreCase);

        private static List<string> Columns(SqliteConnection connection, string table) =>
            Query(connection, "PRAGMA table_info([" + table + "])").Rows.Cast<DataRow>().Select(row => (string)row["name"]).ToList();

        private static DataTable Query(SqliteConnection connection, string sql)
        {
            var table = new DataTable();
            using (var command = new SqliteCommand(sql, connection))
            using (var reader = command.ExecuteReader())
                table.Load(reader);
            return table;
        }

        private static void Execute(SqliteConnection connection, string sql)
        {
            using (var command = new SqliteCommand(sql, connection))
                command.ExecuteNonQuery();
        }
    }
}
