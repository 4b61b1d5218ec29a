using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;

namespace SOLLELIX.Tests
{
  public class StartTests
  {
    [Fact]
    public void HostStartsAddInAndFillManagerListsTheDocumentsFills()
    {
      using (var revit = new Revit())
      {
        // Without a detected VelvaNex only the collapsed panel with the Fill Manager is built.
        Assert.Equal(Result.Succeeded, revit.Host.StartupResults.Single());
        Assert.False(App.isHKok);
        VelvaNexForm form = revit.FillManager();
        Assert.True(form.Visible);
        Assert.Equal(7, form.dgvAllPat.Rows.Count);
        Assert.Contains("f: Diagonal Down", (string)revit.Row("Diagonal down").Cells["PatUsed"].Value);
        Assert.Equal(7, App.ProjectFillCount);
        Assert.Equal(3, App.FilteredUsedCount);
        // The same button hides the window again.
        revit.FillManager();
        Assert.False(form.Visible);
      }
    }
  }
}
