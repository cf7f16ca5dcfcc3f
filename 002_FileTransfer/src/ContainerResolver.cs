/*
 * Implements the window service on top of a StructureMap container: controls and forms are built
 * by the container, with any argument or permission passed in as explicit constructor values. The
 * IsFormOpen overloads show modal dialogs, dispose the form afterwards and report whether it
 * closed with OK. The ShowForm overloads show modeless forms and leave them to close themselves,
 * and the message methods wrap MessageBox.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using StructureMap;

namespace FileTransfer
{
    public class ContainerResolver : IWindowService
    {
        private readonly IContainer container;
        private readonly List<System.Type> types;
        public ContainerResolver(IContainer container, List<System.Type> types)
        {
            this.container = container;
            this.types = types;
        }

        public TControl GetControl<TControl>() where TControl : Control
        {
            return container.GetInstance<TControl>();
        }

        /// <summary>
        /// The IsFormOpen calls open the form as a dialog and tell whether it was confirmed.
        /// </summary>
        public bool IsFormOpen<TForm>() where TForm : Form
        {
            // A form shown with ShowDialog is not disposed when it closes, so the using block
            // releases it once the result is read.
            using (TForm form = container.GetInstance<TForm>())
                return form.ShowDialog() == DialogResult.OK;
        }

        public bool IsFormOpen<TForm, TArg>(TArg argument) where TForm : Form
        {
            using (TForm form = container.With(argument).GetInstance<TForm>())
                return form.ShowDialog() == DialogResult.OK;
        }

        /// <summary>
        /// The form edits the argument it is given, which comes back as the result.
        /// </summary>
        public bool IsFormOpen<TForm, TArg>(PermissionKind permission, TArg argument, out TArg result) where TForm : Form
        {
            // An out parameter must be set on every path; result is the very argument handed to
            // the form.
            result = argument;
            // Both values are supplied to the container as explicit arguments, matched to the
            // form's constructor parameters by type.
            using (TForm form = container.With(permission).With(argument).GetInstance<TForm>())
                return form.ShowDialog() == DialogResult.OK;
        }

        public void ShowMessage(string message)
        {
            MessageBox.Show(message);
        }

        public void ShowWarning(string message)
        {
            MessageBox.Show(message, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public void ShowForm<TForm>() where TForm : Form
        {
            container.GetInstance<TForm>().Show();
        }

        public void ShowForm<TForm>(IWin32Window owner) where TForm : Form
        {
            container.GetInstance<TForm>().Show(owner);
        }

        public void ShowForm<TForm, TArg>(TArg argument, IWin32Window owner, FormClosingEventHandler closingHandler) where TForm : Form
        {
            TForm form = container.With(argument).GetInstance<TForm>();
            // The handler is attached before Show so it is in place for the form's first closing.
            if (closingHandler != null)
                form.FormClosing += closingHandler;
            form.Show(owner);
        }

        /// <summary>
        /// Asks the text as a yes/no question; true is a yes.
        /// </summary>
        public bool FormExists(string name)
        {
            return MessageBox.Show(name, string.Empty, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }
    }
}
