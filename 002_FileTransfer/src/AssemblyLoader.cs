namespace FileTransfer
{
    using System;
    using System.Reflection;
    using System.Windows.Forms;

    internal partial class AssemblyLoader
    {
        private static readonly Assembly loadedAssembly;

        static AssemblyLoader()
        {
            // Both resolve handlers are attached before the Assembly.Load below, so any resolution
            // that load triggers already reaches them.
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(AssemblyLoader.OnAssemblyResolve);
            AppDomain.CurrentDomain.ResourceResolve += new ResolveEventHandler(AssemblyLoader.OnResourceResolve);
            Assembly executingAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            string name = AssemblyLoader.GetAssemblyName(executingAssembly);
            AssemblyLoader.loadedAssembly = System.Reflection.Assembly.Load(name);
        }

        public AssemblyLoader()
        {
        }
    }
}
