using System.Data.OleDb;

namespace CBMSIT.Controllers
{
    /// <summary>
    /// The open connection to a project database, shared by the table connections of a
    /// CBMProjectDataSet until it is closed.
    /// </summary>
    public class Connection
    {
        public OleDbConnection connection;

        public Connection(string Path)
        {
            connection = new OleDbConnection(CBMDBObject.ACCESS_CONNECTION_STRING + Path + ";");
            connection.Open();
        }
    }
}
