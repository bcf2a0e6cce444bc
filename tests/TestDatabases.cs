using System.IO;
using CBMSIT.Controllers;

namespace CBMSIT.Tests
{
    /// <summary>Builds the databases that tests read.</summary>
    public static class TestDatabases
    {
        /// <summary>
        /// A path in the temp folder where no file is yet.
        /// </summary>
        public static string NewFile()
        {
            string path = Path.GetTempFileName();
            File.Delete(path);
            return path;
        }

        /// <summary>
        /// Writes the made-up defaults database of stubs/aidb.sql into a new file at path.
        /// </summary>
        public static string CreateDefaults(string path)
        {
            string sql = File.ReadAllText(Path.Combine(
                Path.GetDirectoryName(typeof(TestDatabases).Assembly.Location), "aidb.sql"));
            new CBMDBObject(path).ExecuteSQLScript(sql);
            return path;
        }
    }
}
