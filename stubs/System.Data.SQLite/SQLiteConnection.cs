// Stand-in for System.Data.SQLite (its net4x build needs a Windows interop DLL): only the members
// that ConfigTool_Lib's Database calls, handing on to Mono.Data.Sqlite.
namespace System.Data.SQLite
{
    using Mono.Data.Sqlite;

    /// <summary>
    /// Stand-in: wraps a Mono.Data.Sqlite connection with the same connection string.
    /// </summary>
    internal sealed class SQLiteConnection
    {
        internal readonly SqliteConnection Inner;

        public SQLiteConnection(string connectionString)
        {
            this.Inner = new SqliteConnection(connectionString);
        }

        public ConnectionState State
        {
            get { return this.Inner.State; }
        }

        public void Open()
        {
            this.Inner.Open();
        }

        public void Close()
        {
            this.Inner.Close();
        }
    }
}
