// Stand-in for the maker's shared library (assembly "Global"): the string table that the tool
// reads its messages from, kept in Strings.resx beside this file.
using System.Resources;

namespace Global
{
    public static class StringUtilities
    {
        static readonly ResourceManager Strings =
            new ResourceManager("Global.Strings", typeof(StringUtilities).Assembly);

        /// <summary>The message stored under key; null when the table has no such key.</summary>
        public static string GetStringResource(string key)
        {
            return Strings.GetString(key);
        }
    }
}
