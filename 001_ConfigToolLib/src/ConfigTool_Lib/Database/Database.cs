/*
 * Reads a SQLite database file and returns query results as lists of string rows. The connection
 * is closed between calls: executeQuery opens it, or reopens it if it is broken, binds any named
 * parameters and loads the whole result into a DataTable. It then closes the connection again. The
 * two public Query overloads turn every row into an array of its column values as text. If a
 * statement fails to run, the error is logged and the caller gets an empty list instead of an
 * exception.
 */
namespace ConfigTool_Lib.Database
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SQLite;

    public class Database
    {
        /// <summary>
        /// Created once in the constructor and reused by every query; because executeQuery closes
        /// it at the end, its state between calls is normally Closed.
        /// </summary>
        private SQLiteConnection m_dbConnection;

        public Database(string filename)
        {
            // The connection string is the file name placed between two looked-up fragments;
            // nothing is opened here, so a bad path first shows up on the first query.
            string str = (StringLookup.fg(-2096329042) + filename) + StringLookup.fg(-2096329059);
            this.m_dbConnection = new SQLiteConnection(str);
        }

        /// <summary>
        /// Returns null when the connection stays broken or the command fails; otherwise returns a
        /// table, which may have zero rows.
        /// </summary>
        private DataTable executeQuery(string sql, Dictionary<string, object> parameters = null)
        {
            switch (this.m_dbConnection.State)
            {
                case ConnectionState.Open:
                    break;

                // A broken connection gets one close-and-reopen attempt; if it is still broken,
                // the query is abandoned with null.
                case ConnectionState.Broken:
                    this.m_dbConnection.Close();
                    this.m_dbConnection.Open();
                    if (this.m_dbConnection.State == ConnectionState.Broken)
                    {
                        ConfigTool_Tools.MyDebug.WriteLine(StringLookup.fg(-2096332431));
                        return null;
                    }
                    break;

                // Any other state, normally Closed after the previous call, is opened here; an
                // exception from Open is not caught and reaches the caller.
                default:
                    this.m_dbConnection.Open();
                    break;
            }
            SQLiteCommand command = new SQLiteCommand(sql, this.m_dbConnection);
            if (parameters != null)
            {
                // Keys are bound as given, so they must match the parameter names written in the
                // SQL text.
                foreach (KeyValuePair<string, object> parameter in parameters)
                {
                    command.Parameters.AddWithValue(parameter.Key, parameter.Value);
                }
            }
            SQLiteDataReader reader = null;
            // An execution error is logged with its message and leaves reader null, so the method
            // returns null instead of throwing.
            try
            {
                reader = command.ExecuteReader();
            }
            catch (Exception exception)
            {
                ConfigTool_Tools.MyDebug.WriteLine(StringLookup.fg(-2096332452) + exception.Message);
            }
            DataTable table = null;
            try
            {
                if (reader != null)
                {
                    table = new DataTable();
                    // Putting the table in a DataSet with EnforceConstraints off lets Load accept
                    // rows that would break keys or constraints taken from the reader's schema,
                    // for example duplicate key values.
                    DataSet set = new DataSet();
                    set.Tables.Add(table);
                    set.EnforceConstraints = false;
                    table.Load(reader);
                }
            }
            finally
            {
                // Reader and connection are closed also when Load throws.
                if (reader != null)
                {
                    reader.Dispose();
                }
                this.m_dbConnection.Close();
            }
            return table;
        }

        /// <summary>
        /// Each row becomes a string array in column order, for example a row (1, "TV") gives {"1",
        /// "TV"}. A failed query and an empty result both return an empty list; only the log tells
        /// them apart.
        /// </summary>
        public List<string[]> Query(string query)
        {
            List<string[]> list = new List<string[]>();
            DataTable table = this.executeQuery(query);
            if (table == null)
            {
                ConfigTool_Tools.MyDebug.WriteLine(StringLookup.fg(-2096332500));
                return list;
            }
            for (int i = 0; i < table.Rows.Count; i++)
            {
                DataRow row = table.Rows[i];
                string[] strArray = new string[row.ItemArray.Length];
                for (int j = 0; j < row.ItemArray.Length; j++)
                {
                    // DBNull.ToString() gives an empty string, so NULL columns come back as "".
                    strArray[j] = row.ItemArray[j].ToString();
                }
                list.Add(strArray);
            }
            return list;
        }

        /// <summary>
        /// Query(string) with values bound to the named parameters of the SQL (e.g. "@brand");
        /// the result is read the same way.
        /// </summary>
        public List<string[]> Query(string query, Dictionary<string, object> parameters)
        {
            List<string[]> list = new List<string[]>();
            // executeQuery skips binding when parameters is null, so passing null behaves like
            // Query(string).
            DataTable table = this.executeQuery(query, parameters);
            if (table == null)
            {
                ConfigTool_Tools.MyDebug.WriteLine(StringLookup.fg(-2096332500));
                return list;
            }
            foreach (DataRow row in table.Rows)
            {
                string[] strArray = new string[row.ItemArray.Length];
                for (int j = 0; j < row.ItemArray.Length; j++)
                {
                    strArray[j] = row.ItemArray[j].ToString();
                }
                list.Add(strArray);
            }
            return list;
        }
    }
}
