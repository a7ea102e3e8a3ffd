using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Drawing.Imaging;

namespace SectorViewer
{
	public class Form1 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.StatusBar statusBar1;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.TextBox textBox3;
		private System.Windows.Forms.TextBox textBox2;
		private System.Windows.Forms.TrackBar trackBar1;
		private System.Windows.Forms.StatusBarPanel SectorNrPanel;
		private System.Windows.Forms.StatusBarPanel TotalSectorsPanel;
		private System.Windows.Forms.Button PrevSector;
		private System.Windows.Forms.Button NextSector;
		private System.Windows.Forms.Button LoadSector;
		private System.Windows.Forms.TextBox SectorBox1;
		private System.Windows.Forms.MenuItem ExitMenuItem;
		private System.Windows.Forms.StatusBarPanel DiskPanel;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.TextBox PatternBox;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.MenuItem helpAbout;
		private System.Windows.Forms.MenuItem helpMenu;
		private System.Windows.Forms.MenuItem scanRunScanner;
		private System.Windows.Forms.MenuItem scanMenu;
		private System.Windows.Forms.MenuItem modePhDisk;
		private System.Windows.Forms.MenuItem modeVolume;
		private System.Windows.Forms.MenuItem modeFile;
		private System.Windows.Forms.ComboBox patternComboBox;
		private System.Windows.Forms.CheckedListBox patternCheckedListBox1;
		private System.Windows.Forms.StatusBarPanel InfoPanel;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.MenuItem viewMenu;
		private System.Windows.Forms.TabControl tabControl2;
		private System.Windows.Forms.TabPage tabHits;
		private System.Windows.Forms.TabPage tabPicture;
		private System.Windows.Forms.MenuItem fileMenu;
		private System.Windows.Forms.MenuItem modeMenu;
		private System.Windows.Forms.TabPage tabPage4;
		private System.Windows.Forms.Button seekNext;
		private System.Windows.Forms.Button seekPrev;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button LoadAddresFileButton;
		private System.Windows.Forms.CheckBox checkBoxOutputPicture;
		private System.Windows.Forms.GroupBox groupBoxHexViewer;
		private System.Windows.Forms.MenuItem menuItem_HexViewer;
		private System.Windows.Forms.MenuItem MenuItem_TrackBar;
		private System.Windows.Forms.StatusBarPanel SectorOffsetPanel;
		public System.Windows.Forms.TextBox textBoxOutput;
		private System.Windows.Forms.CheckedListBox checkedListBox1;
		private System.Windows.Forms.Label labelDriveSize;
		private System.Windows.Forms.MenuItem menuItemExportAsFile;
		private System.Windows.Forms.MenuItem menuItem1;

		private System.ComponentModel.IContainer components;

        private System.Windows.Forms.MenuItem menuItemExportResultsAsJPGs;

