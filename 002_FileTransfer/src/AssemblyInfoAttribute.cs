using System;
using System.Security;
namespace FileTransfer
{
    /// <summary>
    /// Represents an assembly information attribute
    /// </summary>
    internal class AssemblyInfoAttribute : Attribute
    {
        /// <summary>
        /// Creates a new assembly information attribute
        /// </summary>
        /// <param name="str">string</param>
        public AssemblyInfoAttribute(string str)
        {
        }
    }
}
