using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using CBMSIT.ProjectCreation;

namespace CBMSIT.Controllers
{
    /// <summary>
    /// Reads one project table into a DataTable and writes that DataTable's changes back to it.
    /// </summary>
    public class CBMTableConnection
    {
        private string TableName;
        private ProjectCreationStatus Status;
        private OleDbDataAdapter adapter;
        private OleDbCommandBuilder builder;
        private DataTable table;

        public CBMTableConnection(Connection Connection, string TableName, ProjectCreationStatus Status)
        {
            this.TableName = TableName;
            this.Status = Status;
            adapter = new OleDbDataAdapter("SELECT * FROM " + TableName, Connection.connection);
            builder = new OleDbCommandBuilder(adapter);
        }

        /// <summary>
        /// Loads the whole table; Update later writes back the changes made to this DataTable.
        /// </summary>
        public DataTable FillTable()
        {
            table = new DataTable(TableName);
            adapter.Fill(table);
            return table;
        }

        /// <summary>
        /// Writes the added, changed and deleted rows in table order, in about a hundred steps,
        /// reporting the share written as the status sub-task named after the table.
        /// </summary>
        public void Update()
        {
            List<DataRow> changed = new List<DataRow>();
            foreach (DataRow row in table.Rows)
            {
                if (row.RowState != DataRowState.Unchanged)
                    changed.Add(row);
            }
            int step = changed.Count / 100 + 1;
            for (int i = 0; i < changed.Count; i += step)
            {
                Status.SetSubTask(TableName, 100 * i / changed.Count);
                adapter.Update(changed.GetRange(i, Math.Min(step, changed.Count - i)).ToArray());
            }
            Status.SetSubTask(TableName, 100);
        }
    }
}
