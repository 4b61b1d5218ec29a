/*
 * Defines the Revit external commands that drive a shared add-in form kept in App.HKForm. Most
 * commands forward to Cmd.Execute, which loads project info and reads the Revit version. Only for
 * "2016" does it create the form if needed, refresh App's cached UI document, document, path and
 * visibility flag, and pass a RequestId to HKForm.MakeRequest. Setting commands first change a
 * default in App and then forward RequestId.None, and several commands choose a drafting or model
 * request from App.defTarget. ExternalStart and CmdToggleFillManager instead show or hide the
 * form, owned by the Revit main window through JtWindowHandle, while a few commands act directly
 * on ribbon panels, help or a web page.
 */
#region Using

using System;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;

#endregion

namespace SOLLELIX
{
  // Needed to enable .NET dialogs to use the Revit parent windows handle.

  public class JtWindowHandle : IWin32Window
  {

    #region Private

    /// <summary>
    /// Native window handle set once by the constructor and returned unchanged by Handle; callers
    /// in this file only wrap a nonzero handle.
    /// </summary>
    IntPtr _hwnd;

    #endregion // Private

    #region Constructor
    
    /// <summary>
    /// Internal, so only code in this assembly can wrap a handle for use as a form owner.
    /// </summary>
    internal JtWindowHandle(IntPtr h)
    {
      _hwnd = h;
    }

    #endregion // Constructor

    #region IWin32Window Members

    /// <summary>Get a handle to the window</summary>
    public IntPtr Handle
    {
      // Passing this object to Form.Show makes the form owned by the wrapped native window, so it
      // stays in front of it.
      get
      {
        return _hwnd;
      }
    }
    #endregion // IWin32Window Members
  }

  #region External Cmdline

  /// <summary>
  /// Manual transaction mode means Revit opens no transaction around Execute, so any model change
  /// must start its own Transaction.
  /// </summary>
  [TransactionAttribute(TransactionMode.Manual)]
  [RegenerationAttribute(RegenerationOption.Manual)]
  public class ExternalStart : Autodesk.Revit.UI.IExternalCommand
  {
    /// <summary>
    /// Toggles the shared form: it is created on first use, hidden if visible and otherwise shown.
    /// The cached document state is refreshed after the toggle in both directions, so even a hide
    /// updates App.UIDoc, App.DBDoc and App.PathName.
    /// </summary>
    internal void ShowAddInForm(UIApplication uiapp)
    {
      
      // The form is created at most once and kept in App.HKForm, where every command in this file
      // finds it; later calls reuse the same instance and keep its state.
      if (null == App.HKForm) App.HKForm = App.CreateNewHKForm();

      if (App.HKForm.Visible) App.HKForm.Hide();
      else
      {
        // The add-in runs inside the Revit process, so the process main window is Revit's; the
        // property is IntPtr.Zero when the process has no main window.
        IntPtr hndl = System.Diagnostics.Process.GetCurrentProcess()
            .MainWindowHandle;
        // The raw handle is stored even when it is zero.
        App.myHandle = hndl; 
        // A zero handle shows the form with no owner instead of wrapping an invalid handle.
        App.HKForm.Show(hndl == IntPtr.Zero ? null : new JtWindowHandle(hndl)); // Mono gives no main window handle
      }	
      // If no document is open, Execute has already failed before reaching this point, so
      // ActiveUIDocument is expected to be set here.
      App.UIDoc = uiapp.ActiveUIDocument;
      App.DBDoc = App.UIDoc.Document;
      App.PathName = App.DBDoc.PathName;
      // Read after the toggle, so App.isVisible holds the new state: false after a hide, true
      // after a show.
      App.isVisible = App.HKForm.Visible;
    }

    /// <summary>
    /// Revit calls this for the button. Project info is loaded first, then the version gate decides
    /// whether the form is touched. Revit shows the message text to the user when the result is
    /// Failed.
    /// </summary>
    public virtual Autodesk.Revit.UI.Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
    {

      try
      {
        App.GetProjectInfo(commandData);
        
        // With no active document this chain throws a NullReferenceException, which the catch
        // below turns into Result.Failed.
        App.RevitAppVer = commandData.Application.ActiveUIDocument.Document.Application.VersionNumber;
        // Exact string comparison: any other version string, such as "2017", takes the else branch
        // and leaves the form and the cached state untouched.
        if (App.RevitAppVer == "2016")
        {
          ShowAddInForm(commandData.Application);
          return Result.Succeeded;
        }
        else
        {
          message = "This is intended for Revit 2016." + "\n" + "Contact www.fill-addins.example for Add-In suitable for Revit 2016.";
          return Result.Failed;
        }
      }

      catch (Exception exc)
      {
        // Any exception from the steps above, including creating or showing the form, becomes
        // Failed carrying only the exception text.
        message = exc.Message;
        return Autodesk.Revit.UI.Result.Failed;
      }
    }
  }

