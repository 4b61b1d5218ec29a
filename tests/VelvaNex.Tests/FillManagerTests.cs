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
    const double Inch = 1.0 / 12, Deg = Math.PI / 180;

    [Fact]
    public void NameMaskFiltersTheListAndIsStored()
    {
      using (var revit = new Revit())
      {
        VelvaNexForm form = revit.FillManager();
        Assert.Equal(new object[] { "Drafting/Orient To View", 1, "Basic" }, Cells(revit.Row("Diagonal up"), "PatType", "PatGrids", "Style"));
        Assert.Equal(new object[] { "Model", 2, "Custom" }, Cells(revit.Row("Block 8x16"), "PatType", "PatGrids", "Style"));
        Assert.Equal(new object[] { 0, "SOLID" }, Cells(revit.Row("<Solid fill>"), "PatGrids", "Style"));
        var mask = Revit.Field<ComboBox>(form, "cmbMask");
        mask.Text = "d*l up,?ile";
        Revit.Call(form, "cmbMask_KeyDown", mask, new KeyEventArgs(Keys.Return));
        revit.Run();
        Revit.Call(form, "SetOptions");
        Assert.Equal(new[] { "Diagonal up", "Tile 12\"" }, Names(form));
        Assert.EndsWith("(filtered)", form.Text);
        Assert.Equal(" Filtered: 2 ", form.tslFiltered.Text);
        Assert.Equal(" In project: 7 ", form.tslProject.Text);
        Assert.Equal("d*l up,?ile", HatchSettings.DefaultGetRegKey("FillNameMask", null));
        Assert.Contains("d*l up,?ile\t", HatchSettings.DefaultGetRegKey("FillNameMasks", null));
        // A fill matched by two terms is listed once.
        mask.Text = "diagonal,cross";
        Revit.Call(form, "cmbMask_KeyDown", mask, new KeyEventArgs(Keys.Return));
        revit.Run();
        Revit.Call(form, "SetOptions");
        Assert.Equal(new[] { "Crosshatch", "Diagonal crosshatch", "Diagonal down", "Diagonal up" }, Names(form));
        Assert.Equal(" Filtered: 4 ", form.tslFiltered.Text);
        // The Filter label turns the filter off, for this session only.
        Revit.Call(form, "lblMask_Click", null, EventArgs.Empty);
        revit.Run();
        Revit.Call(form, "SetOptions");
        Assert.Equal(7, form.dgvAllPat.Rows.Count);
        Assert.EndsWith("(unfiltered)", form.Text);
        Assert.Equal("diagonal,cross", HatchSettings.DefaultGetRegKey("FillNameMask", null));
      }
    }

    [Fact]
    public void SwatchLimitIsSetInItsBoxAndFillsOverItAreCounted()
    {
      using (var revit = new Revit())
      {
        var big = new FillPattern("Dense", FillPatternTarget.Drafting, FillPatternHostOrientation.ToView);
        big.SetFillGrids(Enumerable.Range(0, 12).Select(i => new FillGrid(i * 15 * Deg, Inch)).ToList());
        FillPatternElement.Create(revit.Doc, big);
        VelvaNexForm form = revit.FillManager();
        Assert.Equal("All <= ", form.lblSwatchLimit.Text);
        Type("10");
        Revit.Call(form, "txtMaxSwatch_Click", form.txtMaxSwatch, EventArgs.Empty);
        revit.Run();
        Assert.Equal(10, App.MaxSwatchGrids);
        Assert.Equal("10", HatchSettings.DefaultGetRegKey("MaxSwatchGrids", null));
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
      }
    }

    [Fact]
    public void ChangingTheTypeToModelMovesTheFillToModel()
    {
      using (var revit = new Revit())
      {
        VelvaNexForm form = revit.FillManager();
        form.dgvAllPat.CurrentCell = revit.Row("Diagonal up").Cells["PatType"];
        form.dgvAllPat.BeginEdit(true);
        ((ComboBox)form.dgvAllPat.EditingControl).SelectedIndex = 3;
        Application.DoEvents();
        revit.Run();
        Assert.Null(revit.Fill("Diagonal up"));
        Assert.NotNull(revit.Fill("Diagonal up", FillPatternTarget.Model));
        Assert.Equal("Model", revit.Row("Diagonal up").Cells["PatType"].Value);
      }
    }

    [Fact]
    public void EditPopupScalesRotatesMovesAndReplacesTheFill()
    {
      using (var revit = new Revit())
      {
        revit.FillManager();
        RowPopupForm popup = Popup(revit, "EditMenuItem", "Diagonal up").Single();
        Enter(popup, "txtNumerator", "3");
        Enter(popup, "txtDenominator", "2");
        Enter(popup, "txtRotate", "30");
        Enter(popup, "txtX", "1");
        Assert.Equal("Replace", popup.tsbOk.Text);
        popup.tsbOk.PerformClick();
        revit.Run();
        Assert.Empty(App.PoppedRowForms);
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
        RowPopupForm popup = Popup(revit, "EditMenuItem", "Crosshatch").Single();
        Revit.Field<TabControl>(popup, "tabStyle").SelectedTab = Revit.Field<TabPage>(popup, "tpgEdit");
        var table = Revit.Field<DataGridView>(popup, "dgrSimple");
        Assert.Equal(2, table.Rows.Count);
        Revit.Call(popup, "lblAddLine_Click", null, EventArgs.Empty);
        table.CurrentCell = table.Rows[0].Cells["Angle"];
        Revit.Call(popup, "lblDelLine_Click", null, EventArgs.Empty);
        // A click on an origin cell asks for the line origin in a point entry form.
        table.CurrentCell = table.Rows[0].Cells["OriginX"];
        Revit.WhenShown<PointEntryForm>(f =>
        {
          Revit.Field<TextBox>(f, "txtX").Text = "0.5";
          Revit.Field<TextBox>(f, "txtY").Text = "0.25";
          Revit.Field<Button>(f, "btnOk").PerformClick();
        });
        Revit.Call(popup, "dgrSimple_CellMouseClick", table, new DataGridViewCellMouseEventArgs(1, 0, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
        popup.tsbOk.PerformClick();
        revit.Run();
        IList<FillGrid> grids = revit.Fill("Crosshatch").GetFillPattern().GetFillGrids();
        Assert.Equal(2, grids.Count);
        Assert.Equal(90 * Deg, grids[0].Angle, 9);
        Assert.Equal(0.5 * Inch, grids[0].Origin.U, 9);
        Assert.Equal(0.25 * Inch, grids[0].Origin.V, 9);
        Assert.Equal(0, grids[1].Angle, 9);
        Assert.Equal(0.125 * Inch, grids[1].Offset, 9);
      }
    }

    [Fact]
    public void DuplicateOffersTheNextFreeNameAndAddsTheCopy()
    {
      using (var revit = new Revit())
      {
        VelvaNexForm form = revit.FillManager();
        RowPopupForm first = Popup(revit, "DuplicateMenuItem", "Diagonal up").Single();
        RowPopupForm second = Popup(revit, "DuplicateMenuItem", "Diagonal up").Single();
        Assert.Equal("Diagonal up 2", first.txtPatName.Text);
        Assert.Equal("Diagonal up 3", second.txtPatName.Text);
        Assert.Equal("Add", second.tsbOk.Text);
        second.tsbOk.PerformClick();
        revit.Run();
        Assert.Equal(45 * Deg, revit.Fill("Diagonal up 3").GetFillPattern().GetFillGrid(0).Angle, 9);
        Assert.Null(revit.Fill("Diagonal up 2"));
        Assert.Equal(8, form.dgvAllPat.Rows.Count);
      }
    }

    [Fact]
    public void CombineMergesTheSelectedFillsIntoOne()
    {
      using (var revit = new Revit())
      {
        revit.FillManager();
        RowPopupForm popup = Popup(revit, "CombineMenuItem", "Diagonal up", "Diagonal down").Single();
        Assert.Equal("<<Combined>>", popup.txtPatName.Text);
        popup.tsbOk.PerformClick();
        revit.Run();
        IList<FillGrid> grids = revit.Fill("<<Combined>>").GetFillPattern().GetFillGrids();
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
        Assert.Empty(Popup(revit, "CombineMenuItem", five.Take(4).ToArray()));
        Popup(revit, "EditMenuItem", five);
        Popup(revit, "EditMenuItem", five);
        Assert.Empty(Popup(revit, "EditMenuItem", five));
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
        RowPopupForm popup = Popup(revit, "EditMenuItem", "Diagonal up").Single();
        Assert.Equal(new[] { "0" }, Enter(popup, "txtDenominator", "0"));
        Assert.True(popup.tsbOk.Enabled);
        Revit.Field<TextBox>(popup, "txtNumerator").Text = "0";
        Assert.False(popup.tsbOk.Enabled);
      }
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
          if (f.DialogResult == DialogResult.OK) return;
          if (f.tbx.BackColor == Color.Coral && f.Visible) refused.Add(text);
        }
        Revit.Call(f, "ProcessCmdKey", new Message(), Keys.Escape);
      });
      return refused;
    }

    /// <summary>Clicks a read-only box of the popup and types into the overlay it opens.</summary>
    static List<string> Enter(RowPopupForm popup, string box, params string[] texts)
    {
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
      App.HKForm.dgvAllPat.CancelEdit();
      revit.Run();
      return refused;
    }

    /// <summary>Selects the rows and clicks the menu item; gives back the popups it opened.</summary>
    static List<RowPopupForm> Popup(Revit revit, string menuItem, params string[] names)
    {
      int open = App.PoppedRowForms.Count;
      App.HKForm.dgvAllPat.ClearSelection();
      foreach (string name in names) revit.Row(name).Selected = true;
      Revit.Call(App.HKForm, "SetOptions");
      Revit.Field<ToolStripMenuItem>(App.HKForm, menuItem).PerformClick();
      return App.PoppedRowForms.Skip(open).Cast<RowPopupForm>().ToList();
    }
  }
}
