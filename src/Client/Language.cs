using System.Collections.Generic;
using System.IO;

namespace PELDEBEX.Client.Language
{
    /// <summary>
    /// Texts of the client, read from the strings file shipped inside this library.
    /// </summary>
    public static class LanguageService
    {
        private static Dictionary<string, string> strings;

        /// <summary>
        /// The text of the key; a key the strings file lacks gives the key itself.
        /// </summary>
        public static string GetString(string key)
        {
            // The file is read once, on the first call; later calls use the same dictionary.
            if (strings == null)
                strings = Load();
            string text;
            return strings.TryGetValue(key, out text) ? text : key;
        }

        /// <summary>
        /// One key=text a line.
        /// </summary>
        private static Dictionary<string, string> Load()
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            // If this name does not match the embedded resource, the stream is null and the
            // StreamReader constructor throws.
            using (Stream stream = typeof(LanguageService).Assembly.GetManifestResourceStream("PELDEBEX.Client.Language.Strings.txt"))
            using (StreamReader reader = new StreamReader(stream))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    int split = line.IndexOf('=');
                    // A line without '=' or starting with it is skipped. Only the first '='
                    // splits, so "A=b=c" maps A to "b=c". A repeated key keeps its last line.
                    if (split > 0)
                        result[line.Substring(0, split)] = line.Substring(split + 1);
                }
            }
            return result;
        }
    }

    /// <summary>
    /// Each value equals its own name, so a key the file lacks shows as that name: Today gives
    /// "Today".
    /// </summary>
    public static class LanguageHandle
    {
        public const string And = "And";
        public const string Or = "Or";
        public const string Condition_Contains = "Condition_Contains";
        public const string Condition_Equals = "Condition_Equals";
        public const string Condition_StartWith = "Condition_StartWith";
        public const string Condition_NotEqual = "Condition_NotEqual";
        public const string Lock = "Lock";
        public const string None = "None";
        public const string Today = "Today";
        public const string Yesterday = "Yesterday";
        public const string Tomorrow = "Tomorrow";
        public const string ThisWeek = "ThisWeek";
        public const string LastWeek = "LastWeek";
        public const string NextWeek = "NextWeek";
        public const string ThisMonth = "ThisMonth";
        public const string LastMonth = "LastMonth";
        public const string NextMonth = "NextMonth";
        public const string ThisYear = "ThisYear";
    }

    public static class LanguageKeys
    {
        public const string Unknown = "Unknown";
    }
}
