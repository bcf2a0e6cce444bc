using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using CBMSIT.ProjectCreation;

namespace CBMSIT.Controllers
{
    /// <summary>
    /// Loads project tables on first request and keeps them cached, with one table connection per
    /// name, until all changes are written back.
    /// </summary>
    public class CBMProjectDataSet
    {
        private ProjectCreationStatus Status;
        private string path;
        private Connection connection;
        private Dictionary<string, CBMTableConnection> connections = new Dictionary<string, CBMTableConnection>();
        private Dictionary<string, DataTable> Tables = new Dictionary<string, DataTable>();

        public CBMProjectDataSet(string Path, ProjectCreationStatus Status)
        {
            this.Status = Status;
            path = Path;
            connection = new Connection(Path);
        }

        public DataTable this[string TableName]
        {
            get { return GetTable(TableName); }
        }

        public DataTable this[CBMProjectTables Table]
        {
            get
            {
                string TableName = System.Enum.GetName(typeof(CBMProjectTables), Table);
                return GetTable(TableName);
            }
        }

        /// <summary>
        /// The first request for a table creates its connection and fills it; later requests return
        /// the same cached DataTable, so edits to it persist until saved.
        /// </summary>
        public DataTable GetTable(string TableName)
        {
            if (connections.ContainsKey(TableName))
            {
                // A connection with no cached table happens after UpdateTable is called and the
                // caller keeps the connection, so the table is refilled from the database.
                if (Tables.ContainsKey(TableName))
                    return Tables[TableName];
                else
                {
                    Tables.Add(TableName, connections[TableName].FillTable());
                    return Tables[TableName];
                }
            }
            else
            {
                // Only a newly created table gets the RowChanging handler; a table refilled
                // through an existing connection does not.
                connections.Add(TableName, new CBMTableConnection(connection, TableName, Status));

                Tables.Add(TableName, connections[TableName].FillTable());

                Tables[TableName].RowChanging +=
                    new DataRowChangeEventHandler(CBMProjectDataSet_RowChanging);


                return Tables[TableName];
            }
        }

        private void CBMProjectDataSet_RowChanging(object sender, DataRowChangeEventArgs e)
        {
        }

        public void Close()
        {
            connection.connection.Close();
        }

        private string GetRowContents(System.Data.DataRow row)
        {
            StringBuilder rowContents = new StringBuilder();
            foreach (System.Data.DataColumn col in row.Table.Columns)
            {
                rowContents.Append(row[col].ToString() + ", ");
            }
            // Drops the trailing ", " of the last column; a row from a table with no columns would
            // make the length negative and throw.
            return rowContents.ToString().Remove(rowContents.Length - 2, 2);
        }

        public void UpdateAllChanges()
        {
            // Each saved table's connection is dropped too, so the next GetTable call reads fresh
            // data from the database.
            foreach (var item in Tables)
            {
                this.connections[item.Key].Update();
                this.connections.Remove(item.Key);
            }

            Tables.Clear();
        }
        public void UpdateTable(string TableName)
        {
            this.connections[TableName].Update();
        }

        public void UpdateTable(CBMProjectTables Table)
        {
            string TableName = System.Enum.GetName(typeof(CBMProjectTables), Table);
            UpdateTable(TableName);
        }

        /// <summary>
        /// Returns 0 when the column has no values, so a caller adding 1 starts numbering at 1.
        /// </summary>
        public int GetMaxValue(string ColumnName, string TableName)
        {
            // ColumnName goes straight into the expression, so names with spaces or operators must
            // already be bracketed.
            object theMax = GetTable(TableName).Compute("MAX(" + ColumnName + ")", "");
            if (!(theMax is System.DBNull))
                return System.Convert.ToInt32(theMax);
            else
                return 0;
        }

        public int GetMaxValue(string ColumnName, CBMProjectTables Table)
        {
            return GetMaxValue(ColumnName, System.Enum.GetName(typeof(CBMProjectTables), Table));
        }

        /// <summary>
        /// The first row of the table whose columns hold the given values, given as column name,
        /// value, column name, value...; null when no row does. Values compare as text, so an int
        /// matches the same number read back as a long.
        /// </summary>
        public DataRow FindRow(CBMProjectTables Table, params object[] ColumnsAndValues)
        {
            foreach (DataRow row in this[Table].Rows)
            {
                bool match = true;
                for (int i = 0; i < ColumnsAndValues.Length; i += 2)
                {
                    match &= row[(string)ColumnsAndValues[i]].ToString() == ColumnsAndValues[i + 1].ToString();
                }
                if (match)
                {
                    return row;
                }
            }
            return null;
        }

        /// <summary>
        /// Adds a row to the table holding the given values, given as column name, value, column
        /// name, value...
        /// </summary>
        public void AddRow(CBMProjectTables Table, params object[] ColumnsAndValues)
        {
            DataRow row = this[Table].NewRow();
            for (int i = 0; i < ColumnsAndValues.Length; i += 2)
            {
                row[(string)ColumnsAndValues[i]] = ColumnsAndValues[i + 1];
            }
            this[Table].Rows.Add(row);
        }

        /// <summary>
        /// Adds a row holding the next id in IDColumn and the given values, and returns the id.
        /// </summary>
        public int AddRowWithNextID(CBMProjectTables Table, string IDColumn, params object[] ColumnsAndValues)
        {
            int id = GetMaxValue(IDColumn, Table) + 1;
            AddRow(Table, new object[] { IDColumn, id }.Concat(ColumnsAndValues).ToArray());
            return id;
        }

        /// <summary>
        /// The path is used both as the Jet data source and as the file that is replaced.
        /// </summary>
        public void CompactAccessDB()
        {
            CompactAccessDB("Provider=Microsoft.Jet.OLEDB.4.0; Data Source=" + path + ";", path);
        }

        /// <summary>
        /// Compacts an Access database in the same directory.  
        /// </summary>
        /// <param name="mdbfilename">full path of an Access 97-2003 database</param>
        /// <param name="connectionString">OLEDB 4.0 connection string to Access database</param>
        private static void CompactAccessDB(string connectionString, string mdbfilename)
        {
            object[] oParams;

            // JRO is a COM component and only exists on Windows with the Jet engine registered.
            object objJRO = Activator.CreateInstance(Type.GetTypeFromProgID("JRO.JetEngine"));
            //Compact into the temp file     

            // A new name beside the database, so no earlier or concurrent compaction's file is in
            // the way.
            string tempfilename = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(mdbfilename)),
                Guid.NewGuid().ToString("N") + ".mdb");
            oParams = new object[2];
            oParams[0] = connectionString;
            oParams[1] = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + tempfilename + ";Jet OLEDB:Engine Type=5";

            try
            {
                // CompactDatabase cannot write over its source, so the output goes to a separate
                // file that then replaces the original.
                objJRO.GetType().InvokeMember("CompactDatabase", System.Reflection.BindingFlags.InvokeMethod, null, objJRO, oParams);


                //Delete the old .mdb file     
                File.Delete(mdbfilename);

                //Move the compacted .mdb in its place     
                File.Move(tempfilename, mdbfilename);
            }
            finally
            {
                // Releases the COM object right away rather than waiting for the finalizer, which
                // can keep the engine loaded.
                Marshal.ReleaseComObject(objJRO);
                objJRO = null;
            }
        }
    }
}
