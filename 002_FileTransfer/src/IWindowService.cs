/*
 * Abstracts window operations: finding controls by type, checking whether forms of a type are
 * open, showing messages, warnings and forms, and looking up forms by name.
 */
namespace FileTransfer {
    using System.Windows.Forms;

    public interface IWindowService {
        TControl GetControl<TControl>() where TControl : Control;

        bool IsFormOpen<TForm>() where TForm : Form;

        bool IsFormOpen<TForm, TArg>(TArg argument) where TForm : Form;

        /// <summary>
        /// Besides permission and argument, this overload returns a TArg through its out parameter.
        /// </summary>
        bool IsFormOpen<TForm, TArg>(PermissionKind permission, TArg argument, out TArg result) where TForm : Form;

        void ShowMessage(string message);

        void ShowWarning(string message);

        void ShowForm<TForm>() where TForm : Form;

        void ShowForm<TForm>(IWin32Window owner) where TForm : Form;

        /// <summary>
        /// The closing handler lets the caller react when the shown form closes.
        /// </summary>
        void ShowForm<TForm, TArg>(TArg argument, IWin32Window owner, FormClosingEventHandler closingHandler) where TForm : Form;

        bool FormExists(string name);
    }
}
