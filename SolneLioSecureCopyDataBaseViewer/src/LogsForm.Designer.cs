namespace SolneLio.SecureCopy.DataBaseViewer
{
    partial class LogsForm
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LogsForm));
            Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn ulvReports_SubItemColumn_0 = new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn("SubItemColumn 0");
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.ilFiles = new System.Windows.Forms.ImageList(this.components);
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabDashboard = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lvStatGeneral = new System.Windows.Forms.ListView();
            this.columnHeader1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader2 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader3 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.lvStatTypes = new System.Windows.Forms.ListView();
            this.columnHeader8 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader9 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader10 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader11 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader12 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader13 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader14 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.odometerCtl = new SolneLio.SecureCopy.DataBaseViewer.OdometerControl();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lblFileType = new System.Windows.Forms.Label();
            this.rbFilesBySize = new System.Windows.Forms.RadioButton();
            this.rbFilesByCount = new System.Windows.Forms.RadioButton();
            this.circleDiagram = new SolneLio.SecureCopy.DataBaseViewer.CircleDiagramControl();
            this.tabSummary = new System.Windows.Forms.TabPage();
            this.ulvReports = new Infragistics.Win.UltraWinListView.UltraListView();
            this.tabLogs = new System.Windows.Forms.TabPage();
            this.lvLogging = new System.Windows.Forms.ListView();
            this.colDate = new System.Windows.Forms.ColumnHeader();
            this.colLevel = new System.Windows.Forms.ColumnHeader();
            this.colLogger = new System.Windows.Forms.ColumnHeader();
            this.colStatus = new System.Windows.Forms.ColumnHeader();
            this.colSource = new System.Windows.Forms.ColumnHeader();
            this.colMessage = new System.Windows.Forms.ColumnHeader();
            this.lblInformation = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.lblTotalItems = new System.Windows.Forms.Label();
            this.tsLogging = new System.Windows.Forms.ToolStrip();
            this.tssbLevels = new System.Windows.Forms.ToolStripSplitButton();
            this.tssbStatus = new System.Windows.Forms.ToolStripSplitButton();
            this.tssbTypes = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbRefresh = new System.Windows.Forms.ToolStripButton();
            this.tsbClear = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tssbReset = new System.Windows.Forms.ToolStripSplitButton();
            this.tsbExport = new System.Windows.Forms.ToolStripButton();
            this.tabReports = new System.Windows.Forms.TabPage();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnLguReport = new SolneLio.SecureCopy.DataBaseViewer.LinkPanel();
            this.btnPurgedReport = new SolneLio.SecureCopy.DataBaseViewer.LinkPanel();
            this.btnSkippedReport = new SolneLio.SecureCopy.DataBaseViewer.LinkPanel();
            this.linkPanel1 = new SolneLio.SecureCopy.DataBaseViewer.LinkPanel();
            this.btnLicenseReport = new SolneLio.SecureCopy.DataBaseViewer.LinkPanel();
            this.btnVerifyReport = new SolneLio.SecureCopy.DataBaseViewer.LinkPanel();
            this.btnErrorsReport = new SolneLio.SecureCopy.DataBaseViewer.LinkPanel();
            this.btnSummaryReport = new SolneLio.SecureCopy.DataBaseViewer.LinkPanel();
            this.gbSortingBy = new System.Windows.Forms.GroupBox();
            this.rbSortBySource = new System.Windows.Forms.RadioButton();
            this.rbSortByMessage = new System.Windows.Forms.RadioButton();
            this.lblPurgeWarn = new System.Windows.Forms.Label();
            this.btnFindDatabase = new System.Windows.Forms.Button();
            this.tbUserSelectedDatabase = new System.Windows.Forms.TextBox();
            this.lblLogFile = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.pbImage = new System.Windows.Forms.PictureBox();
            this.tabControl1.SuspendLayout();
            this.tabDashboard.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tabSummary.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ulvReports)).BeginInit();
            this.tabLogs.SuspendLayout();
            this.panel3.SuspendLayout();
            this.tsLogging.SuspendLayout();
            this.tabReports.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.gbSortingBy.SuspendLayout();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbImage)).BeginInit();
            this.SuspendLayout();
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "copy.ico");
            this.imageList.Images.SetKeyName(1, "document_delete.ico");
            this.imageList.Images.SetKeyName(2, "document_error.ico");
            this.imageList.Images.SetKeyName(3, "document_forbidden.ico");
            this.imageList.Images.SetKeyName(4, "document.ico");
            // 
            // ilFiles
            // 
            this.ilFiles.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.ilFiles.ImageSize = new System.Drawing.Size(16, 16);
            this.ilFiles.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabDashboard);
            this.tabControl1.Controls.Add(this.tabSummary);
            this.tabControl1.Controls.Add(this.tabLogs);
            this.tabControl1.Controls.Add(this.tabReports);
            this.tabControl1.Location = new System.Drawing.Point(6, 64);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(707, 483);
            this.tabControl1.TabIndex = 2;
            // 
            // tabDashboard
            // 
            this.tabDashboard.Controls.Add(this.tableLayoutPanel1);
            this.tabDashboard.Location = new System.Drawing.Point(4, 22);
            this.tabDashboard.Name = "tabDashboard";
            this.tabDashboard.Padding = new System.Windows.Forms.Padding(3);
            this.tabDashboard.Size = new System.Drawing.Size(699, 457);
            this.tabDashboard.TabIndex = 2;
            this.tabDashboard.Text = "Dashboard";
            this.tabDashboard.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 69.26407F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30.73593F));
            this.tableLayoutPanel1.Controls.Add(this.groupBox1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.groupBox3, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.groupBox4, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.groupBox5, 1, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 49.44567F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50.55433F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(693, 451);
            this.tableLayoutPanel1.TabIndex = 6;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lvStatGeneral);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(473, 216);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Summary";
            // 
            // lvStatGeneral
            // 
            this.lvStatGeneral.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lvStatGeneral.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.lvStatGeneral.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvStatGeneral.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lvStatGeneral.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvStatGeneral.Location = new System.Drawing.Point(3, 17);
            this.lvStatGeneral.MultiSelect = false;
            this.lvStatGeneral.Name = "lvStatGeneral";
            this.lvStatGeneral.ShowItemToolTips = true;
            this.lvStatGeneral.Size = new System.Drawing.Size(467, 196);
            this.lvStatGeneral.TabIndex = 1;
            this.lvStatGeneral.UseCompatibleStateImageBehavior = false;
            this.lvStatGeneral.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Width = 0;
            // 
            // columnHeader2
            // 
            this.columnHeader2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader2.Width = 125;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Width = 198;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.lvStatTypes);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.groupBox3.Location = new System.Drawing.Point(3, 225);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(473, 223);
            this.groupBox3.TabIndex = 8;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "File Types";
            // 
            // lvStatTypes
            // 
            this.lvStatTypes.AllowDrop = true;
            this.lvStatTypes.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lvStatTypes.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader8,
            this.columnHeader9,
            this.columnHeader10,
            this.columnHeader11,
            this.columnHeader12,
            this.columnHeader13,
            this.columnHeader14});
            this.lvStatTypes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvStatTypes.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lvStatTypes.FullRowSelect = true;
            this.lvStatTypes.GridLines = true;
            this.lvStatTypes.HideSelection = false;
            this.lvStatTypes.Location = new System.Drawing.Point(3, 17);
            this.lvStatTypes.MultiSelect = false;
            this.lvStatTypes.Name = "lvStatTypes";
            this.lvStatTypes.ShowItemToolTips = true;
            this.lvStatTypes.Size = new System.Drawing.Size(467, 203);
            this.lvStatTypes.SmallImageList = this.imageList;
            this.lvStatTypes.TabIndex = 3;
            this.lvStatTypes.UseCompatibleStateImageBehavior = false;
            this.lvStatTypes.View = System.Windows.Forms.View.Details;
            this.lvStatTypes.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvStatTypes_ColumnClick);
            this.lvStatTypes.SelectedIndexChanged += new System.EventHandler(this.lvStatTypes_SelectedIndexChanged);
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "File Type";
            this.columnHeader8.Width = 90;
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "Copied Count";
            this.columnHeader9.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader9.Width = 77;
            // 
            // columnHeader10
            // 
            this.columnHeader10.Text = "Copied Size";
            this.columnHeader10.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader10.Width = 67;
            // 
            // columnHeader11
            // 
            this.columnHeader11.Text = "Skipped Count";
            this.columnHeader11.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader11.Width = 81;
            // 
            // columnHeader12
            // 
            this.columnHeader12.Text = "Skipped Size";
            this.columnHeader12.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader12.Width = 72;
            // 
            // columnHeader13
            // 
            this.columnHeader13.Text = "Purged Count";
            this.columnHeader13.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader13.Width = 80;
            // 
            // columnHeader14
            // 
            this.columnHeader14.Text = "Purged Size";
            this.columnHeader14.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader14.Width = 85;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.odometerCtl);
            this.groupBox4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.groupBox4.Location = new System.Drawing.Point(482, 3);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(208, 216);
            this.groupBox4.TabIndex = 9;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Job Speed";
            // 
            // odometerCtl
            // 
            this.odometerCtl.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.odometerCtl.BackColor = System.Drawing.Color.Transparent;
            this.odometerCtl.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.odometerCtl.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.odometerCtl.Location = new System.Drawing.Point(5, 16);
            this.odometerCtl.Name = "odometerCtl";
            this.odometerCtl.Size = new System.Drawing.Size(200, 200);
            this.odometerCtl.TabIndex = 0;
            this.odometerCtl.Value = 0D;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.panel2);
            this.groupBox5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox5.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.groupBox5.Location = new System.Drawing.Point(482, 225);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(208, 223);
            this.groupBox5.TabIndex = 10;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Total Data Processed";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.lblFileType);
            this.panel2.Controls.Add(this.rbFilesBySize);
            this.panel2.Controls.Add(this.rbFilesByCount);
            this.panel2.Controls.Add(this.circleDiagram);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(3, 17);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(202, 203);
            this.panel2.TabIndex = 6;
            // 
            // lblFileType
            // 
            this.lblFileType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblFileType.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblFileType.ForeColor = System.Drawing.Color.DarkBlue;
            this.lblFileType.Location = new System.Drawing.Point(0, 8);
            this.lblFileType.Name = "lblFileType";
            this.lblFileType.Size = new System.Drawing.Size(199, 24);
            this.lblFileType.TabIndex = 0;
            this.lblFileType.Text = "File Type";
            this.lblFileType.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // rbFilesBySize
            // 
            this.rbFilesBySize.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rbFilesBySize.AutoSize = true;
            this.rbFilesBySize.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.rbFilesBySize.Location = new System.Drawing.Point(24, 176);
            this.rbFilesBySize.Name = "rbFilesBySize";
            this.rbFilesBySize.Size = new System.Drawing.Size(83, 17);
            this.rbFilesBySize.TabIndex = 3;
            this.rbFilesBySize.Tag = "size";
            this.rbFilesBySize.Text = "Files By Size";
            this.rbFilesBySize.UseVisualStyleBackColor = true;
            this.rbFilesBySize.CheckedChanged += new System.EventHandler(this.rbFilesBySize_CheckedChanged);
            // 
            // rbFilesByCount
            // 
            this.rbFilesByCount.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rbFilesByCount.AutoSize = true;
            this.rbFilesByCount.Checked = true;
            this.rbFilesByCount.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.rbFilesByCount.Location = new System.Drawing.Point(24, 152);
            this.rbFilesByCount.Name = "rbFilesByCount";
            this.rbFilesByCount.Size = new System.Drawing.Size(93, 17);
            this.rbFilesByCount.TabIndex = 2;
            this.rbFilesByCount.TabStop = true;
            this.rbFilesByCount.Tag = "count";
            this.rbFilesByCount.Text = "Files By Count";
            this.rbFilesByCount.UseVisualStyleBackColor = true;
            this.rbFilesByCount.CheckedChanged += new System.EventHandler(this.rbFilesByCount_CheckedChanged);
            // 
            // circleDiagram
            // 
            this.circleDiagram.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.circleDiagram.BackColor = System.Drawing.Color.Transparent;
            this.circleDiagram.Location = new System.Drawing.Point(0, 40);
            this.circleDiagram.Name = "circleDiagram";
            this.circleDiagram.Size = new System.Drawing.Size(199, 104);
            this.circleDiagram.TabIndex = 1;
            // 
            // tabSummary
            // 
            this.tabSummary.Controls.Add(this.ulvReports);
            this.tabSummary.Location = new System.Drawing.Point(4, 22);
            this.tabSummary.Name = "tabSummary";
            this.tabSummary.Padding = new System.Windows.Forms.Padding(3);
            this.tabSummary.Size = new System.Drawing.Size(699, 457);
            this.tabSummary.TabIndex = 1;
            this.tabSummary.Text = "Summary";
            this.tabSummary.UseVisualStyleBackColor = true;
            // 
            // ulvReports
            // 
            this.ulvReports.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ulvReports.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ulvReports.Location = new System.Drawing.Point(3, 3);
            this.ulvReports.MainColumn.AllowMoving = Infragistics.Win.DefaultableBoolean.False;
            this.ulvReports.MainColumn.AllowSorting = Infragistics.Win.DefaultableBoolean.False;
            this.ulvReports.MainColumn.Tag = "Name";
            this.ulvReports.MainColumn.Text = "Name";
            this.ulvReports.MainColumn.Width = 300;
            this.ulvReports.Name = "ulvReports";
            this.ulvReports.Size = new System.Drawing.Size(693, 451);
            ulvReports_SubItemColumn_0.AllowMoving = Infragistics.Win.DefaultableBoolean.False;
            ulvReports_SubItemColumn_0.AllowSorting = Infragistics.Win.DefaultableBoolean.False;
            ulvReports_SubItemColumn_0.Key = "SubItemColumn 0";
            ulvReports_SubItemColumn_0.Tag = "Value";
            ulvReports_SubItemColumn_0.Text = "Value";
            ulvReports_SubItemColumn_0.Width = 300;
            this.ulvReports.SubItemColumns.AddRange(new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn[] {
            ulvReports_SubItemColumn_0});
            this.ulvReports.TabIndex = 46;
            this.ulvReports.Text = "ultraListView1";
            this.ulvReports.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.Details;
            this.ulvReports.ViewSettingsDetails.FullRowSelect = true;
            this.ulvReports.ViewSettingsDetails.ImageSize = new System.Drawing.Size(0, 0);
            // 
            // tabLogs
            // 
            this.tabLogs.Controls.Add(this.lblInformation);
            this.tabLogs.Controls.Add(this.lvLogging);
            this.tabLogs.Controls.Add(this.panel3);
            this.tabLogs.Controls.Add(this.tsLogging);
            this.tabLogs.Location = new System.Drawing.Point(4, 22);
            this.tabLogs.Name = "tabLogs";
            this.tabLogs.Padding = new System.Windows.Forms.Padding(3);
            this.tabLogs.Size = new System.Drawing.Size(699, 457);
            this.tabLogs.TabIndex = 0;
            this.tabLogs.Text = "Logs Viewer";
            this.tabLogs.UseVisualStyleBackColor = true;
            // 
            // lvLogging
            // 
            this.lvLogging.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lvLogging.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lvLogging.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colDate,
            this.colLevel,
            this.colLogger,
            this.colStatus,
            this.colSource,
            this.colMessage});
            this.lvLogging.FullRowSelect = true;
            this.lvLogging.HideSelection = false;
            this.lvLogging.Location = new System.Drawing.Point(2, 26);
            this.lvLogging.MultiSelect = false;
            this.lvLogging.Name = "lvLogging";
            this.lvLogging.ShowItemToolTips = true;
            this.lvLogging.Size = new System.Drawing.Size(693, 410);
            this.lvLogging.SmallImageList = this.imageList;
            this.lvLogging.TabIndex = 2;
            this.lvLogging.UseCompatibleStateImageBehavior = false;
            this.lvLogging.View = System.Windows.Forms.View.Details;
            this.lvLogging.VirtualMode = true;
            this.lvLogging.CacheVirtualItems += new System.Windows.Forms.CacheVirtualItemsEventHandler(this.lvLogging_CacheVirtualItems);
            this.lvLogging.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvLogging_ColumnClick);
            this.lvLogging.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.lvLogging_RetrieveVirtualItem);
            // 
            // colDate
            // 
            this.colDate.Text = "Date";
            this.colDate.Width = 143;
            // 
            // colLevel
            // 
            this.colLevel.Text = "Level";
            this.colLevel.Width = 64;
            // 
            // colLogger
            // 
            this.colLogger.Text = "Logger";
            this.colLogger.Width = 100;
            // 
            // colStatus
            // 
            this.colStatus.Text = "Status";
            this.colStatus.Width = 73;
            // 
            // colSource
            // 
            this.colSource.Text = "Source";
            this.colSource.Width = 238;
            // 
            // colMessage
            // 
            this.colMessage.Text = "Message";
            this.colMessage.Width = 288;
            // 
            // lblInformation
            // 
            this.lblInformation.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblInformation.Enabled = false;
            this.lblInformation.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Italic);
            this.lblInformation.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.lblInformation.Location = new System.Drawing.Point(5, 144);
            this.lblInformation.Name = "lblInformation";
            this.lblInformation.Size = new System.Drawing.Size(690, 140);
            this.lblInformation.TabIndex = 3;
            this.lblInformation.Text = "Information message to display.";
            this.lblInformation.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.lblTotalItems);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(3, 434);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(693, 20);
            this.panel3.TabIndex = 48;
            // 
            // lblTotalItems
            // 
            this.lblTotalItems.AutoSize = true;
            this.lblTotalItems.Location = new System.Drawing.Point(0, 5);
            this.lblTotalItems.Name = "lblTotalItems";
            this.lblTotalItems.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.lblTotalItems.Size = new System.Drawing.Size(68, 15);
            this.lblTotalItems.TabIndex = 0;
            this.lblTotalItems.Text = "Total Items :";
            // 
            // tsLogging
            // 
            this.tsLogging.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tsLogging.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsLogging.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tssbLevels,
            this.tssbStatus,
            this.tssbTypes,
            this.toolStripSeparator1,
            this.tsbRefresh,
            this.tsbClear,
            this.toolStripSeparator3,
            this.tssbReset,
            this.tsbExport});
            this.tsLogging.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.tsLogging.Location = new System.Drawing.Point(3, 3);
            this.tsLogging.Name = "tsLogging";
            this.tsLogging.Size = new System.Drawing.Size(693, 23);
            this.tsLogging.TabIndex = 1;
            this.tsLogging.Text = "toolStrip1";
            // 
            // tssbLevels
            // 
            this.tssbLevels.Image = ((System.Drawing.Image)(resources.GetObject("tssbLevels.Image")));
            this.tssbLevels.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tssbLevels.Name = "tssbLevels";
            this.tssbLevels.Size = new System.Drawing.Size(82, 20);
            this.tssbLevels.Text = "Level: All";
            this.tssbLevels.ToolTipText = "Levels";
            this.tssbLevels.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.tssbLevels_DropDownItemClicked);
            // 
            // tssbStatus
            // 
            this.tssbStatus.Image = ((System.Drawing.Image)(resources.GetObject("tssbStatus.Image")));
            this.tssbStatus.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tssbStatus.Name = "tssbStatus";
            this.tssbStatus.Size = new System.Drawing.Size(88, 20);
            this.tssbStatus.Text = "Status: All";
            this.tssbStatus.ToolTipText = "Status";
            this.tssbStatus.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.tssbStatus_DropDownItemClicked);
            // 
            // tssbTypes
            // 
            this.tssbTypes.Image = ((System.Drawing.Image)(resources.GetObject("tssbTypes.Image")));
            this.tssbTypes.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tssbTypes.Name = "tssbTypes";
            this.tssbTypes.Size = new System.Drawing.Size(81, 20);
            this.tssbTypes.Text = "Type: All";
            this.tssbTypes.ToolTipText = "Type";
            this.tssbTypes.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.tssbTypes_DropDownItemClicked);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 23);
            // 
            // tsbRefresh
            // 
            this.tsbRefresh.Image = ((System.Drawing.Image)(resources.GetObject("tsbRefresh.Image")));
            this.tsbRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbRefresh.Name = "tsbRefresh";
            this.tsbRefresh.Size = new System.Drawing.Size(65, 20);
            this.tsbRefresh.Text = "Refresh";
            this.tsbRefresh.Click += new System.EventHandler(this.tsbRefresh_Click);
            // 
            // tsbClear
            // 
            this.tsbClear.Image = ((System.Drawing.Image)(resources.GetObject("tsbClear.Image")));
            this.tsbClear.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbClear.Name = "tsbClear";
            this.tsbClear.Size = new System.Drawing.Size(52, 20);
            this.tsbClear.Text = "Clear";
            this.tsbClear.Click += new System.EventHandler(this.tsbClear_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 23);
            // 
            // tssbReset
            // 
            this.tssbReset.Image = ((System.Drawing.Image)(resources.GetObject("tssbReset.Image")));
            this.tssbReset.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tssbReset.Name = "tssbReset";
            this.tssbReset.Size = new System.Drawing.Size(67, 20);
            this.tssbReset.Text = "Reset";
            this.tssbReset.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.tssbReset_DropDownItemClicked);
            // 
            // tsbExport
            // 
            this.tsbExport.Image = ((System.Drawing.Image)(resources.GetObject("tsbExport.Image")));
            this.tsbExport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbExport.Name = "tsbExport";
            this.tsbExport.Size = new System.Drawing.Size(74, 20);
            this.tsbExport.Text = "Export ...";
            this.tsbExport.Click += new System.EventHandler(this.tsbExport_Click);
            // 
            // tabReports
            // 
            this.tabReports.Controls.Add(this.groupBox2);
            this.tabReports.Controls.Add(this.gbSortingBy);
            this.tabReports.Location = new System.Drawing.Point(4, 22);
            this.tabReports.Name = "tabReports";
            this.tabReports.Size = new System.Drawing.Size(699, 457);
            this.tabReports.TabIndex = 3;
            this.tabReports.Text = "Reports";
            this.tabReports.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.btnLguReport);
            this.groupBox2.Controls.Add(this.btnPurgedReport);
            this.groupBox2.Controls.Add(this.btnSkippedReport);
            this.groupBox2.Controls.Add(this.linkPanel1);
            this.groupBox2.Controls.Add(this.btnLicenseReport);
            this.groupBox2.Controls.Add(this.btnVerifyReport);
            this.groupBox2.Controls.Add(this.btnErrorsReport);
            this.groupBox2.Controls.Add(this.btnSummaryReport);
            this.groupBox2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.groupBox2.Location = new System.Drawing.Point(16, 16);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(664, 288);
            this.groupBox2.TabIndex = 8;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Predefined Reports";
            // 
            // btnLguReport
            // 
            this.btnLguReport.BackColor = System.Drawing.Color.Transparent;
            this.btnLguReport.Description = "Shows the list of  migrated Local Groups and Users";
            this.btnLguReport.DescriptionColor = System.Drawing.SystemColors.GrayText;
            this.btnLguReport.DescriptionFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnLguReport.Enabled = false;
            this.btnLguReport.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnLguReport.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnLguReport.Image = Properties.Resources.Report;
            this.btnLguReport.LinkBehavior = System.Windows.Forms.LinkBehavior.SystemDefault;
            this.btnLguReport.Location = new System.Drawing.Point(16, 216);
            this.btnLguReport.Name = "btnLguReport";
            this.btnLguReport.Size = new System.Drawing.Size(296, 56);
            this.btnLguReport.TabIndex = 2;
            this.btnLguReport.Tag = "lgu";
            this.btnLguReport.Title = "Local Groups and Users Report";
            this.btnLguReport.TitleColor = System.Drawing.SystemColors.ControlText;
            this.btnLguReport.TitleFont = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnLguReport.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnReport_LinkClicked);
            // 
            // btnPurgedReport
            // 
            this.btnPurgedReport.BackColor = System.Drawing.Color.Transparent;
            this.btnPurgedReport.Description = "Shows the list of purged Files and Folders, sortable by Message or Source";
            this.btnPurgedReport.DescriptionColor = System.Drawing.SystemColors.GrayText;
            this.btnPurgedReport.DescriptionFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnPurgedReport.Enabled = false;
            this.btnPurgedReport.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnPurgedReport.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnPurgedReport.Image = Properties.Resources.Report;
            this.btnPurgedReport.LinkBehavior = System.Windows.Forms.LinkBehavior.SystemDefault;
            this.btnPurgedReport.Location = new System.Drawing.Point(16, 152);
            this.btnPurgedReport.Name = "btnPurgedReport";
            this.btnPurgedReport.Size = new System.Drawing.Size(296, 56);
            this.btnPurgedReport.TabIndex = 2;
            this.btnPurgedReport.Tag = "purged";
            this.btnPurgedReport.Title = "Purged Files and Folders Report";
            this.btnPurgedReport.TitleColor = System.Drawing.SystemColors.ControlText;
            this.btnPurgedReport.TitleFont = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnPurgedReport.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnReport_LinkClicked);
            // 
            // btnSkippedReport
            // 
            this.btnSkippedReport.BackColor = System.Drawing.Color.Transparent;
            this.btnSkippedReport.Description = "Shows the list of skipped files, sortable by Message or Source";
            this.btnSkippedReport.DescriptionColor = System.Drawing.SystemColors.GrayText;
            this.btnSkippedReport.DescriptionFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnSkippedReport.Enabled = false;
            this.btnSkippedReport.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnSkippedReport.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnSkippedReport.Image = Properties.Resources.Report;
            this.btnSkippedReport.LinkBehavior = System.Windows.Forms.LinkBehavior.SystemDefault;
            this.btnSkippedReport.Location = new System.Drawing.Point(16, 88);
            this.btnSkippedReport.Name = "btnSkippedReport";
            this.btnSkippedReport.Size = new System.Drawing.Size(296, 56);
            this.btnSkippedReport.TabIndex = 2;
            this.btnSkippedReport.Tag = "skipped";
            this.btnSkippedReport.Title = "Skipped Files Report";
            this.btnSkippedReport.TitleColor = System.Drawing.SystemColors.ControlText;
            this.btnSkippedReport.TitleFont = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnSkippedReport.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnReport_LinkClicked);
            // 
            // linkPanel1
            // 
            this.linkPanel1.BackColor = System.Drawing.Color.Transparent;
            this.linkPanel1.Description = "Shows the list of tracked licensed servers";
            this.linkPanel1.DescriptionColor = System.Drawing.SystemColors.GrayText;
            this.linkPanel1.DescriptionFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.linkPanel1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.linkPanel1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.linkPanel1.Image = Properties.Resources.Report;
            this.linkPanel1.LinkBehavior = System.Windows.Forms.LinkBehavior.SystemDefault;
            this.linkPanel1.Location = new System.Drawing.Point(320, 216);
            this.linkPanel1.Name = "linkPanel1";
            this.linkPanel1.Size = new System.Drawing.Size(296, 56);
            this.linkPanel1.TabIndex = 2;
            this.linkPanel1.Tag = "licensed_server";
            this.linkPanel1.Title = "Tracked Licensed Server Report";
            this.linkPanel1.TitleColor = System.Drawing.SystemColors.ControlText;
            this.linkPanel1.TitleFont = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.linkPanel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnReport_LinkClicked);
            // 
            // btnLicenseReport
            // 
            this.btnLicenseReport.BackColor = System.Drawing.Color.Transparent;
            this.btnLicenseReport.Description = "Shows the licensed server list";
            this.btnLicenseReport.DescriptionColor = System.Drawing.SystemColors.GrayText;
            this.btnLicenseReport.DescriptionFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnLicenseReport.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnLicenseReport.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnLicenseReport.Image = Properties.Resources.Report;
            this.btnLicenseReport.LinkBehavior = System.Windows.Forms.LinkBehavior.SystemDefault;
            this.btnLicenseReport.Location = new System.Drawing.Point(320, 152);
            this.btnLicenseReport.Name = "btnLicenseReport";
            this.btnLicenseReport.Size = new System.Drawing.Size(296, 56);
            this.btnLicenseReport.TabIndex = 2;
            this.btnLicenseReport.Tag = "license";
            this.btnLicenseReport.Title = "License Information Report";
            this.btnLicenseReport.TitleColor = System.Drawing.SystemColors.ControlText;
            this.btnLicenseReport.TitleFont = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnLicenseReport.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnReport_LinkClicked);
            // 
            // btnVerifyReport
            // 
            this.btnVerifyReport.BackColor = System.Drawing.Color.Transparent;
            this.btnVerifyReport.Description = "Shows the CRC32 checksum comparisons of file verification based on the Verify Fil" +
                "e Copy option";
            this.btnVerifyReport.DescriptionColor = System.Drawing.SystemColors.GrayText;
            this.btnVerifyReport.DescriptionFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnVerifyReport.Enabled = false;
            this.btnVerifyReport.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnVerifyReport.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnVerifyReport.Image = Properties.Resources.Report;
            this.btnVerifyReport.LinkBehavior = System.Windows.Forms.LinkBehavior.SystemDefault;
            this.btnVerifyReport.Location = new System.Drawing.Point(320, 88);
            this.btnVerifyReport.Name = "btnVerifyReport";
            this.btnVerifyReport.Size = new System.Drawing.Size(296, 56);
            this.btnVerifyReport.TabIndex = 2;
            this.btnVerifyReport.Tag = "verify";
            this.btnVerifyReport.Title = "File Verification Report";
            this.btnVerifyReport.TitleColor = System.Drawing.SystemColors.ControlText;
            this.btnVerifyReport.TitleFont = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnVerifyReport.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnReport_LinkClicked);
            // 
            // btnErrorsReport
            // 
            this.btnErrorsReport.BackColor = System.Drawing.Color.Transparent;
            this.btnErrorsReport.Description = "Shows the list of errors, sortable by Message or Source";
            this.btnErrorsReport.DescriptionColor = System.Drawing.SystemColors.GrayText;
            this.btnErrorsReport.DescriptionFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnErrorsReport.Enabled = false;
            this.btnErrorsReport.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnErrorsReport.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnErrorsReport.Image = Properties.Resources.Report;
            this.btnErrorsReport.LinkBehavior = System.Windows.Forms.LinkBehavior.SystemDefault;
            this.btnErrorsReport.Location = new System.Drawing.Point(320, 24);
            this.btnErrorsReport.Name = "btnErrorsReport";
            this.btnErrorsReport.Size = new System.Drawing.Size(296, 56);
            this.btnErrorsReport.TabIndex = 2;
            this.btnErrorsReport.Tag = "errors";
            this.btnErrorsReport.Title = "Errors Report";
            this.btnErrorsReport.TitleColor = System.Drawing.SystemColors.ControlText;
            this.btnErrorsReport.TitleFont = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnErrorsReport.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnReport_LinkClicked);
            // 
            // btnSummaryReport
            // 
            this.btnSummaryReport.BackColor = System.Drawing.Color.Transparent;
            this.btnSummaryReport.Description = "Shows summary information";
            this.btnSummaryReport.DescriptionColor = System.Drawing.SystemColors.GrayText;
            this.btnSummaryReport.DescriptionFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnSummaryReport.Enabled = false;
            this.btnSummaryReport.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnSummaryReport.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnSummaryReport.Image = Properties.Resources.Report;
            this.btnSummaryReport.LinkBehavior = System.Windows.Forms.LinkBehavior.SystemDefault;
            this.btnSummaryReport.Location = new System.Drawing.Point(16, 24);
            this.btnSummaryReport.Name = "btnSummaryReport";
            this.btnSummaryReport.Size = new System.Drawing.Size(296, 56);
            this.btnSummaryReport.TabIndex = 2;
            this.btnSummaryReport.Tag = "summary";
            this.btnSummaryReport.Title = "Summary Report";
            this.btnSummaryReport.TitleColor = System.Drawing.SystemColors.ControlText;
            this.btnSummaryReport.TitleFont = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnSummaryReport.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnReport_LinkClicked);
            // 
            // gbSortingBy
            // 
            this.gbSortingBy.Controls.Add(this.rbSortBySource);
            this.gbSortingBy.Controls.Add(this.rbSortByMessage);
            this.gbSortingBy.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.gbSortingBy.Location = new System.Drawing.Point(16, 312);
            this.gbSortingBy.Name = "gbSortingBy";
            this.gbSortingBy.Size = new System.Drawing.Size(176, 56);
            this.gbSortingBy.TabIndex = 7;
            this.gbSortingBy.TabStop = false;
            this.gbSortingBy.Text = "Sorting By";
            // 
            // rbSortBySource
            // 
            this.rbSortBySource.AutoSize = true;
            this.rbSortBySource.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.rbSortBySource.Location = new System.Drawing.Point(88, 24);
            this.rbSortBySource.Name = "rbSortBySource";
            this.rbSortBySource.Size = new System.Drawing.Size(58, 17);
            this.rbSortBySource.TabIndex = 0;
            this.rbSortBySource.TabStop = true;
            this.rbSortBySource.Tag = "Source";
            this.rbSortBySource.Text = "Source";
            this.rbSortBySource.UseVisualStyleBackColor = true;
            // 
            // rbSortByMessage
            // 
            this.rbSortByMessage.AutoSize = true;
            this.rbSortByMessage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.rbSortByMessage.Location = new System.Drawing.Point(8, 24);
            this.rbSortByMessage.Name = "rbSortByMessage";
            this.rbSortByMessage.Size = new System.Drawing.Size(67, 17);
            this.rbSortByMessage.TabIndex = 0;
            this.rbSortByMessage.TabStop = true;
            this.rbSortByMessage.Tag = "Message";
            this.rbSortByMessage.Text = "Message";
            this.rbSortByMessage.UseVisualStyleBackColor = true;
            // 
            // lblPurgeWarn
            // 
            this.lblPurgeWarn.AutoSize = true;
            this.lblPurgeWarn.ForeColor = System.Drawing.Color.Red;
            this.lblPurgeWarn.Location = new System.Drawing.Point(75, 46);
            this.lblPurgeWarn.Name = "lblPurgeWarn";
            this.lblPurgeWarn.Size = new System.Drawing.Size(98, 13);
            this.lblPurgeWarn.TabIndex = 1;
            this.lblPurgeWarn.Text = "Log Purge Warning";
            // 
            // btnFindDatabase
            // 
            this.btnFindDatabase.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnFindDatabase.Location = new System.Drawing.Point(488, 6);
            this.btnFindDatabase.Name = "btnFindDatabase";
            this.btnFindDatabase.Size = new System.Drawing.Size(70, 21);
            this.btnFindDatabase.TabIndex = 2;
            this.btnFindDatabase.Text = "Select...";
            this.btnFindDatabase.UseVisualStyleBackColor = true;
            this.btnFindDatabase.Click += new System.EventHandler(this.btnFindDatabase_Click);
            // 
            // tbUserSelectedDatabase
            // 
            this.tbUserSelectedDatabase.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.tbUserSelectedDatabase.Location = new System.Drawing.Point(64, 6);
            this.tbUserSelectedDatabase.Name = "tbUserSelectedDatabase";
            this.tbUserSelectedDatabase.ReadOnly = true;
            this.tbUserSelectedDatabase.Size = new System.Drawing.Size(414, 21);
            this.tbUserSelectedDatabase.TabIndex = 1;
            // 
            // lblLogFile
            // 
            this.lblLogFile.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblLogFile.AutoSize = true;
            this.lblLogFile.Location = new System.Drawing.Point(0, 8);
            this.lblLogFile.Name = "lblLogFile";
            this.lblLogFile.Size = new System.Drawing.Size(63, 13);
            this.lblLogFile.TabIndex = 0;
            this.lblLogFile.Text = "Repository:";
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.tbUserSelectedDatabase);
            this.panel4.Controls.Add(this.btnFindDatabase);
            this.panel4.Controls.Add(this.lblLogFile);
            this.panel4.Location = new System.Drawing.Point(8, 8);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(592, 32);
            this.panel4.TabIndex = 0;
            // 
            // pbImage
            // 
            this.pbImage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pbImage.Image = ((System.Drawing.Image)(resources.GetObject("pbImage.Image")));
            this.pbImage.InitialImage = ((System.Drawing.Image)(resources.GetObject("pbImage.InitialImage")));
            this.pbImage.Location = new System.Drawing.Point(656, 8);
            this.pbImage.Name = "pbImage";
            this.pbImage.Size = new System.Drawing.Size(53, 48);
            this.pbImage.TabIndex = 38;
            this.pbImage.TabStop = false;
            // 
            // LogsForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.White;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.lblPurgeWarn);
            this.Controls.Add(this.pbImage);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.Name = "LogsForm";
            this.Size = new System.Drawing.Size(718, 555);
            this.VisibleChanged += new System.EventHandler(this.LogsForm_VisibleChanged);
            this.tabControl1.ResumeLayout(false);
            this.tabDashboard.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.tabSummary.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ulvReports)).EndInit();
            this.tabLogs.ResumeLayout(false);
            this.tabLogs.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.tsLogging.ResumeLayout(false);
            this.tsLogging.PerformLayout();
            this.tabReports.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.gbSortingBy.ResumeLayout(false);
            this.gbSortingBy.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbImage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnFindDatabase;
        private System.Windows.Forms.TextBox tbUserSelectedDatabase;
        private System.Windows.Forms.Label lblLogFile;
        private System.Windows.Forms.PictureBox pbImage;

        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.Label lblTotalItems;
        private System.Windows.Forms.Label lblInformation;
        private System.Windows.Forms.ToolStrip tsLogging;
        private System.Windows.Forms.ToolStripButton tsbRefresh;
        private System.Windows.Forms.ToolStripButton tsbClear;
        private System.Windows.Forms.ToolStripSplitButton tssbLevels;
        private System.Windows.Forms.ToolStripSplitButton tssbStatus;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripSplitButton tssbReset;
        private System.Windows.Forms.ToolStripButton tsbExport;
        private System.Windows.Forms.Label lblPurgeWarn;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabLogs;
        private System.Windows.Forms.ImageList ilFiles;
        private System.Windows.Forms.TabPage tabSummary;
        private Infragistics.Win.UltraWinListView.UltraListView ulvReports;
        private System.Windows.Forms.ToolStripSplitButton tssbTypes;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.TabPage tabDashboard;
        private CircleDiagramControl circleDiagram;
        private OdometerControl odometerCtl;
        private System.Windows.Forms.ListView lvStatGeneral;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ListView lvStatTypes;
        private System.Windows.Forms.ColumnHeader columnHeader8;
        private System.Windows.Forms.ColumnHeader columnHeader9;
        private System.Windows.Forms.ColumnHeader columnHeader10;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.TabPage tabReports;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox gbSortingBy;
        private System.Windows.Forms.RadioButton rbSortBySource;
        private System.Windows.Forms.RadioButton rbSortByMessage;
        private LinkPanel btnSummaryReport;
        private LinkPanel btnSkippedReport;
        private LinkPanel btnLguReport;
        private LinkPanel btnPurgedReport;
        private LinkPanel btnLicenseReport;
        private LinkPanel btnVerifyReport;
        private LinkPanel btnErrorsReport;
        private System.Windows.Forms.ColumnHeader columnHeader11;
        private System.Windows.Forms.ColumnHeader columnHeader12;
        private System.Windows.Forms.ColumnHeader columnHeader13;
        private System.Windows.Forms.ColumnHeader columnHeader14;
        private System.Windows.Forms.RadioButton rbFilesBySize;
        private System.Windows.Forms.RadioButton rbFilesByCount;
        private System.Windows.Forms.Label lblFileType;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.GroupBox groupBox5;
        private LinkPanel linkPanel1;
        private System.Windows.Forms.ListView lvLogging;
        private System.Windows.Forms.ColumnHeader colDate;
        private System.Windows.Forms.ColumnHeader colLevel;
        private System.Windows.Forms.ColumnHeader colLogger;
        private System.Windows.Forms.ColumnHeader colStatus;
        private System.Windows.Forms.ColumnHeader colSource;
        private System.Windows.Forms.ColumnHeader colMessage;
    }
}