		public Form1()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Form1));
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.statusBar1 = new System.Windows.Forms.StatusBar();
			this.DiskPanel = new System.Windows.Forms.StatusBarPanel();
			this.SectorNrPanel = new System.Windows.Forms.StatusBarPanel();
			this.TotalSectorsPanel = new System.Windows.Forms.StatusBarPanel();
			this.SectorOffsetPanel = new System.Windows.Forms.StatusBarPanel();
			this.InfoPanel = new System.Windows.Forms.StatusBarPanel();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.fileMenu = new System.Windows.Forms.MenuItem();
			this.menuItemExportAsFile = new System.Windows.Forms.MenuItem();
			this.ExitMenuItem = new System.Windows.Forms.MenuItem();
			this.viewMenu = new System.Windows.Forms.MenuItem();
			this.MenuItem_TrackBar = new System.Windows.Forms.MenuItem();
			this.menuItem_HexViewer = new System.Windows.Forms.MenuItem();
			this.modeMenu = new System.Windows.Forms.MenuItem();
			this.modePhDisk = new System.Windows.Forms.MenuItem();
			this.modeVolume = new System.Windows.Forms.MenuItem();
			this.modeFile = new System.Windows.Forms.MenuItem();
			this.scanMenu = new System.Windows.Forms.MenuItem();
			this.scanRunScanner = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItemExportResultsAsJPGs = new System.Windows.Forms.MenuItem();
			this.helpMenu = new System.Windows.Forms.MenuItem();
			this.helpAbout = new System.Windows.Forms.MenuItem();
			this.textBox3 = new System.Windows.Forms.TextBox();
			this.textBox2 = new System.Windows.Forms.TextBox();
			this.trackBar1 = new System.Windows.Forms.TrackBar();
			this.PrevSector = new System.Windows.Forms.Button();
			this.NextSector = new System.Windows.Forms.Button();
			this.LoadSector = new System.Windows.Forms.Button();
			this.SectorBox1 = new System.Windows.Forms.TextBox();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.labelDriveSize = new System.Windows.Forms.Label();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.patternCheckedListBox1 = new System.Windows.Forms.CheckedListBox();
			this.patternComboBox = new System.Windows.Forms.ComboBox();
			this.PatternBox = new System.Windows.Forms.TextBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.groupBoxHexViewer = new System.Windows.Forms.GroupBox();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.tabPage4 = new System.Windows.Forms.TabPage();
			this.checkBoxOutputPicture = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.LoadAddresFileButton = new System.Windows.Forms.Button();
			this.seekPrev = new System.Windows.Forms.Button();
			this.seekNext = new System.Windows.Forms.Button();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.textBoxOutput = new System.Windows.Forms.TextBox();
			this.tabControl2 = new System.Windows.Forms.TabControl();
			this.tabPicture = new System.Windows.Forms.TabPage();
			this.tabHits = new System.Windows.Forms.TabPage();
			this.checkedListBox1 = new System.Windows.Forms.CheckedListBox();
			((System.ComponentModel.ISupportInitialize)(this.DiskPanel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.SectorNrPanel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.TotalSectorsPanel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.SectorOffsetPanel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.InfoPanel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBoxHexViewer.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.tabPage4.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.tabControl2.SuspendLayout();
			this.tabPicture.SuspendLayout();
			this.tabHits.SuspendLayout();
			this.SuspendLayout();
			// 
			// comboBox1
			// 
			this.comboBox1.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.comboBox1.Location = new System.Drawing.Point(8, 24);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(152, 21);
			this.comboBox1.TabIndex = 8;
			this.comboBox1.Text = "Drive";
			this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
			// 
			// statusBar1
			// 
			this.statusBar1.Location = new System.Drawing.Point(0, 663);
			this.statusBar1.Name = "statusBar1";
			this.statusBar1.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																						  this.DiskPanel,
																						  this.SectorNrPanel,
																						  this.TotalSectorsPanel,
																						  this.SectorOffsetPanel,
																						  this.InfoPanel});
			this.statusBar1.ShowPanels = true;
			this.statusBar1.Size = new System.Drawing.Size(1016, 22);
			this.statusBar1.TabIndex = 11;
			this.statusBar1.Text = "statusBar1";
			// 
			// DiskPanel
			// 
			this.DiskPanel.Text = "Disk";
			this.DiskPanel.ToolTipText = "Selected drive or volume";
			// 
			// SectorNrPanel
			// 
			this.SectorNrPanel.Text = "SectorNr";
			this.SectorNrPanel.ToolTipText = "Address of the selected sector";
			// 
			// TotalSectorsPanel
			// 
			this.TotalSectorsPanel.Text = "TotalSectors";
			this.TotalSectorsPanel.ToolTipText = "Address of the last sector on selected physical drive. ";
			// 
			// SectorOffsetPanel
			// 
			this.SectorOffsetPanel.Text = "Sector Offset";
			// 
			// InfoPanel
			// 
			this.InfoPanel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this.InfoPanel.Text = "Information";
			this.InfoPanel.ToolTipText = "Info";
			this.InfoPanel.Width = 600;
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.fileMenu,
																					  this.viewMenu,
																					  this.modeMenu,
																					  this.scanMenu,
																					  this.menuItem1,
																					  this.helpMenu});
			// 
			// fileMenu
			// 
			this.fileMenu.Index = 0;
			this.fileMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.menuItemExportAsFile,
																					 this.ExitMenuItem});
			this.fileMenu.Text = "File";
			// 
			// menuItemExportAsFile
			// 
			this.menuItemExportAsFile.Index = 0;
			this.menuItemExportAsFile.Text = "Export stream from selected sector as file";
			this.menuItemExportAsFile.Click += new System.EventHandler(this.menuItemExportAsFile_Click);
			// 
			// ExitMenuItem
			// 
			this.ExitMenuItem.Index = 1;
			this.ExitMenuItem.Text = "Exit";
			this.ExitMenuItem.Click += new System.EventHandler(this.ExitMenuItem_Click);
			// 
			// viewMenu
			// 
			this.viewMenu.Index = 1;
			this.viewMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.MenuItem_TrackBar,
																					 this.menuItem_HexViewer});
			this.viewMenu.Text = "View";
			// 
			// MenuItem_TrackBar
			// 
			this.MenuItem_TrackBar.Checked = true;
			this.MenuItem_TrackBar.Index = 0;
			this.MenuItem_TrackBar.Text = "Track Bar";
			this.MenuItem_TrackBar.Click += new System.EventHandler(this.MenuItem_TrackBar_Click);
			// 
			// menuItem_HexViewer
			// 
			this.menuItem_HexViewer.Checked = true;
			this.menuItem_HexViewer.Index = 1;
			this.menuItem_HexViewer.Text = "Hex Viewer";
			this.menuItem_HexViewer.Visible = false;
			this.menuItem_HexViewer.Click += new System.EventHandler(this.menuItem_HexViewer_Click);
			// 
			// modeMenu
			// 
			this.modeMenu.Index = 2;
			this.modeMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.modePhDisk,
																					 this.modeVolume,
																					 this.modeFile});
			this.modeMenu.Text = "Mode";
			// 
			// modePhDisk
			// 
			this.modePhDisk.Index = 0;
			this.modePhDisk.Text = "PhysicalDisk";
			this.modePhDisk.Click += new System.EventHandler(this.PhysicalDiskModeMenuItem_Click);
			// 
			// modeVolume
			// 
			this.modeVolume.Index = 1;
			this.modeVolume.Text = "Volume";
			this.modeVolume.Click += new System.EventHandler(this.VolumeModeMenuItem_Click);
			// 
			// modeFile
			// 
			this.modeFile.Index = 2;
			this.modeFile.Text = "File";
			this.modeFile.Visible = false;
			this.modeFile.Click += new System.EventHandler(this.FileModeMenuItem_Click);
			// 
			// scanMenu
			// 
			this.scanMenu.Index = 3;
			this.scanMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.scanRunScanner});
			this.scanMenu.Text = "Scan";
			// 
			// scanRunScanner
			// 
			this.scanRunScanner.Index = 0;
			this.scanRunScanner.Text = "Run Pattern Scanner";
			this.scanRunScanner.Click += new System.EventHandler(this.scanRunScanner_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Enabled = false;
			this.menuItem1.Index = 4;
			this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItemExportResultsAsJPGs});
			this.menuItem1.Text = "Results";
			// 
			// menuItemExportResultsAsJPGs
			// 
			this.menuItemExportResultsAsJPGs.Enabled = false;
			this.menuItemExportResultsAsJPGs.Index = 0;
			this.menuItemExportResultsAsJPGs.Text = "Export scan results as JPGs";
			this.menuItemExportResultsAsJPGs.Click += new System.EventHandler(this.menuItemExportResultsAsJPGs_Click);
			// 
			// helpMenu
			// 
			this.helpMenu.Index = 5;
			this.helpMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.helpAbout});
			this.helpMenu.Text = "Help";
			// 
			// helpAbout
			// 
			this.helpAbout.Index = 0;
			this.helpAbout.Text = "About";
			this.helpAbout.Click += new System.EventHandler(this.AboutMenuItem_Click);
			// 
			// textBox3
			// 
			this.textBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.textBox3.BackColor = System.Drawing.Color.White;
			this.textBox3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.textBox3.Cursor = System.Windows.Forms.Cursors.Hand;
			this.textBox3.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(186)));
			this.textBox3.HideSelection = false;
			this.textBox3.Location = new System.Drawing.Point(375, 8);
			this.textBox3.MaxLength = 512;
			this.textBox3.Multiline = true;
			this.textBox3.Name = "textBox3";
			this.textBox3.ReadOnly = true;
			this.textBox3.Size = new System.Drawing.Size(119, 452);
			this.textBox3.TabIndex = 14;
			this.textBox3.TabStop = false;
			this.textBox3.Text = "";
			this.textBox3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.textBox3_MouseDown);
			this.textBox3.MouseUp += new System.Windows.Forms.MouseEventHandler(this.textBox3_MouseUp);
			this.textBox3.MouseMove += new System.Windows.Forms.MouseEventHandler(this.textBox3_MouseMove);
			this.textBox3.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBox3_KeyUp);
			// 
			// textBox2
			// 
			this.textBox2.AcceptsReturn = true;
			this.textBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.textBox2.BackColor = System.Drawing.SystemColors.Window;
			this.textBox2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.textBox2.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.textBox2.Cursor = System.Windows.Forms.Cursors.Hand;
			this.textBox2.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(186)));
			this.textBox2.HideSelection = false;
			this.textBox2.Location = new System.Drawing.Point(30, 8);
			this.textBox2.Multiline = true;
			this.textBox2.Name = "textBox2";
			this.textBox2.ReadOnly = true;
			this.textBox2.Size = new System.Drawing.Size(344, 452);
			this.textBox2.TabIndex = 13;
			this.textBox2.TabStop = false;
			this.textBox2.Text = "";
			this.textBox2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox2_KeyDown);
			this.textBox2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.textBox2_MouseDown);
			this.textBox2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.textBox2_MouseUp);
			this.textBox2.MouseMove += new System.Windows.Forms.MouseEventHandler(this.textBox2_MouseMove);
			this.textBox2.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBox2_KeyUp);
			// 
			// trackBar1
			// 
			this.trackBar1.BackColor = System.Drawing.SystemColors.Control;
			this.trackBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.trackBar1.LargeChange = 1024;
			this.trackBar1.Location = new System.Drawing.Point(0, 618);
			this.trackBar1.Maximum = 100;
			this.trackBar1.Name = "trackBar1";
			this.trackBar1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.trackBar1.Size = new System.Drawing.Size(1016, 45);
			this.trackBar1.TabIndex = 15;
			this.trackBar1.TickFrequency = 4096;
			this.trackBar1.TickStyle = System.Windows.Forms.TickStyle.None;
			this.trackBar1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.trackBar1_KeyUp);
			this.trackBar1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.trackBar1_MouseUp);
			this.trackBar1.Scroll += new System.EventHandler(this.trackBar1_Scroll);
			// 
			// PrevSector
			// 
			this.PrevSector.Location = new System.Drawing.Point(8, 88);
			this.PrevSector.Name = "PrevSector";
			this.PrevSector.TabIndex = 18;
			this.PrevSector.Text = "PrevSector";
			this.PrevSector.Click += new System.EventHandler(this.PrevSector_Click);
			// 
			// NextSector
			// 
			this.NextSector.Location = new System.Drawing.Point(88, 88);
			this.NextSector.Name = "NextSector";
			this.NextSector.TabIndex = 17;
			this.NextSector.Text = "NextSector";
			this.NextSector.Click += new System.EventHandler(this.NextSector_Click);
			// 
			// LoadSector
			// 
			this.LoadSector.Location = new System.Drawing.Point(8, 56);
			this.LoadSector.Name = "LoadSector";
			this.LoadSector.TabIndex = 16;
			this.LoadSector.Text = "LoadSector";
			this.LoadSector.Click += new System.EventHandler(this.LoadSector_Click);
			// 
			// SectorBox1
			// 
			this.SectorBox1.Location = new System.Drawing.Point(88, 56);
			this.SectorBox1.Name = "SectorBox1";
			this.SectorBox1.Size = new System.Drawing.Size(72, 20);
			this.SectorBox1.TabIndex = 6;
			this.SectorBox1.Text = "0";
			this.SectorBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SectorBox1_KeyPress);
			// 
			// textBox1
			// 
			this.textBox1.BackColor = System.Drawing.SystemColors.HighlightText;
			this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.textBox1.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.textBox1.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(186)));
			this.textBox1.Location = new System.Drawing.Point(3, 8);
			this.textBox1.MaxLength = 96;
			this.textBox1.Multiline = true;
			this.textBox1.Name = "textBox1";
			this.textBox1.ReadOnly = true;
			this.textBox1.Size = new System.Drawing.Size(26, 452);
			this.textBox1.TabIndex = 12;
			this.textBox1.TabStop = false;
			this.textBox1.Text = "";
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.labelDriveSize);
			this.groupBox1.Controls.Add(this.PrevSector);
			this.groupBox1.Controls.Add(this.comboBox1);
			this.groupBox1.Controls.Add(this.SectorBox1);
			this.groupBox1.Controls.Add(this.LoadSector);
			this.groupBox1.Controls.Add(this.NextSector);
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(504, 173);
			this.groupBox1.TabIndex = 19;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Sector Control";
			// 
			// labelDriveSize
			// 
			this.labelDriveSize.Location = new System.Drawing.Point(168, 24);
			this.labelDriveSize.Name = "labelDriveSize";
			this.labelDriveSize.Size = new System.Drawing.Size(328, 23);
			this.labelDriveSize.TabIndex = 20;
			this.labelDriveSize.Text = "driveSize";
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox2.Controls.Add(this.patternCheckedListBox1);
			this.groupBox2.Controls.Add(this.patternComboBox);
			this.groupBox2.Controls.Add(this.PatternBox);
			this.groupBox2.Location = new System.Drawing.Point(0, 0);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(504, 115);
			this.groupBox2.TabIndex = 22;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Pattern Scan";
			// 
			// patternCheckedListBox1
			// 
			this.patternCheckedListBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.patternCheckedListBox1.CheckOnClick = true;
			this.patternCheckedListBox1.Location = new System.Drawing.Point(344, 8);
			this.patternCheckedListBox1.MultiColumn = true;
			this.patternCheckedListBox1.Name = "patternCheckedListBox1";
			this.patternCheckedListBox1.Size = new System.Drawing.Size(152, 79);
			this.patternCheckedListBox1.TabIndex = 31;
			this.patternCheckedListBox1.Visible = false;
			this.patternCheckedListBox1.SelectedIndexChanged += new System.EventHandler(this.patternCheckedListBox1_SelectedIndexChanged);
			// 
			// patternComboBox
			// 
			this.patternComboBox.Location = new System.Drawing.Point(8, 40);
			this.patternComboBox.Name = "patternComboBox";
			this.patternComboBox.Size = new System.Drawing.Size(200, 21);
			this.patternComboBox.TabIndex = 30;
			this.patternComboBox.Text = "patternComboBox";
			this.patternComboBox.Visible = false;
			this.patternComboBox.SelectedIndexChanged += new System.EventHandler(this.patternComboBox_SelectedIndexChanged);
			// 
			// PatternBox
			// 
			this.PatternBox.Location = new System.Drawing.Point(8, 16);
			this.PatternBox.MaxLength = 1024;
			this.PatternBox.Name = "PatternBox";
			this.PatternBox.Size = new System.Drawing.Size(200, 20);
			this.PatternBox.TabIndex = 22;
			this.PatternBox.Text = "FFD8FF";
			this.PatternBox.TextChanged += new System.EventHandler(this.PatternBox_TextChanged);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.pictureBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBox1.BackgroundImage")));
			this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(8, 8);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(488, 408);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pictureBox1.TabIndex = 28;
			this.pictureBox1.TabStop = false;
			// 
			// groupBoxHexViewer
			// 
			this.groupBoxHexViewer.BackColor = System.Drawing.SystemColors.Control;
			this.groupBoxHexViewer.Controls.Add(this.textBox1);
			this.groupBoxHexViewer.Controls.Add(this.textBox2);
			this.groupBoxHexViewer.Controls.Add(this.textBox3);
			this.groupBoxHexViewer.Location = new System.Drawing.Point(0, 0);
			this.groupBoxHexViewer.Name = "groupBoxHexViewer";
			this.groupBoxHexViewer.Size = new System.Drawing.Size(498, 464);
			this.groupBoxHexViewer.TabIndex = 30;
			this.groupBoxHexViewer.TabStop = false;
			// 
			// tabControl1
			// 
			this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl1.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage4);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.HotTrack = true;
			this.tabControl1.Location = new System.Drawing.Point(504, 472);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(512, 147);
			this.tabControl1.TabIndex = 31;
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.groupBox1);
			this.tabPage1.Location = new System.Drawing.Point(4, 25);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new System.Drawing.Size(504, 118);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "Sector Contol";
			// 
			// tabPage4
			// 
			this.tabPage4.Controls.Add(this.checkBoxOutputPicture);
			this.tabPage4.Controls.Add(this.label1);
			this.tabPage4.Controls.Add(this.LoadAddresFileButton);
			this.tabPage4.Controls.Add(this.seekPrev);
			this.tabPage4.Controls.Add(this.seekNext);
			this.tabPage4.Location = new System.Drawing.Point(4, 25);
			this.tabPage4.Name = "tabPage4";
			this.tabPage4.Size = new System.Drawing.Size(504, 118);
			this.tabPage4.TabIndex = 2;
			this.tabPage4.Text = "Image Seeker";
			// 
			// checkBoxOutputPicture
			// 
			this.checkBoxOutputPicture.Location = new System.Drawing.Point(8, 56);
			this.checkBoxOutputPicture.Name = "checkBoxOutputPicture";
			this.checkBoxOutputPicture.Size = new System.Drawing.Size(160, 24);
			this.checkBoxOutputPicture.TabIndex = 31;
			this.checkBoxOutputPicture.Text = "Export picture to output file";
			this.checkBoxOutputPicture.CheckedChanged += new System.EventHandler(this.checkBoxOutputPicture_CheckedChanged);
			// 
			// label1
			// 
			this.label1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label1.Location = new System.Drawing.Point(88, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 40);
			this.label1.TabIndex = 30;
			this.label1.Text = "Load file with addresses of found patterns";
			// 
			// LoadAddresFileButton
			// 
			this.LoadAddresFileButton.Location = new System.Drawing.Point(8, 16);
			this.LoadAddresFileButton.Name = "LoadAddresFileButton";
			this.LoadAddresFileButton.TabIndex = 29;
			this.LoadAddresFileButton.Text = "Load file";
			this.LoadAddresFileButton.Click += new System.EventHandler(this.LoadAddresFileButton_Click);
			// 
			// seekPrev
			// 
			this.seekPrev.Enabled = false;
			this.seekPrev.Location = new System.Drawing.Point(8, 88);
			this.seekPrev.Name = "seekPrev";
			this.seekPrev.TabIndex = 28;
			this.seekPrev.Text = "Seek Prev";
			this.seekPrev.Click += new System.EventHandler(this.seekPrev_Click_1);
			// 
			// seekNext
			// 
			this.seekNext.Enabled = false;
			this.seekNext.Location = new System.Drawing.Point(88, 88);
			this.seekNext.Name = "seekNext";
			this.seekNext.TabIndex = 27;
			this.seekNext.Text = "Seek Next";
			this.seekNext.Click += new System.EventHandler(this.seekNext_Click_1);
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.groupBox2);
			this.tabPage2.Location = new System.Drawing.Point(4, 25);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Size = new System.Drawing.Size(504, 118);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "Pattern Scan";
			// 
			// textBoxOutput
			// 
			this.textBoxOutput.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left)));
			this.textBoxOutput.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.textBoxOutput.Font = new System.Drawing.Font("Courier New", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.textBoxOutput.Location = new System.Drawing.Point(0, 464);
			this.textBoxOutput.MaxLength = 2147483646;
			this.textBoxOutput.Multiline = true;
			this.textBoxOutput.Name = "textBoxOutput";
			this.textBoxOutput.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBoxOutput.Size = new System.Drawing.Size(496, 156);
			this.textBoxOutput.TabIndex = 33;
			this.textBoxOutput.Text = "";
			// 
			// tabControl2
			// 
			this.tabControl2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl2.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
			this.tabControl2.Controls.Add(this.tabPicture);
			this.tabControl2.Controls.Add(this.tabHits);
			this.tabControl2.HotTrack = true;
			this.tabControl2.Location = new System.Drawing.Point(504, 8);
			this.tabControl2.Name = "tabControl2";
			this.tabControl2.SelectedIndex = 0;
			this.tabControl2.Size = new System.Drawing.Size(512, 456);
			this.tabControl2.TabIndex = 34;
			// 
			// tabPicture
			// 
			this.tabPicture.Controls.Add(this.pictureBox1);
			this.tabPicture.Location = new System.Drawing.Point(4, 25);
			this.tabPicture.Name = "tabPicture";
			this.tabPicture.Size = new System.Drawing.Size(504, 427);
			this.tabPicture.TabIndex = 2;
			this.tabPicture.Text = "Preview image";
			// 
			// tabHits
			// 
			this.tabHits.Controls.Add(this.checkedListBox1);
			this.tabHits.Location = new System.Drawing.Point(4, 25);
			this.tabHits.Name = "tabHits";
			this.tabHits.Size = new System.Drawing.Size(504, 427);
			this.tabHits.TabIndex = 1;
			this.tabHits.Text = "Scan results";
			// 
			// checkedListBox1
			// 
			this.checkedListBox1.Location = new System.Drawing.Point(0, 0);
			this.checkedListBox1.MultiColumn = true;
			this.checkedListBox1.Name = "checkedListBox1";
			this.checkedListBox1.Size = new System.Drawing.Size(496, 424);
			this.checkedListBox1.TabIndex = 0;
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1016, 685);
			this.Controls.Add(this.tabControl2);
			this.Controls.Add(this.textBoxOutput);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.groupBoxHexViewer);
			this.Controls.Add(this.trackBar1);
			this.Controls.Add(this.statusBar1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.Menu = this.mainMenu1;
			this.MinimumSize = new System.Drawing.Size(505, 576);
			this.Name = "Form1";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "SectorViewer";
			this.Load += new System.EventHandler(this.Form1_Load);
			((System.ComponentModel.ISupportInitialize)(this.DiskPanel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.SectorNrPanel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.TotalSectorsPanel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.SectorOffsetPanel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.InfoPanel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBoxHexViewer.ResumeLayout(false);
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage4.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			this.tabControl2.ResumeLayout(false);
			this.tabPicture.ResumeLayout(false);
			this.tabHits.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new Form1());
		}

		// -------------------------
		// functions
		// ------------------------- 

		private void Form1_Load(object sender, System.EventArgs e)
		{	
			Util utilities = new Util();
			FileClass fileHandler = new FileClass();
			
			// check framework version
			utilities.getFrameWorkVersion();

			// Clear fields for hex viewer
			textBox1.Clear();	

			// Generate top header and write it to upper textbox
			string[] hexStringArray = new string[32];
			string address;
			for (int i=0; i<32; i++)
			{
				// Each column label is three hex digits, the same width as one "xx " byte in the
				// hex box, so the 32 labels line up over 32 bytes per row.
				hexStringArray[i] = string.Format("{0:x3}", i);
			}
			address = string.Join("", hexStringArray, 0, 32);
			textBox1.Text = address;
			
			// Start with physical disk mode
			loadPhysicalDiskMode();

			// load the list of drives
			comboBox1.SelectedIndex = 0;
					     
			// Save the current directory
			General.Variables.currentDirectory = Directory.GetCurrentDirectory();
			
			// Define log file for this application
			// function automatically checks if it exists and creates a new file if needed
			fileHandler.addToLogFile("------------ Start ------------");
			fileHandler.addToLogFile(string.Format("Default folder: {0}", General.Variables.currentDirectory));
		}
		
		
		/// <summary>
		/// Lets through only digits and control keys such as Backspace. KeyPress fires before the
		/// key reaches the text, so the checks below see the text as it was before this key.
		/// </summary>
		private void SectorBox1_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// prevent writing to the box besides numbers
			if(char.IsNumber(e.KeyChar) || char.IsControl(e.KeyChar))
				e.Handled = false;
			else
				e.Handled = true;
			
			// Additional options to prevent wrong number to enemy entrance
			if (this.SectorBox1.TextLength < 1)
			{
				// An empty box is reset to "0" and the caret is put after it, so the parse below
				// never sees an empty string.
				General.Variables.sectorAddress = 0;
				this.SectorBox1.Text = "0";
				this.SectorBox1.Select(1,0);
			}

			// An entry past the last sector of the current device clears the box and sends the
			// address back to 0.
			if (Convert.ToInt64(this.SectorBox1.Text) > General.Variables.lastSectorOfDisk)
			{
				General.Variables.sectorAddress = 0;
				this.SectorBox1.Text = "";
			}
		}
		

		/// <summary>
		/// Runs every time the device list selection changes, including when SelectedIndex is set
		/// from code. It sizes the device, clamps the sector address, updates the status bar and
		/// trackbar, and turns off the seek controls because their address list belongs to the
		/// previous device.
		/// </summary>
		private void comboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{	
			// Object for reading the drive
			ReadDrive readDrive = new ReadDrive();
			// Object for different functions
			Util utilities = new Util();

			// selected device
			string selected = this.comboBox1.Text;
			string volume;
			string tempLetter;
			
			// show the selected drive to the status bar
			this.DiskPanel.Text = string.Format(" {0}", selected);

			// get the drive size and display it
			long tempSize = readDrive.readDriveSize(selected);
			labelDriveSize.Text = string.Format("{0}", tempSize);
			
			// check how many sectors there are on the drive
			General.Variables.lastSectorOfDisk = (tempSize / 512) - 1;
			
			//Copy current sector address
			long tempSectorAddress = General.Variables.sectorAddress;

			// if the current sector is out of
			// bounds after a different device is selected
			// set it back to 0
			if (tempSectorAddress > General.Variables.lastSectorOfDisk)
			{
				// Only the box and local copy are reset here. The shared sector address itself is
				// clamped later in loadSector().
				tempSectorAddress = 0;
				this.SectorBox1.Text = string.Format("{0}",tempSectorAddress);
			}
			// override last sector of disk 
			if(selected == "\\\\.\\a:" || selected == "\\\\.\\b:") General.Variables.lastSectorOfDisk = 2879;
			
			// and show base info in the status bar
			SectorNrPanel.Text = string.Format("PS: {0}", tempSectorAddress);
			TotalSectorsPanel.Text = string.Format(" {0}", General.Variables.lastSectorOfDisk);
			// The trackbar takes an int, so it reaches no further than sector Int32.MaxValue.
			this.trackBar1.Maximum = Convert.ToInt32(Math.Min(General.Variables.lastSectorOfDisk, Int32.MaxValue));
			
			// split the volume name to get volume letter
			volume = this.comboBox1.Text;
			// Strips the four-character "\\.\" prefix and then the colon. For example, "\\.\C:"
			// becomes "C:" and then "C".
			tempLetter = volume.Remove(0,4).Remove(1,1);
			
			// get the volume filetype
			VolumeDisk.convertVolumeLetter(tempLetter);
			InfoPanel.Text = " " + VolumeDisk.GetDriveType(VolumeDisk.Variables.volumeName);

			// estimate the scanning duration
			scanRunScanner.Text = string.Format("Start pattern scan: {0}", utilities.estimateScanningDuration(General.Variables.lastSectorOfDisk + 1));
			// disable next and prev buttons
			seekPrev.Enabled = false;
			seekNext.Enabled = false;

			/* Pattern Scanner related changes */
			menuItemExportResultsAsJPGs.Enabled = false;
			// The Results menu and its export item stay off until an address file has been loaded
			// for this device.
			menuItem1.Enabled = false;
			// enable buttons
			LoadAddresFileButton.Enabled = true;	
			
			// load the new sector
			loadSector();
			this.loadSectorOnForm1();
		}

		#region Handlers

		private void trackBar1_Scroll(object sender, System.EventArgs e)
		{
			// Get the value from the trackbar
			this.SectorBox1.Text = string.Format("{0}", this.trackBar1.Value);
		}

		private void trackBar1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// after changing the value with a track bar 
			// mouse button is released
			this.loadSector();
			SectorNrPanel.Text = string.Format("PS: {0}", General.Variables.sectorAddress);
			this.PrintHexTabel();
		}

		private void trackBar1_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// update after any key is pressed when the value in the sectorbox is changed
			this.loadSector();
			SectorNrPanel.Text = string.Format("PS: {0}", General.Variables.sectorAddress);
			this.PrintHexTabel();
		}
		#endregion

		#region Load sector

		/// <summary>
		/// This only sets the shared sector address from the box. It does not refresh the display;
		/// loadSectorOnForm1() does that.
		/// </summary>
		private void loadSector()
		{
			// load sector address
			if (SectorBox1.Text.Length == 0)
			{
				General.Variables.sectorAddress = 0;
			}
			else
			{
				General.Variables.sectorAddress = Convert.ToInt64(SectorBox1.Text);
			}

			// if this address is out of bounds 
			// set it to 0 to to avoid reading
			// outside the drive
			if (General.Variables.sectorAddress > General.Variables.lastSectorOfDisk)
			{
				General.Variables.sectorAddress = 0;
			}
		}

		/// <summary>
		/// The shared sector address must already be within 0..lastSectorOfDisk. A sector past
		/// Int32.MaxValue puts the trackbar at its Maximum.
		/// </summary>
		private void loadSectorOnForm1()
		{
			// show the sector address on status bar
			SectorNrPanel.Text = string.Format("PS: {0}", General.Variables.sectorAddress);
			
			// display the new address in the box
			this.SectorBox1.Text = string.Format("{0}", General.Variables.sectorAddress);
			
			// and set the trackbar value
			this.trackBar1.Value = Convert.ToInt32(Math.Min(General.Variables.sectorAddress, this.trackBar1.Maximum));
			
			// load sector
			this.PrintHexTabel();
		}
		#endregion

		
		private void LoadSector_Click(object sender, System.EventArgs e)
		{
			// load the entered sector
			this.loadSector();
			this.loadSectorOnForm1();
		}

		private void NextSector_Click(object sender, System.EventArgs e)
		{
			// increment sector address so a new sector can be loaded
			General.Variables.sectorAddress += 1;

			// reset the sector address to 0
			// when it passes the last sector address
			// that can be read
			if (General.Variables.sectorAddress > General.Variables.lastSectorOfDisk)
			{
				General.Variables.sectorAddress = 0;
			}

			// and load everything 
			this.loadSectorOnForm1();
		}

		private void PrevSector_Click(object sender, System.EventArgs e)
		{
			// decrement sector address so we can load
			// the previous sector
			General.Variables.sectorAddress -= 1;

			// reset the address to last sector address if the
			// address is below zero
			if (General.Variables.sectorAddress < 0)
			{
				General.Variables.sectorAddress = General.Variables.lastSectorOfDisk;
			}
			
			// load the sector
			this.loadSectorOnForm1();
		}

		#region Print Hex table

		/// <summary>
		/// Reads one 512-byte sector at the shared sector address from the selected device. It
		/// fills the hex box with "xx " per byte and the text box with one character per byte, then
		/// logs the MD5 of the raw bytes. The selection handlers rely on the fact that byte n sits
		/// at position 3n in the hex box and at position n in the text box.
		/// </summary>
		private void PrintHexTabel()
		{
			// required objects
			ReadDrive readDrive = new ReadDrive();
			Util utilities = new Util();

			// read contents of the sector into byte array
			string selected = this.comboBox1.Text;
			byte[] tempBuffer;
			
			// specific buffer for each device type
			tempBuffer = readDrive.readSector(selected, General.Variables.sectorAddress, 512, 512);

			// 512 bytes in a sector
			int width = 512;

			//Clear the text box first
			this.textBox2.Clear();

			// convert byte values to hex
			int i;
			string[] hexString = new string[width];
			string hexText;

			for (i=0; i<width; i++)
			{
				// Every byte takes exactly three characters, two hex digits and a space. The click
				// and key handlers use this fixed width to map between the two boxes.
				hexString[i] = string.Format("{0:x2} ", tempBuffer[i]);				
			}
			hexText = string.Join("", hexString, 0, width);
			this.textBox2.Text = hexText;

			// Clear the text box first      
			this.textBox3.Clear();

			//Convert byte values to chars
			string[] charString = new string[width]; 
			string symbol;

			for (int j=0; j<width; j+=1)
			{
				// Control bytes and the space are shown as "." so that every byte still takes
				// exactly one character and the text column stays aligned with the hex column.
				if (tempBuffer[j] <= 32)
				{
					charString[j] = ".";	
				}
				else
				{
					charString[j] = string.Format("{0}",Convert.ToChar(tempBuffer[j]));						
				}
			}
			
			symbol = string.Join("", charString, 0, width);
			this.textBox3.Text = symbol;
			// Display MD5 of the sector read
			textBoxOutput.AppendText(String.Format("\r\n{0}", utilities.calculateMD5(tempBuffer)));
		}
		#endregion

		#region Main Menu

		private void ExitMenuItem_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void MenuItem_TrackBar_Click(object sender, System.EventArgs e)
		{	

			// The toggle is decided by Enabled, not Visible, so both must always be switched
			// together.
			if (this.trackBar1.Enabled)
			{
				MenuItem_TrackBar.Checked = false;
				this.trackBar1.Visible = false;
				this.trackBar1.Enabled = false;
				// Original 576 (1152/2 + 45)
				this.MinimumSize = new Size(505,536);
				this.textBoxOutput.Size = new System.Drawing.Size(this.textBoxOutput.Size.Width, this.textBoxOutput.Size.Height + 40);
				this.tabControl1.Size = new Size(this.tabControl1.Size.Width, tabControl1.Height + 40);

			}
			else if (!this.trackBar1.Enabled)
			{
				this.trackBar1.Enabled = true;
				this.trackBar1.Visible = true;
				MenuItem_TrackBar.Checked = true;
				// Original 576 (1152/2 + 45)
				this.MinimumSize = new Size(505,576);
				this.textBoxOutput.Size = new System.Drawing.Size(this.textBoxOutput.Size.Width, this.textBoxOutput.Size.Height - 40);
				this.tabControl1.Size = new Size(this.tabControl1.Size.Width, tabControl1.Height - 40);


			}
		}

		private void menuItem_HexViewer_Click(object sender, System.EventArgs e)
		{
			if(this.groupBoxHexViewer.Enabled)
			{
				menuItem_HexViewer.Checked = false;
				groupBoxHexViewer.Visible = false;
				groupBoxHexViewer.Enabled = false;
			}
			else if (!this.groupBoxHexViewer.Enabled)
			{
				groupBoxHexViewer.Enabled = true;
				groupBoxHexViewer.Visible = true;
				menuItem_HexViewer.Checked = true;

			}
		}

		private void VolumeModeMenuItem_Click(object sender, System.EventArgs e)
		{
			this.loadVolumeMode();			
		}

		private void PhysicalDiskModeMenuItem_Click(object sender, System.EventArgs e)
		{
			this.loadPhysicalDiskMode();
			// Returns the process to the folder saved at start-up, so relative names such as
			// "FileSignatures.ini" resolve there again.
			Directory.SetCurrentDirectory(General.Variables.currentDirectory);
		}

		private void FileModeMenuItem_Click(object sender, System.EventArgs e)
		{
			this.loadFileMode();
			Directory.SetCurrentDirectory(General.Variables.currentDirectory);
		}

		/// <summary>
		/// Lists up to 10 physical drives and keeps only those whose size reads above 0. Selecting
		/// index 0 at the end fires comboBox1_SelectedIndexChanged, which loads the first drive.
		/// With no drive listed, setting SelectedIndex to 0 throws ArgumentOutOfRangeException.
		/// </summary>
		private void loadPhysicalDiskMode()
		{
			// Define required objects
			ReadDrive readDrive = new ReadDrive();
			Util utilities = new Util();
			FileClass fileHandler = new FileClass();
						
			// Change the state of the controls
			modePhDisk.Checked = true;
			modeVolume.Checked = false;
			modeFile.Checked = false;
			this.scanMenu.Enabled = true;
			this.scanRunScanner.Enabled = true;
			groupBox1.Enabled = true;
			groupBox2.Enabled = true;
			this.comboBox1.Enabled = true;
			InfoPanel.ToolTipText = "Info";

			// Clear the combo box
			this.comboBox1.Items.Clear();
			ArrayList existingDrivesList = new ArrayList();
			
			// Maximum number of physical drives available on the system
			int maximumNumberOfDrives = 10; // up to 10
			
			// check how many drives there are in the system
			existingDrivesList = readDrive.checkDriveNames(maximumNumberOfDrives);

			// go through the list of available drives one by one
			for (int i=0; i<existingDrivesList.Count; i++)
			{
				// general name of the drive, e.g. \\.\PhysicalDrive0
				string tempName = utilities.generateDriveName("PhysicalDrive", Convert.ToInt32(existingDrivesList[i]));
				
				// try to read the physical drive size to check if
				// it is somehow connected and available
				long tempDriveSize = readDrive.readDriveSize(tempName);
	
				// check if the drive is available
				if (tempDriveSize > 0)
				{
					// Add to Physical Disk List if the drive is available
					this.comboBox1.Items.Add(tempName);
					
					// Write to a log
					fileHandler.addToLogFile(string.Format("Existing drive: {0}",Convert.ToInt32(existingDrivesList[i])));
				}
				else
					Console.WriteLine("{0} size {1} bytes", tempName, tempDriveSize); 
														
			}

			// Show the first available instance
			this.comboBox1.SelectedIndex = 0;
		}


		/// <summary>
		/// The pattern scan menu and group are turned off in this mode. Only volumes whose size
		/// reads above 0 are listed. As in physical disk mode, selecting index 0 throws when the
		/// list is empty.
		/// </summary>
		private void loadVolumeMode()
		{
			// Define nessesary objects
			ReadDrive readDrive = new ReadDrive();
			FileClass fileHandler = new FileClass();
			
			// Change the state of the controls
			modePhDisk.Checked = false;
			modeVolume.Checked = true;
			modeFile.Checked = false;
			this.scanMenu.Enabled = false;
			this.scanRunScanner.Enabled = false;
			groupBox1.Enabled = true;
			groupBox2.Enabled = false;
			this.comboBox1.Enabled = true;
			InfoPanel.ToolTipText = "Volume type";

			// Clear the combo box, otherwise we will get duplicates
			this.comboBox1.Items.Clear();

			// Scan OS for volume names
			VolumeDisk.checkVolumeNames();

			// Go throud the list with available 
			// volumes and check their size
			for (int i=0; i<VolumeDisk.Variables.volumeArray.Count; i++)
			{
				// Volume number and type
				VolumeDisk.convertVolumeLetter(Convert.ToString(VolumeDisk.Variables.volumeArray[i]));
				
				// Check the volume size
				long tempDriveSize = readDrive.readDriveSize(VolumeDisk.Variables.volumeDisk);

				// if it is more than 0 add it to the volume list 
				if (tempDriveSize > 0)
				{
					// Add to Volume List
					this.comboBox1.Items.Add(VolumeDisk.Variables.volumeDisk);

					// Write to a log
					fileHandler.addToLogFile(string.Format("Available drive: {0}", Convert.ToString(VolumeDisk.Variables.volumeArray[i])));
				}
				// otherwise just write to a console
				else
					Console.WriteLine("{0} size {1} bytes", VolumeDisk.Variables.volumeDisk, tempDriveSize);
			}

			// Select the first item
			this.comboBox1.SelectedIndex = 0;
		}
		/// <summary>
		/// Picks an image file and treats it as the device. The combo box is left disabled and
		/// unchanged, so the readers here still receive comboBox1.Text. The method returns 1
		/// whether or not a file was chosen.
		/// </summary>
		private int loadFileMode()
		{
			// Define nessesary objects
			ReadDrive readDrive = new ReadDrive();
			Util utilities = new Util();
			FileClass fileHandler = new FileClass();

			// Start browsing in the default folder
			openFileDialog1.InitialDirectory = General.Variables.currentDirectory;

			// Result == 1 means OK is pressed
			if (openFileDialog1.ShowDialog() == DialogResult.OK)
			{
				Directory.SetCurrentDirectory(General.Variables.currentDirectory);
				fileHandler.addToLogFile(string.Format("Loading file {0}", openFileDialog1.FileName));					
			
				string fileName = openFileDialog1.FileName;
				long tempDriveSize = readDrive.readFileSize(fileName);
				
				// A trailing partial sector counts as one more sector. For example, 1024 bytes
				// gives last index 1, 1000 bytes also gives last index 1, and 0 bytes gives 0.
				if ((tempDriveSize%512) == 0)
				{
					
						if (tempDriveSize < 1)
							General.Variables.lastSectorOfDisk = 0;
						else
							General.Variables.lastSectorOfDisk = (tempDriveSize / 512) - 1;

				} else {
					
					General.Variables.lastSectorOfDisk = tempDriveSize / 512 ;
				}

				// if the current sector is out of
				// bounds after a different device is selected
				// set it back to 0
				if (this.SectorBox1.Text.Length == 0 || Convert.ToInt64(this.SectorBox1.Text) > General.Variables.lastSectorOfDisk)
				{
					General.Variables.sectorAddress = 0;
					this.SectorBox1.Text = "0";
				}
					
				this.loadSector();
				TotalSectorsPanel.Text = string.Format(" {0}", General.Variables.lastSectorOfDisk);
				this.trackBar1.Maximum = Convert.ToInt32(Math.Min(General.Variables.lastSectorOfDisk, Int32.MaxValue));

				DiskPanel.Text = "File Mode";
				InfoPanel.ToolTipText = string.Format(" {0}",fileName);
				InfoPanel.Text = string.Format(" {0}",fileName);	
				
				// enable buttons
				groupBox1.Enabled = true;
				groupBox2.Enabled = true;
				LoadAddresFileButton.Enabled = true;
				
				// disable button, because file was just opend
				seekPrev.Enabled = false;
				seekNext.Enabled = false;
				menuItemExportResultsAsJPGs.Enabled = false;
				menuItem1.Enabled = false;

				// disable combobox (there is just one entery in the List)
				this.comboBox1.Enabled = false;			

				// Change the state of the controls
				modePhDisk.Checked = false;
				modeVolume.Checked = false;
				modeFile.Checked = true;
				this.scanMenu.Enabled = true;
				this.scanRunScanner.Enabled = true;

				// estimate the scanning duration
				scanRunScanner.Text = string.Format("Run Pattern Scanner: Estimated time: {0}", utilities.estimateScanningDuration(General.Variables.lastSectorOfDisk + 1));
		
			}
			return 1;
		}
		#endregion

		private void scanRunScanner_Click(object sender, System.EventArgs e)
		{
			PatternScanner patternScanner = new PatternScanner();
			
			string selected = this.comboBox1.Text;
			// The scan size is read back from the label text written by
			// comboBox1_SelectedIndexChanged, so the label must still hold a plain number.
			long availableSize = Convert.ToInt64(labelDriveSize.Text);

			LoadAddresFileButton.Enabled = true;

			string signature = PatternBox.Text;  
			long scanningBlockSize = 20480;
			bool scanSectorBySector = true;


			patternScanner.scanSignatures(selected, availableSize, 512, signature, scanningBlockSize, scanSectorBySector);
						
		}

		
		private void AboutMenuItem_Click(object sender, System.EventArgs e)
		{
			AboutForm aboutForm = new AboutForm();
			aboutForm.Show();
		}
		

		// =============================
		// Text field handles
		// =============================

		private void textBox3_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// get the start position of the selection in the ascii 
			// part of the hex sector table
			General.Variables.highlightCounter = this.textBox3.SelectionStart-1;

			// guard against cases when cursor is on the first element 
			if (General.Variables.highlightCounter < 0)
				General.Variables.highlightCounter = 0;

			// highlight the ascii character first
			this.textBox3.Select(General.Variables.highlightCounter, 1);

			// grab the correspinding value from the hex string 
			this.textBox2.Select(this.textBox3.SelectionStart*3, 2);
		}

		/// <summary>
		/// Turns a selection in the text box into the matching range in the hex box. The counter
		/// grows by 3 per selected character, so 4 characters become 12 hex positions from 3 ×
		/// start. With no selection, one character and three hex positions are selected. The
		/// counter starts at 0 and is reset to 0 afterwards because it is shared with the hex box
		/// handlers.
		/// </summary>
		private void textBox3SelectByte()
		{
			// Get the start value of the ascii text cursor when mouse
			// clicks into the box
			int textBox3CursorStart = this.textBox3.SelectionStart;
			int textBox3CursorLengh = this.textBox3.SelectionLength;
			
			// Count the number of bytes in hex string
			// to get position of them, from 0 whatever the hex box left in the counter
			General.Variables.highlightCounter = 0;
			for (int i=0; i<textBox3CursorLengh; i++)
			{
				General.Variables.highlightCounter += 3;
			}
			// highlight the byte in hex string by position of the
			// ASCII character
			this.textBox2.Select(textBox3CursorStart*3, General.Variables.highlightCounter);
			
			// if no selection is made
			if (textBox3CursorLengh < 1)
			{
				// highlight one character in hex string
				this.textBox3.Select(textBox3CursorStart, 1);
				this.textBox2.Select(textBox3CursorStart*3, General.Variables.highlightCounter+3);
			}
			General.Variables.highlightCounter = 0;
			
		}

		private void textBox3_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			textBox3SelectByte();
			SectorOffsetPanel.Text = string.Format("SO:{0}  LE:{1}", this.textBox3.SelectionStart, this.textBox3.SelectionLength);
		}

		private void textBox3_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.textBox3SelectByte();
		}

		private void textBox3_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			SectorOffsetPanel.Text = string.Format("SO:{0}  LE:{1}", this.textBox3.SelectionStart, this.textBox3.SelectionLength);
		}

		// -----------------------------
		
		// Hex string field
		private void textBox2SelectByte()
		{
			// with spaces each bytes takes 3 positions 
			// and since we have a monospace we can use
			// a modulo operator here
			if (((this.textBox2.SelectionStart) % 3 == 0) ||
				((this.textBox2.SelectionStart - 1) % 3 == 0) ||
				((this.textBox2.SelectionStart - 2) % 3 == 0)  )

			{
				// make sure we select the whole byte
				if ((this.textBox2.SelectionStart - 1) % 3 == 0)
					this.textBox2.Select(this.textBox2.SelectionStart-1, General.Variables.highlightCounter);

				// once more
				if ((this.textBox2.SelectionStart - 2) % 3 == 0)
					this.textBox2.Select(this.textBox2.SelectionStart-2, General.Variables.highlightCounter);
				else
					this.textBox2.Select(this.textBox2.SelectionStart, General.Variables.highlightCounter);
			}
			
			// Highlight the correspinding char in the ascii part
			this.textBox3.Select(this.textBox2.SelectionStart/3, 1);

		}

		/// <summary>
		/// Moves back one 3-character cell from the caret and clamps at 0. If the result lands one
		/// past a cell boundary, it is moved forward by 2 onto the next boundary before the whole
		/// byte is selected.
		/// </summary>
		private void textBox2_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// give a space for the current character
			// so we see the selection
			int selectionStart = this.textBox2.SelectionStart - 3;
			
			// guard against cases when cursor is on the first element 
			if (selectionStart < 0)
				selectionStart = 0;
			
			// move cursor for one position
			this.textBox2.Select(selectionStart, 3);
	
			//Select current character 
			if ((selectionStart-1) % 3 == 0)
				selectionStart = selectionStart +2;

			this.textBox2.Select(selectionStart, 3);

			// select whole byte in the hex string
			this.textBox2SelectByte();
		}

		private void textBox2_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			
			// A click or short drag still selects at least one full byte, 3 positions.
			General.Variables.highlightCounter = this.textBox2.SelectionLength;
			if (this.textBox2.SelectionLength < 3)
				General.Variables.highlightCounter = 3;
			
			// select whole byte on each click
			this.textBox2SelectByte();

			// A drag ending inside a byte is widened to a multiple of 3. For example, a length of
			// 4 becomes 6, and a length of 5 also becomes 6.
			if ((this.textBox2.SelectionLength-1) % 3 == 0)
			{
				this.textBox2.Select(this.textBox2.SelectionStart, (this.textBox2.SelectionLength)+2);
			}
							
			if ((this.textBox2.SelectionLength-2) % 3 == 0)
			{
				this.textBox2.Select(this.textBox2.SelectionStart, this.textBox2.SelectionLength+1);
			}

			// Highlight the correspinding char in the ascii part
			this.textBox3.Select(this.textBox2.SelectionStart/3, this.textBox2.SelectionLength/3);
		}

		private void textBox2_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// select completar byte. 3 chars length
			General.Variables.highlightCounter = 3;
			this.textBox2SelectByte();
		}

		private void textBox2_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{	 
			SectorOffsetPanel.Text = string.Format("SO:{0}  LE:{1}", this.textBox3.SelectionStart, this.textBox3.SelectionLength);
		}

		private void textBox2_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			
			this.textBox2SelectByte();
		}
		
		private void PatternBox_TextChanged(object sender, System.EventArgs e)
		{
			Console.WriteLine("Pattern lenght {0}", this.PatternBox.Text.Length);
		}

		#region comboBox1 and profile

		private void patternComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.loadFileSignatures("FileSignatures.ini", patternComboBox.SelectedIndex);
		}

		private void patternCheckedListBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.writeInfoPanelText("FileSignatures.ini", patternComboBox.SelectedIndex, patternCheckedListBox1.SelectedIndex);
		}

		/// <summary>
		/// Fills the profile combo box from the ini file and selects the first profile, which fires
		/// patternComboBox_SelectedIndexChanged.
		/// </summary>
		private void loadProfiles(string fileName)
		{
			ArrayList allProfiles = LoadConfFile.ReadIniFile.Select(fileName);

			for(int i = 0; i < allProfiles.Count; i++)
			{
				LoadConfFile.Profile profile = (LoadConfFile.Profile)allProfiles[i];
				this.patternComboBox.Items.Add(profile.name);
			}

			this.patternComboBox.SelectedIndex = 0;
		}

		private void loadFileSignatures(string fileName, int profileID)
		{
			// The ini file is read again on every call. profileID must be a valid index into the
			// profiles that were read.
			ArrayList allProfiles = LoadConfFile.ReadIniFile.Select(fileName);
			LoadConfFile.Profile profile = (LoadConfFile.Profile)allProfiles[profileID];

			this.patternCheckedListBox1.Items.Clear();

			for(int j = 0; j < profile.fileSignatures.Count; j++)
			{
				// Entries are taken from fileExtensions while the count comes from fileSignatures,
				// so both lists must have the same length.
				this.patternCheckedListBox1.Items.Add(profile.fileExtensions[j]);
			}
		}

		private void writeInfoPanelText(string fileName, int profileNumber, int signatureNumber)
		{
			ArrayList allProfiles = LoadConfFile.ReadIniFile.Select(fileName);
			LoadConfFile.Profile profile = (LoadConfFile.Profile)allProfiles[profileNumber];
            
			// The signature text is copied into PatternBox as well, and that box is what the
			// scanner receives.
			this.InfoPanel.Text = string.Format("{0}", profile.fileSignatures[signatureNumber]);
			this.InfoPanel.ToolTipText = "Description of signature and file extension";
			this.PatternBox.Text = string.Format("{0}", profile.fileSignatures[signatureNumber]);
		}
		#endregion

		// Handle for picturebox
		public void printImage( Bitmap bitmapImage)
		{
			// The picture shown so far is released once the new one is in place
			Image oldImage = pictureBox1.Image;
			try
			{
				// Print image			
				pictureBox1.Image = bitmapImage;
			}
			catch (Exception err)
			{
				Console.WriteLine(err);
				// If assigning the image fails, the placeholder background image is shown instead.
				pictureBox1.Image = this.pictureBox1.BackgroundImage;
			}
			if (oldImage != null && oldImage != this.pictureBox1.BackgroundImage)
				oldImage.Dispose();
		}
		/// <summary>
		/// Moves to the next found address, wrapping from the last one to the first. It shows that
		/// sector, reads a 5,242,880-byte window from it (1024 × 512 × 10, that is 5 MiB), previews
		/// the window as a picture with its metadata, and optionally exports it. seekPrev_Click_1
		/// does the same, moving backwards.
		/// </summary>
		private void seekNext_Click_1(object sender, System.EventArgs e)
		{
			// Define required objects
			Exporter exporter = new Exporter();
			string selected = this.comboBox1.Text;

			// Set the current address to the next address in the list of found patterns
			General.Variables.currentAddress +=1 ;
			
			// Set the address to 0 if we reached the maximum 
			int max = General.Variables.sectorAddressArray.Length;
			if(General.Variables.currentAddress > (max-1)) 
				General.Variables.currentAddress = 0;
			
			int address = General.Variables.currentAddress;					
			
			// Get the current sector value from file and show in console
			Console.WriteLine("Loaded sector: {0}", General.Variables.sectorAddressArray[address]);
			
			// Display the current address of the sector in text box
			this.SectorBox1.Text = string.Format("{0}", General.Variables.sectorAddressArray[address]);
			// The trackbar stops at its Maximum, which a sector past Int32.MaxValue exceeds.
			this.trackBar1.Value = Convert.ToInt32(Math.Min(Convert.ToInt64(General.Variables.sectorAddressArray[address]), this.trackBar1.Maximum));
			SectorNrPanel.Text = string.Format("PS: {0}", General.Variables.sectorAddressArray[address]);

			//Load the sector in General static variable
			General.Variables.sectorAddress = Convert.ToInt64(General.Variables.sectorAddressArray[address]);
			long tempSectoraddress = Convert.ToInt64(General.Variables.sectorAddressArray[address]);
			// Display sector in hex view
			this.PrintHexTabel();

			// create a memory stream from the sector
			MemoryStream sectorStream = exporter.getMemoryStream(selected, tempSectoraddress, 1024*512*10);

			// check if the stream contains an image
			// if bool is true that's a nice picture 
			// otherwise we got just noise
			bool isImage = exporter.isThatImage(sectorStream);
			
			// Show a picture
			Bitmap picture = exporter.getImageFromMemoryStream(sectorStream);
			printImage(picture);
			
			// get the picture metadata
			ExifReader exifReader = new ExifReader();
			string exifMeradata = exifReader.getExifInfo(picture);
			Console.WriteLine(exifMeradata);

			// Check if the check box is checked
			// export the picture
			if (checkBoxOutputPicture.Checked)
			{
				// A picture is exported only when the check box is on and the stream passed the
				// image test.
				if (isImage)

				exporter.exportAsPicture(selected, tempSectoraddress, 1024*512*10);
			}

		}
			

		private void seekPrev_Click_1(object sender, System.EventArgs e)
		{
			// Define required objects
			Exporter exporter = new Exporter();
			string selected = this.comboBox1.Text;
			
			// Set the current address to the previous address in the list of found patterns
			General.Variables.currentAddress -=1 ;

			// Set the address to the max size
			int max = General.Variables.sectorAddressArray.Length;
			// Stepping before the first address wraps to the last one.
			if(General.Variables.currentAddress < 0) 
				General.Variables.currentAddress = max-1;

			int address = General.Variables.currentAddress;					
			
			// Get the current sector value from file and show in console
			Console.WriteLine("Loaded sector: {0}", General.Variables.sectorAddressArray[address]);
			
			// Display the current address of the sector in text box
			this.SectorBox1.Text = string.Format("{0}", General.Variables.sectorAddressArray[address]);
			this.trackBar1.Value = Convert.ToInt32(Math.Min(Convert.ToInt64(General.Variables.sectorAddressArray[address]), this.trackBar1.Maximum));
			SectorNrPanel.Text = string.Format("PS: {0}", General.Variables.sectorAddressArray[address]);

			//Load the sector in General static variable
			General.Variables.sectorAddress = Convert.ToInt64(General.Variables.sectorAddressArray[address]);
			long tempSectoraddress = Convert.ToInt64(General.Variables.sectorAddressArray[address]);
			// Display sector in hex view
			this.PrintHexTabel();


			// create a memory stream from the sector
			MemoryStream sectorStream = exporter.getMemoryStream(selected, tempSectoraddress, 1024*512*10);

			// check if the stream contains an image
			// if bool is true that's a nice picture 
			// otherwise we got just noise
			bool isImage = exporter.isThatImage(sectorStream);
			
			// Show a picture
			Bitmap picture = exporter.getImageFromMemoryStream(sectorStream);
			printImage(picture);

			// get the picture metadata
			ExifReader exifReader = new ExifReader();
			string exifMeradata = exifReader.getExifInfo(picture);
			Console.WriteLine(exifMeradata);

			// Check if the check box is checked
			// export the picture
			if (checkBoxOutputPicture.Checked)
			{
				if (isImage)
					exporter.exportAsPicture(selected, tempSectoraddress, 1024*512*10);
			}
		}

		/// <summary>
		/// Looks for the address file named after the device. If it exists, its addresses are
		/// loaded, the first address is shown and previewed, and the seek and export controls are
		/// turned on. If it is missing, the button is disabled until another device or file mode
		/// turns it back on.
		/// </summary>
		private void LoadAddresFileButton_Click(object sender, System.EventArgs e)
		{
			// Define required functions
			FileClass fileHandler = new FileClass();
			Exporter exporter = new Exporter();
			
			// Define required variables
			string selected = this.comboBox1.Text;
			string tempFileName = fileHandler.generateFileName(selected);

			// Check if the file exist
			if (fileHandler.fileCheck(tempFileName))
			{
				// Read the file and load the sector addresses into array and command line
				General.Variables.sectorAddressArray = PatternSeeker.createSectorAddressArray(selected);
                			
				// get the count of the addresses
				int max = General.Variables.sectorAddressArray.Length;

				// Sector nr 0 is in current address if no button has been pressed 
				General.Variables.currentAddress = 0;
				int tempCurrentAddress = General.Variables.currentAddress;

				// Load the sector in static variable
				General.Variables.sectorAddress = Convert.ToInt64(General.Variables.sectorAddressArray[tempCurrentAddress]);

				// Display the formation on StatusBar and SectorNrBox
				SectorNrPanel.Text = string.Format("PS: {0}", General.Variables.sectorAddressArray[tempCurrentAddress]);	
				this.SectorBox1.Text = string.Format("{0}", General.Variables.sectorAddressArray[tempCurrentAddress]);
				this.trackBar1.Value = Convert.ToInt32(Math.Min(Convert.ToInt64(General.Variables.sectorAddressArray[tempCurrentAddress]), this.trackBar1.Maximum));				
				Console.WriteLine("\nLoad Sector: {0}",this.SectorBox1.Text);
				
				// Load the sector and show in hex view
				long tempSectorAddress = Convert.ToInt64(General.Variables.sectorAddressArray[tempCurrentAddress]);
				this.PrintHexTabel();				

				// enable buttons
				seekPrev.Enabled = true;
				seekNext.Enabled = true;
				menuItemExportResultsAsJPGs.Enabled = true;
				menuItem1.Enabled = true;

				// create a memory stream from the sector
				MemoryStream sectorStream = exporter.getMemoryStream(selected, tempSectorAddress, 1024*512*10);

				// check if the stream contains an image
				// if bool is true that's a nice picture 
				// otherwise we got just noise
				bool isImage = exporter.isThatImage(sectorStream);
			
				// Show a picture
				Bitmap picture = exporter.getImageFromMemoryStream(sectorStream);
				printImage(picture);

				// get the picture metadata
				ExifReader exifReader = new ExifReader();
				string exifMeradata = exifReader.getExifInfo(picture);
				Console.WriteLine(exifMeradata);

				// Check if the check box is checked
				// export the picture
				if (checkBoxOutputPicture.Checked)
				{
					if (isImage)
						exporter.exportAsPicture(selected, tempSectorAddress, 1024*512*10);
				}

				// Load checklistbox
				this.checkedListBox1.Items.Clear();
				for(int i=0; i<max; i++) 
				{
					long element = Convert.ToInt64(General.Variables.sectorAddressArray[i]);
					this.checkedListBox1.Items.Add(element);
				}
			}
			else
			{
				// If the file was not found button bevomes unavilable
				LoadAddresFileButton.Enabled = false;
				Console.WriteLine("{0} don't exist properly! Run Pattern Scanner", tempFileName);
			}
		}

		private void checkBoxOutputPicture_CheckedChanged(object sender, System.EventArgs e)
		{
			
		}

		/// <summary>
		/// Writes a stream starting at the sector in the box, as many bytes as remain on the
		/// device, up to 5 MiB. For example, at sector 10 on a 10,000-byte device that is 10,000 −
		/// 5,120 = 4,880 bytes.
		/// </summary>
		private void menuItemExportAsFile_Click(object sender, System.EventArgs e)
		{
			// Load the sector
			long tempAddress = this.SectorBox1.Text.Length == 0 ? 0 : Convert.ToInt64(this.SectorBox1.Text);

			// get the size of drive		
			long maximumSize = Convert.ToInt64(labelDriveSize.Text);
			uint desiredSize = 0;

			// Declare required objects
			ReadDrive readDrive = new ReadDrive();

			// Start in the default folder and offer the export file types
			saveFileDialog1.InitialDirectory = General.Variables.currentDirectory;
			saveFileDialog1.FileName = string.Format("export {0}", tempAddress);
			saveFileDialog1.Filter = "Image files (*.jpg)|*.jpg|Binary files (*.bin)|*.bin|Text files (*.txt)|*.txt|All files (*.*)|*.*";
			saveFileDialog1.FilterIndex = 1;
			saveFileDialog1.RestoreDirectory = true;

			// Result == 1 means OK is pressed
			if (saveFileDialog1.ShowDialog() == DialogResult.OK)
			{
				Stream tempStream;
				if ((tempStream = saveFileDialog1.OpenFile())!= null)
				{
					// Read a sector from selected drive
					string selected = this.comboBox1.Text;
					
					// The remaining byte count is worked out in long, so it cannot overflow int
					// before the comparison.
					if ((maximumSize - (tempAddress*512)) < (5*1024*1024))
						desiredSize = Convert.ToUInt32(maximumSize - (tempAddress*512));
					else
						desiredSize = 5*1024*1024;

					byte[] tempBuffer = readDrive.readSector(selected, tempAddress, desiredSize, desiredSize);
					
					// Write a stream
					tempStream.Write(tempBuffer, 0, tempBuffer.Length);
					tempStream.Close();
				}
			}
		}

		private void menuItemExportResultsAsJPGs_Click(object sender, System.EventArgs e)
		{
			string disk = this.comboBox1.Text;
			string[] addresses = General.Variables.sectorAddressArray;
			Exporter exporter = new Exporter();
			// Every found address is exported with the same 5 MiB window used for the preview.
			exporter.exportResultAsImages(addresses, disk, 1024*512*10);
		}
	}
}
