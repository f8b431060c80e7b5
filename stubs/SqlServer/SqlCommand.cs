// Stand-in for Microsoft.Data.SqlClient.SqlCommand: runs the T-SQL text on SQLite, rewriting what
// SQLite does not parse (TOP n, WITH (NOLOCK), isnull).
using System.Data;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace Microsoft.Data.SqlClient
{
    public class SqlCommand
    {
        private static readonly Regex Top = new(@"^\s*select\s+top\s*\(?\s*(\d+)\s*\)?", RegexOptions.IgnoreCase);
        private static readonly Regex NoLock = new(@"with\s*\(\s*nolock\s*\)", RegexOptions.IgnoreCase);
        private static readonly Regex IsNull = new(@"\bisnull\s*\(", RegexOptions.IgnoreCase);

        private readonly string _commandText;

        public SqlCommand(string commandText, SqlConnection connection)
        {
            _commandText = commandText;
            Connection = connection;
        }

        internal SqlConnection Connection { get; }
        /// <summary>
        /// Set but never read: a stored-procedure command type is not honoured here, unlike
        /// SqlClient, which calls the procedure by name.
        /// </summary>
        public CommandType CommandType { get; set; }
        public SqlParameterCollection Parameters { get; } = new();

        public object ExecuteScalar()
        {
            using var command = CreateSqliteCommand();
            var result = command.ExecuteScalar();
            // A database null comes back as null here, unlike SqlClient, which returns
            // DBNull.Value for it.
            return result is DBNull ? null : result;
        }

        internal SqliteCommand CreateSqliteCommand()
        {
            var text = NoLock.Replace(_commandText, "");
            text = IsNull.Replace(text, "ifnull(");
            var top = Top.Match(text);
            if (top.Success)
                text = Top.Replace(text, "select ") + " limit " + top.Groups[1].Value;

            var command = Connection.Connection.CreateCommand();
            command.CommandText = text;
            foreach (var parameter in Parameters)
                command.Parameters.AddWithValue(parameter.ParameterName, parameter.Value ?? DBNull.Value);
            return command;
        }
    }

    public class SqlParameter
    {
        public string ParameterName { get; set; }
        public object Value { get; set; }
    }

    public class SqlParameterCollection : List<SqlParameter>
    {
        public SqlParameter Add(string parameterName, SqlDbType sqlDbType)
        {
            // SQLite types the value itself.
            var parameter = new SqlParameter { ParameterName = parameterName };
            Add(parameter);
            return parameter;
        }
    }
}
