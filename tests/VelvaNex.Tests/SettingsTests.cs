/*
 * Checks that values saved from the settings dialog are read back into App and shape the ribbon on
 * a later start, and that a start with no stored settings leaves App at the defaults the rest of
 * the code expects. The dialog is answered by a `WhenShown` callback registered before the menu
 * click that opens it.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RevitHost;
using Xunit;

namespace SOLLELIX.Tests
{
  public class SettingsTests
  {
    [Fact]
    public void SettingsDialogOkStoresRibbonPanelAndFoldForTheNextStart()
    {
      using (var revit = new Revit())
      {
        VelvaNexForm form = revit.FillManager();
        string shown = null;
        Revit.WhenShown<HatchSettings>(f =>
        {
          // The panel name is captured before it is changed, to prove the dialog shows the current
          // value.
          shown = Revit.Field<TextBox>(f, "txtRibbonPanel").Text;
          Revit.Field<TextBox>(f, "txtRibbonPanel").Text = " My Fills ";
          Revit.Field<CheckBox>(f, "chkFold").Checked = true;
          Revit.Field<Button>(f, "btnOk").PerformClick();
        });
        Revit.Field<ToolStripMenuItem>(form, "SettingsMenuItem1").PerformClick();
        Assert.Equal("VelvaNex Trial", shown);
        HatchSettings.GetSettings();
        // The surrounding spaces typed into the box are trimmed before storing.
        Assert.Equal("My Fills", App.RibbonPanel);
        Assert.True(App.UseTabSlideOut);
        // A new start builds its panel under the stored name; with tools, the fold makes a slide-out.
        Host again = Host.Start(Path.Combine(Revit.Folder, "VelvaNexTrial2016.addin"));
        Assert.Equal("My Fills", again.UIControlledApplication.RibbonPanels.Single().Name);
        var uic = revit.ToolsRibbon(again);
        // With tools shown, a second panel is added whose name has a trailing space.
        Assert.Equal(new[] { "My Fills", "My Fills " }, uic.RibbonPanels.Select(p => p.Name));
        // With fold on, that second panel gets a slide-out.
        Assert.True(uic.RibbonPanels[1].SlideOutIndex > 0);
      }
    }

    [Fact]
    public void StartWithoutStoredSettingsGivesTheDefaultsTheCodeReliesOn()
    {
      using (new Revit())
      {
        Assert.Equal("INCH", App.fillUnits);
        Assert.False(App.isMetric);
        Assert.Equal("", App.fillNameMask);
        Assert.Equal("", App.fillNameMasks);
        Assert.Equal("Add-Ins", App.RibbonTab);
        Assert.Equal("VelvaNex Trial", App.RibbonPanel);
        Assert.False(App.UseTabSlideOut);
        Assert.Equal(1f, App.fDisplayScale);
        Assert.Equal(Autodesk.Revit.DB.FillPatternHostOrientation.ToView, App.defHostOrientation);
      }
    }
  }
}
