/*
 * Covers ribbon commands, a grid-only orientation change, clipboard import of unused matches,
 * purge, context-menu delete, and how the fill manager behaves when documents open, close or
 * switch. `Press` finds a visible ribbon push button by its displayed text and runs its command
 * class through the host, just as a click would. Each test builds its own `Revit` harness and
 * checks the document's fills, the grid rows and the dialog texts afterwards.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;

namespace SOLLELIX.Tests
{
  public class RibbonMenuAndDocumentTests
  {
    /// <summary>Presses a visible button of that ribbon by its text, as Host.Press does on the host's own.</summary>
    private static Result Press(Revit revit, UIControlledApplication uic, string text)
    {
      // Button text may contain "\r\n" line breaks, which are joined with a space so "Keep
      // Readable" matches a two-line label. Single throws if no visible button matches or if
      // several do.
      PushButton button = uic.RibbonPanels.Where(p => p.Visible).SelectMany(p => p.GetItems()).Where(i => i.Visible).OfType<PushButton>()
        .Single(b => b.ItemText.Replace("\r\n", " ") == text);
      string message;
      return revit.Host.RunCommand(button.ClassName, out message);
    }

    [Fact]
    public void RibbonToolsShowAndHideAddLineStylesAndOfferTutorial()
    {
      using (var revit = new Revit())
      {
        UIControlledApplication uic = revit.ToolsRibbon();
        // Every button of the tools ribbon names a command class the add-in has (Help and
        // Website included, which would start a help viewer or a browser if run here).
        var buttons = uic.RibbonPanels.SelectMany(p => p.GetItems())
          .SelectMany(i => i is PulldownButton ? ((PulldownButton)i).GetItems() : new[] { i as PushButton }).Where(b => b != null);
        // Every listed class name must resolve to a type in the add-in assembly that implements
        // IExternalCommand. The class name is the failure message.
        Assert.All(buttons, b => Assert.True(typeof(IExternalCommand).IsAssignableFrom(revit.Host.AddInAssembly.GetType(b.ClassName)), b.ClassName));
        // Tools swaps the expanded and collapsed panels, and pressing it again swaps them back.
        Assert.Equal(Result.Succeeded, Press(revit, uic, "Tools"));
        Assert.True(App.rbpExpanded.Visible);
        Assert.False(App.rbpCollapsed.Visible);
        // The Yes answer is queued before the press, so it answers the line-style prompt.
        revit.Answers.Enqueue(TaskDialogResult.Yes);
        Assert.Equal(Result.Succeeded, Press(revit, uic, "LineStyles"));
        revit.Run();
        var styles = revit.Doc.Settings.Categories.get_Item(BuiltInCategory.OST_Lines).SubCategories.Select(c => c.Name).ToList();
        Assert.Subset(styles.ToHashSet(), new[] { "=VelvaNexArrangement=", "=VelvaNexDots=", "=VelvaNexLines=", "=VelvaNexInfiniteLines=" }.ToHashSet());
        // Cancel declines the tutorial download prompt.
        revit.Answers.Enqueue(TaskDialogResult.Cancel);
        Assert.Equal(Result.Succeeded, Press(revit, uic, "Tutorial"));
        Assert.StartsWith("VelvaNex Tutorial Project: Download ", revit.Dialogs.Last());
        Assert.Equal(Result.Succeeded, Press(revit, uic, "Tools"));
        Assert.False(App.rbpExpanded.Visible);
        Assert.True(App.rbpCollapsed.Visible);
      }
    }

    [Fact]
    public void RibbonOrientationButtonsSetTheirOwnOrientation()
    {
      using (var revit = new Revit())
      {
        UIControlledApplication uic = revit.ToolsRibbon();
        // Tools must be pressed first, because Press only searches visible panels and the
        // orientation buttons sit on the expanded one.
        Press(revit, uic, "Tools");
        Press(revit, uic, "Keep Readable");
        Assert.Equal(FillPatternHostOrientation.AsText, App.defHostOrientation);
        Assert.Equal("Keep Readable", HatchSettings.DefaultGetRegKey("FillOrientation", ""));
        Press(revit, uic, "Align With Element");
        Assert.Equal(FillPatternHostOrientation.ToHost, App.defHostOrientation);
        Assert.Equal("Align with element", HatchSettings.DefaultGetRegKey("FillOrientation", ""));
      }
    }

    [Fact]
    public void GridOrientationOnlyChangeReachesTheDocument()
    {
      using (var revit = new Revit())
      {
        revit.FillManager();
        revit.PickType(revit.Row("Diagonal up"), 1);
        Assert.Equal(FillPatternHostOrientation.AsText, revit.Fill("Diagonal up").GetFillPattern().HostOrientation);
        // Only the orientation changes: the target stays Drafting, and both the fill and its row
        // show the new value.
        Assert.Equal("Drafting/Keep Readable", revit.Row("Diagonal up").Cells["PatType"].Value);
      }
    }

    [Fact]
    public void ImportMatchedUnusedReplacesOnlyUnusedFillsOfTheProject()
    {
      using (var revit = new Revit())
      {
        VelvaNexForm form = revit.FillManager();
        // All three clipboard fills have a single 0° grid, so a replaced fill shows angle 0.
        Clipboard.SetText("*Diagonal up\n0, 0,0, 0,0.25\n*Diagonal down\n0, 0,0, 0,0.25\n*Brand new\n0, 0,0, 0,0.25\n");
        Revit.WhenShown<HatchInputForm>(f =>
        {
          Revit.Field<ToolStripMenuItem>(f, "btnImportMatchedUnused").PerformClick();
        });
        Revit.Field<ToolStripMenuItem>(form, "importClipboardToolStripMenuItem").PerformClick();
        revit.Run();
        Assert.Equal(0, revit.Fill("Diagonal up").GetFillPattern().GetFillGrid(0).Angle);
        // Diagonal down is in use, so it keeps its 135° grid, and Brand new is not added because
        // it matches nothing in the project.
        Assert.Equal(135 * Math.PI / 180, revit.Fill("Diagonal down").GetFillPattern().GetFillGrid(0).Angle, 6);
        Assert.Null(revit.Fill("Brand new"));
        Assert.Equal("Import matched unused: Replaced Drafting fill Diagonal up", revit.Dialogs.Last());
      }
    }

    [Fact]
    public void PurgeDeletesUnusedFillsButKeepsSolidFill()
    {
      using (var revit = new Revit())
      {
        VelvaNexForm form = revit.FillManager();
        Revit.Field<ToolStripMenuItem>(form, "PurgeMenuItem").PerformClick();
        revit.Run();
        Assert.StartsWith("Purge: Purge these unused fills?", revit.Dialogs.Single());
        var left = new FilteredElementCollector(revit.Doc).OfClass(typeof(FillPatternElement)).Cast<FillPatternElement>().Select(f => f.Name);
        // Names are compared in ordinal order, so "<Solid fill>" sorts first.
        Assert.Equal(new[] { "<Solid fill>", "Block 8x16", "Diagonal crosshatch", "Diagonal down" }, left.OrderBy(n => n, StringComparer.Ordinal));
        Assert.Equal(4, form.dgvAllPat.Rows.Count);
      }
    }

    [Fact]
    public void ContextDeleteTakesTheRightClickedRowAndRefusesAFillInUse()
    {
      using (var revit = new Revit())
      {
        VelvaNexForm form = revit.FillManager();
        DataGridView grid = form.dgvAllPat;
        DataGridViewRow up = revit.Row("Diagonal up");
        // The right-click makes the row current and stashes it (and selects it alone); the selection
        // is then one other row, in use, so the right-clicked row is not in it.
        Revit.Call(form, "dgvAllPat_CellMouseDown", grid, new DataGridViewCellMouseEventArgs(2, up.Index, 0, 0, new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0)));
        grid.ClearSelection();
        revit.Row("Diagonal down").Selected = true;
        // SetOptions is called here because the popDelete item needs a selected row.
        Revit.Call(form, "SetOptions"); // as the form's timer does: the menu needs a selected row
        Revit.Field<ToolStripMenuItem>(form, "popDelete").PerformClick();
        // The context menu is closed by hand, since no click outside it ever happens.
        Revit.Field<ContextMenuStrip>(form, "popCtxMnu").Close();
        revit.Run();
        // The right-clicked row is deleted even though it is not in the selection, while the
        // selected used fill is refused.
        Assert.Null(revit.Fill("Diagonal up"));
        Assert.NotNull(revit.Fill("Diagonal down"));
        Assert.StartsWith("Fill pattern in use: \"Diagonal down\" is in use by:-", revit.Dialogs.Single());
      }
    }

    [Fact]
    public void AfterTheActiveDocumentClosesFillManagerListsTheOtherDocument()
    {
      using (var revit = new Revit())
      {
        Document second = RevitHost.Host.NewDocument(revit.Host.Application, "Project2");
        second.PathName = "C:\\Projects\\Project2.rvt";
        revit.Host.Open(second);
        // This fill exists only in the second document, so its row shows which document the grid
        // lists.
        FillPatternElement.Create(second, new FillPattern("Only in Project2", FillPatternTarget.Drafting, FillPatternHostOrientation.ToView, 0, 0.1));
        revit.FillManager();
        Assert.NotNull(revit.Row("Only in Project2"));
        revit.Host.Close(second);
        VelvaNexForm form = revit.FillManager();
        Assert.True(form.Visible);
        Assert.Null(revit.Row("Only in Project2"));
        // After the close, the grid lists the remaining document's 7 fills.
        Assert.Equal(7, form.dgvAllPat.Rows.Count);
      }
    }

    [Fact]
    public void SwitchingDocumentsClosesEveryPopup()
    {
      using (var revit = new Revit())
      {
        revit.FillManager();
        // Opens an edit popup for each of the three named rows.
        var popups = revit.Popup("EditMenuItem", "Diagonal up", "Crosshatch", "Tile 12\"");
        Assert.Equal(3, popups.Count);
        Document second = RevitHost.Host.NewDocument(revit.Host.Application, "Project2");
        second.PathName = "C:\\Projects\\Project2.rvt";
        revit.Host.Open(second);
        // Opening a second document switches the active one, which must empty PoppedRowForms and
        // hide every popup.
        Assert.Empty(App.PoppedRowForms);
        Assert.All(popups, p => Assert.False(p.Visible));
      }
    }
    [Fact]
    public void EditOfTwoRowsOpensTheSecondPopupBelowRightOfTheFirst()
    {
      using (var revit = new Revit())
      {
        revit.FillManager();
        var popups = revit.Popup("EditMenuItem", "Block 8x16", "Crosshatch");
        // Lets pending window messages run so the second popup is shown and placed.
        Application.DoEvents();
        Form first = popups[0], second = popups[1];
        Assert.True(second.Visible);
        // The second popup opens 30 pixels right of and below the first.
        Assert.Equal(new System.Drawing.Point(first.Left + 30, first.Top + 30), second.Location);
      }
    }
  }
}
