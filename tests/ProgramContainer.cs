using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using FileTransfer;
using StructureMap;
using Xunit;

// Windows Forms under Mono takes one window-making test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// The container as the program configures it, over a signed-in session, and the ways a test
    /// looks into the windows it opens.
    /// </summary>
    public static class ProgramContainer
    {
        /// <summary>
        /// The program's registrations; the window service is the container's own resolver unless
        /// one is given.
        /// </summary>
        public static Container For(ApiSession session, IGenericHandler handler, IWindowService windows = null)
        {
            var container = new Container();
            var resolver = new ContainerResolver(container, new List<Type>());
            if (windows is WindowsDouble)
                ((WindowsDouble)windows).Container = container;
            container.Configure(x =>
            {
                x.For<ClientSettings>().Use(new ClientSettings());
                x.For<ApiSession>().Use(session);
                x.For<IGenericHandler>().Use(handler);
                x.For<IWindowService>().Use(windows ?? resolver);
                x.For<ContainerResolver>().Use(resolver);
                x.ForSingletonOf<StationItemList>().Use<StationItemList>();
                x.Policies.Interceptors(new InterceptorPolicy());
            });
            return container;
        }

        /// <summary>
        /// Runs open, and check on the form of type TForm once it shows; then closes it (a dialog
        /// with OK).
        /// </summary>
        public static void WhileShown<TForm>(Action open, Action<TForm> check) where TForm : Form
        {
            Exception failure = null;
            bool seen = false;
            var timer = new System.Windows.Forms.Timer { Interval = 20 };
            timer.Tick += (sender, e) =>
            {
                TForm form = Application.OpenForms.OfType<TForm>().LastOrDefault();
                if (form == null || seen)
                    return;
                seen = true;
                timer.Stop();
                try
                {
                    check(form);
                }
                catch (Exception ex)
                {
                    failure = ex;
                }
                if (form.Modal)
                    form.DialogResult = DialogResult.OK;
                else
                    form.Close();
            };
            timer.Start();
            open();
            Pump(() => seen, 10);
            timer.Dispose();
            if (failure != null)
                ExceptionDispatchInfo.Capture(failure).Throw();
            Assert.True(seen, typeof(TForm).Name + " did not show");
        }

        /// <summary>
        /// Handles the windows' messages until the condition holds; false when it does not within
        /// the time.
        /// </summary>
        public static bool Pump(Func<bool> condition, int seconds = 15)
        {
            DateTime end = DateTime.UtcNow.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.UtcNow > end)
                    return false;
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }

        /// <summary>
        /// A field of the object that only its own code reaches.
        /// </summary>
        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }
    }
}
