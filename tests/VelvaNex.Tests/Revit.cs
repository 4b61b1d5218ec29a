using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Microsoft.Win32;
using RevitHost;
using Xunit;

// The add-in keeps its state in statics and shows WinForms windows: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SOLLELIX.Tests
{
  /// <summary>
  /// Plays Revit for one test: the stand-in host started from the manifest beside the tests (the
  /// same add-in assembly the tests see), a new document, and task dialogs answered from Answers
  /// (Ok when empty) and recorded in Dialogs as "title: text". The add-in's own message boxes are
  /// answered Ok and recorded as "caption: line,line". The add-in's settings start empty and are
  /// removed afterwards.
  /// </summary>
  internal class Revit : IDisposable
  {
    public static readonly string Folder = Path.GetDirectoryName(typeof(Revit).Assembly.Location);
    public static readonly string Editor = Path.Combine(Folder, "editor", "VelvaNex.exe");
    public readonly Host Host;
    public readonly Document Doc;
    public readonly List<string> Dialogs = new List<string>();
    public readonly Queue<TaskDialogResult> Answers = new Queue<TaskDialogResult>();
    private readonly Timer messageBoxTimer = new Timer { Interval = 50 };

    public Revit()
    {
      Registry.CurrentUser.DeleteSubKeyTree(App.SKCU, false);
      App.HKForm = null;
      App.HKDocForms.Clear();
      App.PoppedRowForms.Clear();
      App.defFillName = null;
      TaskDialog.Responder = (title, text, buttons) =>
      {
        Dialogs.Add(title + ": " + text);
        return Answers.Count > 0 ? Answers.Dequeue() : TaskDialogResult.Ok;
      };
      // Mono's message box is a form of its own, with its text in a private field.
      messageBoxTimer.Tick += (s, e) =>
      {
        Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "MessageBoxForm");
        if (box == null) return;
        string[] lines = Field<string>(box, "msgbox_text").Split('\n').Select(l => l.Trim()).Where(l => l != "").ToArray();
        Dialogs.Add(box.Text + ": " + string.Join(",", lines));
        box.DialogResult = DialogResult.OK;
      };
      messageBoxTimer.Start();
      Host = Host.Start(Path.Combine(Folder, "VelvaNexTrial2016.addin"));
      Doc = Host.OpenNewDocument("Project1");
    }

    /// <summary>
    /// Behind the trial check: the state a detected VelvaNex gives, set by the test itself, with the
    /// editor stand-in from its own folder.
    /// </summary>
    public void DetectEditor()
    {
      App.isHKok = true;
      App.isTrial = true;
      App.SHK.ExePath = Editor;
    }

    /// <summary>
    /// Behind the trial check: the ribbon with tools, as a detected VelvaNex gives it, built on a
    /// fresh application of the host; Dispose takes the state back.
    /// </summary>
    public UIControlledApplication ToolsRibbon(Host host = null)
    {
      App.isHKok = true;
      var uic = new UIControlledApplication((host ?? Host).Application);
      Call(new App(), "CreateHKRibbonPanels", uic);
      return uic;
    }

    /// <summary>Presses the ribbon's Fill Manager button and runs the request it raises.</summary>
    public VelvaNexForm FillManager()
    {
      string message;
      Assert.Equal(Result.Succeeded, Host.Press("Fill Manager", out message));
      Run();
      return App.HKForm;
    }

    /// <summary>Runs the pending external event requests, as Revit does when it is idle.</summary>
    public void Run()
    {
      for (int i = 0; i < 10 && ExternalEvent.RunPending() > 0; i++) Application.DoEvents();
    }

    /// <summary>
    /// Picks an item in the row's Type/Orientation combo cell, as the user does: the form posts its
    /// EndEdit, which runs with the next messages; then the request runs.
    /// </summary>
    public void PickType(DataGridViewRow row, int item)
    {
      App.HKForm.dgvAllPat.CurrentCell = row.Cells["PatType"];
      Assert.True(App.HKForm.dgvAllPat.BeginEdit(false));
      ((System.Windows.Forms.ComboBox)App.HKForm.dgvAllPat.EditingControl).SelectedIndex = item;
      Application.DoEvents();
      Run();
    }

    /// <summary>Selects just these rows, then updates the menus as the form's timer does.</summary>
    public void Select(params string[] names)
    {
      App.HKForm.dgvAllPat.ClearSelection();
      foreach (string name in names) Row(name).Selected = true;
      Call(App.HKForm, "SetOptions");
    }

    /// <summary>Selects the rows and clicks the menu item; gives back the popups it opened.</summary>
    public List<RowPopupForm> Popup(string menuItem, params string[] names)
    {
      int open = App.PoppedRowForms.Count;
      Select(names);
      Field<ToolStripMenuItem>(App.HKForm, menuItem).PerformClick();
      return App.PoppedRowForms.Skip(open).Cast<RowPopupForm>().ToList();
    }

    public DataGridViewRow Row(string name)
    {
      return App.HKForm.dgvAllPat.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => (string)r.Cells["PatName"].Value == name);
    }

    public FillPatternElement Fill(string name, FillPatternTarget target = FillPatternTarget.Drafting)
    {
      return FillPatternElement.GetFillPatternElementByName(Doc, target, name);
    }

    /// <summary>Calls a member that is private to the add-in's class, as its own event handlers do.</summary>
    public static object Call(object target, string method, params object[] args)
    {
      return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
    }

    public static T Field<T>(object target, string field)
    {
      return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
    }

    /// <summary>Acts on the next form of type T once it is shown (inside its modal loop).</summary>
    public static void WhenShown<T>(Action<T> act) where T : Form
    {
      var timer = new Timer { Interval = 50 };
      timer.Tick += (s, e) =>
      {
        T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
        if (form == null) return;
        timer.Stop();
        timer.Dispose();
        act(form);
      };
      timer.Start();
    }

    public void Dispose()
    {
      for (int i = App.PoppedRowForms.Count - 1; i >= 0; i--) App.PoppedRowForms[i].Dispose();
      App.PoppedRowForms.Clear();
      if (App.HKForm != null) App.HKForm.Dispose();
      App.HKForm = null;
      TaskDialog.Responder = null;
      Selection.Picker = null;
      messageBoxTimer.Dispose();
      App.isHKok = App.isTrial = false;
      App.stkNameE = App.stkTypeE = App.stkUnitE = App.stkOrientE = App.stkCurveQualE = App.stkPlainE = App.stkCustomE = null;
      App.rbpExpanded = null;
      Registry.CurrentUser.DeleteSubKeyTree(App.SKCU, false);
    }
  }
}
