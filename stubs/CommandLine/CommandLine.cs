// Stand-in for the CommandLineParser 1.9 API (the served 2.x lacks it): long options only,
// "--name value" and "--name=value".
using System;
using System.Linq;
using System.Reflection;

namespace CommandLine
{
    /// <summary>Marks a property as the option "--longName".</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class OptionAttribute : Attribute
    {
        public OptionAttribute(string longName)
        {
            LongName = longName;
        }

        public string LongName { get; private set; }
        public object DefaultValue { get; set; }
        public string HelpText { get; set; }
    }

    public class Parser
    {
        private static readonly Parser DefaultParser = new Parser();

        public static Parser Default
        {
            get { return DefaultParser; }
        }

        /// <summary>
        /// Sets each option property to its DefaultValue, then to the values given. Words that are
        /// not known options (the executable path among them) are skipped. Returns false when a
        /// known option lacks its value.
        /// </summary>
        public bool ParseArguments(string[] args, object options)
        {
            var properties = options.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Select(p => new { Property = p, Option = (OptionAttribute)Attribute.GetCustomAttribute(p, typeof(OptionAttribute)) })
                .Where(o => o.Option != null).ToList();
            foreach (var o in properties)
                o.Property.SetValue(options, o.Option.DefaultValue, null);

            var ok = true;
            for (var i = 0; i < args.Length; i++)
            {
                if (!args[i].StartsWith("--"))
                    continue;
                var name = args[i].Substring(2);
                string value = null;
                var equals = name.IndexOf('=');
                if (equals >= 0)
                {
                    value = name.Substring(equals + 1);
                    name = name.Substring(0, equals);
                }
                var match = properties.FirstOrDefault(o => o.Option.LongName == name);
                if (match == null)
                    continue;
                if (value == null && i + 1 < args.Length && !args[i + 1].StartsWith("--"))
                    value = args[++i];
                if (value == null)
                    ok = false;
                else
                    match.Property.SetValue(options, value, null);
            }
            return ok;
        }
    }
}
