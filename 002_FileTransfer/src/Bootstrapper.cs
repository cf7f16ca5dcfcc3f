namespace FileTransfer
{
    using CommandLine;
    using QuaroNor.Console;
    using QuaroNor.Dto.Consts;
    using StructureMap;
    using System;
    using System.Collections.Generic;
    using System.Linq;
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
        private readonly string login;
        private readonly string password;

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
            this.session = new ApiSession(this.eventHandler, this.settings.ConfigFilePath, this.options.ApiUrl ?? ApiConst.ApiUrlForDebugOrRelease, this.options.RouterEndpoint ?? ApiConst.RouterEndpointForDebugOrRelease, (uint)ConfigValues.GetInt(688));
            this.session.AutoReconnect = true;
            this.login = login;
            this.password = password;
            this.resolver = new ContainerResolver(this.container, this.types);
            this.Configure();
        }

        /// <summary>
        /// Signs in with the login and password kept, then runs the main window until it closes
        /// and ends the session; a refused sign-in is shown and no main window opens.
        /// </summary>
        public void Run()
        {
            Application.ThreadException += (sender, e) => ReportError(e.Exception);
            AppDomain.CurrentDomain.UnhandledException += (sender, e) => ReportError((Exception)e.ExceptionObject);
            if (!this.session.LogOn(this.login, this.password, this.settings.CacheDir))
            {
                this.resolver.ShowWarning(ApplicationConstants.SignInRefused);
                return;
            }
            Application.Run(this.container.GetInstance<MainForm>());
            this.session.Dispose();
        }

        /// <summary>
        /// An error nothing handled is shown in the error report; the program goes on when the
        /// report is confirmed, else it ends.
        /// </summary>
        private void ReportError(Exception exception)
        {
            if (!this.resolver.IsFormOpen<ErrorReportForm, Exception>(exception))
                Application.Exit();
        }

        /// <summary>
        /// The forms and views of this program, which the window service opens by type.
        /// </summary>
        private void CollectTypes()
        {
            this.types.AddRange(typeof(Bootstrapper).Assembly.GetTypes()
                .Where(type => !type.IsAbstract && (typeof(Form).IsAssignableFrom(type) || typeof(UserControl).IsAssignableFrom(type))));
        }

        /// <summary>
        /// One settings, session, event dispatcher, window service and station list for the whole
        /// program; everything the container builds that handles events is added to the dispatcher,
        /// and the URLs of the server's scripts are opened.
        /// </summary>
        private void Configure()
        {
            this.container.Configure(x =>
            {
                x.For<ClientSettings>().Use(this.settings);
                x.For<ApiSession>().Use(this.session);
                x.For<IGenericHandler>().Use(this.eventHandler);
                x.For<IWindowService>().Use(this.resolver);
                x.For<ContainerResolver>().Use(this.resolver);
                x.ForSingletonOf<StationItemList>().Use<StationItemList>();
                x.Policies.Interceptors(new InterceptorPolicy());
            });
            this.eventHandler.Register<ServiceUrl>(OpenUrl);
        }

        /// <summary>
        /// A URL the server's script asks for opens with the system's default opener; a failure
        /// is logged.
        /// </summary>
        private static void OpenUrl(ServiceUrl url)
        {
            try
            {
                System.Diagnostics.Process.Start(url.Url);
            }
            catch (Exception ex)
            {
                NLog.LogManager.GetCurrentClassLogger().Warn(ex, "Cannot open " + url.Url);
            }
        }
    }
}
