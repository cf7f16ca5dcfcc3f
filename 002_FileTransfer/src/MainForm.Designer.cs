using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Alerter;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;

namespace FileTransfer
{
    partial class MainForm
    {
        private void InitializeComponent()
        {
            components = new Container();
            ribbonControl1 = new RibbonControl();
            applicationMenu1 = new ApplicationMenu(components);
            addAgentButton = new BarButtonItem();
            editAgentButton = new BarButtonItem();
            deleteAgentButton = new BarButtonItem();
            refreshButton = new BarButtonItem();
            connectionButton = new BarButtonItem();
            barButtonItem1 = new BarButtonItem();
            barButtonItem2 = new BarButtonItem();
            barButtonItem3 = new BarButtonItem();
            makeScreenshotButton = new BarButtonItem();
            chatMessageButton = new BarButtonItem();
            variousStateChangesButton = new BarButtonItem();
            remoteGpUpdateButton = new BarButtonItem();
            infectionErrorButton = new BarButtonItem();
            refreshAgentTaskList = new BarButtonItem();
            deleteCompletedTaskButton = new BarButtonItem();
            launchWitnessButton = new BarButtonItem();
            impersonateButton = new BarButtonItem();
            abstractImportButton = new BarButtonItem();
            importFromFileButton = new BarButtonItem();
            barButtonItem8 = new BarButtonItem();
            barButtonItem10 = new BarButtonItem();
            barButtonItem11 = new BarButtonItem();
            barButtonItem12 = new BarButtonItem();
            barButtonItem13 = new BarButtonItem();
            barButtonItem14 = new BarButtonItem();
            reportsButton = new BarButtonItem();
            exportStationReportButton = new BarButtonItem();
            generateUrl = new BarButtonItem();
            barButtonItem4 = new BarButtonItem();
            barButtonItem5 = new BarButtonItem();
            barButtonItem6 = new BarButtonItem();
            barButtonItem7 = new BarButtonItem();
            chooseFontButton = new BarButtonItem();
            openBackupChooser = new BarButtonItem();
            ribbonGalleryBarItem1 = new RibbonGalleryBarItem();
            statusBarCurrentTime = new BarStaticItem();
            ribbonPage1 = new RibbonPage();
            ribbonPageGroup1 = new RibbonPageGroup();
            ribbonPageGroup2 = new RibbonPageGroup();
            ribbonPageGroupStationOperations = new RibbonPageGroup();
            ribbonPage2 = new RibbonPage();
            ribbonPageGroup3 = new RibbonPageGroup();
            ribbonPageGroup7 = new RibbonPageGroup();
            ribbonPage3 = new RibbonPage();
            ribbonPageGroup4 = new RibbonPageGroup();
            ribbonPageGroup6 = new RibbonPageGroup();
            ribbonPageGroup8 = new RibbonPageGroup();
            ribbonPage4 = new RibbonPage();
            ribbonPageGroup10 = new RibbonPageGroup();
            ribbonPageSettings = new RibbonPage();
            ribbonPageGroup5 = new RibbonPageGroup();
            ribbonPageGroup9 = new RibbonPageGroup();
            ribbonStatusBar = new RibbonStatusBar();
            splitContainerControl1 = new SplitContainerControl();
            agentTreeList = new TreeList();
            _imageCollectionSmall = new DevExpress.Utils.ImageCollection(components);
            _imageCollection = new DevExpress.Utils.ImageCollection(components);
            treeListColumnGroups = new TreeListColumn();
            xtraTabControl1 = new XtraTabControl();
            _tabProperties = new XtraTabPage();
            _tabState = new XtraTabPage();
            alertControl1 = new AlertControl(components);
            openFileDialog1 = new OpenFileDialog();
            fontDialog1 = new FontDialog();
            _refreshTimer = new Timer(components);
            ((ISupportInitialize) ribbonControl1).BeginInit();
            ((ISupportInitialize) agentTreeList).BeginInit();
            ((ISupportInitialize) xtraTabControl1).BeginInit();
            splitContainerControl1.Panel1.SuspendLayout();
            splitContainerControl1.Panel2.SuspendLayout();
            splitContainerControl1.SuspendLayout();
            xtraTabControl1.SuspendLayout();
            SuspendLayout();
            // 
            // ribbonControl1
            // 
            ribbonControl1.ApplicationButtonDropDownControl = applicationMenu1;
            ribbonControl1.Items.AddRange(new BarItem[] {
                addAgentButton,
                editAgentButton,
                deleteAgentButton,
                refreshButton,
                connectionButton,
                barButtonItem1,
                barButtonItem2,
                barButtonItem3,
                makeScreenshotButton,
                chatMessageButton,
                variousStateChangesButton,
                remoteGpUpdateButton,
                infectionErrorButton,
                refreshAgentTaskList,
                deleteCompletedTaskButton,
                launchWitnessButton,
                impersonateButton,
                abstractImportButton,
                importFromFileButton,
                barButtonItem8,
                barButtonItem10,
                barButtonItem11,
                barButtonItem12,
                barButtonItem13,
                barButtonItem14,
                reportsButton,
                exportStationReportButton,
                generateUrl,
                barButtonItem4,
                barButtonItem5,
                barButtonItem6,
                barButtonItem7,
                chooseFontButton,
                openBackupChooser,
                ribbonGalleryBarItem1,
                statusBarCurrentTime});
            ribbonControl1.Location = new Point(0, 0);
            ribbonControl1.Name = "ribbonControl1";
            ribbonControl1.Pages.AddRange(new RibbonPage[] {
                ribbonPage1,
                ribbonPage2,
                ribbonPage3,
                ribbonPage4,
                ribbonPageSettings});
            ribbonControl1.Size = new Size(1100, 130);
            ribbonControl1.SelectedPageChanged += ribbonControl1_SelectedPageChanged;
            // 
            // applicationMenu1
            // 
            applicationMenu1.ItemLinks.AddRange(new BarItem[] {
                chooseFontButton,
                openBackupChooser});
            // 
            // addAgentButton
            // 
            addAgentButton.Caption = "Add station";
            addAgentButton.Id = 1;
            addAgentButton.Name = "addAgentButton";
            // 
            // editAgentButton
            // 
            editAgentButton.Caption = "Edit station";
            editAgentButton.Id = 2;
            editAgentButton.Name = "editAgentButton";
            // 
            // deleteAgentButton
            // 
            deleteAgentButton.Caption = "Delete station";
            deleteAgentButton.Id = 3;
            deleteAgentButton.Name = "deleteAgentButton";
            // 
            // refreshButton
            // 
            refreshButton.Caption = "Refresh";
            refreshButton.Id = 4;
            refreshButton.Name = "refreshButton";
            // 
            // connectionButton
            // 
            connectionButton.Caption = "Connection";
            connectionButton.Id = 5;
            connectionButton.Name = "connectionButton";
            // 
            // barButtonItem1
            // 
            barButtonItem1.Caption = "Remote desktop";
            barButtonItem1.Id = 6;
            barButtonItem1.Name = "barButtonItem1";
            barButtonItem1.ItemClick += new ItemClickEventHandler(barButtonItem1_ItemClick);
            // 
            // barButtonItem2
            // 
            barButtonItem2.Caption = "Processes";
            barButtonItem2.Id = 7;
            barButtonItem2.Name = "barButtonItem2";
            barButtonItem2.ItemClick += new ItemClickEventHandler(barButtonItem2_ItemClick);
            // 
            // barButtonItem3
            // 
            barButtonItem3.Caption = "Send files";
            barButtonItem3.Id = 8;
            barButtonItem3.Name = "barButtonItem3";
            barButtonItem3.ItemClick += new ItemClickEventHandler(barButtonItem3_ItemClick);
            // 
            // makeScreenshotButton
            // 
            makeScreenshotButton.Caption = "Screenshot";
            makeScreenshotButton.Id = 9;
            makeScreenshotButton.Name = "makeScreenshotButton";
            makeScreenshotButton.ItemClick += new ItemClickEventHandler(makeScreenshotButton_ItemClick);
            // 
            // chatMessageButton
            // 
            chatMessageButton.Caption = "Send message";
            chatMessageButton.Id = 10;
            chatMessageButton.Name = "chatMessageButton";
            chatMessageButton.ItemClick += new ItemClickEventHandler(chatMessageButton_ItemClick);
            // 
            // variousStateChangesButton
            // 
            variousStateChangesButton.Caption = "Change state";
            variousStateChangesButton.Id = 11;
            variousStateChangesButton.Name = "variousStateChangesButton";
            // 
            // remoteGpUpdateButton
            // 
            remoteGpUpdateButton.Caption = "Update group policy";
            remoteGpUpdateButton.Id = 12;
            remoteGpUpdateButton.Name = "remoteGpUpdateButton";
            // 
            // infectionErrorButton
            // 
            infectionErrorButton.Caption = "Infection errors";
            infectionErrorButton.Id = 13;
            infectionErrorButton.Name = "infectionErrorButton";
            // 
            // refreshAgentTaskList
            // 
            refreshAgentTaskList.Caption = "Refresh tasks";
            refreshAgentTaskList.Id = 14;
            refreshAgentTaskList.Name = "refreshAgentTaskList";
            refreshAgentTaskList.ItemClick += new ItemClickEventHandler(refreshAgentTaskList_ItemClick);
            // 
            // deleteCompletedTaskButton
            // 
            deleteCompletedTaskButton.Caption = "Delete completed tasks";
            deleteCompletedTaskButton.Id = 15;
            deleteCompletedTaskButton.Name = "deleteCompletedTaskButton";
            // 
            // launchWitnessButton
            // 
            launchWitnessButton.Caption = "Start witness";
            launchWitnessButton.Id = 16;
            launchWitnessButton.Name = "launchWitnessButton";
            // 
            // impersonateButton
            // 
            impersonateButton.Caption = "Log on as user";
            impersonateButton.Id = 17;
            impersonateButton.Name = "impersonateButton";
            impersonateButton.ItemClick += new ItemClickEventHandler(impersonateButton_ItemClick);
            // 
            // abstractImportButton
            // 
            abstractImportButton.Caption = "Import";
            abstractImportButton.Id = 18;
            abstractImportButton.Name = "abstractImportButton";
            // 
            // importFromFileButton
            // 
            importFromFileButton.Caption = "Import from file";
            importFromFileButton.Id = 19;
            importFromFileButton.Name = "importFromFileButton";
            // 
            // barButtonItem8
            // 
            barButtonItem8.Caption = "Migration";
            barButtonItem8.Id = 20;
            barButtonItem8.Name = "barButtonItem8";
            barButtonItem8.ItemClick += new ItemClickEventHandler(barButtonItem8_ItemClick);
            // 
            // barButtonItem10
            // 
            barButtonItem10.Caption = "Select group";
            barButtonItem10.Id = 22;
            barButtonItem10.Name = "barButtonItem10";
            barButtonItem10.ItemClick += new ItemClickEventHandler(barButtonItem10_ItemClick);
            // 
            // barButtonItem11
            // 
            barButtonItem11.Caption = "Edit text";
            barButtonItem11.Id = 23;
            barButtonItem11.Name = "barButtonItem11";
            barButtonItem11.ItemClick += new ItemClickEventHandler(barButtonItem11_ItemClick);
            // 
            // barButtonItem12
            // 
            barButtonItem12.Caption = "Transfer progress";
            barButtonItem12.Id = 24;
            barButtonItem12.Name = "barButtonItem12";
            barButtonItem12.ItemClick += new ItemClickEventHandler(barButtonItem12_ItemClick);
            // 
            // barButtonItem13
            // 
            barButtonItem13.Caption = "Overwrite prompt";
            barButtonItem13.Id = 25;
            barButtonItem13.Name = "barButtonItem13";
            barButtonItem13.ItemClick += new ItemClickEventHandler(barButtonItem13_ItemClick);
            // 
            // barButtonItem14
            // 
            barButtonItem14.Caption = "Status window";
            barButtonItem14.Id = 26;
            barButtonItem14.Name = "barButtonItem14";
            barButtonItem14.ItemClick += new ItemClickEventHandler(barButtonItem14_ItemClick);
            // 
            // reportsButton
            // 
            reportsButton.Caption = "Reports";
            reportsButton.Id = 27;
            reportsButton.Name = "reportsButton";
            // 
            // exportStationReportButton
            // 
            exportStationReportButton.Caption = "Export station report";
            exportStationReportButton.Id = 28;
            exportStationReportButton.Name = "exportStationReportButton";
            // 
            // generateUrl
            // 
            generateUrl.Caption = "Generate link";
            generateUrl.Id = 29;
            generateUrl.Name = "generateUrl";
            // 
            // barButtonItem4
            // 
            barButtonItem4.Caption = "Permissions";
            barButtonItem4.Id = 30;
            barButtonItem4.Name = "barButtonItem4";
            barButtonItem4.ItemClick += new ItemClickEventHandler(barButtonItem4_ItemClick);
            // 
            // barButtonItem5
            // 
            barButtonItem5.Caption = "Roles";
            barButtonItem5.Id = 31;
            barButtonItem5.Name = "barButtonItem5";
            barButtonItem5.ItemClick += new ItemClickEventHandler(barButtonItem5_ItemClick);
            // 
            // barButtonItem6
            // 
            barButtonItem6.Caption = "Import domain users";
            barButtonItem6.Id = 32;
            barButtonItem6.Name = "barButtonItem6";
            barButtonItem6.ItemClick += new ItemClickEventHandler(barButtonItem6_ItemClick);
            // 
            // barButtonItem7
            // 
            barButtonItem7.Caption = "Settings";
            barButtonItem7.Id = 33;
            barButtonItem7.Name = "barButtonItem7";
            barButtonItem7.ItemClick += new ItemClickEventHandler(barButtonItem7_ItemClick);
            // 
            // chooseFontButton
            // 
            chooseFontButton.Caption = "Tree font";
            chooseFontButton.Id = 34;
            chooseFontButton.Name = "chooseFontButton";
            // 
            // openBackupChooser
            // 
            openBackupChooser.Caption = "Backups";
            openBackupChooser.Id = 35;
            openBackupChooser.Name = "openBackupChooser";
            // 
            // ribbonGalleryBarItem1
            // 
            ribbonGalleryBarItem1.Caption = "Skins";
            ribbonGalleryBarItem1.Id = 36;
            ribbonGalleryBarItem1.Name = "ribbonGalleryBarItem1";
            // 
            // statusBarCurrentTime
            // 
            statusBarCurrentTime.Caption = "Ready";
            statusBarCurrentTime.Id = 37;
            statusBarCurrentTime.Name = "statusBarCurrentTime";
            // 
            // ribbonPage1
            // 
            ribbonPage1.Groups.AddRange(new RibbonPageGroup[] {
                ribbonPageGroup1,
                ribbonPageGroup2,
                ribbonPageGroupStationOperations});
            ribbonPage1.Name = "ribbonPage1";
            ribbonPage1.Text = "Stations";
            // 
            // ribbonPageGroup1
            // 
            ribbonPageGroup1.ItemLinks.AddRange(new BarItem[] {
                addAgentButton,
                editAgentButton,
                deleteAgentButton,
                refreshButton});
            ribbonPageGroup1.Name = "ribbonPageGroup1";
            ribbonPageGroup1.Text = "Stations";
            // 
            // ribbonPageGroup2
            // 
            ribbonPageGroup2.ItemLinks.AddRange(new BarItem[] {
                connectionButton});
            ribbonPageGroup2.Name = "ribbonPageGroup2";
            ribbonPageGroup2.Text = "Server";
            // 
            // ribbonPageGroupStationOperations
            // 
            ribbonPageGroupStationOperations.ItemLinks.AddRange(new BarItem[] {
                barButtonItem1,
                barButtonItem2,
                barButtonItem3,
                makeScreenshotButton,
                chatMessageButton});
            ribbonPageGroupStationOperations.Name = "ribbonPageGroupStationOperations";
            ribbonPageGroupStationOperations.Text = "Station";
            // 
            // ribbonPage2
            // 
            ribbonPage2.Groups.AddRange(new RibbonPageGroup[] {
                ribbonPageGroup3,
                ribbonPageGroup7});
            ribbonPage2.Name = "ribbonPage2";
            ribbonPage2.Text = "Tasks";
            // 
            // ribbonPageGroup3
            // 
            ribbonPageGroup3.ItemLinks.AddRange(new BarItem[] {
                variousStateChangesButton,
                remoteGpUpdateButton,
                infectionErrorButton});
            ribbonPageGroup3.Name = "ribbonPageGroup3";
            ribbonPageGroup3.Text = "Station state";
            // 
            // ribbonPageGroup7
            // 
            ribbonPageGroup7.ItemLinks.AddRange(new BarItem[] {
                refreshAgentTaskList,
                deleteCompletedTaskButton,
                launchWitnessButton});
            ribbonPageGroup7.Name = "ribbonPageGroup7";
            ribbonPageGroup7.Text = "Tasks";
            // 
            // ribbonPage3
            // 
            ribbonPage3.Groups.AddRange(new RibbonPageGroup[] {
                ribbonPageGroup4,
                ribbonPageGroup6,
                ribbonPageGroup8});
            ribbonPage3.Name = "ribbonPage3";
            ribbonPage3.Text = "Tools";
            // 
            // ribbonPageGroup4
            // 
            ribbonPageGroup4.ItemLinks.AddRange(new BarItem[] {
                impersonateButton});
            ribbonPageGroup4.Name = "ribbonPageGroup4";
            ribbonPageGroup4.Text = "Logon";
            // 
            // ribbonPageGroup6
            // 
            ribbonPageGroup6.ItemLinks.AddRange(new BarItem[] {
                abstractImportButton,
                importFromFileButton});
            ribbonPageGroup6.Name = "ribbonPageGroup6";
            ribbonPageGroup6.Text = "Import";
            // 
            // ribbonPageGroup8
            // 
            ribbonPageGroup8.ItemLinks.AddRange(new BarItem[] {
                barButtonItem8,
                barButtonItem10,
                barButtonItem11,
                barButtonItem12,
                barButtonItem13,
                barButtonItem14});
            ribbonPageGroup8.Name = "ribbonPageGroup8";
            ribbonPageGroup8.Text = "More";
            // 
            // ribbonPage4
            // 
            ribbonPage4.Groups.AddRange(new RibbonPageGroup[] {
                ribbonPageGroup10});
            ribbonPage4.Name = "ribbonPage4";
            ribbonPage4.Text = "Reports";
            // 
            // ribbonPageGroup10
            // 
            ribbonPageGroup10.ItemLinks.AddRange(new BarItem[] {
                reportsButton,
                exportStationReportButton,
                generateUrl});
            ribbonPageGroup10.Name = "ribbonPageGroup10";
            ribbonPageGroup10.Text = "Reports";
            // 
            // ribbonPageSettings
            // 
            ribbonPageSettings.Groups.AddRange(new RibbonPageGroup[] {
                ribbonPageGroup5,
                ribbonPageGroup9});
            ribbonPageSettings.Name = "ribbonPageSettings";
            ribbonPageSettings.Text = "Settings";
            // 
            // ribbonPageGroup5
            // 
            ribbonPageGroup5.ItemLinks.AddRange(new BarItem[] {
                barButtonItem4,
                barButtonItem5,
                barButtonItem6,
                barButtonItem7});
            ribbonPageGroup5.Name = "ribbonPageGroup5";
            ribbonPageGroup5.Text = "Administration";
            // 
            // ribbonPageGroup9
            // 
            ribbonPageGroup9.ItemLinks.AddRange(new BarItem[] {
                ribbonGalleryBarItem1});
            ribbonPageGroup9.Name = "ribbonPageGroup9";
            ribbonPageGroup9.Text = "Appearance";
            // 
            // ribbonStatusBar
            // 
            ribbonStatusBar.ItemLinks.AddRange(new BarItem[] {
                statusBarCurrentTime});
            ribbonStatusBar.Location = new Point(0, 676);
            ribbonStatusBar.Name = "ribbonStatusBar";
            ribbonStatusBar.Ribbon = ribbonControl1;
            ribbonStatusBar.Size = new Size(1100, 24);
            // 
            // splitContainerControl1
            // 
            splitContainerControl1.Dock = DockStyle.Fill;
            splitContainerControl1.Location = new Point(0, 130);
            splitContainerControl1.Name = "splitContainerControl1";
            splitContainerControl1.Panel1.Controls.Add(agentTreeList);
            splitContainerControl1.Panel2.Controls.Add(xtraTabControl1);
            splitContainerControl1.Size = new Size(1100, 546);
            splitContainerControl1.SplitterDistance = 340;
            splitContainerControl1.TabIndex = 1;
            // 
            // agentTreeList
            // 
            agentTreeList.Columns.AddRange(new TreeListColumn[] {
                treeListColumnGroups});
            agentTreeList.Dock = DockStyle.Fill;
            agentTreeList.Location = new Point(0, 0);
            agentTreeList.Name = "agentTreeList";
            agentTreeList.SelectImageList = _imageCollectionSmall;
            agentTreeList.Size = new Size(340, 546);
            agentTreeList.StateImageList = _imageCollection;
            agentTreeList.TabIndex = 0;
            // 
            // _imageCollectionSmall: group, station online, station offline
            // 
            _imageCollectionSmall.Images.AddRange(PlaceholderArt.Squares(Color.SteelBlue, Color.LimeGreen, Color.Firebrick));
            // 
            // _imageCollection: station on the local network
            // 
            _imageCollection.Images.AddRange(PlaceholderArt.Squares(Color.Gold));
            // 
            // treeListColumnGroups
            // 
            treeListColumnGroups.Caption = "Name";
            treeListColumnGroups.FieldName = "Name";
            treeListColumnGroups.Name = "treeListColumnGroups";
            treeListColumnGroups.Visible = true;
            treeListColumnGroups.VisibleIndex = 0;
            // 
            // xtraTabControl1
            // 
            xtraTabControl1.Dock = DockStyle.Fill;
            xtraTabControl1.Location = new Point(0, 0);
            xtraTabControl1.Name = "xtraTabControl1";
            xtraTabControl1.Size = new Size(756, 546);
            xtraTabControl1.TabIndex = 0;
            xtraTabControl1.TabPages.AddRange(new TabPage[] {
                _tabProperties,
                _tabState});
            // 
            // _tabProperties
            // 
            _tabProperties.Name = "_tabProperties";
            _tabProperties.Text = "Properties";
            // 
            // _tabState
            // 
            _tabState.Name = "_tabState";
            _tabState.Text = "State";
            // 
            // openFileDialog1
            // 
            openFileDialog1.Title = "Import from file";
            // 
            // MainForm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1100, 700);
            Controls.Add(splitContainerControl1);
            Controls.Add(ribbonStatusBar);
            Controls.Add(ribbonControl1);
            Name = "MainForm";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Stations";
            ((ISupportInitialize) ribbonControl1).EndInit();
            ((ISupportInitialize) agentTreeList).EndInit();
            ((ISupportInitialize) xtraTabControl1).EndInit();
            splitContainerControl1.Panel1.ResumeLayout(false);
            splitContainerControl1.Panel2.ResumeLayout(false);
            splitContainerControl1.ResumeLayout(false);
            xtraTabControl1.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
