using System;

namespace FileTransfer
{
    internal static class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment for clipboard and common dialogs.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            new Bootstrapper(null, null).Run();
        }
    }
}
