using System.Collections.Generic;
using System.IO;

namespace DordeNia.Startup.Resources
{
    /// <summary>
    /// The display texts of the program, read from the embedded StringTable.txt (key=text lines).
    /// </summary>
    public static class StringTable
    {
        private static readonly Dictionary<string, string> strings = new Dictionary<string, string>();

        static StringTable()
        {
            using (Stream stream = typeof(StringTable).Assembly.GetManifestResourceStream("StringTable.txt"))
            using (StreamReader reader = new StreamReader(stream))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    int index = line.IndexOf('=');
                    if (index > 0)
                        strings[line.Substring(0, index)] = line.Substring(index + 1);
                }
            }
        }

        /// <summary>Returns the text of the key, or the key itself when it has no entry.</summary>
        public static string GetString(string key)
        {
            string value;
            return key != null && strings.TryGetValue(key, out value) ? value : key;
        }
    }
}
