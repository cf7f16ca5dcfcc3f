// Stand-in for the Sharp.CmnLib helper library (not served here): the two helpers the DTOs call.
using System;
using System.Collections.Generic;

namespace Sharp.CmnLib
{
    public static class SsStringUtils
    {
        /// <summary>
        /// Reads "key=value" pairs separated by ';' or line breaks; a pair without '=' is skipped
        /// and a repeated key keeps its last value.
        /// </summary>
        public static Dictionary<string, string> StringToDictionary(string text)
        {
            var result = new Dictionary<string, string>();
            foreach (string pair in (text ?? "").Split(new[] { ';', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                if (eq > 0)
                    result[pair.Substring(0, eq).Trim()] = pair.Substring(eq + 1).Trim();
            }
            return result;
        }
    }

    public static class DictionaryExtensions
    {
        public static string GetValue(this Dictionary<string, string> dictionary, string key, string defaultValue)
        {
            string value;
            return dictionary.TryGetValue(key, out value) ? value : defaultValue;
        }
    }
}
