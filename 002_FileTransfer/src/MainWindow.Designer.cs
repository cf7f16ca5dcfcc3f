using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraBars.Docking2010.Views.Tabbed;

namespace FileTransfer
{
	partial class MainWindow
	{
		private void InitializeComponent()
		{
			components = new Container();
			documentHost1 = new DocumentHost();
			documentManager1 = new DocumentManager(components);
			tabbedView1 = new TabbedView(components);
			barManager1 = new BarManager(components);
			bar1 = new Bar();
			barButtonItem1 = new BarButtonItem();
			barButtonItem2 = new BarButtonItem();
			barButtonItem3 = new BarButtonItem();
			barButtonItem4 = new BarButtonItem();
			barButtonItem5 = new BarButtonItem();
			barButtonItem6 = new BarButtonItem();
			barButtonItem7 = new BarButtonItem();
			barButtonItem8 = new BarButtonItem();
			barButtonItem9 = new BarButtonItem();
			barButtonItem10 = new BarButtonItem();
			barCheckItem1 = new BarCheckItem();
			barCheckItem2 = new BarCheckItem();
			barCheckItem3 = new BarCheckItem();
			barCheckItem4 = new BarCheckItem();
			barCheckItem5 = new BarCheckItem();
			barCheckItem6 = new BarCheckItem();
			popupMenu1 = new PopupMenu(components);
			popupMenu2 = new PopupMenu(components);
			barDockControlTop = new BarDockControl();
			((ISupportInitialize) documentManager1).BeginInit();
			((ISupportInitialize) tabbedView1).BeginInit();
			((ISupportInitialize) barManager1).BeginInit();
			SuspendLayout();
			// 
			// documentHost1
			// 
			documentHost1.Dock = DockStyle.Fill;
			documentHost1.Location = new Point(0, 31);
			documentHost1.Name = "documentHost1";
			documentHost1.Size = new Size(1024, 689);
			documentHost1.TabIndex = 0;
			// 
			// documentManager1
			// 
			documentManager1.ContainerControl = documentHost1;
			documentManager1.View = tabbedView1;
			// 
			// barManager1
			// 
			barManager1.AllowQuickCustomization = false;
			barManager1.Bars.AddRange(new Bar[] {
				bar1});
			barManager1.DockControls.Add(barDockControlTop);
			barManager1.Form = this;
			barManager1.Items.AddRange(new BarItem[] {
				barButtonItem1,
				barButtonItem2,
				barButtonItem3,
				barButtonItem4,
				barButtonItem5,
				barButtonItem6,
				barButtonItem7,
				barButtonItem8,
				barButtonItem9,
				barButtonItem10,
				barCheckItem1,
				barCheckItem2,
				barCheckItem3,
				barCheckItem4,
				barCheckItem5,
				barCheckItem6});
			barManager1.MaxItemId = 17;
			// 
			// bar1
			// 
			bar1.BarName = "Tools";
			bar1.CanDockStyle = BarCanDockStyle.Top;
			bar1.DockCol = 0;
			bar1.DockRow = 0;
			bar1.DockStyle = BarDockStyle.Top;
			bar1.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
				new LinkPersistInfo(barButtonItem1),
				new LinkPersistInfo(barButtonItem2),
				new LinkPersistInfo(barButtonItem3),
				new LinkPersistInfo(barButtonItem4),
				new LinkPersistInfo(barButtonItem5),
				new LinkPersistInfo(barButtonItem6),
				new LinkPersistInfo(barButtonItem7),
				new LinkPersistInfo(barButtonItem10)});
			bar1.OptionsBar.AllowQuickCustomization = false;
			bar1.OptionsBar.DrawDragBorder = false;
			bar1.OptionsBar.UseWholeRow = true;
			bar1.Text = "Tools";
			// 
			// barButtonItem1
			// 
			barButtonItem1.Caption = "Full screen";
			barButtonItem1.Id = 1;
			barButtonItem1.Name = "barButtonItem1";
			barButtonItem1.PaintStyle = BarItemPaintStyle.CaptionGlyph;
			// 
			// barButtonItem2
			// 
			barButtonItem2.Caption = "Ctrl+Alt+Del";
			barButtonItem2.Id = 2;
			barButtonItem2.Name = "barButtonItem2";
			barButtonItem2.PaintStyle = BarItemPaintStyle.CaptionGlyph;
			// 
			// barButtonItem3
			// 
			barButtonItem3.Caption = "Refresh";
			barButtonItem3.Id = 3;
			barButtonItem3.Name = "barButtonItem3";
			barButtonItem3.PaintStyle = BarItemPaintStyle.CaptionGlyph;
			// 
			// barButtonItem4
			// 
			barButtonItem4.Caption = "Screenshot";
			barButtonItem4.Id = 4;
			barButtonItem4.Name = "barButtonItem4";
			barButtonItem4.PaintStyle = BarItemPaintStyle.CaptionGlyph;
			// 
			// barButtonItem5
			// 
			barButtonItem5.Caption = "Send clipboard";
			barButtonItem5.Id = 5;
			barButtonItem5.Name = "barButtonItem5";
			barButtonItem5.PaintStyle = BarItemPaintStyle.CaptionGlyph;
			// 
			// barButtonItem6
			// 
			barButtonItem6.Caption = "Close tab";
			barButtonItem6.Id = 6;
			barButtonItem6.Name = "barButtonItem6";
			barButtonItem6.PaintStyle = BarItemPaintStyle.CaptionGlyph;
			// 
			// barButtonItem7
			// 
			barButtonItem7.Caption = "Keys";
			barButtonItem7.DropDownControl = popupMenu1;
			barButtonItem7.Id = 7;
			barButtonItem7.Name = "barButtonItem7";
			barButtonItem7.PaintStyle = BarItemPaintStyle.CaptionGlyph;
			// 
			// popupMenu1
			// 
			popupMenu1.ItemLinks.AddRange(new BarItem[] {
				barButtonItem8,
				barButtonItem9});
			// 
			// barButtonItem8
			// 
			barButtonItem8.Caption = "Windows key";
			barButtonItem8.Id = 8;
			barButtonItem8.Name = "barButtonItem8";
			// 
			// barButtonItem9
			// 
			barButtonItem9.Caption = "Alt+Tab";
			barButtonItem9.Id = 9;
			barButtonItem9.Name = "barButtonItem9";
			// 
			// barButtonItem10
			// 
			barButtonItem10.Caption = "View";
			barButtonItem10.DropDownControl = popupMenu2;
			barButtonItem10.Id = 10;
			barButtonItem10.Name = "barButtonItem10";
			barButtonItem10.PaintStyle = BarItemPaintStyle.CaptionGlyph;
			// 
			// popupMenu2
			// 
			popupMenu2.ItemLinks.AddRange(new BarItem[] {
				barCheckItem1,
				barCheckItem2,
				barCheckItem3,
				barCheckItem4,
				barCheckItem5,
				barCheckItem6});
			// 
			// barCheckItem1
			// 
			barCheckItem1.Caption = "Actual size";
			barCheckItem1.Id = 11;
			barCheckItem1.Name = "barCheckItem1";
			// 
			// barCheckItem2
			// 
			barCheckItem2.Caption = "Stretch to window";
			barCheckItem2.Id = 12;
			barCheckItem2.Name = "barCheckItem2";
			// 
			// barCheckItem3
			// 
			barCheckItem3.Caption = "Keep aspect ratio";
			barCheckItem3.Id = 13;
			barCheckItem3.Name = "barCheckItem3";
			// 
			// barCheckItem4
			// 
			barCheckItem4.Caption = "View only";
			barCheckItem4.Id = 14;
			barCheckItem4.Name = "barCheckItem4";
			// 
			// barCheckItem5
			// 
			barCheckItem5.Caption = "Share clipboard";
			barCheckItem5.Id = 15;
			barCheckItem5.Name = "barCheckItem5";
			// 
			// barCheckItem6
			// 
			barCheckItem6.Caption = "Show remote cursor";
			barCheckItem6.Id = 16;
			barCheckItem6.Name = "barCheckItem6";
			// 
			// barDockControlTop
			// 
			barDockControlTop.CausesValidation = false;
			barDockControlTop.Dock = DockStyle.Top;
			barDockControlTop.Location = new Point(0, 0);
			barDockControlTop.Size = new Size(1024, 31);
			// 
			// MainWindow
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(1024, 720);
			Controls.Add(documentHost1);
			Controls.Add(barDockControlTop);
			Name = "MainWindow";
			StartPosition = FormStartPosition.CenterScreen;
			Text = "Remote desktop";
			((ISupportInitialize) documentManager1).EndInit();
			((ISupportInitialize) tabbedView1).EndInit();
			((ISupportInitialize) barManager1).EndInit();
			ResumeLayout(false);
		}
	}
}
