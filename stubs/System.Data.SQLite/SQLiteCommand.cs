// Stand-in for System.Data.SQLite (its net4x build needs a Windows interop DLL): only the members
// that ConfigTool_Lib's Database calls, handing on to Mono.Data.Sqlite.
namespace System.Data.SQLite
{
    using Mono.Data.Sqlite;

    /// <summary>
    /// Stand-in: a Mono.Data.Sqlite command on the wrapped connection.
    /// </summary>
    internal sealed class SQLiteCommand
    {
        private readonly SqliteCommand inner;

        public SQLiteCommand(string commandText, SQLiteConnection connection)
        {
            this.inner = new SqliteCommand(commandText, connection.Inner);
            this.Parameters = new SQLiteParameterCollection(this.inner.Parameters);
        }

        public SQLiteParameterCollection Parameters { get; private set; }

        public SQLiteDataReader ExecuteReader()
        {
            return new SQLiteDataReader(this.inner.ExecuteReader());
        }
    }

    /// <summary>
    /// Stand-in: the parameters of a command.
    /// </summary>
    internal sealed class SQLiteParameterCollection
    {
        private readonly SqliteParameterCollection inner;

        internal SQLiteParameterCollection(SqliteParameterCollection inner)
        {
            this.inner = inner;
        }

        public void AddWithValue(string parameterName, object value)
        {
            this.inner.AddWithValue(parameterName, value);
        }
    }
}
