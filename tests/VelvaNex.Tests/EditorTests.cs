/*
 * xUnit tests for the commands and menu items that pass a fill pattern through the external
 * editor. Each test opens a Revit session in a using block, calls DetectEditor, and then starts
 * work with a menu click or `Host.RunCommand`. It calls `revit.Run` before any assertion, so the
 * queued work has finished first. Results are read from `App.PoppedRowForms` (the popups opened),
 * `App.InFile` (the transfer file written for the editor) and `revit.Dialogs` (the messages
 * shown). The document only gains a fill after the popup's Ok.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Xunit;

namespace SOLLELIX.Tests
{
  /// <summary>
  /// The commands and menu items that shell out to the VelvaNex editor (its stand-in, which returns the transfer file
  /// unchanged) and offer what it returns in a popup.
  /// </summary>
  public class EditorTests
  {
    /// <summary>
    /// Checks that the popup is shown and reads its private FPin field by reflection, which holds
    /// the fill the popup offers.
    /// </summary>
    private static FillPattern Offered(Form popup)
    {
      Assert.True(popup.Visible);
      return Revit.Field<FillPattern>(popup, "FPin");
    }

    private static DetailLine AddLine(Document doc, GraphicsStyle style, double x1, double y1, double x2, double y2)
    {
      // Coordinates are in feet and the line lies in the XY plane at z 0, so the helper works only
      // for plan-like detail geometry.
      var line = new DetailLine { GeometryCurve = Line.CreateBound(new XYZ(x1, y1, 0), new XYZ(x2, y2, 0)), LineStyle = style };
      doc.AddElement(line);
      return line;
    }

    [Fact]
    public void NewCustomFillOffersTheEditorsPatternInAPopup()
    {
      using (var revit = new Revit())
      {
        VelvaNexForm form = revit.FillManager();
        revit.DetectEditor();
        Revit.Call(form, "SetOptions");
        Revit.Field<ToolStripMenuItem>(form, "CustomMenuItem").PerformClick();
        // The assertions below rely on Run having processed the work the menu click started;
        // before it, no popup is expected.
        revit.Run();
        FillPattern fill = Offered(App.PoppedRowForms.Single());
        Assert.Equal("VelvaNex Fill", fill.Name);
        Assert.Equal(FillPatternTarget.Drafting, fill.Target);
        Assert.Equal(0, fill.GridCount);
        // In the transfer file, a pattern header line begins with an asterisk followed by the fill
        // name, as in a .pat file.
        Assert.Contains("*VelvaNex Fill", File.ReadAllText(App.InFile));
        // Nothing reaches the document before the popup's Ok.
        Assert.Null(revit.Fill("VelvaNex Fill"));
        Assert.Empty(revit.Dialogs);
      }
    }

    [Fact]
    public void QuickFillFromTheRibbonOffersABumpedDefaultName()
    {
      using (var revit = new Revit())
      {
        revit.DetectEditor();
        // "Crosshatch" already names a fill in the project, so the quick fill is offered as
        // "Crosshatch 2", the first numbered name that is free.
        App.defFillName = "Crosshatch";
        string message;
        Assert.Equal(Result.Succeeded, revit.Host.RunCommand("SOLLELIX.CmdGoQuickFill", out message));
        revit.Run();
        FillPattern fill = Offered(App.PoppedRowForms.Single());
        Assert.Equal("Crosshatch 2", fill.Name);
        Assert.Equal(FillPatternTarget.Drafting, fill.Target);
        Assert.Empty(revit.Dialogs);
      }
    }

    [Fact]
    public void TemplatedFillPacksTheSelectedLinesAroundTheArrangementOrigin()
    {
      using (var revit = new Revit())
      {
        revit.DetectEditor();
        string message;
        // The queued Yes answers the task dialog of CmdLineStyles, which creates the line
        // subcategories looked up by name below.
        revit.Answers.Enqueue(TaskDialogResult.Yes);
        Assert.Equal(Result.Succeeded, revit.Host.RunCommand("SOLLELIX.CmdLineStyles", out message));
        revit.Run();
        Category lines = revit.Doc.Settings.Categories.get_Item(BuiltInCategory.OST_Lines);
        Func<string, GraphicsStyle> addStyle = name =>
        {
          var s = new GraphicsStyle(lines.SubCategories.Single(c => c.Name == name));
          revit.Doc.AddElement(s);
          return s;
        };
        GraphicsStyle arrangement = addStyle("=VelvaNexArrangement="), dashed = addStyle("=VelvaNexLines=");
        // Two arrangement vectors of 6 in meeting at (2 ft, 1 ft), and one 3.6 in pattern line.
        var picked = new[]
        {
          AddLine(revit.Doc, arrangement, 2, 1, 2.5, 1),
          AddLine(revit.Doc, arrangement, 2, 1, 2, 1.5),
          AddLine(revit.Doc, dashed, 2.1, 1.2, 2.4, 1.2)
        };
        // One arrangement line is refused before any line is written, also on a session's first
        // template, when there are no arrangement vectors yet.
        RequestHandler.RVec = RequestHandler.BVec = null;
        // Skip(1) drops the first arrangement line, so only one arrangement line and the pattern
        // line are picked, and the command must refuse them.
        Selection.Picker = (doc, type, prompt) => picked.Skip(1).Select(l => new Reference(l)).ToList();
        Assert.Equal(Result.Succeeded, revit.Host.RunCommand("SOLLELIX.CmdGoTemplate", out message));
        revit.Run();
        Assert.StartsWith("One arranging line selected: ", revit.Dialogs.Last());
        Assert.Empty(App.PoppedRowForms);
        // With both vectors picked, the point where they meet, (2, 1) ft, becomes the arrangement
        // origin written as ORG<0,0.
        Selection.Picker = (doc, type, prompt) => picked.Select(l => new Reference(l)).ToList();
        Assert.Equal(Result.Succeeded, revit.Host.RunCommand("SOLLELIX.CmdGoTemplate", out message));
        revit.Run();
        string[] template = File.ReadAllLines(App.InFile);
        Assert.Contains("*VelvaNex Fill,VelvaNex Trial", template);
        Assert.Contains(";%TYPE=Drafting", template);
        Assert.Contains(";;>ORG<0,0", template);
        // angle, origin from the arrangement origin, length, then the two vectors, in inches.
        Assert.Equal(";;><0,1.2,2.4,3.6,6,0,0,6", template.Single(l => l.StartsWith(";;><")));
        FillPattern fill = Offered(App.PoppedRowForms.Single());
        Assert.Equal("VelvaNex Fill", fill.Name);
        Assert.Equal(FillPatternTarget.Drafting, fill.Target);
      }
    }

    [Fact]
    public void CustomEditOfAPopupReopensTheEditedFillInANewPopup()
    {
      using (var revit = new Revit())
      {
        VelvaNexForm form = revit.FillManager();
        revit.DetectEditor();
        form.dgvAllPat.CurrentCell = revit.Row("Crosshatch").Cells["PatName"];
        Revit.Call(form, "dgvAllPat_DoubleClick", form.dgvAllPat, EventArgs.Empty);
        Form first = App.PoppedRowForms.Single();
        // Selecting the design tab disposes the first popup and sends its fill to the editor;
        // after Run, the edited fill comes back in a different popup.
        Revit.Field<TabControl>(first, "tabStyle").SelectedTab = Revit.Field<TabPage>(first, "tpgDesign");
        Application.DoEvents();
        Assert.True(first.IsDisposed);
        revit.Run();
        Form second = App.PoppedRowForms.Single();
        Assert.NotSame(first, second);
        FillPattern fill = Offered(second);
        Assert.Equal("Crosshatch", fill.Name);
        // The returned fill keeps Crosshatch's grids at 0° and 90°, 1/96 ft (1/8 in) apart.
        Assert.Equal(new[] { 0.0, 90.0 }, fill.GetFillGrids().Select(g => Math.Round(g.Angle * 180 / Math.PI, 6)));
        Assert.All(fill.GetFillGrids(), g => Assert.Equal(1.0 / 96, g.Offset, 9));
        Assert.Empty(revit.Dialogs);
      }
    }

    [Fact]
    public void WithoutTheEditorProgramNewFillReportsItCannotStartIt()
    {
      using (var revit = new Revit())
      {
        revit.DetectEditor();
        // Points the editor path into a folder that does not exist, so starting the program fails.
        App.SHK.ExePath = Path.Combine(Revit.Folder, "missing", "VelvaNex.exe");
        string message;
        Assert.Equal(Result.Succeeded, revit.Host.RunCommand("SOLLELIX.CmdGoNewFill", out message));
        revit.Run();
        // The message puts "Cannot shell" directly before the path, with no space between them.
        Assert.StartsWith("Cannot shell" + App.SHK.ExePath + ": Error: ", revit.Dialogs.Single());
        Assert.Empty(App.PoppedRowForms);
        // When the editor cannot start, no popup opens and no transfer file is left behind.
        Assert.False(File.Exists(App.InFile));
      }
    }
  }
}
