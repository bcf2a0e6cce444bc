using System;
using System.IO;

namespace CBMSIT.ProjectCreation
{
    /// <summary>
    /// Appends lines to the text file whose path it is given.
    /// </summary>
    public class Log
    {
        private string path;

        public Log(string Path)
        {
            path = Path;
        }

        public void WriteLine(string Line)
        {
            File.AppendAllText(path, Line + Environment.NewLine);
        }
    }
}
