// Stand-in for the Microsoft Jet OLE DB provider (System.Data.OleDb with Jet 4.0), which exists
// only on Windows. Compiled into CBMSIT.dll where the build isn't on Windows, these classes shadow
// System.Data's and hand the work to SQLite through Mono.Data.Sqlite: the file that the
// connection string's "Data Source=" names is an SQLite database. Only the members that the tool
// calls are here; the SQL is passed on as it is.
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>A connection to the SQLite file named by the connection string's Data Source.</summary>
    public class OleDbConnection
    {
        internal SqliteConnection Sqlite;

        public OleDbConnection(string connectionString)
        {
            DbConnectionStringBuilder jet = new DbConnectionStringBuilder();
            jet.ConnectionString = connectionString;
            SqliteConnectionStringBuilder sqlite = new SqliteConnectionStringBuilder();
            sqlite.DataSource = (string)jet["Data Source"];
            Sqlite = new SqliteConnection(sqlite.ToString());
        }

        public void Open()
        {
            Sqlite.Open();
        }

        public void Close()
        {
            Sqlite.Close();
        }
    }

    public class OleDbCommand
    {
        private SqliteCommand command;

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            Connection = connection;
            command = new SqliteCommand(cmdText, connection.Sqlite);
        }

        public OleDbConnection Connection { get; private set; }

        public int ExecuteNonQuery()
        {
            return command.ExecuteNonQuery();
        }

        public object ExecuteScalar()
        {
            return command.ExecuteScalar();
        }
    }

    public class OleDbDataAdapter
    {
        internal SqliteDataAdapter Sqlite;

        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
        {
            Sqlite = new SqliteDataAdapter(selectCommandText, selectConnection.Sqlite);
        }

        public int Fill(DataTable dataTable)
        {
            return Sqlite.Fill(dataTable);
        }

        public int Update(DataRow[] dataRows)
        {
            return Sqlite.Update(dataRows);
        }
    }

    /// <summary>
    /// Gives the adapter its INSERT, UPDATE and DELETE commands, built from the select command;
    /// UPDATE and DELETE need the table to have a primary key.
    /// </summary>
    public class OleDbCommandBuilder
    {
        private SqliteCommandBuilder builder;

        public OleDbCommandBuilder(OleDbDataAdapter adapter)
        {
            builder = new SqliteCommandBuilder(adapter.Sqlite);
        }
    }
}
