using System;
using System.Collections;
using System.Globalization;
using System.Text;

namespace FileTransfer
{
    /// <summary>
    /// The hooks the accessors and handlers call when they catch an exception: each one attaches
    /// the context it is given to the exception's Data and returns, and the caller rethrows.
    /// </summary>
    public static class ExceptionLogger
    {
        /// <summary>
        /// Text describing the current session, shown with the details of a report.
        /// </summary>
        public static string SessionDescription { get; set; }

        public static void Capture(Exception ex, params object[] context)
        {
            Attach(ex, context);
        }

        public static void DoException(Exception ex, object owner)
        {
            Attach(ex, new[] { owner });
        }

        public static void DoException(Exception ex, object owner, object value)
        {
            Attach(ex, new[] { owner, value });
        }

        public static void Error(Exception ex, params object[] context)
        {
            Attach(ex, context);
        }

        public static void Log(Exception ex, object owner, object value)
        {
            Attach(ex, new[] { owner, value });
        }

        public static void Note(Exception ex, string text)
        {
            Attach(ex, new object[] { text });
        }

        public static void Report(Exception ex, params object[] context)
        {
            Attach(ex, context);
        }

        public static void WithData(this Exception ex, params object[] context)
        {
            Attach(ex, context);
        }

        /// <summary>
        /// The exception text followed by the session description and every attached value.
        /// </summary>
        internal static string Details(Exception ex)
        {
            StringBuilder text = new StringBuilder(ex.ToString());
            if (SessionDescription != null)
                text.AppendLine().Append(SessionDescription);
            foreach (DictionaryEntry entry in ex.Data)
                text.AppendLine().Append(entry.Key).Append(": ").Append(entry.Value);
            return text.ToString();
        }

        /// <summary>
        /// Each value is stored as text under the next "Context N" key, so nothing that cannot be
        /// serialized goes into Data.
        /// </summary>
        private static void Attach(Exception ex, object[] context)
        {
            foreach (object value in context ?? new object[1])
                ex.Data["Context " + (ex.Data.Count + 1)] = Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
