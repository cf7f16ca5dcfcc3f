using System.IO;

namespace FileTransfer
{
    /// <summary>
    /// The program's embedded resources.
    /// </summary>
    internal static class Resource1
    {
        /// <summary>
        /// A packed (GZip) assembly image, made by the build from ViewerX.dll.
        /// </summary>
        public static byte[] OpiekunResources
        {
            get
            {
                using (Stream stream = typeof(Resource1).Assembly.GetManifestResourceStream("FileTransfer.PackedAssembly"))
                using (MemoryStream bytes = new MemoryStream())
                {
                    stream.CopyTo(bytes);
                    return bytes.ToArray();
                }
            }
        }
    }
}