  /// <summary>
  /// Has the same body as ExternalStart and acts on the same App.HKForm, so either button toggles
  /// the one shared window. An edit to one class's logic does not carry over to the other.
  /// </summary>
  [TransactionAttribute(TransactionMode.Manual)]
  [RegenerationAttribute(RegenerationOption.Manual)]
  public class CmdToggleFillManager : Autodesk.Revit.UI.IExternalCommand
  {
    /// <summary>
    /// Same toggle as ExternalStart.ShowAddInForm: create the form if missing, flip its visibility,
    /// then refresh App's document cache and visibility flag.
    /// </summary>
    internal void ShowAddInForm(UIApplication uiapp)
    {
      
      if (null == App.HKForm) App.HKForm = App.CreateNewHKForm();

      if (App.HKForm.Visible) App.HKForm.Hide();
      else
      {
        IntPtr hndl = System.Diagnostics.Process.GetCurrentProcess()
            .MainWindowHandle;
        App.myHandle = hndl; 
        // A zero handle again means an unowned form.
        App.HKForm.Show(hndl == IntPtr.Zero ? null : new JtWindowHandle(hndl)); // Mono gives no main window handle
      }	
      App.UIDoc = uiapp.ActiveUIDocument;
      App.DBDoc = App.UIDoc.Document;
      App.PathName = App.DBDoc.PathName;
      App.isVisible = App.HKForm.Visible;
    }

    /// <summary>
    /// Same gate and error handling as ExternalStart.Execute.
    /// </summary>
    public virtual Autodesk.Revit.UI.Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
    {

      try
      {
        App.GetProjectInfo(commandData);
        
        App.RevitAppVer = commandData.Application.ActiveUIDocument.Document.Application.VersionNumber;
        // Only "2016" reaches the form; every other version string fails with the message below.
        if (App.RevitAppVer == "2016")
        {
          ShowAddInForm(commandData.Application);
          return Result.Succeeded;
        }
        else
        {
          message = "This is intended for Revit 2016." + "\n" + "Contact www.fill-addins.example for Add-In suitable for Revit 2016.";
          return Result.Failed;
        }
      }

      catch (Exception exc)
      {
        // Exceptions become Failed with their message.
        message = exc.Message;
        return Autodesk.Revit.UI.Result.Failed;
      }
    }
  }

  #endregion


  #region External main

  /// <summary>
  /// Not an IExternalCommand, so Revit never calls it directly. Its static Execute takes an extra
  /// RequestId, and the command classes below forward to it.
  /// </summary>
  [TransactionAttribute(TransactionMode.Manual)]
  [RegenerationAttribute(RegenerationOption.Manual)]
  public class Cmd
  {
    /// <summary>
    /// Unlike the toggle commands, this never shows or hides the form. It creates the form if
    /// missing and hands it the request, so a request can reach a form that was created here and
    /// never shown.
    /// </summary>
    internal static void ShowAddInForm(UIApplication uiapp, RequestId RI)
    {

      // Create new form if necessary
      if (null == App.HKForm) App.HKForm = App.CreateNewHKForm();

      // The cache is refreshed before MakeRequest, so the request is made with App pointing at the
      // document that was active for this click and not at one from an earlier command.
      App.UIDoc = uiapp.ActiveUIDocument;
      App.DBDoc = App.UIDoc.Document;
      App.PathName = App.DBDoc.PathName;
      // Recorded before the request; a form created just above and never shown reports false.
      App.isVisible = App.HKForm.Visible;

      // At last, we make the request...
      App.HKForm.MakeRequest(RI);

    }

