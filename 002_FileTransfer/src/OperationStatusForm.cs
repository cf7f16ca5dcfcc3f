/*
 * A window form whose constructor only builds its controls through InitializeComponent. Its fields
 * for a worker thread, a status object and two handlers get no value in this code.
 */
using System.Security.Policy;
using System.Windows.Forms;
using System.Threading;

namespace FileTransfer
{
    partial class OperationStatusForm : Form
    {
        Thread workerThread;
        public StatusEventArgs statusReporter;
        OperationEventHandler topEntry, bottomEntry;
        System.ComponentModel.IContainer components;
        Button button1, button2, button3;
        Panel panel1, panel2;
        Label label1, label2, label3;
        Panel panel3;
        Label label4;
        Panel panel4;
        Label label5, label6;
        System.Windows.Forms.TextBox textBox1;

        public OperationStatusForm()
        {
            InitializeComponent();
        }
    }
}
