/*
 * Runs SQL against the one file whose path is given to the constructor: an Access database through
 * the Jet OLE DB provider, or an Excel .xls workbook whose sheets are queried as tables. Each
 * public call first builds a connection string from the stored path. It then has the private
 * Initialize methods create a fresh connection with an adapter or command, opens it and runs the
 * SQL. Its finally block closes the connection and sets the fields back to null. Queries return a
 * DataTable, statements return nothing, and a scalar comes back as text.
 */
using System;
using System.Text;
using System.Data;
using System.Data.OleDb;
namespace CBMSIT.Controllers
{
    public class CBMDBObject
    {
        /// <summary>
        /// Each prefix is completed by appending the file path. For Excel the path is followed by
        /// EXCEL_CONNECTION_STRING2, whose HDR=Yes makes the first sheet row supply the column
        /// names.
        /// </summary>
        public static string ACCESS_CONNECTION_STRING = "Provider=Microsoft.Jet.OLEDB.4.0; Data Source=";
        public static string EXCEL_CONNECTION_STRING1 = "Provider=Microsoft.Jet.OLEDB.4.0; Data Source=";
        public static string EXCEL_CONNECTION_STRING2= ";Extended Properties=\"Excel 8.0;HDR=Yes;IMEX=1\";";
        
        /// <summary>
        /// The Initialize methods rebuild these three fields for every call, and each finally block
        /// sets them back to null, so between calls they hold nothing and the instance keeps only
        /// the path.
        /// </summary>
        private OleDbConnection _connect;
        private OleDbDataAdapter _adapter;
        private OleDbCommand _command;
        private string _nameAndPath = "";

        public CBMDBObject(string fileNameAndPath)
        {
            _nameAndPath = fileNameAndPath;
        }


        #region Public Methods

        public DataTable GetDataTableFromExcel(string sql)
        {
            StringBuilder sb = new StringBuilder();
            string cnxString = sb.AppendFormat("{0}{1}{2};", EXCEL_CONNECTION_STRING1,
                _nameAndPath, EXCEL_CONNECTION_STRING2).ToString();

            InitializeConnectorAndAdapter(cnxString, sql);

            DataTable tb = new DataTable();

            _connect.Open();
            try
            {
                _adapter.Fill(tb);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                _connect.Close();
                _connect = null;
                _adapter = null;
            }

            // With the adapter's default settings, Fill leaves every row Unchanged, so Delete only
            // marks a blank row as Deleted and leaves it in Rows, which keeps this foreach valid.
            // The AcceptChanges call below then removes the marked rows. A cell counts as blank
            // when its text trims to empty, and DBNull's text is empty.
            foreach (DataRow row in tb.Rows)
            {
                bool isRowEmpty = true;
                foreach (object item in row.ItemArray)
                {
                    if (item.ToString().Trim() !="")
                    {
                        isRowEmpty = false;
                        break;                    
                    }
                }
                if (isRowEmpty)
                {
                    row.Delete();
                }
            }
            tb.AcceptChanges();
            
            return tb;
        }

        public DataTable GetDataTable(string sql)
        {
            // Only a path ending in .xls, in any letter case, goes to the Excel reader; every
            // other path is opened as an Access database.
            if (_nameAndPath.ToLower().EndsWith(".xls"))
            {
                return GetDataTableFromExcel(sql);
            }

            StringBuilder conString=new StringBuilder();
            conString.AppendFormat("{0}{1};",ACCESS_CONNECTION_STRING, _nameAndPath);
            string connString = conString.ToString();
            InitializeConnectorAndAdapter(connString, sql);

            DataTable tb = new DataTable();

            _connect.Open();
            try
            {
                _adapter.Fill(tb);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                _connect.Close();
                _connect = null;
                _adapter = null;
            }

            return tb;
        }

        /// <summary>
        /// Always uses the Access connection string, whatever the file's extension.
        /// </summary>
        public void ExecuteSQLNonQuery(string sql)
        {
            StringBuilder conString = new StringBuilder();
            conString.AppendFormat("{0}{1};", ACCESS_CONNECTION_STRING, _nameAndPath);
            string connString = conString.ToString();
            InitializeConnectorAndCommand(connString, sql);

            try
            {
                _command.Connection.Open();
                _command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                _command.Connection.Close();
                _command = null;
                _connect = null;
            }
        }

        /// <summary>
        /// Runs each statement of a script, the statements separated by semicolons.
        /// </summary>
        public void ExecuteSQLScript(string script)
        {
            // Every semicolon splits the script, including one inside a quoted literal. Each
            // non-blank piece then runs in order on its own connection, and if one throws, the
            // pieces after it don't run.
            foreach (string statement in script.Split(';'))
            {
                if (statement.Trim() != "")
                {
                    ExecuteSQLNonQuery(statement);
                }
            }
        }

        public string ReturnSQLScalar(string sql)
        {
            object ret = "";
            try
            {
                StringBuilder conString = new StringBuilder();
                conString.AppendFormat("{0}{1};", ACCESS_CONNECTION_STRING, _nameAndPath);
                string connString = conString.ToString();
                InitializeConnectorAndCommand(connString, sql);

                _command.Connection.Open();
                ret = _command.ExecuteScalar();
                // ExecuteScalar gives null when the query returns no rows, reported here as -1,
                // and DBNull when the first cell is null, reported as 0. Any other value is
                // returned as its own text, so a COUNT of 7 comes back as "7".
                if (ret == null)
                    ret = -1;
                if (ret == System.DBNull.Value)
                    ret = 0;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (_command != null)
                    _command.Connection.Close();
                _command = null;
                _connect = null;

            }
            return ret.ToString();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// InitializeConnector must run first because the new adapter binds to whatever _connect
        /// holds at that moment; both branches end with a fresh adapter for the given SQL.
        /// </summary>
        private void InitializeConnectorAndAdapter(string cnxString, string sql)
        {
            InitializeConnector(cnxString);
            if (_adapter == null)
            {
                _adapter = new OleDbDataAdapter(sql, _connect);
            }
            else
            {
                _adapter = null;
                _adapter = new OleDbDataAdapter(sql, _connect);
            }
        }
        /// <summary>
        /// Same order as the adapter version: the connection is replaced first, then a new command
        /// is bound to it.
        /// </summary>
        private void InitializeConnectorAndCommand(string cnxString, string sql)
        {
            InitializeConnector(cnxString);
            if (_command == null)
            {
                _command = new OleDbCommand(sql, _connect);
            }
            else
            {
                _command = null;
                _command = new OleDbCommand(sql, _connect);
            }
        }

        private void InitializeConnector(string cnxString)
        {
            if (_connect == null)
            {
                _connect = new OleDbConnection(cnxString);
            }
            else
            {
                _connect = null;
                _connect = new OleDbConnection(cnxString);
            }
        }
        #endregion
    }
}
