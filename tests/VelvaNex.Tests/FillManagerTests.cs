/*
 * xUnit tests of the fill manager form and its row popups, driven inside a Revit test session that
 * starts with seven fills. Each test calls private handlers and fields by reflection through
 * `Revit.Call` and `Revit.Field`. It then calls `revit.Run` so queued document changes take place,
 * and checks the fill pattern elements, the grid rows and the settings read back by
 * `HatchSettings.DefaultGetRegKey`. Value entry goes through a txtForm overlay. The helper `Type`
 * registers the overlay's answers before the action that opens it, and `Enter`, `Rename` and
 * `Overlays` build on that.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Xunit;
using Color = System.Drawing.Color;

namespace SOLLELIX.Tests
{
  public class FillManagerTests
  {
    /// <summary>
    /// Revit lengths are in feet and angles in radians, so Inch converts inches to feet and Deg
    /// converts degrees to radians.
    /// </summary>
    const double Inch = 1.0 / 12, Deg = Math.PI / 180;

    [Fact]
    public void NameMaskFiltersTheListAndIsStored()
    {
      using (var revit = new Revit())
      {
        VelvaNexForm form = revit.FillManager();
        Assert.Equal(new object[] { "Drafting/Orient To View", 1, "Basic" }, Cells(revit.Row("Diagonal up"), "PatType", "PatGrids", "Style"));
        Assert.Equal(new object[] { "Model", 2, "Custom" }, Cells(revit.Row("Block 8x16"), "PatType", "PatGrids", "Style"));
        // A fill with no grids, such as "<Solid fill>", shows 0 grids and the SOLID style.
        Assert.Equal(new object[] { 0, "SOLID" }, Cells(revit.Row("<Solid fill>"), "PatGrids", "Style"));
        var mask = Revit.Field<ComboBox>(form, "cmbMask");
        // Terms are comma separated and take * and ? wildcards. "d*l up" matches "Diagonal up" and
        // "?ile" matches "Tile 12\"", so matching ignores case and a term need not cover the whole
        // name.
        mask.Text = "d*l up,?ile";
        // Return applies the mask; Run and SetOptions then rebuild the list and the status labels.
        Revit.Call(form, "cmbMask_KeyDown", mask, new KeyEventArgs(Keys.Return));
        revit.Run();
        Revit.Call(form, "SetOptions");
        Assert.Equal(new[] { "Diagonal up", "Tile 12\"" }, Names(form));
        Assert.EndsWith("(filtered)", form.Text);
        Assert.Equal(" Filtered: 2 ", form.tslFiltered.Text);
        Assert.Equal(" In project: 7 ", form.tslProject.Text);
        Assert.Equal("d*l up,?ile", HatchSettings.DefaultGetRegKey("FillNameMask", null));
        // Besides the current mask, the mask text is recorded in the FillNameMasks history, each
        // entry followed by a tab.
        Assert.Contains("d*l up,?ile\t", HatchSettings.DefaultGetRegKey("FillNameMasks", null));
        // A fill matched by two terms is listed once.
        mask.Text = "diagonal,cross";
        Revit.Call(form, "cmbMask_KeyDown", mask, new KeyEventArgs(Keys.Return));
        revit.Run();
        Revit.Call(form, "SetOptions");
        // "diagonal" matches three fills and "cross" matches Crosshatch and Diagonal crosshatch.
        // Diagonal crosshatch matches both terms but counts once, giving four.
        Assert.Equal(new[] { "Crosshatch", "Diagonal crosshatch", "Diagonal down", "Diagonal up" }, Names(form));
        Assert.Equal(" Filtered: 4 ", form.tslFiltered.Text);
        // The Filter label turns the filter off, for this session only.
        Revit.Call(form, "lblMask_Click", null, EventArgs.Empty);
        revit.Run();
        Revit.Call(form, "SetOptions");
        Assert.Equal(7, form.dgvAllPat.Rows.Count);
        Assert.EndsWith("(unfiltered)", form.Text);
        // The stored mask is unchanged, so turning the filter off does not carry over to a later
        // session.
        Assert.Equal("diagonal,cross", HatchSettings.DefaultGetRegKey("FillNameMask", null));
      }
    }

    [Fact]
    public void SwatchLimitIsSetInItsBoxAndFillsOverItAreCounted()
    {
      using (var revit = new Revit())
      {
        var big = new FillPattern("Dense", FillPatternTarget.Drafting, FillPatternHostOrientation.ToView);
        // Twelve grids at 15° steps, each 1 in apart, put this fill above the limit of 10 set
        // below.
        big.SetFillGrids(Enumerable.Range(0, 12).Select(i => new FillGrid(i * 15 * Deg, Inch)).ToList());
        FillPatternElement.Create(revit.Doc, big);
        VelvaNexForm form = revit.FillManager();
        // Before the limit is changed (200 by default), no fill exceeds it, and the label reads
        // "All <= ".
        Assert.Equal("All <= ", form.lblSwatchLimit.Text);
        // Type registers the overlay's answer before the click that opens the overlay.
        Type("10");
        Revit.Call(form, "txtMaxSwatch_Click", form.txtMaxSwatch, EventArgs.Empty);
        revit.Run();
        Assert.Equal(10, App.MaxSwatchGrids);
        Assert.Equal("10", HatchSettings.DefaultGetRegKey("MaxSwatchGrids", null));
        // Only Dense, with 12 grids, exceeds the new limit of 10, so the label counts one fill and
        // turns yellow.
        Assert.Equal("1 grid >", form.lblSwatchLimit.Text);
        Assert.Equal(Color.Yellow.ToArgb(), form.lblSwatchLimit.BackColor.ToArgb());
        // The swatch of the dense fill is the yellow placeholder; the others are drawn on white.
        form.dgvAllPat.Refresh();
        Assert.Equal(Color.Yellow.ToArgb(), Swatch(form, revit.Row("Dense")).GetPixel(2, 2).ToArgb());
        Assert.Equal(Color.White.ToArgb(), Swatch(form, revit.Row("Diagonal up")).GetPixel(2, 2).ToArgb());
      }
    }

    [Fact]
    public void RenameInTheGridRenamesTheFill()
    {
      using (var revit = new Revit())
      {
        revit.FillManager();
        Rename(revit, "Diagonal up", "Rising lines");
        Assert.Null(revit.Fill("Diagonal up"));
        Assert.Equal(45 * Deg, revit.Fill("Rising lines").GetFillPattern().GetFillGrid(0).Angle, 9);
        Assert.NotNull(revit.Row("Rising lines"));
        // Escape in the overlay leaves the grid's own cell editor, whose commit renames the fill too.
        Type();
        DataGridView grid = App.HKForm.dgvAllPat;
        grid.CurrentCell = revit.Row("Crosshatch").Cells["PatName"];
        grid.BeginEdit(true);
        grid.EditingControl.Text = "Crosshatch fine";
        grid.EndEdit();
        revit.Run();
        Assert.Null(revit.Fill("Crosshatch"));
        Assert.NotNull(revit.Row("Crosshatch fine"));
        // The refreshes of the list after each rename renamed nothing else.
        var names = new FilteredElementCollector(revit.Doc).OfClass(typeof(FillPatternElement)).Cast<FillPatternElement>().Select(f => f.Name);
        // Ordinal order sorts "<Solid fill>" first. The list shows exactly the two renamed fills
        // and the five untouched names.
        Assert.Equal(new[] { "<Solid fill>", "Block 8x16", "Crosshatch fine", "Diagonal crosshatch", "Diagonal down", "Rising lines", "Tile 12\"" }, names.OrderBy(n => n, StringComparer.Ordinal));
      }
    }

    [Fact]
    public void ChangingTheTypeToModelMovesTheFillToModel()
    {
      using (var revit = new Revit())
      {
        // Adds a Drafting fill named like the existing Model "Tile 12\"", so the project holds
        // that name for both targets.
        FillPatternElement.Create(revit.Doc, new FillPattern("Tile 12\"", FillPatternTarget.Drafting, FillPatternHostOrientation.ToView, 0, Inch));
        VelvaNexForm form = revit.FillManager();
        // Type index 3 gives Model and index 0 a drafting type; the fill is removed under Drafting
        // and found again under Model.
        revit.PickType(revit.Row("Diagonal up"), 3);
        Assert.Null(revit.Fill("Diagonal up"));
        Assert.NotNull(revit.Fill("Diagonal up", FillPatternTarget.Model));
        Assert.Equal("Model", revit.Row("Diagonal up").Cells["PatType"].Value);
        // A move onto a drafting fill of the same name is refused, and the cell keeps the fill's own type.
        DataGridViewRow tile = form.dgvAllPat.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["PatName"].Value == "Tile 12\"" && (string)r.Cells["PatType"].Value == "Model");
        revit.PickType(tile, 0);
        Assert.StartsWith("Fill Exists: ", revit.Dialogs.Single());
        Assert.Equal("Model", tile.Cells["PatType"].Value);
      }
    }

    [Fact]
    public void EditPopupScalesRotatesMovesAndReplacesTheFill()
    {
      using (var revit = new Revit())
      {
        revit.FillManager();
        RowPopupForm popup = revit.Popup("EditMenuItem", "Diagonal up").Single();
        // Trace: a scale of 3/2 turns Diagonal up's 1/16 in spacing into 1.5/16 in, and a 30°
        // rotation turns 45° into 75°. X of 1 moves the origin to 1 in along U, and Keep Readable
        // becomes the AsText host orientation.
        Enter(popup, "txtNumerator", "3");
        Enter(popup, "txtDenominator", "2");
        Enter(popup, "txtRotate", "30");
        Enter(popup, "txtX", "1");
        Revit.Field<ComboBox>(popup, "cmbOrient").SelectedItem = "Keep Readable";
        // A popup that edits an existing fill labels Ok "Replace"; a duplicate's popup uses "Add".
        Assert.Equal("Replace", popup.tsbOk.Text);
        popup.tsbOk.PerformClick();
        revit.Run();
        Assert.Empty(App.PoppedRowForms);
        Assert.Equal(FillPatternHostOrientation.AsText, revit.Fill("Diagonal up").GetFillPattern().HostOrientation);
        FillGrid grid = revit.Fill("Diagonal up").GetFillPattern().GetFillGrid(0);
        Assert.Equal(1.5 * Inch / 16, grid.Offset, 9);
        Assert.Equal(75 * Deg, grid.Angle, 9);
        Assert.Equal(Inch, grid.Origin.U, 9);
      }
    }

    [Fact]
    public void BasicEditAddsDeletesAndChangesLines()
    {
      using (var revit = new Revit())
      {
        revit.FillManager();
        RowPopupForm popup = revit.Popup("EditMenuItem", "Crosshatch").Single();
        // DoEvents lets the tab change take effect before the tab's visibility is checked.
        Revit.Field<TabControl>(popup, "tabStyle").SelectedTab = Revit.Field<TabPage>(popup, "tpgEdit");
        Application.DoEvents();
        Assert.True(Revit.Field<TabPage>(popup, "tpgEdit").Visible);
        var table = Revit.Field<DataGridView>(popup, "dgrSimple");
        Assert.Equal(2, table.Rows.Count);
        // Loaded in inches, the lines are shown and read in mm after a switch of units.
        Revit.Field<RadioButton>(popup, "rdbMm").PerformClick();
        Assert.Equal(3.175, (double)table.Rows[1].Cells["Spacing"].Value, 9);
        Revit.Call(popup, "lblAddLine_Click", null, EventArgs.Empty);
        table.CurrentCell = table.Rows[0].Cells["Angle"];
        // Deleting row 0 removes the 0° line. The remaining 90° line becomes grid 0, and the added
        // line becomes grid 1.
        Revit.Call(popup, "lblDelLine_Click", null, EventArgs.Empty);
        // A click on an origin cell asks for the line origin in a point entry form.
        table.CurrentCell = table.Rows[0].Cells["OriginX"];
        Revit.WhenShown<PointEntryForm>(f =>
        {
          Revit.Field<TextBox>(f, "txtX").Text = "12.7";
          Revit.Field<TextBox>(f, "txtY").Text = "6.35";
          Revit.Field<Button>(f, "btnOk").PerformClick();
        });
        // Column 1 of row 0 is OriginX; 12.7 mm and 6.35 mm become 0.5 in and 0.25 in for the
        // origin's U and V.
        Revit.Call(popup, "dgrSimple_CellMouseClick", table, new DataGridViewCellMouseEventArgs(1, 0, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
        popup.tsbOk.PerformClick();
        revit.Run();
        IList<FillGrid> grids = revit.Fill("Crosshatch").GetFillPattern().GetFillGrids();
        Assert.Equal(2, grids.Count);
        Assert.Equal(90 * Deg, grids[0].Angle, 9);
        Assert.Equal(0.5 * Inch, grids[0].Origin.U, 9);
        Assert.Equal(0.25 * Inch, grids[0].Origin.V, 9);
        Assert.Equal(0.125 * Inch, grids[0].Offset, 9);
        Assert.Equal(0, grids[1].Angle, 9);
        // The added line is 3 mm apart, and 304.8 mm make one foot.
        Assert.Equal(3 / 304.8, grids[1].Offset, 9);
        // In a metric session with the units left off, a new line is 3 mm apart; a line added
        // after deleting down to one can be deleted again.
        string message;
        revit.Host.RunCommand("SOLLELIX.CmdSetMetric", out message);
        popup = revit.Popup("EditMenuItem", "Diagonal up").Single();
        Revit.Field<TabControl>(popup, "tabStyle").SelectedTab = Revit.Field<TabPage>(popup, "tpgEdit");
        Application.DoEvents();
        var delete = Revit.Field<Label>(popup, "lblDelLine");
        // Diagonal up has a single line, so this delete leaves it in place and hides the delete
        // label. After the add there are two lines and the label shows again.
        Revit.Call(popup, "lblDelLine_Click", null, EventArgs.Empty);
        Assert.False(delete.Visible);
        Revit.Call(popup, "lblAddLine_Click", null, EventArgs.Empty);
        Assert.True(delete.Visible);
        popup.tsbOk.PerformClick();
        revit.Run();
        Assert.Equal(3 / 304.8, revit.Fill("Diagonal up").GetFillPattern().GetFillGrid(1).Offset, 9);
      }
    }

    [Fact]
    public void DuplicateOffersTheNextFreeNameAndAddsTheCopy()
    {
      using (var revit = new Revit())
      {
        VelvaNexForm form = revit.FillManager();
        RowPopupForm first = revit.Popup("DuplicateMenuItem", "Diagonal up").Single();
        // Each open Duplicate popup holds its name, so the second popup is offered the next
        // number.
        RowPopupForm second = revit.Popup("DuplicateMenuItem", "Diagonal up").Single();
        Assert.Equal("Diagonal up 2", first.txtPatName.Text);
        Assert.Equal("Diagonal up 3", second.txtPatName.Text);
        Assert.Equal("Add", second.tsbOk.Text);
        second.cmbType.SelectedItem = "Model";
        second.tsbOk.PerformClick();
        revit.Run();
        Assert.Equal(45 * Deg, revit.Fill("Diagonal up 3", FillPatternTarget.Model).GetFillPattern().GetFillGrid(0).Angle, 9);
        // The first popup was never confirmed, so its name never reaches the document.
        Assert.Null(revit.Fill("Diagonal up 2"));
        // Seven fills plus the added copy.
        Assert.Equal(8, form.dgvAllPat.Rows.Count);
      }
    }

    [Fact]
    public void CombineMergesTheSelectedFillsIntoOne()
    {
      using (var revit = new Revit())
      {
        revit.FillManager();
        RowPopupForm popup = revit.Popup("CombineMenuItem", "Diagonal up", "Diagonal down").Single();
        Assert.Equal("<<Combined>>", popup.txtPatName.Text);
        popup.tsbOk.PerformClick();
        revit.Run();
        IList<FillGrid> grids = revit.Fill("<<Combined>>").GetFillPattern().GetFillGrids();
        // The combined fill holds the grids of both sources, at 45° and 135°.
        Assert.Equal(new[] { 45.0, 135.0 }, grids.Select(g => Math.Round(g.Angle / Deg, 6)).OrderBy(a => a));
      }
    }

    [Fact]
    public void CombineTakesAtMostThreeAndNoMoreThanTwelvePopupsOpen()
    {
      using (var revit = new Revit())
      {
        revit.FillManager();
        string[] five = { "Crosshatch", "Diagonal crosshatch", "Diagonal down", "Diagonal up", "Tile 12\"" };
        // Four fills are one too many for Combine, so no popup opens.
        Assert.Empty(revit.Popup("CombineMenuItem", five.Take(4).ToArray()));
        revit.Popup("EditMenuItem", five);
        revit.Popup("EditMenuItem", five);
        // Two rounds of five edits open 10 popups. A third round would make 15, more than 12, so
        // it is refused whole and the count stays at 10.
        Assert.Empty(revit.Popup("EditMenuItem", five));
        Assert.Equal(new[] { "Invalid: Combine 3 or less fills at one time", "Invalid: Operation resulting in > 12 simultaneous editing Forms denied." }, revit.Dialogs);
        Assert.Equal(10, App.PoppedRowForms.Count);
      }
    }

    [Fact]
    public void OverlayBoxesRefuseBadEntriesAndStayOpen()
    {
      using (var revit = new Revit())
      {
        VelvaNexForm form = revit.FillManager();
        // A rename to a name that exists for the same target is refused with a dialog.
        Rename(revit, "Diagonal up", "Crosshatch");
        // The dialog names the existing fill and its type.
        Assert.Equal("Fill Exists: Cannot do this. \n\nExisting Crosshatch(Drafting/Orient To View) definition would be overwritten.", revit.Dialogs.Single());
        // A blank name or one with a comma is refused in the overlay, which stays open until Escape.
        Assert.Equal(new[] { " ", "a,b" }, Rename(revit, "Diagonal up", " ", "a,b"));
        Assert.NotNull(revit.Fill("Diagonal up"));
        Assert.NotNull(revit.Row("Diagonal up"));
        // The swatch limit takes only whole numbers from 10 to 10000.
        List<string> refused = Type("many", "9");
        Revit.Call(form, "txtMaxSwatch_Click", form.txtMaxSwatch, EventArgs.Empty);
        Assert.Equal(new[] { "many", "9" }, refused);
        Assert.Equal(200, App.MaxSwatchGrids);
        Assert.Equal("200", HatchSettings.DefaultGetRegKey("MaxSwatchGrids", null));
        // In the popup, a scale of 0 is refused by the overlay, and a 0 that gets in disables Ok.
        RowPopupForm popup = revit.Popup("EditMenuItem", "Diagonal up").Single();
        // The overlay refuses the 0, so Ok stays enabled. Setting the numerator's Text directly
        // bypasses the overlay, and the 0 then disables Ok.
        Assert.Equal(new[] { "0" }, Enter(popup, "txtDenominator", "0"));
        Assert.True(popup.tsbOk.Enabled);
        Revit.Field<TextBox>(popup, "txtNumerator").Text = "0";
        Assert.False(popup.tsbOk.Enabled);
      }
    }

    [Fact]
    public void OneClickOnAValueBoxOpensOneOverlay()
    {
      using (var revit = new Revit())
      {
        VelvaNexForm form = revit.FillManager();
        // The button-down and button-up pair must open a single overlay, not one per message.
        Assert.Equal(1, Overlays(form.txtMaxSwatch));
        RowPopupForm popup = revit.Popup("EditMenuItem", "Diagonal up").Single();
        Assert.Equal(1, Overlays(Revit.Field<TextBox>(popup, "txtRotate")));
      }
    }

    /// <summary>A left click on the box as the mouse makes it (button down, then up); gives back how many overlays it opened, each left with Escape.</summary>
    static int Overlays(TextBox box)
    {
      // Overlays already answered, so each is counted and closed only once.
      var seen = new List<txtForm>();
      // A Windows Forms timer ticks on the UI message loop, so it fires while the overlay's
      // message loop runs and can close it with Escape.
      var timer = new Timer { Interval = 50 };
      timer.Tick += (s, e) =>
      {
        txtForm f = Application.OpenForms.OfType<txtForm>().FirstOrDefault(o => o.Visible && !seen.Contains(o));
        if (f == null) return;
        seen.Add(f);
        Revit.Call(f, "ProcessCmdKey", new Message(), Keys.Escape);
      };
      timer.Start();
      // WndProc is called by reflection so the box handles the mouse messages as if they came from
      // Windows. wParam 1 marks the left button as down, and the lParam packs y in the high word
      // and x in the low word.
      var wndProc = typeof(Control).GetMethod("WndProc", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
      foreach (int message in new[] { 0x201, 0x202 }) // WM_LBUTTONDOWN, WM_LBUTTONUP at (5, 5)
        wndProc.Invoke(box, new object[] { Message.Create(box.Handle, message, (IntPtr)(message == 0x201 ? 1 : 0), (IntPtr)0x50005) });
      // Stops the polling once both messages have been handled.
      timer.Dispose();
      return seen.Count;
    }

    static object[] Cells(DataGridViewRow row, params string[] columns)
    {
      return columns.Select(c => row.Cells[c].Value).ToArray();
    }

    static string[] Names(VelvaNexForm form)
    {
      return form.dgvAllPat.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["PatName"].Value).ToArray();
    }

    static System.Drawing.Bitmap Swatch(VelvaNexForm form, DataGridViewRow row)
    {
      // The swatch image list is indexed by the absolute PatOrder minus one, so the sign of
      // PatOrder does not change which image is taken.
      return (System.Drawing.Bitmap)form.imgSwatch.Images[Math.Abs((int)row.Cells["PatOrder"].Value) - 1];
    }

    /// <summary>Types into the next txtForm overlay and presses Enter, text by text, then Escape; gives back the refused texts.</summary>
    static List<string> Type(params string[] texts)
    {
      var refused = new List<string>();
      Revit.WhenShown<txtForm>(f =>
      {
        foreach (string text in texts)
        {
          f.tbx.Text = text;
          Revit.Call(f, "ProcessCmdKey", new Message(), Keys.Enter);
          // An accepted text closes the overlay with OK, and the remaining texts are not tried.
          if (f.DialogResult == DialogResult.OK) return;
          // A refused text turns the box coral and leaves the overlay open.
          if (f.tbx.BackColor == Color.Coral && f.Visible) refused.Add(text);
        }
        // Runs only when no text was accepted, so the overlay always closes.
        Revit.Call(f, "ProcessCmdKey", new Message(), Keys.Escape);
      });
      return refused;
    }

    /// <summary>Clicks a read-only box of the popup and types into the overlay it opens.</summary>
    static List<string> Enter(RowPopupForm popup, string box, params string[] texts)
    {
      // The overlay answers must be registered before the click that opens the overlay.
      List<string> refused = Type(texts);
      Revit.Call(popup, "txt_Click", Revit.Field<TextBox>(popup, box), EventArgs.Empty);
      return refused;
    }

    /// <summary>Begins editing the row's name cell (which opens the overlay), then runs the request.</summary>
    static List<string> Rename(Revit revit, string name, params string[] texts)
    {
      List<string> refused = Type(texts);
      App.HKForm.dgvAllPat.CurrentCell = revit.Row(name).Cells["PatName"];
      App.HKForm.dgvAllPat.BeginEdit(true);
      // BeginEdit opens the overlay; CancelEdit then drops the grid's own edit, so the rename
      // comes only from the overlay. Run carries out the queued rename.
      App.HKForm.dgvAllPat.CancelEdit();
      revit.Run();
      return refused;
    }
  }
}
