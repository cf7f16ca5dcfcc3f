/*
 * Hooks the app domain's resolve events in a static constructor, so a failed assembly load can be
 * served from an assembly packed into the program's resources, while failed resource lookups get
 * no help. The static constructor runs once, before the class is first used. It also loads the
 * executing assembly again by its full name into loadedAssembly.
 */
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
            // The handlers are attached before the load a few lines below, so that load can
            // already be answered by them.
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(AssemblyLoader.OnAssemblyResolve);
            AppDomain.CurrentDomain.ResourceResolve += new ResolveEventHandler(AssemblyLoader.OnResourceResolve);
            Assembly executingAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            string name = executingAssembly.FullName;
            AssemblyLoader.loadedAssembly = System.Reflection.Assembly.Load(name);
        }

        public AssemblyLoader()
        {
        }

        /// <summary>
        /// Serves the assembly packed into the program's resources when it is asked for by name.
        /// </summary>
        private static Assembly OnAssemblyResolve(object sender, ResolveEventArgs args)
        {
            // Each call unpacks and loads the resource afresh and compares only simple names, so a
            // request for any version of that name gets the packed assembly; every other name gets
            // null and the runtime fails it as usual.
            Assembly packed = Assembly.Load(PackedAssembly.Unpack(Resource1.OpiekunResources));
            return new AssemblyName(args.Name).Name == packed.GetName().Name ? packed : null;
        }

        /// <summary>
        /// Resources are not looked for elsewhere.
        /// </summary>
        private static Assembly OnResourceResolve(object sender, ResolveEventArgs args)
        {
            return null;
        }
    }
}
