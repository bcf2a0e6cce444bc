// Stand-in for the host program's plug-in API (assembly "Interfaces"): the host can't be had
// here, so this holds only the members that the tool and the stand-in host use.
using System;

namespace Interfaces
{
    /// <summary>The log handed in by the host; the tool calls none of its members.</summary>
    public interface ILog
    {
    }

    /// <summary>A tool that the host starts to create or fill a project database.</summary>
    public interface IDBCreate
    {
        bool Run(string DBPath, string AIDBPath, ref ILog log, params string[] Parameters);
    }

    /// <summary>Names a tool for the host: its name, version and embedded icon resource.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class DBCAttribute : Attribute
    {
        public DBCAttribute(string name, string version, string iconResource)
        {
            Name = name;
            Version = version;
            IconResource = iconResource;
        }

        public string Name { get; private set; }
        public string Version { get; private set; }
        public string IconResource { get; private set; }
    }
}
