// Stands in for the outside DB library (Jet/OleDb layer): the named command parameters of Dial.Data.OleDatabases,
// bound by DBI.DBInterface to the [Name:] markers of the SQL.
using System;
using System.Collections.Generic;
using System.Data.OleDb;

namespace Dial.Data.OleDatabases
{
    public class OleDatabaseCommandParameter
    {
        public OleDatabaseCommandParameter(string name, OleDbType type, object value)
        {
            Name = name;
            // Like OleDb, a date parameter given as text is converted to a date.
            Value = (type == OleDbType.Date || type == OleDbType.DBTimeStamp) && value is string text ? Convert.ToDateTime(text) : value;
        }

        public string Name { get; }

        public object Value { get; }
    }

    public class OleDatabaseCommandParameterCollection<T> : List<T>
    {
    }
}
