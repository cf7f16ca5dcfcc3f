// Stand-in for ServiceStack's ClientException and DataAnnotations.StringLength (not served here):
// the constructors the console calls.
using System;

namespace ServiceStack
{
    /// <summary>An error the client side reports, e.g. an item not found in a list.</summary>
    public class ClientException : Exception
    {
        public ClientException(string message) : base(message) { }
    }
}

namespace ServiceStack.DataAnnotations
{
    /// <summary>Maximum length of a string column; the OrmLite stand-in declares it as VARCHAR(n).</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class StringLengthAttribute : Attribute
    {
        public StringLengthAttribute(int maximumLength)
        {
            MaximumLength = maximumLength;
        }

        public int MaximumLength { get; private set; }
    }
}
