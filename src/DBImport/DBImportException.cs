using System;

namespace CBMSIT.DBImport
{
    /// <summary>
    /// Exception raised while importing data from a database
    /// </summary>
    public class DBImportException : Exception
    {
        /// <summary>
        /// Carries only a message, with no inner exception.
        /// </summary>
        public DBImportException(string Message) : base(Message) { }
    }
}
