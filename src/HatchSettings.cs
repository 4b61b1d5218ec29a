/*
 * Keeps the add-in's user settings as strings in the current user's registry and edits some of
 * them in a modal dialog. GetSettings runs first: it parses each stored string into an App static,
 * with a default for a missing or unreadable value, and computes the display scale that every form
 * uses to resize itself. The dialog then shows the live App values for the name lists and the
 * stored registry values for the ribbon. btnOk writes both groups back but changes App only for
 * the name lists. Integers go through the invariant culture and booleans as True/False, so a write
 * and a read give the same value.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Microsoft.Win32;

namespace SOLLELIX
{
	/// <summary>
	/// The settings dialog (name dropdown content, history depth, ribbon tab/panel and fold) and the
	/// registry helpers every part of the add-in uses. All values are REG_SZ strings under
	/// HKCU\App.SKCU.
	/// </summary>
	internal class HatchSettings : Form
	{
		#region Defaults
		// No stored curve quality yet: the middle of the 1..20 range that SetCurveQuality allows.
		// 1 is Revit's own tessellation; ScaleTessellate backs off towards 1 anyway wherever a
		// stroke would fall under 1/32 inch, so a middle value costs little.
		internal const double DefaultCurveQuality = 10;
		// No stored swatch limit yet: a fill with more grids is shown as a ">N grids" placeholder.
		// Ordinary fills have far fewer grids and are all drawn; a 100x75 thumbnail of a heavier
		// fill is mostly noise and slows every refresh of the list.
		internal const int DefaultMaxSwatchGrids = 200;
		internal const int SwatchGridsMin = 10;
		internal const int SwatchGridsMax = 10000;
		// GroomHistory needs at least 1; the dialog offers up to this many.
		internal const int MaxHistoryNamesDepth = 50;
		/// <summary>
		/// Used by GetSettings when the stored history holds no name.
		/// </summary>
		internal const string DefaultFillName = "VelvaNex Fill";
		/// <summary>
		/// Used when no tab is stored, and also as the first entry of the tab dropdown.
		/// </summary>
		internal const string DefaultRibbonTab = "Add-Ins";
		internal const string DefaultRibbonPanel = "VelvaNex Trial";
		#endregion

		#region Registry
		/// <summary>
		/// Writes HKCU\App.SKCU\name.
		/// </summary>
		internal static void PutKey(string name, string value)
		{
			PutUserRegKey(App.SKCU, name, value);
		}

		/// <summary>
		/// Writes HKCU\subKey\name, creating the key if needed.
		/// </summary>
		internal static void PutUserRegKey(string subKey, string name, string value)
		{
			// CreateSubKey opens the key if it exists and otherwise creates it, with any missing
			// parents; the using block closes the handle even if SetValue throws.
			using (RegistryKey rk = Registry.CurrentUser.CreateSubKey(subKey))
			{
				rk.SetValue(name, value, RegistryValueKind.String);
			}
		}

		/// <summary>
		/// Reads HKCU\App.SKCU\name, or returns dflt when the key or value is missing.
		/// </summary>
		internal static string DefaultGetRegKey(string name, string dflt)
		{
			// OpenSubKey gives null for a missing key and GetValue gives null for a missing value,
			// so both fall to dflt; a value of another registry kind is turned to text by
			// ToString.
			using (RegistryKey rk = Registry.CurrentUser.OpenSubKey(App.SKCU))
			{
				object o = (rk == null) ? null : rk.GetValue(name);
				return (o == null) ? dflt : o.ToString();
			}
		}

		/// <summary>
		/// The typed readers all call DefaultGetRegKey with "" as the default, so a missing value
		/// and one that does not parse both give dflt.
		/// </summary>
		private static double GetRegDouble(string name, double dflt)
		{
			double d;
			// Stored with double.ToString(), so it is read back in the culture it was written in.
			return double.TryParse(DefaultGetRegKey(name, ""), out d) ? d : dflt;
		}

		private static int GetRegInt(string name, int dflt)
		{
			int i;
			// Parsed in the invariant culture to match btnOk, which writes HistoryNamesDepth with
			// ToString(InvariantCulture); "12" gives 12, while "12.0" or "" give dflt.
			return int.TryParse(DefaultGetRegKey(name, ""), NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? i : dflt;
		}

		private static bool GetRegBool(string name, bool dflt)
		{
			bool b;
			// bool.TryParse accepts the "True"/"False" that bool.ToString() writes, in any letter
			// case.
			return bool.TryParse(DefaultGetRegKey(name, ""), out b) ? b : dflt;
		}

		private static string GetRegString(string name, string dflt)
		{
			// A value of only spaces counts as missing: a panel stored as "  " reads back as
			// DefaultRibbonPanel.
			string s = DefaultGetRegKey(name, "").Trim();
			return (s == "") ? dflt : s;
		}

		/// <summary>
		/// Reads the stored settings into the App statics. It only reads: it touches neither the
		/// ribbon nor the form, so it can run before either exists.
		/// </summary>
		internal static void GetSettings()
		{
			App.defTarget = App.String2Target(DefaultGetRegKey("FillType", "Drafting"));
			App.fillUnits = DefaultGetRegKey("FillUnits", "INCH");
			// True only for the exact text "MM"; "mm" or "INCH" give false.
			App.isMetric = App.fillUnits == "MM";
			App.defHostOrientation = App.String2HostOrientation(DefaultGetRegKey("FillOrientation", "Orient To View"));
			App.CurveQuality = GetRegDouble("CurveQuality", DefaultCurveQuality);
			App.MaxSwatchGrids = GetRegInt("MaxSwatchGrids", DefaultMaxSwatchGrids);
			App.fillNameMask = DefaultGetRegKey("FillNameMask", "");
			App.fillNameMasks = DefaultGetRegKey("FillNameMasks", "");
			App.RibbonTab = GetRegString("RibbonTab", DefaultRibbonTab);
			App.RibbonPanel = GetRegString("RibbonPanel", DefaultRibbonPanel);
			App.UseTabSlideOut = GetRegBool("UseTabSlideOut", false);
			App.ShowHistoryNames = GetRegBool("ShowHistoryNames", true);
			App.ShowFillNames = GetRegBool("ShowFillNames", true);
			App.ShowDVNames = GetRegBool("ShowDVNames", true);
			App.HistoryNamesDepth = GetRegInt("HistoryNamesDepth", 10);
			// The default name is kept once chosen; otherwise the most recent history name is used.
			if (string.IsNullOrEmpty(App.defFillName))
			{
				// Split on "" gives one empty element, so history[0] always exists: "Brick,Tile"
				// gives "Brick", and no stored history gives DefaultFillName.
				string[] history = DefaultGetRegKey("HistoryNames", "").Split(',');
				App.defFillName = (history[0] != "") ? history[0] : DefaultFillName;
			}
			if (App.PatSaveFilterIndex < 1) App.PatSaveFilterIndex = 1;
			// Forms use AutoScaleMode.None and scale themselves by fDisplayScale: screen DPI / 96.
			using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
			{
				App.fDisplayScale = g.DpiX / 96f;
			}
			App.iDisplayScale = (int)Math.Round(App.fDisplayScale * 100f);
			App.sDisplayScale = App.iDisplayScale.ToString(CultureInfo.InvariantCulture) + "%";
		}
		#endregion

		#region Form
		internal HatchSettings()
		{
			InitializeComponent();
			// This must follow InitializeComponent so that it scales the layout the designer built
			// at 96 DPI.
			this.Scale(new SizeF(App.fDisplayScale, App.fDisplayScale)); // DPI scaling
			// The name list settings are live in App. The ribbon ones are read from the registry,
			// since App keeps the values the ribbon was built with until the next start.
			chkHistoryNames.Checked = App.ShowHistoryNames;
			chkFillNames.Checked = App.ShowFillNames;
			chkDVNames.Checked = App.ShowDVNames;
			// NumericUpDown throws ArgumentOutOfRangeException for a value outside its range of 1
			// to MaxHistoryNamesDepth, so App.HistoryNamesDepth must be in that range when the
			// dialog opens.
			nudHistoryDepth.Value = App.HistoryNamesDepth;
			// The combo keeps the default editable DropDown style, so the stored text may name a
			// tab that is neither of these two items.
			cmbRibbonTab.Items.Add(DefaultRibbonTab);
			cmbRibbonTab.Items.Add("Analyze");
			cmbRibbonTab.Text = GetRegString("RibbonTab", DefaultRibbonTab);
			txtRibbonPanel.Text = GetRegString("RibbonPanel", DefaultRibbonPanel);
			chkFold.Checked = GetRegBool("UseTabSlideOut", false);
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			// The name list settings apply at once; the ribbon ones at the next start of Revit.
			App.ShowHistoryNames = chkHistoryNames.Checked;
			App.ShowFillNames = chkFillNames.Checked;
			App.ShowDVNames = chkDVNames.Checked;
			App.HistoryNamesDepth = (int)nudHistoryDepth.Value;
			PutKey("ShowHistoryNames", App.ShowHistoryNames.ToString());
			PutKey("ShowFillNames", App.ShowFillNames.ToString());
			PutKey("ShowDVNames", App.ShowDVNames.ToString());
			PutKey("HistoryNamesDepth", App.HistoryNamesDepth.ToString(CultureInfo.InvariantCulture));
			// Trimmed text is stored even when it is empty. GetRegString treats "" as unset, so a
			// blank tab or panel falls back to its default at the next read.
			PutKey("RibbonTab", cmbRibbonTab.Text.Trim());
			PutKey("RibbonPanel", txtRibbonPanel.Text.Trim());
			PutKey("UseTabSlideOut", chkFold.Checked.ToString());
			this.DialogResult = DialogResult.OK;
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}

		private void HatchSettings_HelpRequested(object sender, HelpEventArgs hlpevent)
		{
			// Every control has Tag "7100", the settings topic.
			string s = (string)((Control)sender).Tag;
			if (!string.IsNullOrEmpty(App.HelpLocation) && !string.IsNullOrEmpty(s))
				Help.ShowHelp(this, App.HelpLocation, HelpNavigator.TopicId, s);
			// Without this, WinForms passes the request on to the parent control, which would open
			// help a second time.
			hlpevent.Handled = true;
		}
		#endregion

		#region Designer
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Lays out the controls at 96 DPI; the constructor scales the result. The interactive
		/// controls and the form all share HatchSettings_HelpRequested.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.ttpSettings = new System.Windows.Forms.ToolTip(this.components);
			this.grpNames = new System.Windows.Forms.GroupBox();
			this.chkHistoryNames = new System.Windows.Forms.CheckBox();
			this.chkFillNames = new System.Windows.Forms.CheckBox();
			this.chkDVNames = new System.Windows.Forms.CheckBox();
			this.lblHistoryDepth = new System.Windows.Forms.Label();
			this.nudHistoryDepth = new System.Windows.Forms.NumericUpDown();
			this.grpRibbon = new System.Windows.Forms.GroupBox();
			this.lblRibbonTab = new System.Windows.Forms.Label();
			this.cmbRibbonTab = new System.Windows.Forms.ComboBox();
			this.lblRibbonPanel = new System.Windows.Forms.Label();
			this.txtRibbonPanel = new System.Windows.Forms.TextBox();
			this.chkFold = new System.Windows.Forms.CheckBox();
			this.lblRestart = new System.Windows.Forms.Label();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.grpNames.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudHistoryDepth)).BeginInit();
			this.grpRibbon.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpNames
			// 
			this.grpNames.Controls.Add(this.chkHistoryNames);
			this.grpNames.Controls.Add(this.chkFillNames);
			this.grpNames.Controls.Add(this.chkDVNames);
			this.grpNames.Controls.Add(this.lblHistoryDepth);
			this.grpNames.Controls.Add(this.nudHistoryDepth);
			this.grpNames.Location = new System.Drawing.Point(12, 12);
			this.grpNames.Name = "grpNames";
			this.grpNames.Size = new System.Drawing.Size(336, 124);
			this.grpNames.TabIndex = 0;
			this.grpNames.TabStop = false;
			this.grpNames.Tag = "7100";
			this.grpNames.Text = "Fill name dropdown lists";
			this.grpNames.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.HatchSettings_HelpRequested);
			// 
			// chkHistoryNames
			// 
			this.chkHistoryNames.Location = new System.Drawing.Point(12, 20);
			this.chkHistoryNames.Name = "chkHistoryNames";
			this.chkHistoryNames.Size = new System.Drawing.Size(200, 22);
			this.chkHistoryNames.TabIndex = 0;
			this.chkHistoryNames.Tag = "7100";
			this.chkHistoryNames.Text = "Recently specified fill names";
			this.ttpSettings.SetToolTip(this.chkHistoryNames, "list the fill names most recently set as default");
			this.chkHistoryNames.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.HatchSettings_HelpRequested);
			// 
			// chkFillNames
			// 
			this.chkFillNames.Location = new System.Drawing.Point(12, 44);
			this.chkFillNames.Name = "chkFillNames";
			this.chkFillNames.Size = new System.Drawing.Size(310, 22);
			this.chkFillNames.TabIndex = 1;
			this.chkFillNames.Tag = "7100";
			this.chkFillNames.Text = "Fill names from the current project";
			this.ttpSettings.SetToolTip(this.chkFillNames, "list the names of the fills in the current project");
			this.chkFillNames.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.HatchSettings_HelpRequested);
			// 
			// chkDVNames
			// 
			this.chkDVNames.Location = new System.Drawing.Point(12, 68);
			this.chkDVNames.Name = "chkDVNames";
			this.chkDVNames.Size = new System.Drawing.Size(310, 22);
			this.chkDVNames.TabIndex = 2;
			this.chkDVNames.Tag = "7100";
			this.chkDVNames.Text = "Drafting view titles";
			this.ttpSettings.SetToolTip(this.chkDVNames, "list the titles of the drafting views in the current project");
			this.chkDVNames.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.HatchSettings_HelpRequested);
			// 
			// lblHistoryDepth
			// 
			this.lblHistoryDepth.Location = new System.Drawing.Point(12, 96);
			this.lblHistoryDepth.Name = "lblHistoryDepth";
			this.lblHistoryDepth.Size = new System.Drawing.Size(200, 20);
			this.lblHistoryDepth.Tag = "7100";
			this.lblHistoryDepth.Text = "Recent names to keep";
			this.lblHistoryDepth.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// nudHistoryDepth
			// 
			this.nudHistoryDepth.Location = new System.Drawing.Point(218, 96);
			this.nudHistoryDepth.Maximum = new decimal(new int[] { MaxHistoryNamesDepth, 0, 0, 0 });
			this.nudHistoryDepth.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.nudHistoryDepth.Name = "nudHistoryDepth";
			this.nudHistoryDepth.Size = new System.Drawing.Size(60, 20);
			this.nudHistoryDepth.TabIndex = 3;
			this.nudHistoryDepth.Tag = "7100";
			this.nudHistoryDepth.Value = new decimal(new int[] { 10, 0, 0, 0 });
			this.ttpSettings.SetToolTip(this.nudHistoryDepth, "history depth: how many recent names are remembered");
			this.nudHistoryDepth.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.HatchSettings_HelpRequested);
			// 
			// grpRibbon
			// 
			this.grpRibbon.Controls.Add(this.lblRibbonTab);
			this.grpRibbon.Controls.Add(this.cmbRibbonTab);
			this.grpRibbon.Controls.Add(this.lblRibbonPanel);
			this.grpRibbon.Controls.Add(this.txtRibbonPanel);
			this.grpRibbon.Controls.Add(this.chkFold);
			this.grpRibbon.Controls.Add(this.lblRestart);
			this.grpRibbon.Location = new System.Drawing.Point(12, 144);
			this.grpRibbon.Name = "grpRibbon";
			this.grpRibbon.Size = new System.Drawing.Size(336, 134);
			this.grpRibbon.TabIndex = 1;
			this.grpRibbon.TabStop = false;
			this.grpRibbon.Tag = "7100";
			this.grpRibbon.Text = "Installation ribbon detail";
			this.grpRibbon.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.HatchSettings_HelpRequested);
			// 
			// lblRibbonTab
			// 
			this.lblRibbonTab.Location = new System.Drawing.Point(12, 22);
			this.lblRibbonTab.Name = "lblRibbonTab";
			this.lblRibbonTab.Size = new System.Drawing.Size(90, 21);
			this.lblRibbonTab.Tag = "7100";
			this.lblRibbonTab.Text = "Ribbon tab";
			this.lblRibbonTab.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cmbRibbonTab
			// 
			this.cmbRibbonTab.Location = new System.Drawing.Point(108, 22);
			this.cmbRibbonTab.MaxLength = 40;
			this.cmbRibbonTab.Name = "cmbRibbonTab";
			this.cmbRibbonTab.Size = new System.Drawing.Size(214, 21);
			this.cmbRibbonTab.TabIndex = 0;
			this.cmbRibbonTab.Tag = "7100";
			this.ttpSettings.SetToolTip(this.cmbRibbonTab, "Add-Ins, Analyze or a tab of your own; other Revit tabs are reserved");
			this.cmbRibbonTab.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.HatchSettings_HelpRequested);
			// 
			// lblRibbonPanel
			// 
			this.lblRibbonPanel.Location = new System.Drawing.Point(12, 50);
			this.lblRibbonPanel.Name = "lblRibbonPanel";
			this.lblRibbonPanel.Size = new System.Drawing.Size(90, 20);
			this.lblRibbonPanel.Tag = "7100";
			this.lblRibbonPanel.Text = "Ribbon panel";
			this.lblRibbonPanel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtRibbonPanel
			// 
			this.txtRibbonPanel.Location = new System.Drawing.Point(108, 50);
			this.txtRibbonPanel.MaxLength = 40;
			this.txtRibbonPanel.Name = "txtRibbonPanel";
			this.txtRibbonPanel.Size = new System.Drawing.Size(214, 20);
			this.txtRibbonPanel.TabIndex = 1;
			this.txtRibbonPanel.Tag = "7100";
			this.ttpSettings.SetToolTip(this.txtRibbonPanel, "avoid the names of other panels on the same tab");
			this.txtRibbonPanel.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.HatchSettings_HelpRequested);
			// 
			// chkFold
			// 
			this.chkFold.Location = new System.Drawing.Point(12, 78);
			this.chkFold.Name = "chkFold";
			this.chkFold.Size = new System.Drawing.Size(310, 22);
			this.chkFold.TabIndex = 2;
			this.chkFold.Tag = "7100";
			this.chkFold.Text = "Fold (place some tools on a slideout)";
			this.ttpSettings.SetToolTip(this.chkFold, "halves the Tools panel width by placing some controls on a slideout below the panel");
			this.chkFold.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.HatchSettings_HelpRequested);
			// 
			// lblRestart
			// 
			this.lblRestart.Location = new System.Drawing.Point(12, 106);
			this.lblRestart.Name = "lblRestart";
			this.lblRestart.Size = new System.Drawing.Size(310, 20);
			this.lblRestart.Tag = "7100";
			this.lblRestart.Text = "Restart Revit to effect ribbon changes.";
			this.lblRestart.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(192, 288);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 25);
			this.btnOk.TabIndex = 2;
			this.btnOk.Tag = "7100";
			this.btnOk.Text = "OK";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			this.btnOk.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.HatchSettings_HelpRequested);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(273, 288);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 25);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Tag = "7100";
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			this.btnCancel.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.HatchSettings_HelpRequested);
			// 
			// HatchSettings
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(360, 325);
			this.Controls.Add(this.grpNames);
			this.Controls.Add(this.grpRibbon);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.HelpButton = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "HatchSettings";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Tag = "7100";
			this.Text = "VelvaNex Trial Settings";
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.HatchSettings_HelpRequested);
			this.grpNames.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.nudHistoryDepth)).EndInit();
			this.grpRibbon.ResumeLayout(false);
			this.grpRibbon.PerformLayout();
			this.ResumeLayout(false);
		}

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolTip ttpSettings;
		private System.Windows.Forms.GroupBox grpNames;
		private System.Windows.Forms.CheckBox chkHistoryNames;
		private System.Windows.Forms.CheckBox chkFillNames;
		private System.Windows.Forms.CheckBox chkDVNames;
		private System.Windows.Forms.Label lblHistoryDepth;
		private System.Windows.Forms.NumericUpDown nudHistoryDepth;
		private System.Windows.Forms.GroupBox grpRibbon;
		private System.Windows.Forms.Label lblRibbonTab;
		private System.Windows.Forms.ComboBox cmbRibbonTab;
		private System.Windows.Forms.Label lblRibbonPanel;
		private System.Windows.Forms.TextBox txtRibbonPanel;
		private System.Windows.Forms.CheckBox chkFold;
		private System.Windows.Forms.Label lblRestart;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		#endregion
	}
}
