using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Card;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;

namespace FileTransfer
{
    partial class FileTransferForm
    {
        private void InitializeComponent()
        {
            openFileDialog = new OpenFileDialog();
            folderBrowserDialog = new FolderBrowserDialog();
            tabControl = new XtraTabControl();
            tabPage1 = new XtraTabPage();
            groupControl3 = new GroupControl();
            filesGrid = new GridControl();
            filesView = new GridView();
            gridColumn2 = new GridColumn();
            panel2 = new Panel();
            simpleButton3 = new SimpleButton();
            simpleButton4 = new SimpleButton();
            simpleButton5 = new SimpleButton();
            groupControl2 = new GroupControl();
            labelControl1 = new LabelControl();
            targetComboBox = new ComboBoxEdit();
            labelControl2 = new LabelControl();
            optionComboBox = new ComboBoxEdit();
            groupControl1 = new GroupControl();
            stationsGrid = new GridControl();
            cardView1 = new CardView();
            gridColumn1 = new GridColumn();
            simpleButton1 = new SimpleButton();
            tabPage2 = new XtraTabPage();
            transfersGrid = new GridControl();
            transfersView = new GridView();
            gridColumn3 = new GridColumn();
            gridColumn4 = new GridColumn();
            gridColumn5 = new GridColumn();
            progressBarRepository = new RepositoryItemProgressBar();
            gridColumn6 = new GridColumn();
            gridColumn7 = new GridColumn();
            gridColumn8 = new GridColumn();
            panel1 = new Panel();
            simpleButton2 = new SimpleButton();
            simpleButton6 = new SimpleButton();
            ((ISupportInitialize) tabControl).BeginInit();
            ((ISupportInitialize) filesGrid).BeginInit();
            ((ISupportInitialize) filesView).BeginInit();
            ((ISupportInitialize) stationsGrid).BeginInit();
            ((ISupportInitialize) cardView1).BeginInit();
            ((ISupportInitialize) transfersGrid).BeginInit();
            ((ISupportInitialize) transfersView).BeginInit();
            ((ISupportInitialize) progressBarRepository).BeginInit();
            tabControl.SuspendLayout();
            tabPage1.SuspendLayout();
            groupControl3.SuspendLayout();
            panel2.SuspendLayout();
            groupControl2.SuspendLayout();
            groupControl1.SuspendLayout();
            tabPage2.SuspendLayout();
            panel1.SuspendLayout();
            SuspendLayout();
            // 
            // openFileDialog
            // 
            openFileDialog.Multiselect = true;
            openFileDialog.Title = "Add files";
            // 
            // folderBrowserDialog
            // 
            folderBrowserDialog.Description = "Choose a folder to send";
            // 
            // tabControl
            // 
            tabControl.Dock = DockStyle.Fill;
            tabControl.Location = new Point(0, 0);
            tabControl.Name = "tabControl";
            tabControl.Size = new Size(760, 520);
            tabControl.TabIndex = 0;
            tabControl.TabPages.AddRange(new TabPage[] {
                tabPage1,
                tabPage2});
            // 
            // tabPage1
            // 
            tabPage1.Controls.Add(groupControl3);
            tabPage1.Controls.Add(groupControl2);
            tabPage1.Controls.Add(groupControl1);
            tabPage1.Name = "tabPage1";
            tabPage1.Text = "Files";
            // 
            // groupControl1
            // 
            groupControl1.Controls.Add(stationsGrid);
            groupControl1.Controls.Add(simpleButton1);
            groupControl1.Dock = DockStyle.Left;
            groupControl1.Location = new Point(0, 0);
            groupControl1.Name = "groupControl1";
            groupControl1.Size = new Size(230, 494);
            groupControl1.TabIndex = 0;
            groupControl1.Text = "Stations";
            // 
            // stationsGrid
            // 
            stationsGrid.Dock = DockStyle.Fill;
            stationsGrid.Location = new Point(3, 16);
            stationsGrid.MainView = cardView1;
            stationsGrid.Name = "stationsGrid";
            stationsGrid.Size = new Size(224, 446);
            stationsGrid.TabIndex = 0;
            stationsGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
                cardView1});
            // 
            // cardView1
            // 
            cardView1.Columns.AddRange(new GridColumn[] {
                gridColumn1});
            cardView1.GridControl = stationsGrid;
            cardView1.Name = "cardView1";
            cardView1.OptionsBehavior.Editable = false;
            // 
            // gridColumn1
            // 
            gridColumn1.Caption = "Station";
            gridColumn1.FieldName = "Name";
            gridColumn1.Name = "gridColumn1";
            gridColumn1.Visible = true;
            gridColumn1.VisibleIndex = 0;
            // 
            // simpleButton1
            // 
            simpleButton1.Dock = DockStyle.Bottom;
            simpleButton1.Location = new Point(3, 462);
            simpleButton1.Name = "simpleButton1";
            simpleButton1.Click += new System.EventHandler(simpleButton1_Click);
            simpleButton1.Size = new Size(224, 29);
            simpleButton1.TabIndex = 1;
            simpleButton1.Text = "Choose stations...";
            // 
            // groupControl2
            // 
            groupControl2.Controls.Add(labelControl1);
            groupControl2.Controls.Add(targetComboBox);
            groupControl2.Controls.Add(labelControl2);
            groupControl2.Controls.Add(optionComboBox);
            groupControl2.Dock = DockStyle.Top;
            groupControl2.Location = new Point(230, 0);
            groupControl2.Name = "groupControl2";
            groupControl2.Size = new Size(524, 88);
            groupControl2.TabIndex = 1;
            groupControl2.Text = "Destination";
            // 
            // labelControl1
            // 
            labelControl1.Location = new Point(10, 27);
            labelControl1.Name = "labelControl1";
            labelControl1.TabIndex = 0;
            labelControl1.Text = "Target folder:";
            // 
            // targetComboBox
            // 
            targetComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            targetComboBox.Location = new Point(120, 24);
            targetComboBox.Name = "targetComboBox";
            targetComboBox.Size = new Size(392, 21);
            targetComboBox.TabIndex = 1;
            // 
            // labelControl2
            // 
            labelControl2.Location = new Point(10, 58);
            labelControl2.Name = "labelControl2";
            labelControl2.TabIndex = 2;
            labelControl2.Text = "If a file exists:";
            // 
            // optionComboBox
            // 
            optionComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            optionComboBox.Location = new Point(120, 55);
            optionComboBox.Name = "optionComboBox";
            optionComboBox.Properties.Items.AddRange(new object[] {
                "Ask",
                "Overwrite",
                "Skip"});
            optionComboBox.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            optionComboBox.Size = new Size(392, 21);
            optionComboBox.TabIndex = 3;
            // 
            // groupControl3
            // 
            groupControl3.Controls.Add(filesGrid);
            groupControl3.Controls.Add(panel2);
            groupControl3.Dock = DockStyle.Fill;
            groupControl3.Location = new Point(230, 88);
            groupControl3.Name = "groupControl3";
            groupControl3.Size = new Size(524, 406);
            groupControl3.TabIndex = 2;
            groupControl3.Text = "Files";
            // 
            // filesGrid
            // 
            filesGrid.Dock = DockStyle.Fill;
            filesGrid.Location = new Point(3, 16);
            filesGrid.MainView = filesView;
            filesGrid.Name = "filesGrid";
            filesGrid.Size = new Size(398, 387);
            filesGrid.TabIndex = 0;
            filesGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
                filesView});
            // 
            // filesView
            // 
            filesView.Columns.AddRange(new GridColumn[] {
                gridColumn2});
            filesView.GridControl = filesGrid;
            filesView.Name = "filesView";
            filesView.OptionsBehavior.Editable = false;
            filesView.OptionsSelection.MultiSelect = true;
            filesView.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumn2
            // 
            gridColumn2.Caption = "File";
            gridColumn2.FieldName = "Column";
            gridColumn2.Name = "gridColumn2";
            gridColumn2.Visible = true;
            gridColumn2.VisibleIndex = 0;
            // 
            // panel2
            // 
            panel2.Controls.Add(simpleButton3);
            panel2.Controls.Add(simpleButton4);
            panel2.Controls.Add(simpleButton5);
            panel2.Dock = DockStyle.Right;
            panel2.Location = new Point(401, 16);
            panel2.Name = "panel2";
            panel2.Size = new Size(120, 387);
            panel2.TabIndex = 1;
            // 
            // simpleButton3
            // 
            simpleButton3.Location = new Point(8, 6);
            simpleButton3.Name = "simpleButton3";
            simpleButton3.Size = new Size(104, 26);
            simpleButton3.TabIndex = 0;
            simpleButton3.Text = "Add files...";
            // 
            // simpleButton4
            // 
            simpleButton4.Location = new Point(8, 38);
            simpleButton4.Name = "simpleButton4";
            simpleButton4.Size = new Size(104, 26);
            simpleButton4.TabIndex = 1;
            simpleButton4.Text = "Add folder...";
            // 
            // simpleButton5
            // 
            simpleButton5.Location = new Point(8, 70);
            simpleButton5.Name = "simpleButton5";
            simpleButton5.Size = new Size(104, 26);
            simpleButton5.TabIndex = 2;
            simpleButton5.Text = "Remove";
            // 
            // tabPage2
            // 
            tabPage2.Controls.Add(transfersGrid);
            tabPage2.Name = "tabPage2";
            tabPage2.Text = "Transfers";
            // 
            // transfersGrid
            // 
            transfersGrid.Dock = DockStyle.Fill;
            transfersGrid.Location = new Point(0, 0);
            transfersGrid.MainView = transfersView;
            transfersGrid.Name = "transfersGrid";
            transfersGrid.Size = new Size(754, 494);
            transfersGrid.TabIndex = 0;
            transfersGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
                transfersView});
            // 
            // transfersView
            // 
            transfersView.Columns.AddRange(new GridColumn[] {
                gridColumn3,
                gridColumn4,
                gridColumn5,
                gridColumn6,
                gridColumn7,
                gridColumn8});
            transfersView.GridControl = transfersGrid;
            transfersView.Name = "transfersView";
            transfersView.OptionsBehavior.Editable = false;
            transfersView.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumn3
            // 
            gridColumn3.Caption = "Station";
            gridColumn3.FieldName = "StationItem.Name";
            gridColumn3.Name = "gridColumn3";
            gridColumn3.Visible = true;
            gridColumn3.VisibleIndex = 0;
            // 
            // gridColumn4
            // 
            gridColumn4.Caption = "Status";
            gridColumn4.FieldName = "Status";
            gridColumn4.Name = "gridColumn4";
            gridColumn4.Visible = true;
            gridColumn4.VisibleIndex = 1;
            // 
            // gridColumn5
            // 
            gridColumn5.Caption = "Progress";
            gridColumn5.ColumnEdit = progressBarRepository;
            gridColumn5.FieldName = "Progress";
            gridColumn5.Name = "gridColumn5";
            gridColumn5.Visible = true;
            gridColumn5.VisibleIndex = 2;
            // 
            // progressBarRepository
            // 
            progressBarRepository.Name = "progressBarRepository";
            // 
            // gridColumn6
            // 
            gridColumn6.Caption = "Speed";
            gridColumn6.FieldName = "BytesPerSecAsString";
            gridColumn6.Name = "gridColumn6";
            gridColumn6.Visible = true;
            gridColumn6.VisibleIndex = 3;
            // 
            // gridColumn7
            // 
            gridColumn7.Caption = "Time left";
            gridColumn7.FieldName = "SecRemainAsString";
            gridColumn7.Name = "gridColumn7";
            gridColumn7.Visible = true;
            gridColumn7.VisibleIndex = 4;
            // 
            // gridColumn8
            // 
            gridColumn8.Caption = "Error";
            gridColumn8.FieldName = "ErrorText";
            gridColumn8.Name = "gridColumn8";
            gridColumn8.Visible = true;
            gridColumn8.VisibleIndex = 5;
            // 
            // panel1
            // 
            panel1.Controls.Add(simpleButton2);
            panel1.Controls.Add(simpleButton6);
            panel1.Dock = DockStyle.Bottom;
            panel1.Location = new Point(0, 520);
            panel1.Name = "panel1";
            panel1.Size = new Size(760, 44);
            panel1.TabIndex = 1;
            // 
            // simpleButton2
            // 
            simpleButton2.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            simpleButton2.Location = new Point(566, 9);
            simpleButton2.Name = "simpleButton2";
            simpleButton2.Size = new Size(88, 26);
            simpleButton2.TabIndex = 0;
            simpleButton2.Text = "Send";
            // 
            // simpleButton6
            // 
            simpleButton6.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            simpleButton6.DialogResult = DialogResult.Cancel;
            simpleButton6.Location = new Point(660, 9);
            simpleButton6.Name = "simpleButton6";
            simpleButton6.Size = new Size(88, 26);
            simpleButton6.TabIndex = 1;
            simpleButton6.Text = "Close";
            // 
            // FileTransferForm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = simpleButton6;
            ClientSize = new Size(760, 564);
            Controls.Add(tabControl);
            Controls.Add(panel1);
            MinimumSize = new Size(640, 420);
            Name = "FileTransferForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Send files";
            ((ISupportInitialize) tabControl).EndInit();
            ((ISupportInitialize) filesGrid).EndInit();
            ((ISupportInitialize) filesView).EndInit();
            ((ISupportInitialize) stationsGrid).EndInit();
            ((ISupportInitialize) cardView1).EndInit();
            ((ISupportInitialize) transfersGrid).EndInit();
            ((ISupportInitialize) transfersView).EndInit();
            ((ISupportInitialize) progressBarRepository).EndInit();
            tabControl.ResumeLayout(false);
            tabPage1.ResumeLayout(false);
            groupControl3.ResumeLayout(false);
            panel2.ResumeLayout(false);
            groupControl2.ResumeLayout(false);
            groupControl2.PerformLayout();
            groupControl1.ResumeLayout(false);
            tabPage2.ResumeLayout(false);
            panel1.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
