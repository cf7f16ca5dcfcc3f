using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using FileTransfer;

namespace Tests
{
    /// <summary>
    /// Keeps what is posted to it until the test runs it on its own thread, as the window's
    /// message loop would.
    /// </summary>
    public class QueueContext : SynchronizationContext
    {
        private readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();

        public override void Post(SendOrPostCallback d, object state)
        {
            queue.Add(() => d(state));
        }

        /// <summary>
        /// Runs what is posted until the condition holds; false when it does not within the time.
        /// </summary>
        public bool RunUntil(Func<bool> condition, int seconds = 15)
        {
            DateTime end = DateTime.UtcNow.AddSeconds(seconds);
            Action action;
            while (!condition())
            {
                TimeSpan left = end - DateTime.UtcNow;
                if (left <= TimeSpan.Zero)
                    return false;
                if (queue.TryTake(out action, left))
                    action();
            }
            return true;
        }
    }

    /// <summary>
    /// The window service of a test: records the messages and answers the questions with Answer.
    /// </summary>
    public class WindowsDouble : IWindowService
    {
        public readonly List<string> Messages = new List<string>();
        public readonly List<string> Warnings = new List<string>();
        public readonly List<string> Questions = new List<string>();
        public bool Answer = true;

        /// <summary>
        /// The container that builds the controls asked for.
        /// </summary>
        public StructureMap.IContainer Container;

        public TControl GetControl<TControl>() where TControl : Control { return Container.GetInstance<TControl>(); }
        public bool IsFormOpen<TForm>() where TForm : Form { throw new NotSupportedException(); }
        public bool IsFormOpen<TForm, TArg>(TArg argument) where TForm : Form { throw new NotSupportedException(); }
        public bool IsFormOpen<TForm, TArg>(PermissionKind permission, TArg argument, out TArg result) where TForm : Form { throw new NotSupportedException(); }
        public void ShowMessage(string message) { Messages.Add(message); }
        public void ShowWarning(string message) { Warnings.Add(message); }
        public void ShowForm<TForm>() where TForm : Form { throw new NotSupportedException(); }
        public void ShowForm<TForm>(IWin32Window owner) where TForm : Form { throw new NotSupportedException(); }
        public void ShowForm<TForm, TArg>(TArg argument, IWin32Window owner, FormClosingEventHandler closingHandler) where TForm : Form { throw new NotSupportedException(); }

        public bool FormExists(string name)
        {
            Questions.Add(name);
            return Answer;
        }
    }
}
