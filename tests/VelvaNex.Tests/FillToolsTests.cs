/*
 * Drives the add-in's fill-pattern tools through a hosted Revit session and checks what they leave
 * behind: fill patterns, dialog texts, the clipboard, exported files and stored settings. Each
 * test opens a `Revit` harness, clicks menu items or runs ribbon commands, and calls `revit.Run()`
 * after each action and before its checks. Modal dialogs are answered by callbacks registered
 * before the click that opens them: `Revit.WhenShown` handles the add-in's own forms, and the
 * `OnShown` timer handles file dialogs. The helpers turn grids into degree lists, read several
 * stored settings as one pipe-joined string, and import the shared `Pats` text through the
 * clipboard.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;

namespace SOLLELIX.Tests
{
  public class FillToolsTests
  {
    /// <summary>
    /// One inch in feet, the unit in which the grids report offsets and segments; so `Inch / 8` is
    /// an eighth of an inch, and mm values are checked as `mm / 304.8`.
    /// </summary>
    private const double Inch = 1.0 / 12;

    // As Revit writes them: units at the top, a type under its name (carried on to the next fills).
    private const string Pats = ";%UNITS=MM\n*Stripes,mm\n;%TYPE=MODEL\n0,0,0,0,100\n90,0,0,0,50,25,-25\n*Bricks\n0,0,0,0,200\n" +
      "*Diagonal up\n;%TYPE=DRAFTING\n45,0,0,0,6.35\n*Diagonal down\n135,0,0,0,6.35\n*Hatch\n0,0,0,0,12.7\n";

    /// <summary>
    /// Fetches the named ToolStripItem field from the form through the harness's reflection helper
    /// and fires its click, as a user would.
    /// </summary>
    private static void Click(object form, string item) => Revit.Field<ToolStripItem>(form, item).PerformClick();

    /// <summary>
    /// Converts each grid angle from radians to degrees and rounds it to 6 places, so a computed
    /// 45° reads "45" and not a long fraction. The angles are comma-joined in grid order, so a
    /// crosshatch gives "45,135".
    /// </summary>
    private static string Angles(FillPatternElement fill) =>
      string.Join(",", fill.GetFillPattern().GetFillGrids().Select(g => Math.Round(g.Angle * 180 / Math.PI, 6)));

    // Mono shows message boxes and file dialogs as forms of its own internal types.
    private static Timer OnShown(string typeName, Action<Form> act)
    {
      // The 50 ms timer polls Application.OpenForms on the UI thread while the modal dialog's
      // message loop runs. It keeps ticking, and may act again on a later tick, until the caller
      // disposes it.
      var timer = new Timer { Interval = 50 };
      timer.Tick += (s, e) =>
      {
        // Matches by runtime type name because the dialog classes cannot be named here. Only
        // visible forms count, so a hidden instance is skipped.
        Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == typeName);
        if (form != null) act(form);
      };
      timer.Start();
      // The timer is returned because OnShown never stops it itself.
      return timer;
    }

    private static void AnswerFileDialog(string path, int filterIndex = 1)
    {
      // Declared as null first so the lambda can capture the variable and dispose the very timer
      // that calls it.
      Timer timer = null;
      timer = OnShown("DialogForm", form =>
      {
        // Disposing on the first hit makes sure the dialog is answered only once.
        timer.Dispose();
        // The found form's "owner" field holds the FileDialog. Its non-public controls are then
        // read by reflection on FileDialog.
        var dialog = Revit.Field<FileDialog>(form, "owner");
        // filterIndex is 1-based, like FileDialog.FilterIndex, so the default of 1 selects combo
        // item 0.
        Func<string, Control> c = name => (Control)typeof(FileDialog).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
        ((System.Windows.Forms.ComboBox)c("fileTypeComboBox")).SelectedIndex = filterIndex - 1;
        // The path is written into the name box before the open/save button is pressed, so the
        // dialog accepts it as if it had been typed.
        c("fileNameComboBox").Text = path;
        ((Button)c("openSaveButton")).PerformClick();
      });
    }

    // The rows are selected after the grid is sorted by the sortedBy column, if one is given.
    private static void Import(Revit revit, string style, string sortedBy, params int[] rows)
    {
      // Every import reads the same Pats text, so an unsorted row index names its fill in order: 0
      // Stripes, 1 Bricks, 2 Diagonal up, 3 Diagonal down, 4 Hatch.
      Clipboard.SetText(Pats);
      // Registered before the menu click, because that click shows the input form modally and the
      // callback must already be waiting.
      Revit.WhenShown<HatchInputForm>(f =>
      {
        var grid = Revit.Field<DataGridView>(f, "dgvInputPats");
        // Sorting first changes which fill each row index names. For example, sorted by PatName,
        // row 0 is Bricks.
        if (sortedBy != null) grid.Sort(grid.Columns[sortedBy], System.ComponentModel.ListSortDirection.Ascending);
        foreach (int i in rows) grid.Rows[i].Selected = true;
        // style is the field name of an import button on the input form, such as
        // "btnImportSelected". Clicking it performs that kind of import.
        Click(f, style);
      });
      // App.HKForm is only used after a test has called revit.FillManager().
      Click(App.HKForm, "importClipboardToolStripMenuItem");
      revit.Run();
    }

    /// <summary>
    /// Reads each key with "" as the fallback and joins the values with "|" in key order, so one
    /// assertion checks several settings at once.
    /// </summary>
    private static string Stored(params string[] keys) => string.Join("|", keys.Select(k => HatchSettings.DefaultGetRegKey(k, "")));

    [Fact]
    public void NewBasicMenuAddsParallelCrosshatchAndTriangularFills()
    {
      using (var revit = new Revit())
      {
        VelvaNexForm form = revit.FillManager();
        foreach (string kind in new[] { "Parallel", "Crosshatch", "Triangular" }) Click(form, "Basic" + kind + "MenuItem");
        // ToList takes a snapshot, so the loop never enumerates the live collection while OK and
        // Run change the open popups.
        foreach (Form popup in App.PoppedRowForms.ToList())
        {
          Click(popup, "tsbOk");
          revit.Run();
        }
        // New fills are named "VelvaNex Fill", then "VelvaNex Fill 2" and "VelvaNex Fill 3" in
        // click order. Parallel gives one grid, crosshatch gives two grids 90° apart, and
        // triangular gives three grids 60° apart.
        Assert.Equal("45", Angles(revit.Fill("VelvaNex Fill")));
        Assert.Equal("45,135", Angles(revit.Fill("VelvaNex Fill 2")));
        Assert.Equal("30,90,150", Angles(revit.Fill("VelvaNex Fill 3")));
        // All three triangular grids share an offset of Inch / 8, checked to 9 places.
        Assert.All(revit.Fill("VelvaNex Fill 3").GetFillPattern().GetFillGrids(), g => Assert.Equal(Inch / 8, g.Offset, 9));
      }
    }

    [Fact]
    public void RibbonGoPlainFollowsTheDefaultTargetAndUnits()
    {
      using (var revit = new Revit())
      {
        string message;
        // The target and units are set through their own commands first, so the new fill must come
        // out as a Model pattern measured in mm.
        revit.Host.RunCommand("SOLLELIX.CmdSetModel", out message);
        revit.Host.RunCommand("SOLLELIX.CmdSetMetric", out message);
        // The command only pops the row form. The fill exists only after OK is clicked and the
        // next Run.
        Assert.Equal(Result.Succeeded, revit.Host.RunCommand("SOLLELIX.CmdGoPlain2", out message));
        revit.Run();
        Click(App.PoppedRowForms.Single(), "tsbOk");
        revit.Run();
        FillPatternElement fill = revit.Fill("VelvaNex Fill", FillPatternTarget.Model);
        Assert.Equal("45,135", Angles(fill));
        // 250 / 304.8 is 250 mm in feet, the offset both grids get under these defaults.
        Assert.All(fill.GetFillPattern().GetFillGrids(), g => Assert.Equal(250 / 304.8, g.Offset, 9));
      }
    }

    [Fact]
    public void ImportFromClipboardLoadsEachStylesRowsWithUnitsAndTargets()
    {
      using (var revit = new Revit())
      {
        revit.FillManager();
        // Row 4 is Hatch. It is a Drafting fill because the ";%TYPE=DRAFTING" line above Diagonal
        // up carries on to the fills below it.
        Import(revit, "btnImportSelected", null, 4);
        Assert.Equal("Import selected: Added Drafting fill Hatch", revit.Dialogs.Last());
        // Hatch's 12.7 is read in the file's MM units, so it becomes half an inch.
        Assert.Equal(0.5 * Inch, revit.Fill("Hatch").GetFillPattern().GetFillGrid(0).Offset, 9);
        // Only Diagonal down is replaced, because it is the one name-matched fill that the project
        // uses.
        Import(revit, "btnImportMatchedUsed", null);
        Assert.Equal("Import matched used: Replaced Drafting fill Diagonal down", revit.Dialogs.Last());
        Import(revit, "btnImportMatched", null);
        // Matched import replaces every Pats fill whose name the project already has, whether used
        // or not.
        Assert.Equal("Import matched: Replaced Drafting fill Diagonal up,Replaced Drafting fill Diagonal down,Replaced Drafting fill Hatch", revit.Dialogs.Last());
        Assert.Equal("45", Angles(revit.Fill("Diagonal up")));
        Import(revit, "btnImportUnmatched", null);
        // Stripes and Bricks have no match in the project, so they are added as Model fills.
        Assert.Equal("Import unmatched: Added Model fill Stripes,Added Model fill Bricks", revit.Dialogs.Last());
        FillPattern stripes = revit.Fill("Stripes", FillPatternTarget.Model).GetFillPattern();
        Assert.Equal(100 / 304.8, stripes.GetFillGrid(0).Offset, 9);
        // The Pats dash "25,-25" comes back as two positive lengths, so the gap is stored without
        // its sign.
        Assert.Equal(new[] { 25 / 304.8, 25 / 304.8 }, stripes.GetFillGrid(1).GetSegments());
        // Sorted by name, the selected row is the fill that is imported.
        Import(revit, "btnImportSelected", "PatName", 0);
        // By now Bricks exists, so the same import replaces it instead of adding it.
        Assert.Equal("Import selected: Replaced Model fill Bricks", revit.Dialogs.Last());
      }
    }

    [Fact]
    public void ImportPatFileReportsBadEmptyAndSolidFillsAndAsksToReplace()
    {
      using (var revit = new Revit())
      {
        // A fresh name in the temp folder, deleted after Run, so repeated runs never see an old
        // file.
        string file = Path.GetTempPath() + Guid.NewGuid() + ".pat";
        // Broken has a non-numeric field, Empty has no grid lines, solid uses the reserved name,
        // Diagonal up already exists, and Good is new.
        File.WriteAllText(file, "*Broken\n0,0,x,0,1\n*Empty\n*solid\n0,0,0,0,1\n*Diagonal up\n0,0,0,0,1\n*Good\n0,0,0,0,1\n");
        revit.FillManager();
        bool stayedOpen = false;
        AnswerFileDialog(file);
        Revit.WhenShown<HatchInputForm>(f =>
        {
          Click(f, "btnImportAll");
          // Read after Import all to prove that the input form stays open after an import, which
          // is why Cancel must close it.
          stayedOpen = f.Visible;
          Click(f, "tsbCancel");
        });
        Click(App.HKForm, "importFileToolStripMenuItem");
        revit.Run();
        File.Delete(file);
        // The parse problem is reported first, while the file is read and before the input form
        // appears.
        Assert.Equal("Input problem: can't make sense of Broken:0,0,x,0,1", revit.Dialogs[0]);
        Assert.StartsWith("Replace existing fill?: ", revit.Dialogs[1]);
        Assert.True(stayedOpen);
        // Broken is then reported as empty, because its unreadable line leaves it with no grids.
        Assert.Equal("Import all: Attempt to load empty fill Broken ignored,Attempt to load empty fill Empty ignored," +
          "Attempt to redefine reserved SOLID fillname ignored.,Replaced Drafting fill Diagonal up,Added Drafting fill Good", revit.Dialogs.Last());
      }
    }

    [Fact]
    public void ExportToFileWritesRevitOrAutoCadInInchOrMm()
    {
      using (var revit = new Revit())
      {
        revit.FillManager();
        // expected[k] is indexed by the dialog's filter index k, so index 0 is never used. Each
        // entry holds "|"-separated pieces that must all appear: 1 and 2 are the Revit format in
        // inches and in mm, while 3 and 4 carry no ";%" header lines and strip spaces and quotes
        // from names.
        var expected = new[] { "", ";%UNITS=INCH|*Tile 12\",VelvaNex Trial|;%TYPE=MODEL|90,0,0,8,16,8,-8",
          ";%UNITS=MM|0,0,0,0,304.8|90,0,0,203.2,406.4,203.2,-203.2", "*Tile12,|90,0,0,8,16,8,-8", "*Block8x16,|203.2,406.4,203.2,-203.2" };
        for (int k = 1; k <= 4; k++) // each request refills the grid
        {
          // The selection is made again on each pass because each export refills the grid and
          // drops it.
          revit.Select("Tile 12\"", "Block 8x16");
          string file = Path.GetTempPath() + Guid.NewGuid() + ".pat";
          AnswerFileDialog(file, k);
          Click(App.HKForm, "exportToFileToolStripMenuItem");
          revit.Run();
          string text = File.ReadAllText(file);
          File.Delete(file);
          Assert.All(expected[k].Split('|'), part => Assert.Contains(part, text));
          // Only filters 1 and 2 write ";%" header lines.
          Assert.Equal(k <= 2, text.Contains(";%"));
        }
      }
    }

    [Fact]
    public void ExportToClipboardIsRefusedInTheTrialAndBlocksWatermarkedFills()
    {
      using (var revit = new Revit())
      {
        // 22 identical dashed grid pairs (not 21) mark a watermarked fill.
        var grid = new FillGrid(0, Inch);
        // One 0° grid, one inch apart, with one-inch dashes and one-inch gaps. It is repeated 2 ×
        // pairs times, giving 42 grids for Mark21 and 44 for Mark22.
        grid.SetSegments(new[] { Inch, Inch });
        foreach (int pairs in new[] { 21, 22 })
        {
          var fill = new FillPattern("Mark" + pairs, FillPatternTarget.Drafting, FillPatternHostOrientation.ToView);
          fill.SetFillGrids(Enumerable.Repeat(grid, 2 * pairs).ToList());
          FillPatternElement.Create(revit.Doc, fill);
        }
        VelvaNexForm form = revit.FillManager();
        Clipboard.SetText("before");
        revit.Select("Mark21");
        // The trial flag is set only around this click and then reset, so the rest of the test
        // runs as the full version.
        App.isTrial = true;
        Click(form, "copyToClipboardToolStripMenuItem");
        revit.Run();
        App.isTrial = false;
        Assert.Equal("Fill Export disabled: VelvaNex Trial Version disables Export", revit.Dialogs.Single());
        // A refused export must leave the clipboard untouched.
        Assert.Equal("before", Clipboard.GetText());
        revit.Select("Mark21", "Mark22");
        Click(form, "copyToClipboardToolStripMenuItem");
        revit.Run();
        // The blocked fill is reported, but the other selected fill is still copied.
        Assert.Equal("Watermarked fill?: Watermarked fills cannot be exported", revit.Dialogs.Last());
        string text = Clipboard.GetText().Replace(Environment.NewLine, "|");
        Assert.Contains("|*Mark21,VelvaNex Trial|;%TYPE=DRAFTING|", text);
        Assert.Contains("|; <<<<<< Mark22 export blocked by VelvaNex Trial Version watermark >>>>>>", text);
        // Mark21's 42 grids are written in inches, and Mark22 adds none, because only a comment
        // line stands in its place.
        Assert.Equal(42, text.Split('|').Count(l => l == "0,0,0,0,1,1,-1"));
      }
    }

    [Fact]
    public void DeleteRefusesUsedAndSolidFillsAndPurgeThenFindsNothing()
    {
      using (var revit = new Revit())
      {
        VelvaNexForm form = revit.FillManager();
        revit.Select("Crosshatch", "Diagonal down", "Diagonal up", "Tile 12\"");
        Click(form, "DeleteMenuItem");
        revit.Run();
        // Refusing the used fill does not stop the deletion of the other selected fills.
        Assert.Null(revit.Fill("Crosshatch"));
        Assert.NotNull(revit.Fill("Diagonal down"));
        Assert.Equal("Fill pattern in use: \"Diagonal down\" is in use by:-" + Environment.NewLine + "  f: Diagonal Down", revit.Dialogs.Single());
        // Solid fill (no grids) cannot be selected; the context menu adds the right-clicked row.
        form.dgvAllPat.CurrentCell = revit.Row("<Solid fill>").Cells["PatName"];
        revit.Select("Diagonal down");
        Click(form, "popDelete");
        revit.Run();
        Assert.Equal("Solid fill: Solid fill pattern cannot be deleted.", revit.Dialogs.Last());
        Click(form, "PurgeMenuItem");
        revit.Run();
        Assert.Equal("Purge: All loaded fills are currently in use", revit.Dialogs.Last());
        // After the deletions and a purge that removes nothing, four fills are left in the grid.
        Assert.Equal(4, form.dgvAllPat.Rows.Count);
      }
    }

    [Fact]
    public void TemplateLineStylesAreAddedOnceWithTheirColours()
    {
      using (var revit = new Revit())
      {
        revit.DetectEditor();
        VelvaNexForm form = revit.FillManager();
        Func<string> styles = () => string.Join(",", revit.Doc.Settings.Categories.get_Item(BuiltInCategory.OST_Lines).SubCategories
          .Where(c => c.Name.StartsWith("=")).Select(c => c.Name + " " + c.LineColor.Red + "/" + c.LineColor.Green + "/" + c.LineColor.Blue));
        // Each answer is queued before its click, so it answers that click's prompt. No declines
        // the first run, and the two Yes runs create the styles, then find them.
        foreach (TaskDialogResult answer in new[] { TaskDialogResult.No, TaskDialogResult.Yes, TaskDialogResult.Yes })
        {
          revit.Answers.Enqueue(answer);
          Click(form, "TemplateLinestylesMenuItem");
          revit.Run();
        }
        // Each "=" style keeps its own colour as red/green/blue.
        Assert.Equal("=VelvaNexArrangement= 255/215/0,=VelvaNexDots= 255/0/144,=VelvaNexLines= 0/0/0,=VelvaNexInfiniteLines= 0/127/0", styles());
        // The No adds nothing: the first Yes adds all four.
        Assert.StartsWith("Create VelvaNex Line Styles: ", revit.Dialogs[0]);
        // Dialogs run in this order: prompt (No), prompt, result, prompt, result. So Dialogs[2] is
        // the first result, which holds four "Added" entries.
        Assert.Equal(4, revit.Dialogs[2].Split(new[] { " Added : =VelvaNex" }, StringSplitOptions.None).Length - 1);
        // The second Yes reports the same four styles as existing.
        Assert.Equal(revit.Dialogs[2].Replace("Added : ", "Exists: "), revit.Dialogs[4]);
      }
    }

    [Fact]
    public void ToolbarDefaultsSwitchOnClickAndAreStoredAndReadBack()
    {
      using (var revit = new Revit())
      {
        VelvaNexForm form = revit.FillManager();
        // Each button names the current choice, and clicking it moves to the next one and stores
        // that. So SetDrafting stores Model, SetInches stores MM, and SetOTV stores Keep Readable.
        foreach (string item in new[] { "SetDrafting", "SetInches", "SetOTV" }) Click(form, item);
        Assert.True(form.SetModel.Visible && !form.SetDrafting.Visible);
        Assert.Equal("Model|MM|Keep Readable", Stored("FillType", "FillUnits", "FillOrientation"));
        App.defTarget = FillPatternTarget.Drafting;
        App.isMetric = false;
        // The in-memory values are overwritten first, so the assertion proves that GetSettings
        // reloads them from storage.
        HatchSettings.GetSettings();
        Assert.Equal("Model True AsText", App.defTarget + " " + App.isMetric + " " + App.defHostOrientation);
        Click(form, "SetOKR");
        Assert.Equal("Align with element", Stored("FillOrientation"));
        foreach (string item in new[] { "SetAWE", "SetModel", "SetMetric" }) Click(form, item);
        // Orientation cycles Orient To View, Keep Readable, Align with element, then back to
        // Orient To View.
        Assert.Equal("Drafting|INCH|Orient To View", Stored("FillType", "FillUnits", "FillOrientation"));
      }
    }

    [Fact]
    public void DefaultNameListOpensFirstThingOnTheActiveDocumentsNames()
    {
      using (var revit = new Revit())
      {
        revit.ToolsRibbon();
        var combo = (Autodesk.Revit.UI.ComboBox)App.stkTypeE[0];
        // The combo's items are filled when its drop-down opens, from the active document's fill
        // names.
        combo.RaiseDropDownOpened(revit.Host.UIApplication);
        var names = combo.GetItems().Where(m => m.Visible).Select(m => m.ItemText).ToList();
        Assert.Contains("Crosshatch", names);
        Assert.Contains("Drafting 1", names);
      }
    }

    [Fact]
    public void CurveQualityIsClampedAndNameHistoryKeepsRecentNamesFirst()
    {
      using (var revit = new Revit())
      {
        // The quality and name boxes are on the tools panel, built only behind the trial check.
        revit.ToolsRibbon();
        string message;
        // Eleven increments leave the stored quality clamped at 20.
        for (int i = 0; i < 11; i++) revit.Host.RunCommand("SOLLELIX.CmdIncQuality", out message);
        Assert.Equal("20", Stored("CurveQuality"));
        // Twenty decrements then leave it clamped at 1.
        for (int i = 0; i < 20; i++) revit.Host.RunCommand("SOLLELIX.CmdDecQuality", out message);
        revit.Run();
        Assert.Equal("1", Stored("CurveQuality"));
        App.HistoryNames.Clear();
        App.HistoryNamesDepth = 3;
        var box = (Autodesk.Revit.UI.TextBox)App.stkNameE[0];
        Func<string, string> enter = name =>
        {
          box.Value = name;
          box.RaiseEnterPressed();
          return Stored("HistoryNames");
        };
        enter("Brick");
        enter("Tile");
        // A name entered again moves to the front instead of being stored twice, so Brick, Tile,
        // Brick gives "Brick,Tile".
        Assert.Equal("Brick,Tile", enter("Brick"));
        enter("Stone");
        // At depth 3 the oldest name is dropped: Stone gives "Stone,Brick,Tile", then Slate gives
        // "Slate,Stone,Brick".
        Assert.Equal("Slate,Stone,Brick", enter("Slate"));
        App.defFillName = null;
        App.CurveQuality = 7;
        HatchSettings.GetSettings();
        // After reloading, the default fill name is the newest history entry and the quality is
        // the stored 1, not the 7 set in memory.
        Assert.Equal("Slate 1", App.defFillName + " " + App.CurveQuality);
      }
    }
  }
}
