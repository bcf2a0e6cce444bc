// Stand-in for the host program, which can't be had here: it does the host's part in starting
// the tool and no more. Usage: Host.exe <project database> <defaults database> [parameter]
using System;
using System.Drawing;
using System.IO;
using System.Linq;

using CBMSIT;
using CBMSIT.Controllers;
using Interfaces;

namespace Host
{
    /// <summary>The host's log, handed to the tool; the tool calls none of its members.</summary>
    class HostLog : ILog
    {
    }

    class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("Usage: Host.exe <project database> <defaults database> [parameter]");
                return 1;
            }
            string dbPath = args[0];
            string aidbPath = args[1];
            string[] parameters = args.Skip(2).ToArray();

            if (!File.Exists(aidbPath))
            {
                BuildDefaults(aidbPath);
            }

            Type toolType = typeof(MDIInterface);
            DBCAttribute attribute = (DBCAttribute)Attribute.GetCustomAttribute(toolType, typeof(DBCAttribute));
            Console.WriteLine("{0} {1}", attribute.Name, attribute.Version);
            using (Stream stream = toolType.Assembly.GetManifestResourceStream(attribute.IconResource))
            using (Icon icon = new Icon(stream))
            {
                Console.WriteLine("Icon {0}: {1}x{2}", attribute.IconResource, icon.Width, icon.Height);
            }

            IDBCreate tool = (IDBCreate)Activator.CreateInstance(toolType);
            ILog log = new HostLog();
            bool result = tool.Run(dbPath, aidbPath, ref log, parameters);
            Console.WriteLine("Run returned {0}", result);
            return 0;
        }

        /// <summary>
        /// Builds the defaults database at path from the statements of aidb.sql beside this
        /// program.
        /// </summary>
        static void BuildDefaults(string path)
        {
            string sql = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "aidb.sql"));
            new CBMDBObject(path).ExecuteSQLScript(sql);
            Console.WriteLine("Built the defaults database {0}", path);
        }
    }
}
