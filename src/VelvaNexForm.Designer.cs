namespace SOLLELIX
{
  partial class VelvaNexForm
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.ToolTip ttpHKForm;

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

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VelvaNexForm));
      this.ttpHKForm = new System.Windows.Forms.ToolTip(this.components);
      this.dgvAllPat = new System.Windows.Forms.DataGridView();
      this.PatOrder = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.PatSwatch = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.PatName = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.PatType = new System.Windows.Forms.DataGridViewComboBoxColumn();
      this.PatGrids = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Style = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Picked = new System.Windows.Forms.DataGridViewCheckBoxColumn();
      this.PatUsed = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.popCtxMnu = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.popEdit = new System.Windows.Forms.ToolStripMenuItem();
      this.popCustomEdit = new System.Windows.Forms.ToolStripMenuItem();
      this.popCombine = new System.Windows.Forms.ToolStripMenuItem();
      this.popDuplicate = new System.Windows.Forms.ToolStripMenuItem();
      this.popDelete = new System.Windows.Forms.ToolStripMenuItem();
      this.popExport = new System.Windows.Forms.ToolStripMenuItem();
      this.popExportFile = new System.Windows.Forms.ToolStripMenuItem();
      this.popExportClipboard = new System.Windows.Forms.ToolStripMenuItem();
      this.cmbMask = new System.Windows.Forms.ComboBox();
      this.txtMaxSwatch = new System.Windows.Forms.TextBox();
      this.lblSwatchLimit = new System.Windows.Forms.Label();
      this.lblMask = new System.Windows.Forms.Label();
      this.imgIcons = new System.Windows.Forms.ImageList(this.components);
      this.imgSwatch = new System.Windows.Forms.ImageList(this.components);
      this.selTimer = new System.Windows.Forms.Timer(this.components);
      this.pnlMask = new System.Windows.Forms.Panel();
      this.pnlCmbMask = new System.Windows.Forms.Panel();
      this.pnlLblMask = new System.Windows.Forms.Panel();
      this.pnlTopBar = new System.Windows.Forms.Panel();
      this.pnlMenu = new System.Windows.Forms.Panel();
      this.menuStrip1 = new System.Windows.Forms.MenuStrip();
      this.NewMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.PlainMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.BasicParallelMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.BasicCrosshatchMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.BasicTriangularMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.CustomMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.QuickFillMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.TemplateMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.TemplateLinestylesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.SelectedMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.EditMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.CustomEditMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.CombineMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.DuplicateMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.DeleteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.ImportMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.importFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.importClipboardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.ExportMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.exportToFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.copyToClipboardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.PurgeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.SetDrafting = new System.Windows.Forms.ToolStripMenuItem();
      this.SetModel = new System.Windows.Forms.ToolStripMenuItem();
      this.SetOTV = new System.Windows.Forms.ToolStripMenuItem();
      this.SetOKR = new System.Windows.Forms.ToolStripMenuItem();
      this.SetAWE = new System.Windows.Forms.ToolStripMenuItem();
      this.SetMetric = new System.Windows.Forms.ToolStripMenuItem();
      this.SetInches = new System.Windows.Forms.ToolStripMenuItem();
      this.SettingsMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
      this.ToolTipsMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
      this.HelpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.ContentsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.TutorialMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.WebsiteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.AboutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.privacyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.stsBottom = new System.Windows.Forms.StatusStrip();
      this.tslProject = new System.Windows.Forms.ToolStripStatusLabel();
      this.tslFiltered = new System.Windows.Forms.ToolStripStatusLabel();
      this.tslDisabled = new System.Windows.Forms.ToolStripStatusLabel();
      this.tslSelected = new System.Windows.Forms.ToolStripStatusLabel();
      this.tslUsed = new System.Windows.Forms.ToolStripStatusLabel();
      this.tslUnused = new System.Windows.Forms.ToolStripStatusLabel();
      this.panel1 = new System.Windows.Forms.Panel();
      this.panel3 = new System.Windows.Forms.Panel();
      this.helpProvider1 = new System.Windows.Forms.HelpProvider();
      ((System.ComponentModel.ISupportInitialize)(this.dgvAllPat)).BeginInit();
      this.popCtxMnu.SuspendLayout();
      this.pnlMask.SuspendLayout();
      this.pnlCmbMask.SuspendLayout();
      this.pnlLblMask.SuspendLayout();
      this.pnlTopBar.SuspendLayout();
      this.pnlMenu.SuspendLayout();
      this.menuStrip1.SuspendLayout();
      this.stsBottom.SuspendLayout();
      this.panel1.SuspendLayout();
      this.panel3.SuspendLayout();
      this.SuspendLayout();
      // 
      // ttpHKForm
      // 
      this.ttpHKForm.ShowAlways = true;
      // 
      // dgvAllPat
      // 
      this.dgvAllPat.AllowUserToAddRows = false;
      this.dgvAllPat.AllowUserToDeleteRows = false;
      this.dgvAllPat.AllowUserToResizeRows = false;
      dataGridViewCellStyle1.BackColor = System.Drawing.Color.White;
      this.dgvAllPat.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
      this.dgvAllPat.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.dgvAllPat.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
      dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
      dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
      dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
      dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
      dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
      dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
      this.dgvAllPat.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
      this.dgvAllPat.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.dgvAllPat.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.PatOrder,
            this.PatSwatch,
            this.PatName,
            this.PatType,
            this.PatGrids,
            this.Style,
            this.Picked,
            this.PatUsed});
      this.dgvAllPat.ContextMenuStrip = this.popCtxMnu;
      dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
      dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
      dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
      dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
      dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
      this.dgvAllPat.DefaultCellStyle = dataGridViewCellStyle3;
      this.dgvAllPat.Dock = System.Windows.Forms.DockStyle.Fill;
      this.dgvAllPat.Location = new System.Drawing.Point(0, 25);
      this.dgvAllPat.Name = "dgvAllPat";
      this.dgvAllPat.RowHeadersVisible = false;
      this.dgvAllPat.RowHeadersWidth = 21;
      this.dgvAllPat.RowTemplate.Height = 75;
      this.dgvAllPat.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
      this.dgvAllPat.ShowCellToolTips = false;
      this.dgvAllPat.Size = new System.Drawing.Size(736, 561);
      this.dgvAllPat.TabIndex = 1;
      this.dgvAllPat.Tag = "2000";
      this.ttpHKForm.SetToolTip(this.dgvAllPat, "click to select, doubleclick to inspect or change, right-click for action menu");
      this.dgvAllPat.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dgvAllPat_CellBeginEdit);
      this.dgvAllPat.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvAllPat_CellClick);
      this.dgvAllPat.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvAllPat_CellEndEdit);
      this.dgvAllPat.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgvAllPat_CellFormatting);
      this.dgvAllPat.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvAllPat_CellMouseClick);
      this.dgvAllPat.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvAllPat_CellMouseDown);
      this.dgvAllPat.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvAllPat_CellMouseEnter);
      this.dgvAllPat.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgvAllPat_CellPainting);
      this.dgvAllPat.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgvAllPat_CellValidating);
      this.dgvAllPat.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvAllPat_CellValueChanged);
      this.dgvAllPat.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dgvAllPat_EditingControlShowing);
      this.dgvAllPat.RowContextMenuStripNeeded += new System.Windows.Forms.DataGridViewRowContextMenuStripNeededEventHandler(this.dgvAllPat_RowContextMenuStripNeeded);
      this.dgvAllPat.SelectionChanged += new System.EventHandler(this.dgvAllPat_SelectionChanged);
      this.dgvAllPat.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.VelvaNexForm_HelpRequested);
      this.dgvAllPat.DoubleClick += new System.EventHandler(this.dgvAllPat_DoubleClick);
      // 
      // PatOrder
      // 
      this.PatOrder.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
      this.PatOrder.DataPropertyName = "PatOrder";
      this.PatOrder.HeaderText = "Order";
      this.PatOrder.Name = "PatOrder";
      this.PatOrder.ReadOnly = true;
      this.PatOrder.Visible = false;
      this.PatOrder.Width = 5;
      // 
      // PatSwatch
      // 
      this.PatSwatch.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
      this.PatSwatch.DataPropertyName = "PatSwatch";
      this.PatSwatch.HeaderText = "Swatch";
      this.PatSwatch.MinimumWidth = 100;
      this.PatSwatch.Name = "PatSwatch";
      this.PatSwatch.ReadOnly = true;
      this.PatSwatch.ToolTipText = "double-click to inspect detail";
      // 
      // PatName
      // 
      this.PatName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
      this.PatName.DataPropertyName = "PatName";
      dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
      this.PatName.DefaultCellStyle = dataGridViewCellStyle4;
      this.PatName.HeaderText = "Name";
      this.PatName.Name = "PatName";
      this.PatName.ToolTipText = "fill pattern name (editable)";
      this.PatName.Width = 150;
      // 
      // PatType
      // 
      this.PatType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
      this.PatType.DataPropertyName = "PatType";
      dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
      this.PatType.DefaultCellStyle = dataGridViewCellStyle5;
      this.PatType.DisplayStyleForCurrentCellOnly = true;
      this.PatType.HeaderText = "Type/Orientation";
      this.PatType.MaxDropDownItems = 2;
      this.PatType.Name = "PatType";
      this.PatType.Resizable = System.Windows.Forms.DataGridViewTriState.True;
      this.PatType.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
      this.PatType.ToolTipText = "Fill type: Drafting/Orientation or Model ";
      this.PatType.Width = 80;
      // 
      // PatGrids
      // 
      this.PatGrids.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
      this.PatGrids.DataPropertyName = "PatGrids";
      dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
      this.PatGrids.DefaultCellStyle = dataGridViewCellStyle6;
      this.PatGrids.HeaderText = "Grids";
      this.PatGrids.Name = "PatGrids";
      this.PatGrids.ReadOnly = true;
      this.PatGrids.ToolTipText = "fill grid count (readonly)";
      this.PatGrids.Width = 55;
      // 
      // Style
      // 
      this.Style.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
      this.Style.DataPropertyName = "PatStyle";
      dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
      this.Style.DefaultCellStyle = dataGridViewCellStyle7;
      this.Style.HeaderText = "Style";
      this.Style.Name = "Style";
      this.Style.ReadOnly = true;
      this.Style.ToolTipText = "Basic fills contain only unbroken grids";
      this.Style.Width = 50;
      // 
      // Picked
      // 
      this.Picked.DataPropertyName = "PatPicked";
      this.Picked.FalseValue = "false";
      this.Picked.HeaderText = "Picked";
      this.Picked.Name = "Picked";
      this.Picked.ToolTipText = "true if selected";
      this.Picked.TrueValue = "true";
      this.Picked.Visible = false;
      this.Picked.Width = 50;
      // 
      // PatUsed
      // 
      this.PatUsed.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      this.PatUsed.DataPropertyName = "PatUsed";
      dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
      dataGridViewCellStyle8.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
      this.PatUsed.DefaultCellStyle = dataGridViewCellStyle8;
      this.PatUsed.HeaderText = "Where used ";
      this.PatUsed.MinimumWidth = 200;
      this.PatUsed.Name = "PatUsed";
      this.PatUsed.ReadOnly = true;
      this.PatUsed.Resizable = System.Windows.Forms.DataGridViewTriState.True;
      this.PatUsed.ToolTipText = "Key: \n\nf:  filled region type  \ncf: cut forepattern \ncb: cut backpattern \nsf: " +
    "surface forepattern \nsb: surface backpattern";
      // 
      // popCtxMnu
      // 
      this.popCtxMnu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.popEdit,
            this.popCustomEdit,
            this.popCombine,
            this.popDuplicate,
            this.popDelete,
            this.popExport});
      this.popCtxMnu.Name = "popCtxMnu";
      this.popCtxMnu.Size = new System.Drawing.Size(140, 136);
      this.popCtxMnu.Opening += new System.ComponentModel.CancelEventHandler(this.popCtxMnu_Opening);
      // 
      // popEdit
      // 
      this.popEdit.Image = ((System.Drawing.Image)(resources.GetObject("popEdit.Image")));
      this.popEdit.Name = "popEdit";
      this.popEdit.Size = new System.Drawing.Size(139, 22);
      this.popEdit.Tag = "6110";
      this.popEdit.Text = "Edit";
      this.popEdit.ToolTipText = "edit selected fill(s)";
      this.popEdit.Click += new System.EventHandler(this.popEdit_Click);
      // 
      // popCustomEdit
      // 
      this.popCustomEdit.Image = ((System.Drawing.Image)(resources.GetObject("popCustomEdit.Image")));
      this.popCustomEdit.Name = "popCustomEdit";
      this.popCustomEdit.Size = new System.Drawing.Size(139, 22);
      this.popCustomEdit.Tag = "7330";
      this.popCustomEdit.Text = "Custom Edit";
      this.popCustomEdit.ToolTipText = "open selected fill in VelvaNex custom editor";
      this.popCustomEdit.Visible = false;
      this.popCustomEdit.Click += new System.EventHandler(this.popCustomEdit_Click);
      // 
      // popCombine
      // 
      this.popCombine.Image = ((System.Drawing.Image)(resources.GetObject("popCombine.Image")));
      this.popCombine.Name = "popCombine";
      this.popCombine.Size = new System.Drawing.Size(139, 22);
      this.popCombine.Tag = "6120";
      this.popCombine.Text = "Combine";
      this.popCombine.ToolTipText = "Combine two or more selected fills";
      this.popCombine.Click += new System.EventHandler(this.popCombine_Click);
      // 
      // popDuplicate
      // 
      this.popDuplicate.Image = ((System.Drawing.Image)(resources.GetObject("popDuplicate.Image")));
      this.popDuplicate.Name = "popDuplicate";
      this.popDuplicate.Size = new System.Drawing.Size(139, 22);
      this.popDuplicate.Tag = "6130";
      this.popDuplicate.Text = "Duplicate";
      this.popDuplicate.ToolTipText = "duplicate selected fill(s)";
      this.popDuplicate.Click += new System.EventHandler(this.popDuplicate_Click);
      // 
      // popDelete
      // 
      this.popDelete.Image = ((System.Drawing.Image)(resources.GetObject("popDelete.Image")));
      this.popDelete.Name = "popDelete";
      this.popDelete.Size = new System.Drawing.Size(139, 22);
      this.popDelete.Tag = "6140";
      this.popDelete.Text = "Delete";
      this.popDelete.ToolTipText = "delete selected unused fill(s) ";
      this.popDelete.Click += new System.EventHandler(this.popDelete_Click);
      // 
      // popExport
      // 
      this.popExport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.popExportFile,
            this.popExportClipboard});
      this.popExport.Image = ((System.Drawing.Image)(resources.GetObject("popExport.Image")));
      this.popExport.Name = "popExport";
      this.popExport.Size = new System.Drawing.Size(139, 22);
      this.popExport.Tag = "8900";
      this.popExport.Text = "Export to";
      this.popExport.ToolTipText = "export selected fills()";
      // 
      // popExportFile
      // 
      this.popExportFile.Image = ((System.Drawing.Image)(resources.GetObject("popExportFile.Image")));
      this.popExportFile.Name = "popExportFile";
      this.popExportFile.Size = new System.Drawing.Size(126, 22);
      this.popExportFile.Tag = "8910";
      this.popExportFile.Text = "File";
      this.popExportFile.ToolTipText = "export to file";
      this.popExportFile.Click += new System.EventHandler(this.popExportFile_Click);
      // 
      // popExportClipboard
      // 
      this.popExportClipboard.Image = ((System.Drawing.Image)(resources.GetObject("popExportClipboard.Image")));
      this.popExportClipboard.Name = "popExportClipboard";
      this.popExportClipboard.Size = new System.Drawing.Size(126, 22);
      this.popExportClipboard.Tag = "8920";
      this.popExportClipboard.Text = "Clipboard";
      this.popExportClipboard.ToolTipText = "copy to Windows Clipboard";
      this.popExportClipboard.Click += new System.EventHandler(this.popExportClipboard_Click);
      // 
      // cmbMask
      // 
      this.cmbMask.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
      this.cmbMask.BackColor = System.Drawing.Color.LightGreen;
      this.cmbMask.Dock = System.Windows.Forms.DockStyle.Fill;
      this.cmbMask.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.cmbMask.FormattingEnabled = true;
      this.cmbMask.Location = new System.Drawing.Point(0, 0);
      this.cmbMask.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.cmbMask.MaxDropDownItems = 16;
      this.cmbMask.Name = "cmbMask";
      this.cmbMask.Size = new System.Drawing.Size(346, 25);
      this.cmbMask.Sorted = true;
      this.cmbMask.TabIndex = 0;
      this.cmbMask.Tag = "1020";
      this.ttpHKForm.SetToolTip(this.cmbMask, "lists comma-separated Name filters where ? matches a character, * matches a strin" +
        "g ");
      this.cmbMask.SelectedValueChanged += new System.EventHandler(this.cmbMask_SelectedValueChanged);
      this.cmbMask.TextChanged += new System.EventHandler(this.cmbMask_TextChanged);
      this.cmbMask.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.VelvaNexForm_HelpRequested);
      this.cmbMask.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmbMask_KeyDown);
      this.cmbMask.Leave += new System.EventHandler(this.cmbMask_Leave);
      // 
      // txtMaxSwatch
      // 
      this.txtMaxSwatch.Dock = System.Windows.Forms.DockStyle.Fill;
      this.txtMaxSwatch.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.txtMaxSwatch.Location = new System.Drawing.Point(60, 0);
      this.txtMaxSwatch.Name = "txtMaxSwatch";
      this.txtMaxSwatch.ReadOnly = true;
      this.txtMaxSwatch.Size = new System.Drawing.Size(40, 25);
      this.txtMaxSwatch.TabIndex = 1;
      this.txtMaxSwatch.Tag = "2100";
      this.txtMaxSwatch.Text = "00";
      this.txtMaxSwatch.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      this.ttpHKForm.SetToolTip(this.txtMaxSwatch, "set swatch grid maximum to show between 10 and 10000");
      this.txtMaxSwatch.Click += new System.EventHandler(this.txtMaxSwatch_Click);
      this.txtMaxSwatch.TextChanged += new System.EventHandler(this.txtMaxSwatch_TextChanged);
      this.txtMaxSwatch.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.VelvaNexForm_HelpRequested);
      // 
      // lblSwatchLimit
      // 
      this.lblSwatchLimit.BackColor = System.Drawing.Color.White;
      this.lblSwatchLimit.Dock = System.Windows.Forms.DockStyle.Left;
      this.lblSwatchLimit.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblSwatchLimit.Location = new System.Drawing.Point(0, 0);
      this.lblSwatchLimit.Name = "lblSwatchLimit";
      this.lblSwatchLimit.Size = new System.Drawing.Size(60, 25);
      this.lblSwatchLimit.TabIndex = 0;
      this.lblSwatchLimit.Tag = "2100";
      this.lblSwatchLimit.Text = "All <=";
      this.lblSwatchLimit.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.ttpHKForm.SetToolTip(this.lblSwatchLimit, "Indicates fill containing > grid display limit");
      this.lblSwatchLimit.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.VelvaNexForm_HelpRequested);
      // 
      // lblMask
      // 
      this.lblMask.BackColor = System.Drawing.SystemColors.MenuBar;
      this.lblMask.Dock = System.Windows.Forms.DockStyle.Fill;
      this.lblMask.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblMask.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.lblMask.ImageIndex = 0;
      this.lblMask.ImageList = this.imgIcons;
      this.lblMask.Location = new System.Drawing.Point(0, 0);
      this.lblMask.Name = "lblMask";
      this.lblMask.Size = new System.Drawing.Size(55, 25);
      this.lblMask.TabIndex = 1;
      this.lblMask.Tag = "1020";
      this.lblMask.Text = "Filter:";
      this.lblMask.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.ttpHKForm.SetToolTip(this.lblMask, "click to filter  by name");
      this.lblMask.Click += new System.EventHandler(this.lblMask_Click);
      this.lblMask.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.VelvaNexForm_HelpRequested);
      // 
      // imgIcons
      // 
      this.imgIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgIcons.ImageStream")));
      this.imgIcons.TransparentColor = System.Drawing.Color.Transparent;
      this.imgIcons.Images.SetKeyName(0, "search.bmp");
      this.imgIcons.Images.SetKeyName(1, "searchoff.bmp");
      this.imgIcons.Images.SetKeyName(2, "CrossHatch.bmp");
      this.imgIcons.Images.SetKeyName(3, "Parallel.bmp");
      this.imgIcons.Images.SetKeyName(4, "drafting.png");
      this.imgIcons.Images.SetKeyName(5, "House.png");
      // 
      // imgSwatch
      // 
      this.imgSwatch.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
      this.imgSwatch.ImageSize = new System.Drawing.Size(100, 75);
      this.imgSwatch.TransparentColor = System.Drawing.Color.Transparent;
      // 
      // selTimer
      // 
      this.selTimer.Enabled = true;
      this.selTimer.Interval = 500;
      this.selTimer.Tick += new System.EventHandler(this.selTimer_Tick);
      // 
      // pnlMask
      // 
      this.pnlMask.Controls.Add(this.pnlCmbMask);
      this.pnlMask.Controls.Add(this.pnlLblMask);
      this.pnlMask.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pnlMask.Location = new System.Drawing.Point(0, 0);
      this.pnlMask.Name = "pnlMask";
      this.pnlMask.Size = new System.Drawing.Size(401, 25);
      this.pnlMask.TabIndex = 2;
      this.pnlMask.Tag = "1020";
      this.pnlMask.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.VelvaNexForm_HelpRequested);
      // 
      // pnlCmbMask
      // 
      this.pnlCmbMask.Controls.Add(this.cmbMask);
      this.pnlCmbMask.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pnlCmbMask.Location = new System.Drawing.Point(55, 0);
      this.pnlCmbMask.Name = "pnlCmbMask";
      this.pnlCmbMask.Size = new System.Drawing.Size(346, 25);
      this.pnlCmbMask.TabIndex = 3;
      this.pnlCmbMask.Tag = "1020";
      this.pnlCmbMask.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.VelvaNexForm_HelpRequested);
      // 
      // pnlLblMask
      // 
      this.pnlLblMask.Controls.Add(this.lblMask);
      this.pnlLblMask.Dock = System.Windows.Forms.DockStyle.Left;
      this.pnlLblMask.Location = new System.Drawing.Point(0, 0);
      this.pnlLblMask.Name = "pnlLblMask";
      this.pnlLblMask.Size = new System.Drawing.Size(55, 25);
      this.pnlLblMask.TabIndex = 2;
      this.pnlLblMask.Tag = "1020";
      this.pnlLblMask.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.VelvaNexForm_HelpRequested);
      // 
      // pnlTopBar
      // 
      this.pnlTopBar.BackColor = System.Drawing.Color.Gold;
      this.pnlTopBar.Controls.Add(this.pnlMask);
      this.pnlTopBar.Controls.Add(this.pnlMenu);
      this.pnlTopBar.Dock = System.Windows.Forms.DockStyle.Top;
      this.pnlTopBar.Location = new System.Drawing.Point(0, 0);
      this.pnlTopBar.Name = "pnlTopBar";
      this.pnlTopBar.Size = new System.Drawing.Size(736, 25);
      this.pnlTopBar.TabIndex = 3;
      this.pnlTopBar.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.VelvaNexForm_HelpRequested);
      // 
      // pnlMenu
      // 
      this.pnlMenu.Controls.Add(this.menuStrip1);
      this.pnlMenu.Dock = System.Windows.Forms.DockStyle.Right;
      this.pnlMenu.Location = new System.Drawing.Point(401, 0);
      this.pnlMenu.Name = "pnlMenu";
      this.pnlMenu.Size = new System.Drawing.Size(335, 25);
      this.pnlMenu.TabIndex = 1;
      this.pnlMenu.Tag = "1030";
      this.pnlMenu.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.VelvaNexForm_HelpRequested);
      // 
      // menuStrip1
      // 
      this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.NewMenuItem,
            this.SelectedMenuItem,
            this.ImportMenuItem,
            this.ExportMenuItem,
            this.PurgeMenuItem,
            this.SetDrafting,
            this.SetModel,
            this.SetOTV,
            this.SetOKR,
            this.SetAWE,
            this.SetMetric,
            this.SetInches,
            this.SettingsMenuItem1,
            this.ToolTipsMenuItem1,
            this.HelpMenuItem});
      this.menuStrip1.Location = new System.Drawing.Point(0, 0);
      this.menuStrip1.Name = "menuStrip1";
      this.helpProvider1.SetShowHelp(this.menuStrip1, true);
      this.menuStrip1.ShowItemToolTips = true;
      this.menuStrip1.Size = new System.Drawing.Size(335, 24);
      this.menuStrip1.TabIndex = 0;
      this.menuStrip1.Tag = "1030";
      this.menuStrip1.Text = "menuStrip1";
      this.menuStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.menuStrip1_ItemClicked);
      this.menuStrip1.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.menuStrip1_HelpRequested);
      // 
      // NewMenuItem
      // 
      this.NewMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PlainMenuItem,
            this.CustomMenuItem,
            this.QuickFillMenuItem,
            this.TemplateMenuItem,
            this.TemplateLinestylesMenuItem});
      this.NewMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("NewMenuItem.Image")));
      this.NewMenuItem.Name = "NewMenuItem";
      this.NewMenuItem.Size = new System.Drawing.Size(28, 20);
      this.NewMenuItem.Tag = "1035";
      this.NewMenuItem.ToolTipText = "add fills to project";
      // 
      // PlainMenuItem
      // 
      this.PlainMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BasicParallelMenuItem,
            this.BasicCrosshatchMenuItem,
            this.BasicTriangularMenuItem});
      this.PlainMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("PlainMenuItem.Image")));
      this.PlainMenuItem.Name = "PlainMenuItem";
      this.PlainMenuItem.Size = new System.Drawing.Size(177, 22);
      this.PlainMenuItem.Tag = "7600";
      this.PlainMenuItem.Text = "Basic";
      this.PlainMenuItem.ToolTipText = "create a Basicfill from unbroken lines";
      // 
      // BasicParallelMenuItem
      // 
      this.BasicParallelMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("BasicParallelMenuItem.Image")));
      this.BasicParallelMenuItem.Name = "BasicParallelMenuItem";
      this.BasicParallelMenuItem.Size = new System.Drawing.Size(133, 22);
      this.BasicParallelMenuItem.Tag = "7610";
      this.BasicParallelMenuItem.Text = "Parallel";
      this.BasicParallelMenuItem.Click += new System.EventHandler(this.BasicParallelMenuItem_Click);
      // 
      // BasicCrosshatchMenuItem
      // 
      this.BasicCrosshatchMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("BasicCrosshatchMenuItem.Image")));
      this.BasicCrosshatchMenuItem.Name = "BasicCrosshatchMenuItem";
      this.BasicCrosshatchMenuItem.Size = new System.Drawing.Size(133, 22);
      this.BasicCrosshatchMenuItem.Tag = "7620";
      this.BasicCrosshatchMenuItem.Text = "Crosshatch";
      this.BasicCrosshatchMenuItem.Click += new System.EventHandler(this.BasicCrosshatchMenuItem_Click);
      // 
      // BasicTriangularMenuItem
      // 
      this.BasicTriangularMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("BasicTriangularMenuItem.Image")));
      this.BasicTriangularMenuItem.Name = "BasicTriangularMenuItem";
      this.BasicTriangularMenuItem.Size = new System.Drawing.Size(133, 22);
      this.BasicTriangularMenuItem.Tag = "7630";
      this.BasicTriangularMenuItem.Text = "Triangular";
      this.BasicTriangularMenuItem.Click += new System.EventHandler(this.BasicTriangularMenuItem_Click);
      // 
      // CustomMenuItem
      // 
      this.CustomMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("CustomMenuItem.Image")));
      this.CustomMenuItem.Name = "CustomMenuItem";
      this.CustomMenuItem.Size = new System.Drawing.Size(177, 22);
      this.CustomMenuItem.Tag = "7330";
      this.CustomMenuItem.Text = "Custom";
      this.CustomMenuItem.ToolTipText = "create a custom fill in VelvaNex custom editor";
      this.CustomMenuItem.Click += new System.EventHandler(this.CustomMenuItem_Click);
      // 
      // QuickFillMenuItem
      // 
      this.QuickFillMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("QuickFillMenuItem.Image")));
      this.QuickFillMenuItem.Name = "QuickFillMenuItem";
      this.QuickFillMenuItem.Size = new System.Drawing.Size(177, 22);
      this.QuickFillMenuItem.Tag = "7320";
      this.QuickFillMenuItem.Text = "QuickFill";
      this.QuickFillMenuItem.ToolTipText = "create from QuickFill template";
      this.QuickFillMenuItem.Click += new System.EventHandler(this.QuickFillMenuItem_Click);
      // 
      // TemplateMenuItem
      // 
      this.TemplateMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("TemplateMenuItem.Image")));
      this.TemplateMenuItem.Name = "TemplateMenuItem";
      this.TemplateMenuItem.Size = new System.Drawing.Size(177, 22);
      this.TemplateMenuItem.Tag = "7310";
      this.TemplateMenuItem.Text = "Templated";
      this.TemplateMenuItem.ToolTipText = "create from template drawn on Detail View";
      this.TemplateMenuItem.Click += new System.EventHandler(this.TemplateMenuItem_Click);
      // 
      // TemplateLinestylesMenuItem
      // 
      this.TemplateLinestylesMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("TemplateLinestylesMenuItem.Image")));
      this.TemplateLinestylesMenuItem.Name = "TemplateLinestylesMenuItem";
      this.TemplateLinestylesMenuItem.Size = new System.Drawing.Size(177, 22);
      this.TemplateLinestylesMenuItem.Tag = "7200";
      this.TemplateLinestylesMenuItem.Text = "Template Linestyles";
      this.TemplateLinestylesMenuItem.ToolTipText = "create the optional VelvaNex linestyles ";
      this.TemplateLinestylesMenuItem.Visible = false;
      this.TemplateLinestylesMenuItem.Click += new System.EventHandler(this.mnuLinestyles_Click);
      // 
      // SelectedMenuItem
      // 
      this.SelectedMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.EditMenuItem,
            this.CustomEditMenuItem,
            this.CombineMenuItem,
            this.DuplicateMenuItem,
            this.DeleteMenuItem});
      this.SelectedMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("SelectedMenuItem.Image")));
      this.SelectedMenuItem.Name = "SelectedMenuItem";
      this.SelectedMenuItem.Size = new System.Drawing.Size(28, 20);
      this.SelectedMenuItem.Tag = "1040";
      this.SelectedMenuItem.ToolTipText = "modify selected fills";
      // 
      // EditMenuItem
      // 
      this.EditMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("EditMenuItem.Image")));
      this.EditMenuItem.Name = "EditMenuItem";
      this.EditMenuItem.Size = new System.Drawing.Size(124, 22);
      this.EditMenuItem.Tag = "6110";
      this.EditMenuItem.Text = "Edit";
      this.EditMenuItem.ToolTipText = "modify fill";
      this.EditMenuItem.Click += new System.EventHandler(this.mnuEdit_Click);
      // 
      // CustomEditMenuItem
      // 
      this.CustomEditMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("CustomEditMenuItem.Image")));
      this.CustomEditMenuItem.Name = "CustomEditMenuItem";
      this.CustomEditMenuItem.Size = new System.Drawing.Size(124, 22);
      this.CustomEditMenuItem.Tag = "7330";
      this.CustomEditMenuItem.Text = "Custom";
      this.CustomEditMenuItem.ToolTipText = "modify fill in VelvaNex custom editor";
      this.CustomEditMenuItem.Visible = false;
      this.CustomEditMenuItem.Click += new System.EventHandler(this.mnuCustomEdit_Click);
      // 
      // CombineMenuItem
      // 
      this.CombineMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("CombineMenuItem.Image")));
      this.CombineMenuItem.Name = "CombineMenuItem";
      this.CombineMenuItem.Size = new System.Drawing.Size(124, 22);
      this.CombineMenuItem.Tag = "6120";
      this.CombineMenuItem.Text = "Combine";
      this.CombineMenuItem.ToolTipText = "combine selected fills";
      this.CombineMenuItem.Click += new System.EventHandler(this.mnuCombine_Click);
      // 
      // DuplicateMenuItem
      // 
      this.DuplicateMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("DuplicateMenuItem.Image")));
      this.DuplicateMenuItem.Name = "DuplicateMenuItem";
      this.DuplicateMenuItem.Size = new System.Drawing.Size(124, 22);
      this.DuplicateMenuItem.Tag = "6130";
      this.DuplicateMenuItem.Text = "Duplicate";
      this.DuplicateMenuItem.ToolTipText = "create duplicates of selected fills";
      this.DuplicateMenuItem.Click += new System.EventHandler(this.mnuDuplicate_Click);
      // 
      // DeleteMenuItem
      // 
      this.DeleteMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("DeleteMenuItem.Image")));
      this.DeleteMenuItem.Name = "DeleteMenuItem";
      this.DeleteMenuItem.Size = new System.Drawing.Size(124, 22);
      this.DeleteMenuItem.Tag = "6140";
      this.DeleteMenuItem.Text = "Delete";
      this.DeleteMenuItem.ToolTipText = "delete selected fills";
      this.DeleteMenuItem.Click += new System.EventHandler(this.mnuDelete_Click);
      // 
      // ImportMenuItem
      // 
      this.ImportMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.importFileToolStripMenuItem,
            this.importClipboardToolStripMenuItem});
      this.ImportMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("ImportMenuItem.Image")));
      this.ImportMenuItem.Name = "ImportMenuItem";
      this.ImportMenuItem.Size = new System.Drawing.Size(28, 20);
      this.ImportMenuItem.Tag = "8000";
      this.ImportMenuItem.ToolTipText = "import text-based fills";
      // 
      // importFileToolStripMenuItem
      // 
      this.importFileToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("importFileToolStripMenuItem.Image")));
      this.importFileToolStripMenuItem.Name = "importFileToolStripMenuItem";
      this.importFileToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
      this.importFileToolStripMenuItem.Tag = "8010";
      this.importFileToolStripMenuItem.Text = "Import .PAT file";
      this.importFileToolStripMenuItem.ToolTipText = "Import fills from external text file";
      this.importFileToolStripMenuItem.Click += new System.EventHandler(this.mnuImportFile_Click);
      // 
      // importClipboardToolStripMenuItem
      // 
      this.importClipboardToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("importClipboardToolStripMenuItem.Image")));
      this.importClipboardToolStripMenuItem.Name = "importClipboardToolStripMenuItem";
      this.importClipboardToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
      this.importClipboardToolStripMenuItem.Tag = "8020";
      this.importClipboardToolStripMenuItem.Text = "Paste Clipboard";
      this.importClipboardToolStripMenuItem.ToolTipText = "paste fills from Windows Clipboard";
      this.importClipboardToolStripMenuItem.Click += new System.EventHandler(this.mnuImportClipboard_Click);
      // 
      // ExportMenuItem
      // 
      this.ExportMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exportToFileToolStripMenuItem,
            this.copyToClipboardToolStripMenuItem});
      this.ExportMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("ExportMenuItem.Image")));
      this.ExportMenuItem.Name = "ExportMenuItem";
      this.ExportMenuItem.Size = new System.Drawing.Size(28, 20);
      this.ExportMenuItem.Tag = "8900";
      this.ExportMenuItem.ToolTipText = "export selected fills";
      // 
      // exportToFileToolStripMenuItem
      // 
      this.exportToFileToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("exportToFileToolStripMenuItem.Image")));
      this.exportToFileToolStripMenuItem.Name = "exportToFileToolStripMenuItem";
      this.exportToFileToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
      this.exportToFileToolStripMenuItem.Tag = "8910";
      this.exportToFileToolStripMenuItem.Text = "Export .PAT file";
      this.exportToFileToolStripMenuItem.ToolTipText = "export selected fills to .PAT file ";
      this.exportToFileToolStripMenuItem.Click += new System.EventHandler(this.mnuExportFile_Click);
      // 
      // copyToClipboardToolStripMenuItem
      // 
      this.copyToClipboardToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("copyToClipboardToolStripMenuItem.Image")));
      this.copyToClipboardToolStripMenuItem.Name = "copyToClipboardToolStripMenuItem";
      this.copyToClipboardToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
      this.copyToClipboardToolStripMenuItem.Tag = "8920";
      this.copyToClipboardToolStripMenuItem.Text = "Copy to Clipboard";
      this.copyToClipboardToolStripMenuItem.ToolTipText = "copy selected fills to Windows Clipboard ";
      this.copyToClipboardToolStripMenuItem.Click += new System.EventHandler(this.mnuExportClipboard_Click);
      // 
      // PurgeMenuItem
      // 
      this.PurgeMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("PurgeMenuItem.Image")));
      this.PurgeMenuItem.Name = "PurgeMenuItem";
      this.PurgeMenuItem.Size = new System.Drawing.Size(28, 20);
      this.PurgeMenuItem.Tag = "7900";
      this.PurgeMenuItem.ToolTipText = "list unused fills with option to to purge ";
      this.PurgeMenuItem.Click += new System.EventHandler(this.mnuPurge_Click);
      // 
      // SetDrafting
      // 
      this.SetDrafting.Image = ((System.Drawing.Image)(resources.GetObject("SetDrafting.Image")));
      this.SetDrafting.Name = "SetDrafting";
      this.SetDrafting.Size = new System.Drawing.Size(28, 20);
      this.SetDrafting.Tag = "6210";
      this.SetDrafting.ToolTipText = "default fill Type is DRAFTING, click to change";
      this.SetDrafting.Click += new System.EventHandler(this.SetDrafting_Click);
      // 
      // SetModel
      // 
      this.SetModel.Image = ((System.Drawing.Image)(resources.GetObject("SetModel.Image")));
      this.SetModel.Name = "SetModel";
      this.SetModel.Size = new System.Drawing.Size(28, 20);
      this.SetModel.Tag = "6210";
      this.SetModel.ToolTipText = "default fill Type is MODEL, click to change";
      this.SetModel.Visible = false;
      this.SetModel.Click += new System.EventHandler(this.SetModel_Click);
      // 
      // SetOTV
      // 
      this.SetOTV.Image = ((System.Drawing.Image)(resources.GetObject("SetOTV.Image")));
      this.SetOTV.Name = "SetOTV";
      this.SetOTV.Size = new System.Drawing.Size(28, 20);
      this.SetOTV.Tag = "6220";
      this.SetOTV.ToolTipText = "default draft fill orientation is Orient To View, click to change";
      this.SetOTV.Click += new System.EventHandler(this.SetOTV_Click);
      // 
      // SetOKR
      // 
      this.SetOKR.Image = ((System.Drawing.Image)(resources.GetObject("SetOKR.Image")));
      this.SetOKR.Name = "SetOKR";
      this.SetOKR.Size = new System.Drawing.Size(28, 20);
      this.SetOKR.Tag = "6220";
      this.SetOKR.ToolTipText = "default draft fill orientation is Keep Readable, click to change";
      this.SetOKR.Visible = false;
      this.SetOKR.Click += new System.EventHandler(this.SetOKR_Click);
      // 
      // SetAWE
      // 
      this.SetAWE.Image = ((System.Drawing.Image)(resources.GetObject("SetAWE.Image")));
      this.SetAWE.Name = "SetAWE";
      this.SetAWE.Size = new System.Drawing.Size(28, 20);
      this.SetAWE.Tag = "6220";
      this.SetAWE.ToolTipText = "default draft fill orientation is Align with Element, click to change";
      this.SetAWE.Visible = false;
      this.SetAWE.Click += new System.EventHandler(this.SetAWE_Click);
      // 
      // SetMetric
      // 
      this.SetMetric.Image = ((System.Drawing.Image)(resources.GetObject("SetMetric.Image")));
      this.SetMetric.Name = "SetMetric";
      this.SetMetric.Size = new System.Drawing.Size(28, 20);
      this.SetMetric.Tag = "6230";
      this.SetMetric.ToolTipText = "Default external fill unit is MM, click to change";
      this.SetMetric.Visible = false;
      this.SetMetric.Click += new System.EventHandler(this.SetMetric_Click);
      // 
      // SetInches
      // 
      this.SetInches.Image = ((System.Drawing.Image)(resources.GetObject("SetInches.Image")));
      this.SetInches.Name = "SetInches";
      this.SetInches.Size = new System.Drawing.Size(28, 20);
      this.SetInches.Tag = "6230";
      this.SetInches.ToolTipText = "Default external fill unit is INCH, click to change";
      this.SetInches.Click += new System.EventHandler(this.SetInches_Click);
      // 
      // SettingsMenuItem1
      // 
      this.SettingsMenuItem1.Image = ((System.Drawing.Image)(resources.GetObject("SettingsMenuItem1.Image")));
      this.SettingsMenuItem1.Name = "SettingsMenuItem1";
      this.SettingsMenuItem1.Size = new System.Drawing.Size(28, 20);
      this.SettingsMenuItem1.Tag = "7100";
      this.SettingsMenuItem1.ToolTipText = "adjust settings";
      this.SettingsMenuItem1.Click += new System.EventHandler(this.mnuSettings_Click);
      // 
      // ToolTipsMenuItem1
      // 
      this.ToolTipsMenuItem1.Checked = true;
      this.ToolTipsMenuItem1.CheckOnClick = true;
      this.ToolTipsMenuItem1.CheckState = System.Windows.Forms.CheckState.Checked;
      this.ToolTipsMenuItem1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.ToolTipsMenuItem1.Image = ((System.Drawing.Image)(resources.GetObject("ToolTipsMenuItem1.Image")));
      this.ToolTipsMenuItem1.Name = "ToolTipsMenuItem1";
      this.ToolTipsMenuItem1.Size = new System.Drawing.Size(28, 20);
      this.ToolTipsMenuItem1.Tag = "1058";
      this.ToolTipsMenuItem1.ToolTipText = "toggle tooltip display";
      this.ToolTipsMenuItem1.Click += new System.EventHandler(this.ToolTipsMenuItem1_Click);
      this.ToolTipsMenuItem1.MouseEnter += new System.EventHandler(this.ToolTipsMenuItem1_MouseEnter);
      this.ToolTipsMenuItem1.MouseLeave += new System.EventHandler(this.ToolTipsMenuItem1_MouseLeave);
      this.ToolTipsMenuItem1.MouseHover += new System.EventHandler(this.ToolTipsMenuItem1_MouseHover);
      // 
      // HelpMenuItem
      // 
      this.HelpMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ContentsMenuItem,
            this.TutorialMenuItem,
            this.WebsiteMenuItem,
            this.AboutMenuItem,
            this.privacyMenuItem});
      this.HelpMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("HelpMenuItem.Image")));
      this.HelpMenuItem.Name = "HelpMenuItem";
      this.HelpMenuItem.Size = new System.Drawing.Size(28, 20);
      this.HelpMenuItem.Tag = "9000";
      this.HelpMenuItem.ToolTipText = "additional resources";
      // 
      // ContentsMenuItem
      // 
      this.ContentsMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("ContentsMenuItem.Image")));
      this.ContentsMenuItem.Name = "ContentsMenuItem";
      this.ContentsMenuItem.Size = new System.Drawing.Size(139, 22);
      this.ContentsMenuItem.Tag = "9000";
      this.ContentsMenuItem.Text = "Help";
      this.ContentsMenuItem.ToolTipText = "VelvaNex Help";
      this.ContentsMenuItem.Click += new System.EventHandler(this.ContentsMenuItem_Click);
      // 
      // TutorialMenuItem
      // 
      this.TutorialMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("TutorialMenuItem.Image")));
      this.TutorialMenuItem.Name = "TutorialMenuItem";
      this.TutorialMenuItem.Size = new System.Drawing.Size(139, 22);
      this.TutorialMenuItem.Tag = "8100";
      this.TutorialMenuItem.Text = "Tutorial";
      this.TutorialMenuItem.ToolTipText = "download a tutorial project";
      this.TutorialMenuItem.Click += new System.EventHandler(this.TutorialMenuItem_Click);
      // 
      // WebsiteMenuItem
      // 
      this.WebsiteMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("WebsiteMenuItem.Image")));
      this.WebsiteMenuItem.Name = "WebsiteMenuItem";
      this.WebsiteMenuItem.Size = new System.Drawing.Size(139, 22);
      this.WebsiteMenuItem.Tag = "9200";
      this.WebsiteMenuItem.Text = "Website";
      this.WebsiteMenuItem.ToolTipText = "visit VelvaNex Website";
      this.WebsiteMenuItem.Click += new System.EventHandler(this.WebsiteMenuItem_Click);
      // 
      // AboutMenuItem
      // 
      this.AboutMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("AboutMenuItem.Image")));
      this.AboutMenuItem.Name = "AboutMenuItem";
      this.AboutMenuItem.Size = new System.Drawing.Size(139, 22);
      this.AboutMenuItem.Tag = "9300";
      this.AboutMenuItem.Text = "About";
      this.AboutMenuItem.ToolTipText = "about this Add-In";
      this.AboutMenuItem.Click += new System.EventHandler(this.AboutMenuItem_Click);
      // 
      // privacyMenuItem
      // 
      this.privacyMenuItem.Image = global::SOLLELIX.Properties.Resources.Privacy;
      this.privacyMenuItem.Name = "privacyMenuItem";
      this.privacyMenuItem.Size = new System.Drawing.Size(139, 22);
      this.privacyMenuItem.Text = "Your Privacy";
      this.privacyMenuItem.Click += new System.EventHandler(this.privacyMenuItem_Click);
      // 
      // stsBottom
      // 
      this.stsBottom.BackColor = System.Drawing.Color.Gold;
      this.stsBottom.Dock = System.Windows.Forms.DockStyle.Fill;
      this.stsBottom.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tslProject,
            this.tslFiltered,
            this.tslDisabled,
            this.tslSelected,
            this.tslUsed,
            this.tslUnused});
      this.stsBottom.Location = new System.Drawing.Point(100, 0);
      this.stsBottom.Name = "stsBottom";
      this.helpProvider1.SetShowHelp(this.stsBottom, true);
      this.stsBottom.ShowItemToolTips = true;
      this.stsBottom.Size = new System.Drawing.Size(636, 25);
      this.stsBottom.TabIndex = 2;
      this.stsBottom.Tag = "2100";
      this.stsBottom.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.VelvaNexForm_HelpRequested);
      // 
      // tslProject
      // 
      this.tslProject.BackColor = System.Drawing.Color.Gold;
      this.tslProject.ForeColor = System.Drawing.Color.Black;
      this.tslProject.Margin = new System.Windows.Forms.Padding(0);
      this.tslProject.Name = "tslProject";
      this.tslProject.Size = new System.Drawing.Size(31, 25);
      this.tslProject.Tag = "2100";
      this.tslProject.Text = "nnn ";
      this.tslProject.ToolTipText = "fills in project";
      // 
      // tslFiltered
      // 
      this.tslFiltered.BackColor = System.Drawing.Color.LightGreen;
      this.tslFiltered.Margin = new System.Windows.Forms.Padding(0);
      this.tslFiltered.Name = "tslFiltered";
      this.tslFiltered.Size = new System.Drawing.Size(31, 25);
      this.tslFiltered.Tag = "2100";
      this.tslFiltered.Text = "nnn ";
      this.tslFiltered.ToolTipText = "fills filtered from project";
      // 
      // tslDisabled
      // 
      this.tslDisabled.BackColor = System.Drawing.Color.LightSalmon;
      this.tslDisabled.Margin = new System.Windows.Forms.Padding(0);
      this.tslDisabled.Name = "tslDisabled";
      this.tslDisabled.Size = new System.Drawing.Size(70, 25);
      this.tslDisabled.Tag = "2100";
      this.tslDisabled.Text = "Suppressed ";
      this.tslDisabled.ToolTipText = "fills with names of > 5 characters are blocked by Trial";
      this.tslDisabled.Visible = false;
      // 
      // tslSelected
      // 
      this.tslSelected.BackColor = System.Drawing.SystemColors.Highlight;
      this.tslSelected.ForeColor = System.Drawing.SystemColors.HighlightText;
      this.tslSelected.Margin = new System.Windows.Forms.Padding(0);
      this.tslSelected.Name = "tslSelected";
      this.tslSelected.Size = new System.Drawing.Size(31, 25);
      this.tslSelected.Tag = "2100";
      this.tslSelected.Text = "nnn ";
      this.tslSelected.ToolTipText = "filtered fills selected";
      // 
      // tslUsed
      // 
      this.tslUsed.BackColor = System.Drawing.Color.PowderBlue;
      this.tslUsed.Margin = new System.Windows.Forms.Padding(0);
      this.tslUsed.Name = "tslUsed";
      this.tslUsed.Size = new System.Drawing.Size(31, 25);
      this.tslUsed.Tag = "2100";
      this.tslUsed.Text = "nnn ";
      this.tslUsed.ToolTipText = "filtered fills in use";
      // 
      // tslUnused
      // 
      this.tslUnused.BackColor = System.Drawing.SystemColors.Window;
      this.tslUnused.Margin = new System.Windows.Forms.Padding(0);
      this.tslUnused.Name = "tslUnused";
      this.tslUnused.Size = new System.Drawing.Size(31, 25);
      this.tslUnused.Tag = "2100";
      this.tslUnused.Text = "nnn ";
      this.tslUnused.ToolTipText = "filtered fills unused ";
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.stsBottom);
      this.panel1.Controls.Add(this.panel3);
      this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.panel1.Location = new System.Drawing.Point(0, 561);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(736, 25);
      this.panel1.TabIndex = 4;
      this.panel1.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.VelvaNexForm_HelpRequested);
      // 
      // panel3
      // 
      this.panel3.Controls.Add(this.txtMaxSwatch);
      this.panel3.Controls.Add(this.lblSwatchLimit);
      this.panel3.Dock = System.Windows.Forms.DockStyle.Left;
      this.panel3.Location = new System.Drawing.Point(0, 0);
      this.panel3.Name = "panel3";
      this.panel3.Size = new System.Drawing.Size(100, 25);
      this.panel3.TabIndex = 4;
      this.panel3.Tag = "2110";
      this.panel3.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.VelvaNexForm_HelpRequested);
      // 
      // VelvaNexForm
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.BackColor = System.Drawing.Color.LightYellow;
      this.ClientSize = new System.Drawing.Size(736, 586);
      this.Controls.Add(this.panel1);
      this.Controls.Add(this.dgvAllPat);
      this.Controls.Add(this.pnlTopBar);
      this.DoubleBuffered = true;
      this.HelpButton = true;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.KeyPreview = true;
      this.Location = new System.Drawing.Point(200, 200);
      this.MainMenuStrip = this.menuStrip1;
      this.MaximizeBox = false;
      this.MaximumSize = new System.Drawing.Size(1000, 1000);
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size(450, 300);
      this.Name = "VelvaNexForm";
      this.ShowInTaskbar = false;
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Tag = "1001";
      this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.VelvaNexForm_HelpButtonClicked);
      this.Activated += new System.EventHandler(this.VelvaNexForm_Activated);
      this.Deactivate += new System.EventHandler(this.VelvaNexForm_Deactivate);
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.VelvaNexForm_FormClosing);
      this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.VelvaNexForm_FormClosed);
      this.Load += new System.EventHandler(this.VelvaNexForm_Load);
      this.VisibleChanged += new System.EventHandler(this.VelvaNexForm_VisibleChanged);
      this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.VelvaNexForm_HelpRequested);
      this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.VelvaNexForm_KeyDown);
      this.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.VelvaNexForm_PreviewKeyDown);
      this.Resize += new System.EventHandler(this.VelvaNexForm_Resize);
      ((System.ComponentModel.ISupportInitialize)(this.dgvAllPat)).EndInit();
      this.popCtxMnu.ResumeLayout(false);
      this.pnlMask.ResumeLayout(false);
      this.pnlCmbMask.ResumeLayout(false);
      this.pnlLblMask.ResumeLayout(false);
      this.pnlTopBar.ResumeLayout(false);
      this.pnlMenu.ResumeLayout(false);
      this.pnlMenu.PerformLayout();
      this.menuStrip1.ResumeLayout(false);
      this.menuStrip1.PerformLayout();
      this.stsBottom.ResumeLayout(false);
      this.stsBottom.PerformLayout();
      this.panel1.ResumeLayout(false);
      this.panel1.PerformLayout();
      this.panel3.ResumeLayout(false);
      this.panel3.PerformLayout();
      this.ResumeLayout(false);

    }

    #endregion

    internal System.Windows.Forms.DataGridView dgvAllPat;
    internal System.Windows.Forms.ImageList imgSwatch;
    private System.Windows.Forms.ComboBox cmbMask;
    private System.Windows.Forms.Timer selTimer;
    private System.Windows.Forms.Label lblMask;
    private System.Windows.Forms.Panel pnlMask;
    private System.Windows.Forms.ContextMenuStrip popCtxMnu;
    private System.Windows.Forms.ToolStripMenuItem popDelete;
    private System.Windows.Forms.ToolStripMenuItem popDuplicate;
    private System.Windows.Forms.ToolStripMenuItem popExport;
    private System.Windows.Forms.ToolStripMenuItem popExportFile;
    private System.Windows.Forms.ToolStripMenuItem popExportClipboard;
    private System.Windows.Forms.Panel pnlTopBar;
    private System.Windows.Forms.MenuStrip menuStrip1;
    private System.Windows.Forms.ToolStripMenuItem NewMenuItem;
    private System.Windows.Forms.ToolStripMenuItem PlainMenuItem;
    private System.Windows.Forms.ToolStripMenuItem SelectedMenuItem;
    private System.Windows.Forms.ToolStripMenuItem CustomMenuItem;
    private System.Windows.Forms.ToolStripMenuItem EditMenuItem;
    private System.Windows.Forms.ToolStripMenuItem CombineMenuItem;
    private System.Windows.Forms.ToolStripMenuItem DuplicateMenuItem;
    private System.Windows.Forms.ToolStripMenuItem DeleteMenuItem;
    private System.Windows.Forms.ToolStripMenuItem PurgeMenuItem;
    private System.Windows.Forms.ToolStripMenuItem HelpMenuItem;
    private System.Windows.Forms.ToolStripMenuItem ContentsMenuItem;
    private System.Windows.Forms.ToolStripMenuItem TutorialMenuItem;
    private System.Windows.Forms.ToolStripMenuItem WebsiteMenuItem;
    private System.Windows.Forms.ToolStripMenuItem AboutMenuItem;
    private System.Windows.Forms.Panel pnlLblMask;
    private System.Windows.Forms.Panel pnlMenu;
    private System.Windows.Forms.Panel pnlCmbMask;
    internal System.Windows.Forms.ImageList imgIcons;
    private System.Windows.Forms.StatusStrip stsBottom;
    internal System.Windows.Forms.ToolStripStatusLabel tslProject;
    internal System.Windows.Forms.ToolStripStatusLabel tslUsed;
    internal System.Windows.Forms.ToolStripStatusLabel tslUnused;
    internal System.Windows.Forms.ToolStripStatusLabel tslSelected;
    internal System.Windows.Forms.ToolStripStatusLabel tslDisabled;
    internal System.Windows.Forms.ToolStripStatusLabel tslFiltered;
    private System.Windows.Forms.ToolStripMenuItem popCombine;
    private System.Windows.Forms.ToolStripMenuItem popEdit;
    private System.Windows.Forms.ToolStripMenuItem popCustomEdit;
    private System.Windows.Forms.ToolStripMenuItem CustomEditMenuItem;
    private System.Windows.Forms.ToolStripMenuItem TemplateMenuItem;
    private System.Windows.Forms.ToolStripMenuItem ToolTipsMenuItem1;
    private System.Windows.Forms.ToolStripMenuItem SettingsMenuItem1;
    private System.Windows.Forms.ToolStripMenuItem ImportMenuItem;
    private System.Windows.Forms.ToolStripMenuItem ExportMenuItem;
    private System.Windows.Forms.ToolStripMenuItem importFileToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem importClipboardToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem exportToFileToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem copyToClipboardToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem TemplateLinestylesMenuItem;
    private System.Windows.Forms.ToolStripMenuItem BasicParallelMenuItem;
    private System.Windows.Forms.ToolStripMenuItem BasicCrosshatchMenuItem;
    private System.Windows.Forms.ToolStripMenuItem BasicTriangularMenuItem;
    private System.Windows.Forms.ToolStripMenuItem QuickFillMenuItem;
    internal System.Windows.Forms.ToolStripMenuItem SetDrafting;
    internal System.Windows.Forms.ToolStripMenuItem SetModel;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Panel panel3;
    internal System.Windows.Forms.TextBox txtMaxSwatch;
    internal System.Windows.Forms.Label lblSwatchLimit;
    internal System.Windows.Forms.ToolStripMenuItem SetInches;
    internal System.Windows.Forms.ToolStripMenuItem SetMetric;
    internal System.Windows.Forms.ToolStripMenuItem SetOTV;
    internal System.Windows.Forms.ToolStripMenuItem SetOKR;
    internal System.Windows.Forms.ToolStripMenuItem SetAWE;
    private System.Windows.Forms.HelpProvider helpProvider1;
    private System.Windows.Forms.DataGridViewTextBoxColumn PatOrder;
    private System.Windows.Forms.DataGridViewTextBoxColumn PatSwatch;
    private System.Windows.Forms.DataGridViewTextBoxColumn PatName;
    private System.Windows.Forms.DataGridViewComboBoxColumn PatType;
    private System.Windows.Forms.DataGridViewTextBoxColumn PatGrids;
    private System.Windows.Forms.DataGridViewTextBoxColumn Style;
    private System.Windows.Forms.DataGridViewCheckBoxColumn Picked;
    private System.Windows.Forms.DataGridViewTextBoxColumn PatUsed;
    private System.Windows.Forms.ToolStripMenuItem privacyMenuItem;
  }
}
