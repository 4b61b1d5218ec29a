/*
 * Runs the modeless window that lists the document's fill patterns in a grid and passes user
 * actions to Revit. Handlers first stash the current row's name and type text in App. They then
 * set App fields such as SelectedPatterns, newName or FPnew and call MakeRequest, which queues a
 * RequestId on the shared RequestHandler, raises the ExternalEvent and disables the form until
 * WakeUp. Pattern editing happens in RowPopupForm windows kept in App.PoppedRowForms, capped at
 * twelve. A 500 ms timer refreshes menu states and status counts and serves pending refresh
 * requests. A user close only hides the window and keeps its position in App.FormLocation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;

using Microsoft.Win32;

using Color = System.Drawing.Color;
using Point = System.Drawing.Point;
using Form = System.Windows.Forms.Form;
using ComboBox = System.Windows.Forms.ComboBox;
using TextBox = System.Windows.Forms.TextBox;
using HorizontalAlignment = System.Windows.Forms.HorizontalAlignment;

namespace SOLLELIX
{
  internal partial class VelvaNexForm : System.Windows.Forms.Form
  {
    /// <summary>
    /// The combo box editing control most recently shown for a grid cell. EditingControlShowing
    /// captures it so EndEdit can read its selection.
    /// </summary>
    ComboBox cmbCurrent;
    /// <summary>
    /// The grid cell that was current when cmbCurrent appeared. EndEdit compares its committed and
    /// edited values.
    /// </summary>
    DataGridViewCell dgvCellCurrent;

    /// <summary>
    /// The handler and event work as a pair: MakeRequest writes the request into m_Handler before
    /// raising m_ExEvent. OnFormClosed disposes both.
    /// </summary>
    RequestHandler m_Handler;
    ExternalEvent m_ExEvent;

    /// <summary>
    /// Holds the most recently opened popup only. Every popup is also added to App.PoppedRowForms,
    /// which enforces the limit and drives show, hide and close.
    /// </summary>
    RowPopupForm m_MyRowForm;
    /// <summary>
    /// CellMouseEnter sets this to the hovered row's selection state, and CellClick inverts it. A
    /// click therefore toggles the row under the pointer.
    /// </summary>
    internal static bool isSelected;
    /// <summary>
    /// Holds the menu strip tooltip setting while the pointer is over the tooltip toggle item.
    /// MouseLeave restores it.
    /// </summary>
    internal static bool bShowTT;

    internal VelvaNexForm(ExternalEvent exEvent, RequestHandler handler)
    {
      HatchSettings.GetSettings();
      this.Visible = false;
      InitializeComponent();
      for (int m = 0; m < dgvAllPat.ColumnCount; m++)
      {
        // Each designer column width is passed through App.Rescaled before the PatType column is
        // replaced below.
        dgvAllPat.Columns[m].Width = App.Rescaled(dgvAllPat.Columns[m].Width);
      }
      /// Forces use of English localization settings
      System.Threading.Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture("en-US");
      // Kept in App so SetCaption can show the assembly version in the window title.
      App.addinVersion = AddinVersion();
      m_ExEvent = exEvent;
      m_Handler = handler;
      // Builds the four choices for the Type/Orientation combo. The three Drafting rows differ
      // only in the orientation text. ValueMember is targetname, so the cell value is the display
      // string itself, and FTOstring2Target and related helpers later parse it back.
      DataTable dtC = new DataTable();
      dtC.Columns.Add("targetid", typeof(int));
      dtC.Columns.Add("targetname");
      dtC.Columns.Add("targetproperty", typeof(FillPatternTarget));
      dtC.Rows.Add(
          new object[]{
        0,
        "Drafting/Orient To View",
        FillPatternTarget.Drafting
      }
      );
      dtC.Rows.Add(
          new object[]{
        1,
        "Drafting/Keep Readable",
        FillPatternTarget.Drafting
      }
      );
      dtC.Rows.Add(
          new object[]{
        2,
        "Drafting/Align with element",
        FillPatternTarget.Drafting
      }
      );
      dtC.Rows.Add(
          new object[]{
          3,
          "Model",
          FillPatternTarget.Model
      }
      );
      dtC.AcceptChanges();
      DataGridViewComboBoxColumn dgvcbc = new DataGridViewComboBoxColumn();
      dgvcbc.DataPropertyName = "PatType";
      dgvcbc.DisplayMember = "targetname";
      dgvcbc.DisplayStyleForCurrentCellOnly = true;
      dgvcbc.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
      dgvcbc.ValueMember = "targetname";
      dgvcbc.DataSource = dtC;
      dgvcbc.HeaderText = "Type / Orientation";
      dgvcbc.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
      dgvcbc.Name = "PatType";
      dgvcbc.Resizable = DataGridViewTriState.True;
      dgvcbc.SortMode = DataGridViewColumnSortMode.Automatic;
      dgvcbc.ToolTipText = "Choose fill type: Drafting/Orientation or Model";
      dgvcbc.Width = 54;
      // Index 3 is the designer's PatType column (after PatOrder, PatSwatch and PatName). The
      // data-bound combo column takes its place under the same name, so Cells["PatType"] lookups
      // keep working.
      dgvAllPat.Columns.RemoveAt(3);
      dgvAllPat.Columns.Insert(3, dgvcbc);
      // Clears the stash so GetSelectedPatterns starts with no remembered right-clicked row.
      App.StashedFPName = null;
      App.StashedFPTypeOrient = null;
      // SetCaption works through App.HKForm and does nothing while that is null.
      SetCaption();
    }

    internal static string AddinVersion()
    {
      Assembly assembly = Assembly.GetExecutingAssembly();
      return assembly.GetName().Version.ToString();
    }

    private void CancelButton_Click(System.Object sender, System.EventArgs e)
    {
      // BeginInvoke defers Close until the current click event has finished.
      this.BeginInvoke((MethodInvoker)(() => this.Close()));
    }

    /// <summary>
    /// Scans the uninstall registry key for the first subkey whose name contains sAppName followed
    /// by "_is1". For example, "Foo" matches "Foo_is1". It returns that key's sought value when
    /// both DisplayName and sought exist. Otherwise, or on a read error, it returns "". The loop
    /// stops at the first matching subkey even if that key lacks the values.
    /// </summary>
    internal static string GetUninstallData(string sAppName, string sought)
    {
      string sResult = "";
      string wowReg = "";
      string regBase;
      // In a 64-bit process, this targets the 32-bit registry view under Wow6432Node.
      if (Environment.Is64BitProcess) { wowReg = "Wow6432Node\\"; }
      regBase = "SOFTWARE\\" + wowReg + "Microsoft\\Windows\\CurrentVersion\\Uninstall";
      using (Microsoft.Win32.RegistryKey rkBase = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(regBase))
      {
        foreach (string rkName in rkBase.GetSubKeyNames())
        {
          if (rkName.Contains(sAppName + "_is1"))
          {
            using (Microsoft.Win32.RegistryKey rkApp = rkBase.OpenSubKey(rkName))
            {
              try
              {
                if (rkApp.GetValue("DisplayName") != null && rkApp.GetValue(sought) != null)
                {
                  sResult = rkApp.GetValue(sought)?.ToString()??"";
                }
              }
              catch
              { }
            }
            break;
          }
        }
      }
      return sResult;
    }

    protected override void OnFormClosed(FormClosedEventArgs e)
    {
      // Both references are null after this, so MakeRequest must not run once the form has closed.
      m_ExEvent.Dispose();
      m_ExEvent = null;
      m_Handler = null;
      base.OnFormClosed(e);
    }

    private void EnableCommands(bool status)
    {
      // Only the top-level controls (the grid and the top and bottom panels) are toggled. Their
      // child controls follow because a disabled parent disables its children in WinForms.
      foreach (Control c in this.Controls)
      {
        c.Enabled = status;
      }
    }

    internal void MakeRequest(RequestId request)
    {
      // The request is recorded before Raise so the handler finds it when Revit calls it. The form
      // then stays disabled until WakeUp re-enables it.
      m_Handler.Request.Make(request);
      m_ExEvent.Raise();
      DozeOff();
    }

    private void DozeOff()
    {
      EnableCommands(false);
    }

    public void WakeUp()
    {
      EnableCommands(true);
    }

    public static void SetCaption()
    {
      if (App.HKForm != null)
      {
        // An empty mask means no filter. Image index 0 is the search icon, and index 1 is the
        // search-off icon that invites removing the filter.
        if (App.fillNameMask == "")
        {
          App.HKForm.Text = "VelvaNex Trial v" + App.addinVersion + " (unfiltered)";
          App.HKForm.lblMask.ImageIndex = 0;
          App.HKForm.ttpHKForm.SetToolTip(App.HKForm.lblMask, "filter displayed fills");
        }
        else
        {
          App.HKForm.Text = "VelvaNex Trial v" + App.addinVersion + " (filtered)";
          App.HKForm.lblMask.ImageIndex = 1;
          App.HKForm.ttpHKForm.SetToolTip(App.HKForm.lblMask, "remove filter");
        }
      }
    }

    private bool isRowSelected()
    {
      // Reads the grid through App.HKForm rather than this instance.
      return App.HKForm.dgvAllPat.SelectedRows.Count > 0;
    }

    /// <summary>
    /// Runs on every timer tick and once during Load. Edit, Duplicate, Delete and Export need at
    /// least one selected row, and Combine needs two or more. The template, QuickFill and linestyle
    /// items appear only when App.isHKok is true. The Filtered count is hidden when it equals the
    /// project count; for example, 120 of 120 hides it and 40 of 120 shows it.
    /// </summary>
    private void SetOptions()
    {
      SetCaption();
      bool status;
      status = isRowSelected();
      SelectedMenuItem.Enabled = status;
      EditMenuItem.Enabled = status;
      popEdit.Enabled = status;
      DuplicateMenuItem.Enabled = status;
      popDuplicate.Enabled = status;
      DeleteMenuItem.Enabled = status;
      popDelete.Enabled = status;
      ExportMenuItem.Enabled = status;
      popExport.Enabled = status;
      CombineMenuItem.Enabled = dgvAllPat.SelectedRows.Count > 1;
      popCombine.Enabled = CombineMenuItem.Enabled;
      TemplateMenuItem.Visible = App.isHKok;
      QuickFillMenuItem.Visible = App.isHKok;
      TemplateLinestylesMenuItem.Visible = App.isHKok;

      CustomMenuItem.Enabled = App.isHKok;
      // Tooltip shown when the custom editor is unavailable. The edition suffix is added only when
      // App.isDomain is true.
      string sTT = "requires coresident VelvaNex 4";
      if (App.isDomain)
        sTT += " Professional or Team Edition";
      CustomMenuItem.ToolTipText = App.isHKok ? "create a custom fill in VelvaNex" : sTT;
      tslUsed.Text = " Used: " + App.FilteredUsedCount + " ";
      tslUnused.Text = " Unused: " + App.FilteredUnusedCount;
      tslSelected.Text = " Selected: " + dgvAllPat.SelectedRows.Count + " ";
      tslFiltered.Text = " Filtered: " + App.FilteredFillCount + " ";
      tslProject.Text = " In project: " + App.ProjectFillCount + " ";
      tslFiltered.Visible = !(App.FilteredFillCount == App.ProjectFillCount);
    }

    /// <summary>
    /// Measures each item with a throwaway Label's PreferredWidth and returns the widest. The
    /// result is never narrower than the current DropDownWidth. For example, items measuring 80 and
    /// 410 with a current width of 346 give 410.
    /// </summary>
    private int SetCmbMaskDropDownWidth(ComboBox CB)
    {
      int maxWidth = CB.DropDownWidth;
      int itemWidth;
      Label lblTest = new Label();
      foreach (object s in CB.Items)
      {
        lblTest.Text = s.ToString();
        itemWidth = lblTest.PreferredWidth;
        if (itemWidth > maxWidth)
        {
          maxWidth = itemWidth;
        }
      }
      lblTest.Dispose();
      return maxWidth;
    }
    private void txtMaxSwatch_TextChanged(object sender, EventArgs e)
    {
      int qGridMax;
      bool OK;
      // Text that does not parse as an integer is flagged in coral and keeps focus.
      // App.MaxSwatchGrids stays unchanged. A valid integer clears the flag.
      OK = int.TryParse(txtMaxSwatch.Text, out qGridMax);
      // Each valid change saves the setting and queues a full refresh. This also happens when Load
      // assigns the saved value, because the designer text "00" then changes.
      if (OK)
      {
        this.txtMaxSwatch.BackColor = SystemColors.Window;
        App.MaxSwatchGrids = qGridMax;
        HatchSettings.PutKey("MaxSwatchGrids", App.MaxSwatchGrids.ToString());
        this.MakeRequest(RequestId.fillOutForm);
      }
      else
      {
        this.txtMaxSwatch.BackColor = Color.Coral;
        this.txtMaxSwatch.Focus();
      }
    }

    private void VelvaNexForm_Load(object sender, EventArgs e)
    {
      // Scales the whole form in both axes by App.fDisplayScale.
      this.Scale(new SizeF(App.fDisplayScale, App.fDisplayScale));

      // On the first show, the window is centred and that position recorded. Later shows reopen it
      // where it was last placed.
      if (App.qFormStarted)
      {
        this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
        this.Location = App.FormLocation;
      }
      else
      {
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        App.FormLocation = this.Location;
        App.qFormStarted = true;
      }
      HatchSettings.GetSettings();
      ttpHKForm.Active = App.qShowToolTips;
      txtMaxSwatch.Text = App.MaxSwatchGrids.ToString();
      // Masks are stored tab-separated. The trailing tab that PutMaskSettings writes produces an
      // empty last element, which is added as a blank entry at most once because of the Contains
      // check.
      string[] Masks = App.fillNameMasks.Split(new char[] { '\t' });
      foreach (string m in Masks)
      {
        if (!this.cmbMask.Items.Contains(m))
        {
          this.cmbMask.Items.Add(m);
        }
      }
      cmbMask.DropDownWidth = SetCmbMaskDropDownWidth(cmbMask);
      cmbMask.Text = App.fillNameMask;
      // Fresh placeholder patterns and an empty selection list, so request handlers never find
      // these App fields null.
      App.FPnew = new FillPattern();
      App.FPold = new FillPattern();
      App.SelectedPatterns = new List<FillPattern>();
      App.SetDefTarget(App.defTarget);           //Timing, activates box
      App.SetDefUnits(App.isMetric);
      App.SetDefOrient(App.defHostOrientation);
      this.SetOptions();         //Timing, fills lists
      SetCmbMaskColor();
      this.MakeRequest(RequestId.fillOutForm);
    }

    /// <summary>
    /// Records the current row's name and its Type/Orientation text, which together identify a
    /// pattern. With no current row, the previous stash is left as it was.
    /// </summary>
    private void StashCurrentRow()
    {
      DataGridViewRow dgr = dgvAllPat.CurrentRow;
      if (dgr != null)
      {
        App.StashedFPName = dgr.Cells["PatName"].Value.ToString();
        App.StashedFPTypeOrient = dgr.Cells["PatType"].Value.ToString();
      }
    }

    private void PatternPopup(FillPattern FP)
    {
      // The popup is owned by this form and shown modelessly. The form can reach it again through
      // App.PoppedRowForms.
      m_MyRowForm = new RowPopupForm(FP);
      m_MyRowForm.Show(this);
      App.PoppedRowForms.Add(m_MyRowForm);
    }

    /// <summary>
    /// Converts the row's Type/Orientation text to a FillPatternTarget and looks the pattern up by
    /// name and target in App.DBDoc. Returns null when there is no current row or no matching
    /// element.
    /// </summary>
    private FillPattern GetCurrentFillPattern()
    {
      FillPattern FP = null;
      if (dgvAllPat.CurrentRow != null)
      {
        DataGridViewRow dgr = dgvAllPat.CurrentRow;
        string pName = dgr.Cells["PatName"].Value.ToString();
        FillPatternTarget pTarget = App.FTOstring2Target(dgr.Cells["PatType"].Value.ToString());
        FillPatternElement FPe = FillPatternElement.GetFillPatternElementByName(App.DBDoc, pTarget, pName);
        if (FPe != null)
        {
          FP = FPe.GetFillPattern();
        }
      }
      return FP;
    }

    /// <summary>
    /// Allows the operation only if the k new popups plus those already open total at most 12. For
    /// example, 10 open plus k=2 is allowed, while 10 plus k=3 is refused with a message.
    /// </summary>
    private bool WithinPoppedFormLimit(int k)
    {
      bool formLimitOK = true;
      if ((k + App.PoppedRowForms.Count) > 12)
      {
        RequestHandler.myMessage("Operation resulting in > 12 simultaneous editing Forms denied.", "Invalid");
        formLimitOK = false;
      }
      return formLimitOK;
    }

    private void ShowRowPopup()
    {
      // A Y of -1 means there is no current cell. As a side effect, App.FPold is set to the
      // looked-up pattern.
      if (dgvAllPat.CurrentCellAddress.Y > -1)
      {
        App.FPold = GetCurrentFillPattern();
        if (App.FPold != null)
        {
          if (WithinPoppedFormLimit(1))
            PatternPopup(App.FPold);
        }
      }
    }

    private void dgvAllPat_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
    {
      // Header cells (index -1) and left clicks are ignored. The clicked cell becomes current
      // before stashing, so the stash names the right-clicked row even when that row is not
      // selected.
      if ((e.RowIndex > -1) && (e.ColumnIndex > -1) && (e.Button == MouseButtons.Right))
      {
        DataGridViewCell cell = (sender as DataGridView).Rows[e.RowIndex].Cells[e.ColumnIndex];
        dgvAllPat.CurrentCell = cell;
        StashCurrentRow();
        Point p = dgvAllPat.PointToClient(Cursor.Position);
        popCtxMnu.Show(dgvAllPat, p);
      }
    }

    private void dgvAllPat_CellClick(object sender, DataGridViewCellEventArgs e)
    {
      int i = e.RowIndex;
      // Rows whose grid count reads "0" cannot be toggled; SelectionChanged also deselects them.
      // For example, hovering an unselected row sets isSelected to false, and a click flips it to
      // true and selects the row.
      if (i >= 0 && dgvAllPat.Rows[i].Cells["PatGrids"].Value.ToString().Trim() != "0")
      {
        isSelected = !isSelected;
        dgvAllPat.Rows[e.RowIndex].Selected = isSelected;
      }
    }

    private void dgvAllPat_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
    {
      StashCurrentRow();
    }

    private void dgvAllPat_DoubleClick(object sender, EventArgs e)
    {
      StashCurrentRow();
      ShowRowPopup();
    }

    private void dgvAllPat_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
    {
      if (e.RowIndex >= 0)
        isSelected = dgvAllPat.Rows[e.RowIndex].Selected;
      else isSelected = false;
    }

    private void dgvAllPat_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
    {
      // PatOrder holds j for a row whose swatch is not yet drawn and -j once it is cached in
      // imgSwatch slot j-1. For example, j=4 renders a 100×75 bitmap (the image list's size) into
      // slot 3 and stores -4, so later paints only draw slot 3. Setting Handled suppresses the
      // default cell painting.
      if (e.Value != null && e.RowIndex > -1 && dgvAllPat.Columns[e.ColumnIndex].Name == "PatSwatch")
      {
        e.PaintBackground(e.ClipBounds, false);
        Point p;
        int j;
        int i = e.RowIndex;
        j = (int)dgvAllPat.Rows[i].Cells["PatOrder"].Value;
        if (j > 0)
        {
          string sName = dgvAllPat.Rows[i].Cells["PatName"].Value.ToString();
          string sType = dgvAllPat.Rows[i].Cells["PatType"].Value.ToString();
          int k = sType.IndexOf("/");
          // Keeps only the part before the first slash, so "Drafting/Keep Readable" becomes
          // "Drafting" for String2Target.
          if (k > 0) sType = sType.Substring(0, k);
          FillPatternTarget FT = App.String2Target(sType);
          FillPattern FP = FillPatternElement.GetFillPatternElementByName(App.DBDoc, FT, sName).GetFillPattern();
          string sUsed = "";
          Bitmap sBitmap = RequestHandler.Swatch(FP, 100, 75, 1, App.MaxSwatchGrids, false, App.isMetric, Color.White, ref sUsed, false);
          App.HKForm.imgSwatch.Images[j - 1] = sBitmap;
          sBitmap.Dispose();  // the image list keeps its own copy
          dgvAllPat.Rows[i].Cells["PatOrder"].Value = -j;
        }

        p = e.CellBounds.Location;
        imgSwatch.Draw(e.Graphics, p, (Math.Abs(j) - 1));
        e.Handled = true;
      }
    }

    private void dgvAllPat_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
    {
      // A non-empty Where used text marks the row as in use. It is painted PowderBlue, the same
      // colour as the Used status label.
      if (e.RowIndex > -1 && ((string)dgvAllPat.Rows[e.RowIndex].Cells["PatUsed"].Value) != "")
      {
        e.CellStyle.BackColor = System.Drawing.Color.PowderBlue;
      }
    }

    private void dgvAllPat_CellValueChanged(object sender, DataGridViewCellEventArgs e)
    {
      // Applies only to non-blank PatName edits. The edited text goes to App.newName, and
      // validateName is queued for the handler.
      if ((e.ColumnIndex > -1) && dgvAllPat.Columns[e.ColumnIndex].Name == "PatName" && dgvAllPat.CurrentCell.Value.ToString().Trim() != "")
      {
        App.newName = dgvAllPat.CurrentCell.EditedFormattedValue.ToString();
        MakeRequest(RequestId.validateName);
      }
    }

    private void dgvAllPat_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
    {
      // Confirm that the cell is not empty.
      if ((e.ColumnIndex > -1) && dgvAllPat.Columns[e.ColumnIndex].Name == "PatName")
      {
        // Setting Cancel keeps the editor open on the bad value. Escape restores the previous
        // name.
        if (e.FormattedValue.ToString().Trim() == "")
        {
          e.Cancel = true;
          TaskDialog.Show("Name must not be blank", "Provide a name or Escape key to restore.");
        }
        else if (e.FormattedValue.ToString().Contains(","))
        {
          e.Cancel = true;
          TaskDialog.Show("Name cannot contain a comma", "Please remove comma from name.");
        }
      }
    }

    /// <summary>
    /// Returns false when the name and target match the stashed originals, because nothing would
    /// change. Also returns false, after a dialog, when a pattern with that name and target already
    /// exists. For example, renaming A to B is refused if B with the same target exists, and
    /// allowed otherwise.
    /// </summary>
    private bool AssentToOverwrite(string name, string target)
    {
      if (name == App.oldName && target == App.oldTarget)
      {
        return false;										//no action
      }
      else
      {
        if (FillPatternElement.GetFillPatternElementByName(App.DBDoc, App.FTOstring2Target(target), name) != null)
        {
          TaskDialog.Show("Fill Exists", "Cannot do this. \n\nExisting " + name + "(" + target + ") definition would be overwritten.", TaskDialogCommonButtons.Ok);
          return false;
        }
        else return true;
      }
    }

    private void dgvAllPat_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
    {
      // A pending help-button click is consumed here, and the edit still proceeds.
      if (App.bisHelping) { App.bisHelping = false; }
      if ((e.ColumnIndex > -1) && dgvAllPat.Columns[e.ColumnIndex].Name == "PatName")
      {
        // The original name and type are stashed so AssentToOverwrite can tell an unchanged entry
        // from a real rename.
        App.oldName = dgvAllPat.CurrentRow.Cells["PatName"].Value.ToString();	//stash
        App.oldTarget = dgvAllPat.CurrentRow.Cells["PatType"].Value.ToString();   //stash
        DataGridViewCell dgvc = dgvAllPat.CurrentCell;
        // The cell rectangle is converted to screen coordinates so the txtForm dialog opens
        // directly over the cell with the cell's size and font.
        Rectangle r = dgvAllPat.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);
        Point p = dgvAllPat.PointToScreen(r.Location);
        Point cellDimension = new Point(r.Width, r.Height);
        System.Drawing.Font f = dgvAllPat.Font;
        string cellValue = dgvc.Value.ToString();
        using (txtForm myNewForm = new txtForm(this, cellValue, p, cellDimension, f, 25, FieldType.Text, HorizontalAlignment.Center))
        {
          {
            if (myNewForm.ShowDialog() == DialogResult.OK)
            {
              App.newName = myNewForm.tbx.Text;
              // The stashed old target is passed, so only the name is checked for a clash within
              // the row's existing target.
              if (AssentToOverwrite(App.newName, App.oldTarget)) MakeRequest(RequestId.validateName);
            }
          }
        }
      }
    }

    private void EndEdit()
    {
      // Reached through BeginInvoke after the combo selection changes. Only data-bound combo items
      // in the PatType column are handled.
      if (this.cmbCurrent != null)
      {
        if (this.cmbCurrent.SelectedItem is DataRowView)
        {
          if (dgvAllPat.Columns[dgvCellCurrent.ColumnIndex].Name == "PatType")
          {
            string comboChoice = dgvCellCurrent.EditedFormattedValue.ToString();
            App.oldName = dgvAllPat.CurrentRow.Cells["PatName"].Value.ToString();
            App.newName = App.oldName;
            App.newTarget = App.FTOstring2TargetString(comboChoice);
            App.oldTarget = App.FTOstring2TargetString(dgvCellCurrent.FormattedValue.ToString());
            // Example: changing "Drafting/Orient To View" to "Drafting/Keep Readable" keeps the
            // Drafting target and differs in text, so validateType is queued at once. Changing it
            // to "Model" switches the target, so the name is first checked against Model patterns.
            App.newOrientation = App.FTOstring2OrientationString(comboChoice);
            // Only the type or orientation changes here. The name is kept and checked against a
            // new target; a change of orientation alone keeps the target and needs no check.
            if (App.newTarget == App.oldTarget ? comboChoice != dgvCellCurrent.FormattedValue.ToString() : AssentToOverwrite(App.oldName, App.newTarget)) MakeRequest(RequestId.validateType);
            else dgvAllPat.CancelEdit(); // a refused change leaves the fill's own type in the cell
          }
          // Ends grid editing after either outcome.
          dgvAllPat.EndEdit();
        }
      }
    }

    void cbm_SelectedIndexChanged(object sender, EventArgs e)
    {
      // This is called when a new item is selected in your ComboBox control. Who
      // knows if it will or will not be selected, but we are in the middle of an
      // event, and we should finish whatever we are doing before calling EndEdit()
      this.BeginInvoke((MethodInvoker)this.EndEdit);
    }

    private void dgvAllPat_CellEndEdit(object sender, DataGridViewCellEventArgs e)
    {
      // Need to detatch this event when finished. Do not want to keep receiving events
      // from this combo box.
      if (this.cmbCurrent != null) this.cmbCurrent.SelectedIndexChanged -= new EventHandler(cbm_SelectedIndexChanged);
      // Restores the normal pointer once grid editing ends.
      Cursor.Current = Cursors.Default;
    }

    private void dgvAllPat_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
    {
      // Keep a listener on any ComboBox showing (remember ComboBox cells are the drop-down editable type)
      if (e.Control is ComboBox)
      {
        // Every attach here is matched by the detach in CellEndEdit. Because the grid reuses its
        // editing control, unmatched attaches would run EndEdit several times per selection.
        this.cmbCurrent = (ComboBox)e.Control;
        if (this.cmbCurrent != null) this.cmbCurrent.SelectedIndexChanged += new EventHandler(cbm_SelectedIndexChanged);
        dgvCellCurrent = dgvAllPat.CurrentCell;
      }
      else if (e.Control is TextBox)
      {
        ((TextBox)e.Control).Multiline = true;
      }
    }
    private void VelvaNexForm_Resize(object sender, EventArgs e)
    {
    }

    private void selTimer_Tick(object sender, System.EventArgs e)
    {
      if (App.HKForm != null)
      {
        this.SetOptions();
        // A true flag requests one more form refresh, which disables the controls until WakeUp.
        if (App.FillFormRequest)		//May get overridden by subsequent RequestHandler action
        {
          App.HKForm.MakeRequest(RequestId.fillOutForm);
        }
      }
      // The flag is cleared on every tick, even without a form, so each request is served at most
      // once.
      App.FillFormRequest = false;    //reentry protection
    }

    private void PutMaskSettings()
    {
      // The combo text becomes the active mask. Every list entry is then saved with a tab after
      // it; for example, items "A*" and "B?" are stored as "A*\tB?\t".
      App.fillNameMask = cmbMask.Text;
      HatchSettings.PutKey("FillNameMask", App.fillNameMask);
      StringBuilder sb = new StringBuilder();
      foreach (string s in cmbMask.Items)
      {
        sb.Append(s);
        sb.Append("\t");
      }
      HatchSettings.PutKey("FillNameMasks", sb.ToString());
      MakeRequest(RequestId.fillOutForm);
    }

    private void cmbMaskAddReplaceMask()
    {
      // Adds the trimmed text as a new entry only if an identical entry is not already in the
      // list.
      string s = cmbMask.Text.Trim();
      if (!cmbMask.Items.Contains(s))
      {
        cmbMask.Items.Add(s);
      }
    }

    private void cmbMask_KeyDown(object sender, KeyEventArgs e)
    {
      // Return adds the typed mask to the list and applies it. Delete removes the selected entry
      // from the list; the saved list changes only at the next PutMaskSettings.
      if (e.KeyCode == Keys.Return)
      {
        cmbMaskAddReplaceMask();
        PutMaskSettings();
      }
      if (e.KeyCode == Keys.Delete)
      {
        cmbMask.Items.Remove(cmbMask.SelectedItem);
      }
    }

    private void cmbMask_SelectedValueChanged(object sender, EventArgs e)
    {
      // Picking an entry from the list applies it immediately.
      PutMaskSettings();
    }

    private void SetCmbMaskColor()
    {
      // An empty mask or a lone "*" shows white as unfiltered, and anything else shows PaleGreen.
      // The Filtered status label copies the colour.
      if (cmbMask.Text == "" || cmbMask.Text.Trim() == "*")
        cmbMask.BackColor = Color.FromName("White");
      else
        cmbMask.BackColor = Color.FromName("PaleGreen");
      tslFiltered.BackColor = cmbMask.BackColor;
    }

    private void cmbMask_TextChanged(object sender, EventArgs e)
    {
      SetCmbMaskColor();
    }

    private void cmbMask_Leave(object sender, EventArgs e)
    {
      // Leaving the box adds the typed mask to the list without applying it.
      cmbMaskAddReplaceMask();
    }

    private void VelvaNexForm_KeyDown(object sender, KeyEventArgs e)
    {
    }

    /// <summary>
    /// The Enabled states set by SetOptions gate the actions. Context menu actions also check the
    /// main menu item.
    /// </summary>
    private bool isActionAvailable(ToolStripMenuItem item)
    {
      return (item.Enabled);
    }

    private void SettingsAction()
    {
      StashCurrentRow();
      // Opened modally, so the user must close the settings dialog before returning to the grid.
      Form f = new HatchSettings();
      f.ShowDialog(this);
    }

    /// <summary>
    /// n of 3 or more builds three grids with spacing d at 30°, 90° and 150°, ignoring a. n of 2
    /// uses the two-spacing constructor, and n of 1 or less builds a single grid at angle a. The
    /// name is the next free one seeded from App.defFillName for target FT.
    /// </summary>
    private void NewPlainPattern(FillPatternTarget FT, int n, double a, double d)		//target #, line count
    {
      string sSeed = App.defFillName;
      string sName = RequestHandler.GetNextPatternName(sSeed, FT);
      if (n > 2)
      {
        App.FPold = new FillPattern(sName, FT, App.defHostOrientation);

        // The grids are read out as a list, extended, then written back with SetFillGrids so the
        // pattern holds all three.
        IList<FillGrid> c = App.FPold.GetFillGrids();
        c.Add(new FillGrid(Math.PI / 6d, d));
        c.Add(new FillGrid(Math.PI / 2d, d));
        c.Add(new FillGrid(5d * Math.PI / 6d, d));
        App.FPold.SetFillGrids(c);
      }
      else if (n > 1)
      {
        App.FPold = new FillPattern(sName, FT, App.defHostOrientation, a, d, d);  //creates two perpendicular offset to 'd'
      }
      else
      {
        App.FPold = new FillPattern(sName, FT, App.defHostOrientation, a, d);   //creates one, offset to 'd'  
      }
      m_MyRowForm = new RowPopupForm(App.FPold);
      m_MyRowForm.Show(this);
      App.PoppedRowForms.Add(m_MyRowForm);
    }

    public void NewDraftingPatternAction(int nXH)
    {
      StashCurrentRow();
      // The starting angle is 3π/12, that is 45°. The spacing depends on App.isMetric.
      double aParallel = 3d * Math.PI / 12d;									//(r distributed)
      double dParallel = App.isMetric ? 0.00984251968503937 : .010416666666666666;	//(r distributed)
      NewPlainPattern(FillPatternTarget.Drafting, nXH, aParallel, dParallel);
    }

    public void NewModelPatternAction(int nXH)
    {
      StashCurrentRow();
      double aParallel = 3d * Math.PI / 12d;									//(r distributed)
      double dParallel = App.isMetric ? 0.8202099737532809 : .66666666666666666;	//(r distributed)
      NewPlainPattern(FillPatternTarget.Model, nXH, aParallel, dParallel);
    }

    private void PurgeAction()
    {
      StashCurrentRow();
      MakeRequest(RequestId.Purge);
    }

    private void ExportFileAction(bool ctx)
    {
      // ExportMenuItem is enabled only when SetOptions finds a selected row. Both export routes
      // check it.
      if (isActionAvailable(ExportMenuItem))
      {
        StashCurrentRow();
        MakeRequest(RequestId.ExportPats);
      }
    }

    private void ExportClipboardAction(bool ctx)
    {
      if (isActionAvailable(ExportMenuItem))
      {
        StashCurrentRow();
        MakeRequest(RequestId.ExportToClipboard);
      }
    }

    private void ImportFileAction()
    {
      if (isActionAvailable(ImportMenuItem))
      {
        StashCurrentRow();
        MakeRequest(RequestId.ImportPats);
      }
    }

    private void ImportClipboardAction()
    {
      if (isActionAvailable(ImportMenuItem))
      {
        StashCurrentRow();
        MakeRequest(RequestId.ImportFromClipboard);
      }
    }

    private void AutomaticAction()
    {
      // Both arrange actions run only while TemplateMenuItem is enabled.
      if (isActionAvailable(TemplateMenuItem))
      {
        StashCurrentRow();
        MakeRequest(RequestId.AutoArrange);
      }
    }

    private void ManualAction()
    {
      if (isActionAvailable(TemplateMenuItem))
      {
        StashCurrentRow();
        MakeRequest(RequestId.ManualArrange);
      }
    }

    private void ModelTemplateAction()
    {
      StashCurrentRow();
      MakeRequest(RequestId.GoAutoModel);
    }

    private void DraftingTemplateAction()
    {
      StashCurrentRow();
      MakeRequest(RequestId.GoAutoDrafting);
    }

    private void ModelVelvaNexAction()
    {
      StashCurrentRow();
      MakeRequest(RequestId.GoNewModelHK);
    }

    private void DraftingVelvaNexAction()
    {
      StashCurrentRow();
      MakeRequest(RequestId.GoNewDraftingHK);
    }

    private void QuickFillAction()
    {
      StashCurrentRow();
      MakeRequest(RequestId.QuickFill);
    }

    private void DraftingQuickFillAction()
    {
      StashCurrentRow();
      MakeRequest(RequestId.GoQuickDrafting);
    }

    private void ModelQuickFillAction()
    {
      StashCurrentRow();
      MakeRequest(RequestId.GoQuickModel);
    }

    private void LineStyleAction()
    {
      StashCurrentRow();
      MakeRequest(RequestId.AddLineStyles);
    }

    private void WebsiteAction()
    {
      StashCurrentRow();
      // Opens the address with Process.Start, which hands it to the system's default handler.
      Process.Start("http://www.fillvendor.example");
    }

    void SaySo()
    {
    }

    /// <summary>
    /// Collects the patterns of all selected rows, skipping rows with no matching element. For a
    /// context-menu call (ctx true), the stashed right-clicked row is appended when it was not
    /// already selected. For example, with A and B selected, right-clicking C gives [A, B, C],
    /// while right-clicking A gives [A, B].
    /// </summary>
    List<FillPattern> GetSelectedPatterns(bool ctx)
    {
      List<FillPattern> SP = new List<FillPattern>();
      int i;
      FillPatternElement FPe;
      DataGridViewRow dgr;
      string sName, sType;
      bool stashedRowNotSelected = true;
      FillPatternTarget FT;
      for (i = 0; i < dgvAllPat.SelectedRows.Count; i++)
      {
        dgr = dgvAllPat.SelectedRows[i];
        if (dgr != null)
        {
          sName = dgr.Cells["PatName"].Value.ToString();
          sType = dgr.Cells["PatType"].Value.ToString();
          FT = App.FTOstring2Target(sType);
          FPe = FillPatternElement.GetFillPatternElementByName(App.DBDoc, FT, sName);
          if (FPe != null)
          {
            SP.Add(FPe.GetFillPattern());
          }
          if (sName == App.StashedFPName && sType == App.StashedFPTypeOrient)
          {
            stashedRowNotSelected = false;
          }
        }
      }
      if (ctx && stashedRowNotSelected)
      {
        sName = App.StashedFPName;
        sType = App.StashedFPTypeOrient;
        FT = App.FTOstring2Target(sType);
        FPe = FillPatternElement.GetFillPatternElementByName(App.DBDoc, FT, sName);
        if (FPe != null)
        {
          SP.Add(FPe.GetFillPattern());
        }
      }
      return SP;
    }

    private void DeleteAction(bool ctx)
    {
      StashCurrentRow();
      App.SelectedPatterns = GetSelectedPatterns(ctx);
      // Requests deletion only when at least one pattern was resolved.
      if (App.SelectedPatterns.Count > 0)
      {
        SaySo();
        MakeRequest(RequestId.Delete);
      }
    }

    private void EditAction(bool ctx)
    {
      StashCurrentRow();
      App.SelectedPatterns = GetSelectedPatterns(ctx);
      SaySo();
      // Opens one popup per selected pattern. The whole batch is refused if it would push the
      // total past 12 popups.
      if (WithinPoppedFormLimit(App.SelectedPatterns.Count))
      {
        foreach (FillPattern FP in App.SelectedPatterns)
        {
          PatternPopup(FP);
        }
      }
    }

    private void EditWithVelvaNexAction()
    {
      StashCurrentRow();
      // Uses only the current row, not the selection. The pattern is handed to the handler through
      // App.FPnew.
      App.FPnew = GetCurrentFillPattern();
      if (App.FPnew != null) MakeRequest(RequestId.EditWithVelvaNex);
    }

    private void DuplicateAction(bool ctx)
    {
      StashCurrentRow();
      App.SelectedPatterns = GetSelectedPatterns(ctx);
      SaySo();
      if (WithinPoppedFormLimit(App.SelectedPatterns.Count))
      {
        foreach (FillPattern FP in App.SelectedPatterns)
        {
          // Each copy gets the next free name under its own target and opens in a popup. Nothing
          // is written to the document here.
          FillPattern FPnew = new FillPattern(FP);
          FPnew.Name = RequestHandler.GetNextPatternName(FP.Name, FP.Target);
          PatternPopup(FPnew);
        }
      }
    }

    void CombineAction(bool ctx)
    {
      if (isActionAvailable(CombineMenuItem))
      {
        StashCurrentRow();
        App.SelectedPatterns = GetSelectedPatterns(ctx);
        // More than three patterns are refused. The combined pattern takes the default target and
        // orientation and a placeholder name. Solid fills contribute no grids. Grids are added in
        // selection order; for example, one parallel grid plus two crosshatch grids gives three
        // grids.
        if (App.SelectedPatterns.Count > 3)
        {
          RequestHandler.myMessage("Combine 3 or less fills at one time", "Invalid");
        }
        else
        {
          SaySo();
          if (WithinPoppedFormLimit(1))
          {
            FillPattern FP = new FillPattern("<<Combined>>", App.defTarget, App.defHostOrientation);
            List<FillGrid> FG = new List<FillGrid>();
            foreach (FillPattern fp in App.SelectedPatterns)
            {
              if (!fp.IsSolidFill)
              {
                foreach (FillGrid fg in fp.GetFillGrids()) FG.Add(fg);
              }
            }
            FP.SetFillGrids(FG);
            PatternPopup(FP);
          }
        }
      }
    }

    private void menuStrip1_HelpRequested(object sender, HelpEventArgs hlpevent)
    {
      string s = "";
      Control c = (sender as Control);
      // The help topic comes first from the Tag of the highlighted item among the strip's
      // descendants. It then falls back to the sender's HelpProvider keyword, then to the sender's
      // own Tag.
      var stripItem = menuStrip1.Descendants().Where(x => x.Selected).FirstOrDefault();
      if (stripItem != null)
      {
        s = stripItem.Tag?.ToString();
      }
      else if (c != null)
      {
        s = helpProvider1.GetHelpKeyword(c);
      }
      if (String.IsNullOrEmpty(s)) s = c.Tag.ToString();
      if (!String.IsNullOrEmpty(s)) Help.ShowHelp(this, App.HelpLocation, HelpNavigator.TopicId, s);
    }

    private void VelvaNexForm_HelpRequested(object sender, HelpEventArgs hlpevent)
    {
      Control c = (sender as Control);
      // Uses the sender's Tag as the help topic ID, for example "1020" on the filter controls.
      Help.ShowHelp(this, App.HelpLocation, HelpNavigator.TopicId, c.Tag.ToString());
    }

    private void BasicParallelMenuItem_Click(object sender, EventArgs e)
    {
      // The number passed is the grid count: 1 for parallel, 2 for crosshatch and 3 for
      // triangular. App.defTarget chooses the Drafting or Model spacing.
      if (App.defTarget == FillPatternTarget.Drafting)
        this.NewDraftingPatternAction(1);
      else
        this.NewModelPatternAction(1);
    }

    private void BasicCrosshatchMenuItem_Click(object sender, EventArgs e)
    {
      if (App.defTarget == FillPatternTarget.Drafting)
        this.NewDraftingPatternAction(2);
      else
        this.NewModelPatternAction(2);        //special usage for crosshatch and triangular
    }

    private void BasicTriangularMenuItem_Click(object sender, EventArgs e)
    {
      if (App.defTarget == FillPatternTarget.Drafting)
        this.NewDraftingPatternAction(3);
      else
        this.NewModelPatternAction(3);
    }

    private void CustomMenuItem_Click(object sender, EventArgs e)
    {
      if (App.defTarget == FillPatternTarget.Drafting)
        this.DraftingVelvaNexAction();
      else
        this.ModelVelvaNexAction();
    }

    private void QuickFillMenuItem_Click(object sender, EventArgs e)
    {
      if (App.defTarget == FillPatternTarget.Drafting)
        DraftingQuickFillAction();
      else
        ModelQuickFillAction();
    }

    private void TemplateMenuItem_Click(object sender, EventArgs e)
    {

      // Nothing is requested unless App.SelectTemplate returns true for the active document.
      if (App.SelectTemplate(App.UIDoc.Document))
      {
        if (App.defTarget == FillPatternTarget.Drafting)
          this.DraftingTemplateAction();
        else
          this.ModelTemplateAction();
      }
    }

    private void mnuPurge_Click(object sender, EventArgs e)
    {
      PurgeAction();
    }

    private void mnuImportFile_Click(object sender, EventArgs e)
    {
      ImportFileAction();
    }

    private void mnuImportClipboard_Click(object sender, EventArgs e)
    {
      ImportClipboardAction();
    }

    private void mnuSettings_Click(object sender, EventArgs e)
    {
      SettingsAction();
    }

    private void mnuLinestyles_Click(object sender, EventArgs e)
    {
      LineStyleAction();
    }

    private void mnuCombine_Click(object sender, EventArgs e)
    {
      CombineAction(false);
    }

    private void mnuEdit_Click(object sender, EventArgs e)
    {
      EditAction(false);
    }

    private void mnuCustomEdit_Click(object sender, EventArgs e)
    {
      EditWithVelvaNexAction();
    }

    private void mnuExportFile_Click(object sender, EventArgs e)
    {
      ExportFileAction(false);
    }

    private void mnuExportClipboard_Click(object sender, EventArgs e)
    {
      ExportClipboardAction(false);
    }

    private void mnuDuplicate_Click(object sender, EventArgs e)
    {
      DuplicateAction(false);
    }

    private void mnuDelete_Click(object sender, EventArgs e)
    {
      DeleteAction(false);
    }

    private void popCtxMnu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
    { }

    private void popEdit_Click(object sender, EventArgs e)
    {
      // The context-menu entries pass ctx true, so GetSelectedPatterns also includes the
      // right-clicked row.
      this.EditAction(true);
    }

    private void popCustomEdit_Click(object sender, EventArgs e)
    {
      this.EditWithVelvaNexAction();
    }

    private void popCombine_Click(object sender, EventArgs e)
    {
      this.CombineAction(true);
    }

    private void popDuplicate_Click(object sender, EventArgs e)
    {
      this.DuplicateAction(true);
    }

    private void popDelete_Click(object sender, EventArgs e)
    {
      this.DeleteAction(true);
    }

    private void popExportFile_Click(object sender, EventArgs e)
    {
      ExportFileAction(true);
    }

    private void popExportClipboard_Click(object sender, EventArgs e)
    {
      ExportClipboardAction(true);
    }

    private void ContentsMenuItem_Click(object sender, EventArgs e)
    {
      Help.ShowHelp(this, App.HelpLocation, HelpNavigator.TableOfContents);
    }

    private void TutorialMenuItem_Click(object sender, EventArgs e)
    {
      App.TutorialRequest();
    }

    private void WebsiteMenuItem_Click(object sender, EventArgs e)
    {
      Process.Start("http://www.fillvendor.example");
    }

    private void AboutMenuItem_Click(object sender, EventArgs e)
    {
      VelvaNexAboutForm f = new VelvaNexAboutForm();
      f.ShowDialog(this);
    }

    private void VelvaNexForm_FormClosing(object sender, FormClosingEventArgs e)
    {
      // Popups are closed from last to first, then the list is emptied.
      for (int i = App.PoppedRowForms.Count(); i > 0; i--)
      {
        App.PoppedRowForms[i - 1].Close();
      }
      App.PoppedRowForms.Clear();
      App.FormLocation = this.Location;
      // The close is cancelled and the window hidden, so the same instance can be shown again.
      e.Cancel = true;
      this.Hide();
    }

    private void lblMask_Click(object sender, EventArgs e)
    {
      // With image 0 (no filter), a click applies the combo text only if no mask is active and the
      // text is not empty. With image 1, a click clears both the mask and the combo text.
      if (lblMask.ImageIndex == 0)
      {
        if (App.fillNameMask == "" && cmbMask.Text != "")
        {
          App.fillNameMask = cmbMask.Text;
          lblMask.ImageIndex = 1;
          ttpHKForm.SetToolTip(lblMask, "remove filter");
        }
      }
      else
      {
        lblMask.ImageIndex = 0;
        ttpHKForm.SetToolTip(lblMask, "filter displayed fills");
        App.fillNameMask = "";
        cmbMask.Text = "";
      }
      lblMask.Text = "Wait";
      App.HKForm.MakeRequest(RequestId.fillOutForm);
      lblMask.Text = "Filter:";
    }

    private void VelvaNexForm_Activated(object sender, EventArgs e)
    {
      App.isActive = true;
    }

    private void VelvaNexForm_Deactivate(object sender, EventArgs e)
    {
      App.isActive = false;
    }

    private void VelvaNexForm_VisibleChanged(object sender, EventArgs e)
    {
      // Popups follow the main window's visibility. The position is restored on show and saved on
      // hide.
      bool v = this.Visible;
      for (int i = 0; i < App.PoppedRowForms.Count(); i++)
      {
        App.PoppedRowForms[i].Visible = v;
      }
      if (v) this.Location = App.FormLocation;
      else App.FormLocation = this.Location;
    }

    private void dgvAllPat_RowContextMenuStripNeeded(object sender, DataGridViewRowContextMenuStripNeededEventArgs e)
    {

    }

    private void dgvAllPat_SelectionChanged(object sender, EventArgs e)
    {
      DataGridView d = sender as DataGridView;
      if (d != null)
      {
        for (int i = 0; i < d.SelectedRows.Count; i++)
        {
          DataGridViewRow r = d.SelectedRows[i];
          if (r != null)
          {
            // Rows whose grid count reads "0" are dropped from any selection, however they were
            // selected.
            if (r.Cells["PatGrids"].Value.ToString().Trim() == "0") r.Selected = false;
          }
        }
      }
    }

    private void ToolTipsMenuItem1_Click(object sender, EventArgs e)
    {
      // Flips the tooltips of the menu strip, the form's ToolTip component and the status strip.
      // MouseLeave on this item then restores the menu strip setting saved on MouseEnter, so in
      // effect only the tooltips outside the menu strip stay toggled.
      App.qShowToolTips = !(App.qShowToolTips);
      menuStrip1.ShowItemToolTips = App.qShowToolTips;
      ttpHKForm.Active = App.qShowToolTips;
      stsBottom.ShowItemToolTips = App.qShowToolTips;
      ToolTipsMenuItem1.ToolTipText = App.qShowToolTips ? "Disable tooltips outside of this toolbar" : "Enable all Tooltips";
    }

    private void ToolTipsMenuItem1_MouseHover(object sender, EventArgs e)
    {
    }

    private void ToolTipsMenuItem1_MouseEnter(object sender, EventArgs e)
    {
      bShowTT = menuStrip1.ShowItemToolTips;
    }

    private void ToolTipsMenuItem1_MouseLeave(object sender, EventArgs e)
    {
      menuStrip1.ShowItemToolTips = bShowTT;
    }

    private void SetDrafting_Click(object sender, EventArgs e)
    {
      // Each type item shows the current default, so clicking the Drafting item switches the
      // default to Model, and the reverse for SetModel.
      App.SetDefTarget(FillPatternTarget.Model);
    }

    private void SetModel_Click(object sender, EventArgs e)
    {
      App.SetDefTarget(FillPatternTarget.Drafting);
    }

    private void SetInches_Click(object sender, EventArgs e)
    {
      // SetDefUnits takes true for metric, as Load passes App.isMetric. Clicking the INCH item
      // therefore switches to metric.
      App.SetDefUnits(true);
    }

    private void SetMetric_Click(object sender, EventArgs e)
    {
      App.SetDefUnits(false);
    }

    private void SetOTV_Click(object sender, EventArgs e)
    {
      // Clicking the item for the current orientation selects the next one: Orient To View goes to
      // AsText (keep readable), Keep Readable to ToHost (align with element), and Align with
      // element back to ToView.
      App.SetDefOrient(FillPatternHostOrientation.AsText);
    }

    private void SetOKR_Click(object sender, EventArgs e)
    {
      App.SetDefOrient(FillPatternHostOrientation.ToHost);
    }

    private void SetAWE_Click(object sender, EventArgs e)
    {
      App.SetDefOrient(FillPatternHostOrientation.ToView);
    }

    private void SetExpress_Click(object sender, EventArgs e)
    {
      App.SetExpress(false);
    }

    private void SetDelayed_Click(object sender, EventArgs e)
    {
      App.SetExpress(true);
    }

    private void VelvaNexForm_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
    {
    }

    private void txtMaxSwatchGo()
    {
      // A click that follows the help button only clears the help flag and opens no entry box.
      if (App.bisHelping)
      {
        App.bisHelping = false;
      }
      else
      {
        // The bounded entry box opens over the text box at the same size and font. Accepting it
        // sets Text, which fires txtMaxSwatch_TextChanged.
        Point p = txtMaxSwatch.PointToScreen(new Point(0, 0));
        Point cellDimension = new Point(txtMaxSwatch.Width, txtMaxSwatch.Height);
        System.Drawing.Font f = txtMaxSwatch.Font;
        using (txtForm myNewForm = new txtForm(this, txtMaxSwatch.Text, p, cellDimension, f, 0, FieldType.Bounded, HorizontalAlignment.Center))
        {
          if (myNewForm.ShowDialog() == DialogResult.OK)
          {
            txtMaxSwatch.Text = myNewForm.tbx.Text;
          }
        }
      }
    }

    private void txtMaxSwatch_MouseClick(object sender, MouseEventArgs e)
    {
      this.txtMaxSwatchGo();
    }

    private void txtMaxSwatch_Click(object sender, EventArgs e)
    {
      this.txtMaxSwatchGo();
    }

    private void VelvaNexForm_HelpButtonClicked(object sender, CancelEventArgs e)
    {
      App.bisHelping = true;
    }

    private void VelvaNexForm_FormClosed(object sender, FormClosedEventArgs e)
    {
      // Clearing App.HKForm makes SetCaption and the timer skip their form work.
      App.HKForm = null;
    }

    private void privacyMenuItem_Click(object sender, EventArgs e)
    {
      Process.Start("http://www.fillvendor.example/privacy.php");
    }

    private void menuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
    {

    }
  }
}
