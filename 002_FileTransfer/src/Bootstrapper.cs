namespace FileTransfer
{
    using CommandLine;
    using QuaroNor.Console;
    using StructureMap;
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    public partial class Bootstrapper
    {
        private readonly ClientSettings settings;
        private readonly ApiSession session;
        private readonly IContainer container;
        private readonly IGenericHandler eventHandler;
        private readonly ContainerResolver resolver;
        private readonly List<Type> types;
        private CommandLineOptions options;

        public Bootstrapper(string login, string password)
        {
            this.options = new CommandLineOptions();
            // GetCommandLineArgs puts the executable path first. Parsed options then override the
            // login and password passed in.
            Parser.Default.ParseArguments(Environment.GetCommandLineArgs(), this.options);
            // Only non-null values override, so an absent option keeps the caller's argument.
            if (this.options.LoginFromRegistry != null)
            {
                login = this.options.LoginFromRegistry;
            }
            if (this.options.PasswordFromRegistry != null)
            {
                password = this.options.PasswordFromRegistry;
            }
            this.types = new List<Type>();
            // Types must be collected before ContainerResolver receives the list. Configure runs
            // last, once the container, session and resolver exist.
            this.CollectTypes();
            this.settings = new ClientSettings();
            this.container = new Container();
            // The synchronization context captures the creating thread, so events are marshalled
            // to whichever thread runs this constructor.
            this.eventHandler = new SyncEventDispatcher(new WindowsFormsSynchronizationContext());
            this.session = new ApiSession(this.eventHandler, this.settings.ConfigFilePath, login, password, (uint)ConfigValues.GetInt(688));
            this.resolver = new ContainerResolver(this.container, this.types);
            this.Configure();
        }
    }
}