    /// <summary>
    /// Shared entry for the forwarding commands, with the same order as the toggle commands:
    /// project info, version gate, then the request. RequestId.None still passes the gate and
    /// refreshes the cache, so setting commands also update App's document state.
    /// </summary>
    public static Autodesk.Revit.UI.Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements, RequestId RI)
    {

      try
      {
        App.GetProjectInfo(commandData);

        // Same exact match on "2016"; other versions return Failed without creating the form or
        // making a request.
        App.RevitAppVer = commandData.Application.ActiveUIDocument.Document.Application.VersionNumber;
        if (App.RevitAppVer == "2016")
        {
          ShowAddInForm(commandData.Application, RI);
          return Result.Succeeded;
        }
        else
        {
          message = "This is intended for Revit 2016." + "\n" + "Contact www.fill-addins.example for Add-In suitable for Revit 2016.";
          return Result.Failed;
        }
      }

      catch (Exception exc)
      {
        // Any exception, including one from MakeRequest, is reported to Revit as Failed with its
        // message.
        message = exc.Message;
        return Autodesk.Revit.UI.Result.Failed;
      }
    }
  }

  #endregion


  #region External Settings

  /// <summary>
  /// The setting commands change one default in App and then forward RequestId.None.
  /// </summary>
  [TransactionAttribute(TransactionMode.Manual)]
  [RegenerationAttribute(RegenerationOption.Manual)]
  public class CmdSetDrafting : Autodesk.Revit.UI.IExternalCommand
  {
    public virtual Autodesk.Revit.UI.Result Execute(
    ExternalCommandData commandData, ref string message, ElementSet elements)
    {
      // Runs before the version gate in Cmd.Execute, so the default target changes even when
      // Cmd.Execute then returns Failed.
      App.SetDefTarget(FillPatternTarget.Drafting);
      return Cmd.Execute(commandData, ref message, elements, RequestId.None);
    }
  }


  /// <summary>
  /// CmdSetMetric passes true and CmdSetImperial passes false to the same App.SetDefUnits.
  /// </summary>
  [TransactionAttribute(TransactionMode.Manual)]
  [RegenerationAttribute(RegenerationOption.Manual)]
  public class CmdSetMetric : Autodesk.Revit.UI.IExternalCommand
  {
    public virtual Autodesk.Revit.UI.Result Execute(
    ExternalCommandData commandData, ref string message, ElementSet elements)
    {
      // Set before forwarding, so the unit default is changed even if the version check later
      // fails.
      App.SetDefUnits(true);
      return Cmd.Execute(commandData, ref message, elements, RequestId.None);
    }
  }

  [TransactionAttribute(TransactionMode.Manual)]
  [RegenerationAttribute(RegenerationOption.Manual)]
  public class CmdSetImperial : Autodesk.Revit.UI.IExternalCommand
  {
    public virtual Autodesk.Revit.UI.Result Execute(
    ExternalCommandData commandData, ref string message, ElementSet elements)
    {
      App.SetDefUnits(false);
      return Cmd.Execute(commandData, ref message, elements, RequestId.None);
    }
  }


  /// <summary>
  /// CmdSetOTV, CmdSetOAE and CmdSetOKR each pass one of the three FillPatternHostOrientation
  /// values (ToView, ToHost, AsText) to App.SetDefOrient.
  /// </summary>
  [TransactionAttribute(TransactionMode.Manual)]
  [RegenerationAttribute(RegenerationOption.Manual)]
  public class CmdSetOTV : Autodesk.Revit.UI.IExternalCommand
  {
    public virtual Autodesk.Revit.UI.Result Execute(
    ExternalCommandData commandData, ref string message, ElementSet elements)
    {
      // The orientation default changes before Cmd.Execute, and whether or not it then succeeds.
      App.SetDefOrient(FillPatternHostOrientation.ToView);
      return Cmd.Execute(commandData, ref message, elements, RequestId.None);
    }
  }

  [TransactionAttribute(TransactionMode.Manual)]
  [RegenerationAttribute(RegenerationOption.Manual)]
  public class CmdSetOAE : Autodesk.Revit.UI.IExternalCommand
  {
    /// <summary>
    /// Passes ToHost, the second of the three orientation values.
    /// </summary>
    public virtual Autodesk.Revit.UI.Result Execute(
    ExternalCommandData commandData, ref string message, ElementSet elements)
    {
      App.SetDefOrient(FillPatternHostOrientation.ToHost);
      return Cmd.Execute(commandData, ref message, elements, RequestId.None);
    }
  }

  [TransactionAttribute(TransactionMode.Manual)]
  [RegenerationAttribute(RegenerationOption.Manual)]
  public class CmdSetOKR : Autodesk.Revit.UI.IExternalCommand
  {
    /// <summary>
    /// Passes AsText, the third orientation value.
    /// </summary>
    public virtual Autodesk.Revit.UI.Result Execute(
    ExternalCommandData commandData, ref string message, ElementSet elements)
    {
      App.SetDefOrient(FillPatternHostOrientation.AsText);
      return Cmd.Execute(commandData, ref message, elements, RequestId.None);
    }
  }

  [TransactionAttribute(TransactionMode.Manual)]
  [RegenerationAttribute(RegenerationOption.Manual)]
  public class CmdSetExpress : Autodesk.Revit.UI.IExternalCommand
  {
    public virtual Autodesk.Revit.UI.Result Execute(
    ExternalCommandData commandData, ref string message, ElementSet elements)
    {
      // true asks for the express mode here and false, in CmdSetDelayed, for the delayed mode;
      // App.SetExpress does nothing with either.
      App.SetExpress(true);
      return Cmd.Execute(commandData, ref message, elements, RequestId.None);
    }
  }

  [TransactionAttribute(TransactionMode.Manual)]
  [RegenerationAttribute(RegenerationOption.Manual)]
  public class CmdSetDelayed : Autodesk.Revit.UI.IExternalCommand
  {
    /// <summary>
    /// Counterpart of CmdSetExpress with the opposite flag.
    /// </summary>
    public virtual Autodesk.Revit.UI.Result Execute(
    ExternalCommandData commandData, ref string message, ElementSet elements)
    {
      App.SetExpress(false);
      return Cmd.Execute(commandData, ref message, elements, RequestId.None);
    }
  }

  /// <summary>
  /// CmdIncQuality passes true and CmdDecQuality passes false to the same App.IncCurveQuality.
  /// </summary>
  [TransactionAttribute(TransactionMode.Manual)]
  [RegenerationAttribute(RegenerationOption.Manual)]
  public class CmdIncQuality : Autodesk.Revit.UI.IExternalCommand
  {
    public virtual Autodesk.Revit.UI.Result Execute(
    ExternalCommandData commandData, ref string message, ElementSet elements)
    {
      App.IncCurveQuality(true);
      return Cmd.Execute(commandData, ref message, elements, RequestId.None);
    }
  }

  [TransactionAttribute(TransactionMode.Manual)]
  [RegenerationAttribute(RegenerationOption.Manual)]
  public class CmdDecQuality : Autodesk.Revit.UI.IExternalCommand
  {
    public virtual Autodesk.Revit.UI.Result Execute(
    ExternalCommandData commandData, ref string message, ElementSet elements)
    {
      // False selects the decreasing direction of the same call.
      App.IncCurveQuality(false);
      return Cmd.Execute(commandData, ref message, elements, RequestId.None);
    }
  }

  /// <summary>
  /// Counterpart of CmdSetDrafting; afterwards the defTarget-based commands below pick their Model
  /// requests.
  /// </summary>
  [TransactionAttribute(TransactionMode.Manual)]
  [RegenerationAttribute(RegenerationOption.Manual)]
  public class CmdSetModel : Autodesk.Revit.UI.IExternalCommand
  {
    public virtual Autodesk.Revit.UI.Result Execute(
    ExternalCommandData commandData, ref string message, ElementSet elements)
    {
      App.SetDefTarget(FillPatternTarget.Model);
      return Cmd.Execute(commandData, ref message, elements, RequestId.None);
    }
  }
  
  /// <summary>
  /// CmdGoPlain1 to 3 each pick a request from App.defTarget as it stands at click time.
  /// </summary>
  [TransactionAttribute(TransactionMode.Manual)]
  [RegenerationAttribute(RegenerationOption.Manual)]
  public class CmdGoPlain1 : Autodesk.Revit.UI.IExternalCommand
  {
    public virtual Autodesk.Revit.UI.Result Execute(
    ExternalCommandData commandData, ref string message, ElementSet elements)
    {
      // Drafting gives the Drafting request and any other value gives the Model one. For example,
      // after CmdSetDrafting this sends CmdGoPlainDrafting1, and after CmdSetModel it sends
      // CmdGoPlainModel1.
      RequestId RI = App.defTarget == FillPatternTarget.Drafting ? RequestId.CmdGoPlainDrafting1 : RequestId.CmdGoPlainModel1;
      return Cmd.Execute(commandData, ref message, elements, RI);
    }
  }

  [TransactionAttribute(TransactionMode.Manual)]
  [RegenerationAttribute(RegenerationOption.Manual)]
  public class CmdGoPlain2 : Autodesk.Revit.UI.IExternalCommand
  {
    public virtual Autodesk.Revit.UI.Result Execute(
    ExternalCommandData commandData, ref string message, ElementSet elements)
    {
      // Same choice as CmdGoPlain1, for the second pair of requests.
      RequestId RI = App.defTarget == FillPatternTarget.Drafting ? RequestId.CmdGoPlainDrafting2 : RequestId.CmdGoPlainModel2;
      return Cmd.Execute(commandData, ref message, elements, RI);
    }
  }

  [TransactionAttribute(TransactionMode.Manual)]
  [RegenerationAttribute(RegenerationOption.Manual)]
  public class CmdGoPlain3 : Autodesk.Revit.UI.IExternalCommand
  {
    public virtual Autodesk.Revit.UI.Result Execute(
    ExternalCommandData commandData, ref string message, ElementSet elements)
    {
      // Same choice, for the third pair.
      RequestId RI = App.defTarget == FillPatternTarget.Drafting ? RequestId.CmdGoPlainDrafting3 : RequestId.CmdGoPlainModel3;
      return Cmd.Execute(commandData, ref message, elements, RI);
    }
  }


  /// <summary>
  /// The fixed-target variants ignore App.defTarget and always send the request named by their
  /// class.
  /// </summary>
  [TransactionAttribute(TransactionMode.Manual)]
  [RegenerationAttribute(RegenerationOption.Manual)]
  public class CmdGoPlainDrafting1 : Autodesk.Revit.UI.IExternalCommand
  {
    public virtual Autodesk.Revit.UI.Result Execute(
    ExternalCommandData commandData, ref string message, ElementSet elements)
    {
      return Cmd.Execute(commandData, ref message, elements, RequestId.CmdGoPlainDrafting1);
    }
  }

  /// <summary>
  /// Always sends CmdGoPlainModel1, whatever App.defTarget holds.
  /// </summary>
  [TransactionAttribute(TransactionMode.Manual)]
  [RegenerationAttribute(RegenerationOption.Manual)]
  public class CmdGoPlainModel1 : Autodesk.Revit.UI.IExternalCommand
  {
    public virtual Autodesk.Revit.UI.Result Execute(
    ExternalCommandData commandData, ref string message, ElementSet elements)
    {
      return Cmd.Execute(commandData, ref message, elements, RequestId.CmdGoPlainModel1);
    }
  }

  /// <summary>
  /// Always sends CmdGoPlainDrafting2.
  /// </summary>
  [TransactionAttribute(TransactionMode.Manual)]
  [RegenerationAttribute(RegenerationOption.Manual)]
  public class CmdGoPlainDrafting2 : Autodesk.Revit.UI.IExternalCommand
  {
    public virtual Autodesk.Revit.UI.Result Execute(
    ExternalCommandData commandData, ref string message, ElementSet elements)
    {
      return Cmd.Execute(commandData, ref message, elements, RequestId.CmdGoPlainDrafting2);
    }
  }
  
  /// <summary>
  /// Always sends CmdGoPlainModel2.
  /// </summary>
  [TransactionAttribute(TransactionMode.Manual)]
  [RegenerationAttribute(RegenerationOption.Manual)]
  public class CmdGoPlainModel2 : Autodesk.Revit.UI.IExternalCommand
  {
    public virtual Autodesk.Revit.UI.Result Execute(
    ExternalCommandData commandData, ref string message, ElementSet elements)
    {
      return Cmd.Execute(commandData, ref message, elements, RequestId.CmdGoPlainModel2);
    }
  }

  /// <summary>
  /// Always sends CmdGoPlainDrafting3.
  /// </summary>
  [TransactionAttribute(TransactionMode.Manual)]
  [RegenerationAttribute(RegenerationOption.Manual)]
  public class CmdGoPlainDrafting3 : Autodesk.Revit.UI.IExternalCommand
  {
    public virtual Autodesk.Revit.UI.Result Execute(
    ExternalCommandData commandData, ref string message, ElementSet elements)
    {
      return Cmd.Execute(commandData, ref message, elements, RequestId.CmdGoPlainDrafting3);
    }
  }

  /// <summary>
  /// Always sends CmdGoPlainModel3.
  /// </summary>
  [TransactionAttribute(TransactionMode.Manual)]
  [RegenerationAttribute(RegenerationOption.Manual)]
  public class CmdGoPlainModel3 : Autodesk.Revit.UI.IExternalCommand
  {
    public virtual Autodesk.Revit.UI.Result Execute(
    ExternalCommandData commandData, ref string message, ElementSet elements)
    {
      return Cmd.Execute(commandData, ref message, elements, RequestId.CmdGoPlainModel3);
    }
  }
  
  #endregion
  
  #region External Major commands
  
  /// <summary>
  /// Each major command forwards one fixed RequestId through Cmd.Execute, so it inherits the
  /// version gate and the cache refresh.
  /// </summary>
  [TransactionAttribute(TransactionMode.Manual)]
  [RegenerationAttribute(RegenerationOption.Manual)]
  public class CmdSettings : Autodesk.Revit.UI.IExternalCommand
  {
    public virtual Autodesk.Revit.UI.Result Execute(
    ExternalCommandData commandData, ref string message, ElementSet elements)
    {
      // Sends ShowSettings to the form.
      return Cmd.Execute(commandData, ref message, elements, RequestId.ShowSettings);
    }
  }


  [TransactionAttribute(TransactionMode.Manual)]
  [RegenerationAttribute(RegenerationOption.Manual)]
  public class CmdImportFile : Autodesk.Revit.UI.IExternalCommand
  {
    public virtual Autodesk.Revit.UI.Result Execute(
    ExternalCommandData commandData, ref string message, ElementSet elements)
    {
      // Sends ImportPats.
      return Cmd.Execute(commandData, ref message, elements, RequestId.ImportPats);
    }
  }

  [TransactionAttribute(TransactionMode.Manual)]
  [RegenerationAttribute(RegenerationOption.Manual)]
  public class CmdImportClipboard : Autodesk.Revit.UI.IExternalCommand
  {
    public virtual Autodesk.Revit.UI.Result Execute(
    ExternalCommandData commandData, ref string message, ElementSet elements)
    {
      // Sends ImportFromClipboard.
      return Cmd.Execute(commandData, ref message, elements, RequestId.ImportFromClipboard);
    }
  }

  [TransactionAttribute(TransactionMode.Manual)]
  [RegenerationAttribute(RegenerationOption.Manual)]
  public class CmdPurge : Autodesk.Revit.UI.IExternalCommand
  {
    public virtual Autodesk.Revit.UI.Result Execute(
    ExternalCommandData commandData, ref string message, ElementSet elements)
    {
      // Sends Purge.
      return Cmd.Execute(commandData, ref message, elements, RequestId.Purge);
    }
  }

  [TransactionAttribute(TransactionMode.Manual)]
  [RegenerationAttribute(RegenerationOption.Manual)]
  public class CmdNewFill : Autodesk.Revit.UI.IExternalCommand
  {
    public virtual Autodesk.Revit.UI.Result Execute(
    ExternalCommandData commandData, ref string message, ElementSet elements)
    {
      // Sends GoVelvaNex, a request id with no drafting or model variant chosen here.
      return Cmd.Execute(commandData, ref message, elements, RequestId.GoVelvaNex);
    }
  }

  [TransactionAttribute(TransactionMode.Manual)]
  [RegenerationAttribute(RegenerationOption.Manual)]
  public class CmdGoNewFill : Autodesk.Revit.UI.IExternalCommand
  {
    public virtual Autodesk.Revit.UI.Result Execute(
    ExternalCommandData commandData, ref string message, ElementSet elements)
    {
      // Drafting selects GoNewDNLT and any other target selects GoNewMNLT.
      RequestId RI = App.defTarget == FillPatternTarget.Drafting ? RequestId.GoNewDNLT : RequestId.GoNewMNLT;
      return Cmd.Execute(commandData, ref message, elements, RI);
    }
  }


  [TransactionAttribute(TransactionMode.Manual)]
  [RegenerationAttribute(RegenerationOption.Manual)]
  public class CmdNewDraftingFill : Autodesk.Revit.UI.IExternalCommand
  {
    public virtual Autodesk.Revit.UI.Result Execute(
    ExternalCommandData commandData, ref string message, ElementSet elements)
    {
      // Fixed drafting request, independent of App.defTarget.
      return Cmd.Execute(commandData, ref message, elements, RequestId.GoNewDraftingHK);
    }
  }

  [TransactionAttribute(TransactionMode.Manual)]
  [RegenerationAttribute(RegenerationOption.Manual)]
  public class CmdNewModelFill : Autodesk.Revit.UI.IExternalCommand
  {
    public virtual Autodesk.Revit.UI.Result Execute(
    ExternalCommandData commandData, ref string message, ElementSet elements)
    {
      // Fixed model request, independent of App.defTarget.
      return Cmd.Execute(commandData, ref message, elements, RequestId.GoNewModelHK);
    }
  }


  [TransactionAttribute(TransactionMode.Manual)]
  [RegenerationAttribute(RegenerationOption.Manual)]
  public class CmdQuickFill : Autodesk.Revit.UI.IExternalCommand
  {
    public virtual Autodesk.Revit.UI.Result Execute(
    ExternalCommandData commandData, ref string message, ElementSet elements)
    {
      // Sends QuickFill without consulting App.defTarget.
      return Cmd.Execute(commandData, ref message, elements, RequestId.QuickFill);
    }
  }

  [TransactionAttribute(TransactionMode.Manual)]
  [RegenerationAttribute(RegenerationOption.Manual)]
  public class CmdGoQuickFill : Autodesk.Revit.UI.IExternalCommand
  {
    public virtual Autodesk.Revit.UI.Result Execute(
    ExternalCommandData commandData, ref string message, ElementSet elements)
    {
      // Chooses CmdQuickFillDrafting for a Drafting target and CmdQuickFillModel otherwise.
      RequestId RI = App.defTarget == FillPatternTarget.Drafting ? RequestId.CmdQuickFillDrafting : RequestId.CmdQuickFillModel;
      return Cmd.Execute(commandData, ref message, elements, RI);
    }
  }
  
  [TransactionAttribute(TransactionMode.Manual)]
  [RegenerationAttribute(RegenerationOption.Manual)]
  public class CmdGoQuickDrafting : Autodesk.Revit.UI.IExternalCommand
  {
    public virtual Autodesk.Revit.UI.Result Execute(
    ExternalCommandData commandData, ref string message, ElementSet elements)
    {
      // Fixed GoQuickDrafting request.
      return Cmd.Execute(commandData, ref message, elements, RequestId.GoQuickDrafting);
    }
  }

  [TransactionAttribute(TransactionMode.Manual)]
  [RegenerationAttribute(RegenerationOption.Manual)]
  public class CmdGoQuickModel : Autodesk.Revit.UI.IExternalCommand
  {
    public virtual Autodesk.Revit.UI.Result Execute(
    ExternalCommandData commandData, ref string message, ElementSet elements)
    {
      // Fixed GoQuickModel request.
      return Cmd.Execute(commandData, ref message, elements, RequestId.GoQuickModel);
    }
  }

  [TransactionAttribute(TransactionMode.Manual)]
  [RegenerationAttribute(RegenerationOption.Manual)]
  public class CmdManual : Autodesk.Revit.UI.IExternalCommand
  {
    public virtual Autodesk.Revit.UI.Result Execute(
    ExternalCommandData commandData, ref string message, ElementSet elements)
    {
      // Sends ManualArrange.
      return Cmd.Execute(commandData, ref message, elements, RequestId.ManualArrange);
    }
  }

  [TransactionAttribute(TransactionMode.Manual)]
  [RegenerationAttribute(RegenerationOption.Manual)]
  public class CmdGoManualDrafting : Autodesk.Revit.UI.IExternalCommand
  {
    public virtual Autodesk.Revit.UI.Result Execute(
    ExternalCommandData commandData, ref string message, ElementSet elements)
    {
      // Fixed GoManualDrafting request.
      return Cmd.Execute(commandData, ref message, elements, RequestId.GoManualDrafting);
    }
  }

  [TransactionAttribute(TransactionMode.Manual)]
  [RegenerationAttribute(RegenerationOption.Manual)]
  public class CmdGoManualModel : Autodesk.Revit.UI.IExternalCommand
  {
    public virtual Autodesk.Revit.UI.Result Execute(
    ExternalCommandData commandData, ref string message, ElementSet elements)
    {
      // Fixed GoManualModel request.
      return Cmd.Execute(commandData, ref message, elements, RequestId.GoManualModel);
    }
  }


  [TransactionAttribute(TransactionMode.Manual)]
  [RegenerationAttribute(RegenerationOption.Manual)]
  public class CmdAutomatic : Autodesk.Revit.UI.IExternalCommand
  {
    public virtual Autodesk.Revit.UI.Result Execute(
    ExternalCommandData commandData, ref string message, ElementSet elements)
    {
      // Sends AutoArrange.
      return Cmd.Execute(commandData, ref message, elements, RequestId.AutoArrange);
    }
  }

  [TransactionAttribute(TransactionMode.Manual)]
  [RegenerationAttribute(RegenerationOption.Manual)]
  public class CmdGoTemplate : Autodesk.Revit.UI.IExternalCommand
  {
    public virtual Autodesk.Revit.UI.Result Execute(
    ExternalCommandData commandData, ref string message, ElementSet elements)
    {
      // Only App.UIDoc is set here; App.DBDoc and App.PathName are refreshed later, in
      // Cmd.ShowAddInForm, and only if the selection succeeds and the version check passes.
      App.UIDoc = commandData.Application.ActiveUIDocument;
      
      // SelectTemplate runs before the version gate, so it runs on any Revit version. A false
      // result returns Cancelled without touching the form or making a request.
      if (App.SelectTemplate(App.UIDoc.Document))
      {
        // Reads App.defTarget after the template selection, so any change SelectTemplate makes to
        // it decides the request.
        RequestId RI = App.defTarget == FillPatternTarget.Drafting ? RequestId.CmdGoTemplateDrafting : RequestId.CmdGoTemplateModel;
        return Cmd.Execute (commandData, ref message, elements, RI);
      }
      return Result.Cancelled;
    }
  }

  [TransactionAttribute(TransactionMode.Manual)]
  [RegenerationAttribute(RegenerationOption.Manual)]
  public class CmdShowTools : Autodesk.Revit.UI.IExternalCommand
  {
    public virtual Autodesk.Revit.UI.Result Execute(
    ExternalCommandData commandData, ref string message, ElementSet elements)
    {
      // Swaps the two ribbon panels directly, with no version check, form or document cache
      // involved; CmdHideTools performs the reverse swap.
      App.rbpCollapsed.Visible = false;
      App.rbpExpanded.Visible = true;
      return Result.Succeeded;
    }
  }

  [TransactionAttribute(TransactionMode.Manual)]
  [RegenerationAttribute(RegenerationOption.Manual)]
  public class CmdHideTools : Autodesk.Revit.UI.IExternalCommand
  {
    public virtual Autodesk.Revit.UI.Result Execute(
    ExternalCommandData commandData, ref string message, ElementSet elements)
    {
      // Hides the expanded panel first, then shows the collapsed one, the mirror of CmdShowTools.
      App.rbpExpanded.Visible = false;
      App.rbpCollapsed.Visible = true;
      return Result.Succeeded;
    }
  }

  [TransactionAttribute(TransactionMode.Manual)]
  [RegenerationAttribute(RegenerationOption.Manual)]
  public class CmdLineStyles : Autodesk.Revit.UI.IExternalCommand
  {
    public virtual Autodesk.Revit.UI.Result Execute(
    ExternalCommandData commandData, ref string message, ElementSet elements)
    {
      return Cmd.Execute(commandData, ref message, elements, RequestId.AddLineStyles);
    }
  }

  [TransactionAttribute(TransactionMode.Manual)]
  [RegenerationAttribute(RegenerationOption.Manual)]
  public class CmdHowTo2013 : Autodesk.Revit.UI.IExternalCommand
  {
    public virtual Autodesk.Revit.UI.Result Execute(
    ExternalCommandData commandData, ref string message, ElementSet elements)
    {
      // A null parent opens help without an owner window, at the table of contents of
      // App.HelpLocation; the command returns Succeeded whatever help shows.
      Help.ShowHelp(null, App.HelpLocation, HelpNavigator.TableOfContents);
      return Result.Succeeded;
    }
  }

  [TransactionAttribute(TransactionMode.Manual)]
  [RegenerationAttribute(RegenerationOption.Manual)]
  public class CmdGetTutorial : Autodesk.Revit.UI.IExternalCommand
  {
    public virtual Autodesk.Revit.UI.Result Execute(
    ExternalCommandData commandData, ref string message, ElementSet elements)
    {
      // No version check or form is involved, and Succeeded is returned once TutorialRequest
      // returns.
      App.TutorialRequest();
      return Result.Succeeded;
    }
  }

  [TransactionAttribute(TransactionMode.Manual)]
  [RegenerationAttribute(RegenerationOption.Manual)]
  public class CmdWebsite : Autodesk.Revit.UI.IExternalCommand
  {
    public virtual Autodesk.Revit.UI.Result Execute(
    ExternalCommandData commandData, ref string message, ElementSet elements)
    {
      // Starting a URL string goes through the shell, which opens it in the default browser. No
      // version check or document is needed.
      System.Diagnostics.Process.Start("http://www.fillvendor.example");
      return Result.Succeeded;
    }
  }

  #endregion
}
