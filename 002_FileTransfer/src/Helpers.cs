using System;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;

namespace FileTransfer
{
    // Small helpers of the settings, the session and the station log.

    internal static class AssemblyLocator
    {
        public static string GetDirectory(object owner) { return Path.GetDirectoryName(owner.GetType().Assembly.Location); }
    }

    internal static class EnumDescription
    {
        public static string ToDescription(Enum value)
        {
            DescriptionAttribute attribute = (DescriptionAttribute)Attribute.GetCustomAttribute(
                value.GetType().GetField(value.ToString()), typeof(DescriptionAttribute));
            // Without a Description attribute, the member name itself is returned.
            return attribute != null ? attribute.Description : value.ToString();
        }
    }

    internal static class IdGenerator
    {
        /// <summary>
        /// The "N" format gives 32 hex digits without hyphens, so length must be 0 to 32; Substring
        /// throws outside that.
        /// </summary>
        public static string Create(int length) { return Guid.NewGuid().ToString("N").Substring(0, length); }
    }

    internal static class PackedAssembly
    {
        public static byte[] Unpack(byte[] data)
        {
            using (GZipStream zip = new GZipStream(new MemoryStream(data), CompressionMode.Decompress))
            using (MemoryStream result = new MemoryStream())
            {
                // The whole decompressed payload is held in memory; input that is not gzip data
                // throws here.
                zip.CopyTo(result);
                return result.ToArray();
            }
        }
    }
}
