/*
 * Revit external application that, at startup, looks for a companion installation, loads saved
 * settings and builds a collapsed ribbon panel plus, when something was detected, an expanded
 * tools panel whose buttons launch commands by class name. Static fields hold the state that
 * commands and forms share: default fill target, orientation, units, curve quality, default fill
 * name, and the active document with its form. Document and view events keep one form per
 * document. When the active view moves to another document, the current form and counters are
 * stored in HKDocForms and that document's stored entry is restored. Ribbon selectors write their
 * choices through HatchSettings.PutKey, and task dialogs are wrapped so popups hide while a dialog
 * is open.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using Autodesk.Revit.UI.Selection;
using Microsoft.Win32;

namespace SOLLELIX
{
 [Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
 [Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
 [Autodesk.Revit.Attributes.Journaling(Autodesk.Revit.Attributes.JournalingMode.NoCommandData)]
public class App : IExternalApplication
{
 /// <summary>
 /// One stored entry per document that is not currently active. Entries are added by
 /// NewDocumentContext and ViewActivated and searched by PathName. DocumentClosing clears the whole
 /// list.
 /// </summary>
 internal static List<HKDocForm> HKDocForms = new List<HKDocForm>();
	internal static System.Collections.Generic.List<System.Windows.Forms.Form> PoppedRowForms=new System.Collections.Generic.List<System.Windows.Forms.Form>(); //tracking popups to auto hide and show
	internal static List<FillPattern> SelectedPatterns;
	internal static Boolean bisHelping		= false;
	internal static ProjectInfo	projectInfo	= null;
	internal static string projectName		= null;
	internal static string projectNumber	= null;
	/// <summary>
	/// The add-in assembly path is passed to each PushButtonData so Revit loads the command classes
	/// from this same assembly. Its folder also serves as the install folder when the companion
	/// executable sits beside it.
	/// </summary>
	internal static String AddInPath		= typeof(App).Assembly.Location;
	internal static String ButtonIconsFolder= System.IO.Path.GetDirectoryName(AddInPath);
	internal static string HelpTutorialFile	= "VelvaNex 4 Fill Manager Template Examples.rvt";
	internal static string SKCU				= "Software\\Belmevex\\VelvaNex Trial";
	internal static IntPtr myHandle;
	internal static bool ShowDVNames		= true;
	internal static bool ShowFillNames		= true;
	internal static bool ShowHistoryNames	= true;
	/// <summary>
	/// Maximum number of names GroomHistory keeps in HistoryNames before it saves the comma-joined
	/// list.
	/// </summary>
	internal static int HistoryNamesDepth	= 10;
	internal static bool isDomain			= false;
	internal static bool isHKok				= false;
	internal static bool isTrial			= false;
	internal static bool isActive			= false;
	internal static bool isMetric			= false;
	/// <summary>
	/// Set only while SelectTemplate is inside PickObjects, so a second call made during a pick
	/// returns false at once instead of starting a nested pick.
	/// </summary>
	internal static bool isPicking			= false;
	internal static bool qShowToolTips		= true;
	internal static string addinVersion;
	internal static UIDocument				UIDoc							=null;    //setup at document context
	internal static Document				DBDoc							=null;    //setup at document context
	internal static VelvaNexForm			HKForm							=null;    //active HKForm instance
	internal static bool					isVisible						=false; //current HKForm visibility
	internal static int						ProjectFillCount				=0; //current filtration record counts
	internal static int						FilteredFillCount				=0; //current filtration record counts
	internal static int						FilteredUsedCount				=0; //current filtration record counts
	internal static int						FilteredUnusedCount				=0; //current filtration record counts
	internal static string					AddInLocation; //gets ! trial\ folder location
	internal static string					HelpLocation;  //gets Helpfile name and location.
	internal static string					PathName						=""; //current HKForm operand file
	internal static List<string>			HistoryNames					=new List<string>(); //items to list in historydropdown
	internal static string                  RevitAppVer;
	internal static string                  fillNameHistory;
	internal static string                  fillNameMasks;
	internal static string                  fillNameMask;
	internal static int                     PatSaveFilterIndex;
	internal static int                     MaxSwatchGrids;
	internal static bool                    UseTabSlideOut;
	internal static double                  CurveQuality;
	internal static bool                    qFilledRegion;
	internal static bool                    qFormStarted;
	internal static System.Drawing.Point    FormLocation;
	internal static RibbonPanel             rbpCollapsed;
	internal static RibbonPanel             rbpExpanded;
	internal static FillPattern				FPnew;
	internal static FillPattern				FPold;
	internal static string                  RibbonTab, RibbonPanel;
	internal static string                  RibbonTabHistory,RibbonPanelHistory;
	internal static string                  ImportStyle;
	internal static string                  oldName, oldTarget;
	internal static string                  newName, newTarget, newOrientation;
	internal static string                  OutDir, InFile, OutFile,defFillName;
	internal static string                  FillNameDefaultHistory;
	internal static FillPatternHostOrientation defHostOrientation;
	internal static FillPatternTarget       defTarget;
	internal static string                  fillUnits;
	internal static string                  StashedFPName, StashedFPTypeOrient;
	internal static string                  VersionName, VersionNumber, VersionBuild;
	/// <summary>
	/// Detection result, written by GetInnoVelvaNex on a match or by GetDemoVelvaNex.
	/// </summary>
	internal static Shellable               SHK;
	/// <summary>
	/// Raised by DocumentChanged when a committed transaction name mentions FILL while the form is
	/// shown; cleared at application initialisation.
	/// </summary>
	internal static bool                    FillFormRequest;
	/// <summary>
	/// Button data for the Templated command, kept after AddCustomTools has built it.
	/// </summary>
	internal static PushButtonData          pTemplate;
	/// <summary>
	/// Any text other than "model" (compared case-insensitively) counts as drafting, including an
	/// empty string. A null string throws on ToLower.
	/// </summary>
	internal static bool isDraftString(string s) 
		{ return ((s.ToLower() == "model") ? false : true); }
	internal static FillPatternTarget FTOstring2Target(string s) 
		{ return (isDraftString(s) ? FillPatternTarget.Drafting : FillPatternTarget.Model);}
	internal static string FTOstring2TargetString(string s) 
		{ return (isDraftString(s) ? "Drafting" : "Model"); }
	/// <summary>
	/// A drafting string is expected to carry the orientation from character 9 onward. For example,
	/// "Drafting Keep Readable".Substring(9) gives "Keep Readable", which maps to AsText. A
	/// non-model string shorter than 9 characters throws. "model" passes "xxx", which falls through
	/// String2HostOrientation to ToHost.
	/// </summary>
	internal static FillPatternHostOrientation FTOstring2Orientation(string s)
		{ return (isDraftString(s) ? String2HostOrientation(s.Substring(9)) : String2HostOrientation("xxx"));}
	/// <summary>
	/// Same split as FTOstring2Orientation but returns the text. Model strings report "Align with
	/// element", matching the ToHost fallback.
	/// </summary>
	internal static string FTOstring2OrientationString(string s)
		{ return (isDraftString(s) ? s.Substring(9) : "Align with element");}
	internal static FillPatternTarget String2Target(string s) 
		{ return (isDraftString(s) ? FillPatternTarget.Drafting : FillPatternTarget.Model); }
	internal static string Target2String(FillPatternTarget t) 
		{ return ((t == FillPatternTarget.Model) ? "Model" : "Drafting"); }
	/// <summary>
	/// Matching is case-insensitive. Anything other than "keep readable" or "orient to view",
	/// including an empty string, becomes ToHost. HostOrientation2String produces the exact inverse
	/// labels, so a saved label round-trips.
	/// </summary>
	internal static FillPatternHostOrientation String2HostOrientation(string s)
		{ return ((s.ToLower() == ("Keep Readable".ToLower())) ? FillPatternHostOrientation.AsText : ((s.ToLower() == ("Orient To View".ToLower())) ? FillPatternHostOrientation.ToView : FillPatternHostOrientation.ToHost));}
	internal static string HostOrientation2String(FillPatternHostOrientation o)
		{ return ((o == FillPatternHostOrientation.AsText) ? "Keep Readable" : ((o == FillPatternHostOrientation.ToView) ? "Orient To View" : "Align with element"));}
	/// <summary>
	/// Stores the default target, syncs both ribbon radio pairs and the form's indicator, then
	/// saves it under "FillType" as the enum name, e.g. "Drafting". Button 1 of each stack is
	/// Drafting and button 2 is Model, as built in AddNameComboBox and AddNameTextBox.
	/// </summary>
	internal static void SetDefTarget(FillPatternTarget FT)
	{
		var clickedDR = (FT == FillPatternTarget.Drafting);
		defTarget = FT;
		// The ribbon stacks exist only after CreateHKRibbonPanels has built the expanded panel.
		// Before that, or when no tools panel is built, only the field, form and saved setting
		// change.
		if (stkTypeE != null)
		{
			((PushButton)stkTypeE[1]).Image = GetImage(clickedDR ? "radioyes.png" : "radiono.png");
			((PushButton)stkTypeE[2]).Image = GetImage(!clickedDR ? "radioyes.png" : "radiono.png");
			((PushButton)stkNameE[1]).Image = GetImage(clickedDR ? "radioyes.png" : "radiono.png");
			((PushButton)stkNameE[2]).Image = GetImage(!clickedDR ? "radioyes.png" : "radiono.png");
		}
		if (HKForm != null)
		{
			HKForm.SetDrafting.Visible = clickedDR;
			HKForm.SetModel.Visible = !clickedDR;
		}
		HatchSettings.PutKey("FillType", defTarget.ToString());
	}
	/// <summary>
	/// Stores the units choice, swaps the MM/INCH radio images and form indicators, and saves "MM"
	/// or "INCH" under "FillUnits". In stkUnitE, item 0 is MM and item 1 is INCH.
	/// </summary>
	internal static void SetDefUnits(bool qmm)
	{
		isMetric = qmm;
		// Radio images are refreshed only once the ribbon stacks exist. Before that only the
		// field, the form and the saved setting change.
		if (stkTypeE != null)
		{
			((PushButton)stkUnitE[0]).Image = GetImage(qmm ? "radioyes.png":"radiono.png");
			((PushButton)stkUnitE[1]).Image = GetImage(!qmm ? "radioyes.png" : "radiono.png");
		}
		if(HKForm!=null)
		{
			HKForm.SetInches.Visible = !qmm;
			HKForm.SetMetric.Visible = qmm;
		}
		fillUnits = isMetric ? "MM" : "INCH";
		HatchSettings.PutKey("FillUnits", fillUnits);
	}
	internal static void SetExpress(bool qex)
	{

	}
	/// <summary>
	/// Stack order in stkOrientE is Orient To View, Keep Readable, Align With Element, so exactly
	/// one of the three buttons gets the "yes" image. The saved value is the readable label, which
	/// String2HostOrientation reads back.
	/// </summary>
	internal static void SetDefOrient(FillPatternHostOrientation FPO)
	{
		defHostOrientation = FPO;
		if (stkOrientE != null)
		{
			((PushButton)stkOrientE[0]).Image = GetImage(FPO == FillPatternHostOrientation.ToView ? "radioyes.png" : "radiono.png");
			((PushButton)stkOrientE[1]).Image = GetImage(FPO == FillPatternHostOrientation.AsText   ? "radioyes.png" : "radiono.png");
			((PushButton)stkOrientE[2]).Image = GetImage(FPO == FillPatternHostOrientation.ToHost ? "radioyes.png" : "radiono.png");
		}
		if (HKForm != null)
		{
			HKForm.SetOTV.Visible = FPO == FillPatternHostOrientation.ToView;
			HKForm.SetOKR.Visible = FPO == FillPatternHostOrientation.AsText;
			HKForm.SetAWE.Visible = FPO == FillPatternHostOrientation.ToHost;
		}
		HatchSettings.PutKey("FillOrientation", HostOrientation2String(defHostOrientation));
	}
	/// <summary>
	/// Clamps, stores, saves and displays the quality, but all of it happens only when the quality
	/// text box exists. Before AddCurveQuality runs, the call leaves CurveQuality unchanged.
	/// </summary>
	internal static void SetCurveQuality(int Q)
	{
		if (stkCurveQualE != null)
		{
			// Range is 1 to 20. For example, 0 becomes 1 and 25 becomes 20.
			Q = Math.Max(1, Q); 
             Q = Math.Min(20, Q);
			CurveQuality = Q;
			HatchSettings.PutKey("CurveQuality", CurveQuality.ToString());
			string s = Q.ToString();
			// Left-pads to three characters for the narrow ribbon box. Because the value is at
			// most 20 the text has one or two digits, so 7 shows as "  7" and 20 as " 20".
			s = new string(' ', 3-s.Length)+s;
			((TextBox)stkCurveQualE[1]).Value = s;
		}
	}
	/// <summary>
	/// Steps the stored quality by one and lets SetCurveQuality clamp it. At 20 a "+" press gives
	/// 21, which is clamped back to 20. At 1 a "-" press gives 0, which becomes 1.
	/// </summary>
	internal static void IncCurveQuality(bool qpm)
	{
		int Q = (int)Math.Round(CurveQuality);
		if (qpm) Q++;
        else Q--;
		SetCurveQuality(Q);
	}
    /// <summary>
    /// Reads the active document's project information into the static name and number. When there
    /// is none, both are set to empty strings rather than left from a previous document.
    /// </summary>
    internal static void GetProjectInfo(ExternalCommandData commandData)
    {
        UIDocument uiDoc = commandData.Application.ActiveUIDocument;
        Document doc = uiDoc.Document;
        projectInfo = doc.ProjectInformation;
        if (projectInfo != null)
        {
            projectName   = projectInfo.Name;
            projectNumber = projectInfo.Number;
        }
        else
        {
            projectName = "";
            projectNumber = "";
        }
    }
    /// <summary>
    /// Adds a subcategory of the built-in Lines category with the given colour, but only if no
    /// subcategory already has exactly that name (case-sensitive). It returns a report line
    /// starting with a newline, so callers can concatenate several results.
    /// </summary>
    public static string createHKLineStyle(Document doc,String styleName,Autodesk.Revit.DB.Color styleCol)
    {
		bool Qnew = true;
        string result;
		foreach (Category C in doc.Settings.Categories.get_Item(BuiltInCategory.OST_Lines).SubCategories) { if (C.Name == styleName) { Qnew = false; break; } }
		if (Qnew)
		{
			// The add-in uses manual transaction mode, so this opens its own transaction. It must
			// not run while another transaction on the same document is open.
			using (var t = new Transaction(doc))
			{
				t.SetName("HK - Create " + styleName);
				t.Start();
  				Category lnCat = doc.Settings.Categories.get_Item(BuiltInCategory.OST_Lines);
				Category newLineStyle = doc.Settings.Categories.NewSubcategory(lnCat, styleName);
				newLineStyle.LineColor = styleCol;
				t.Commit();
			}
		}
        result = System.Environment.NewLine + (Qnew ? " Added : " : " Exists: ") + styleName;
        return(result);
    }
    /// <summary>
    /// Asks first, then creates the four styles in the document behind UIDoc and reports which were
    /// added or already present. UIDoc must have been set by a view activation.
    /// </summary>
    public static void CreateLineStyles()
    {
        if (myTaskDialogShow("Create VelvaNex Line Styles", "Add VelvaNex-specific Line Styles to this project?", TaskDialogCommonButtons.Yes | TaskDialogCommonButtons.No) == TaskDialogResult.Yes)
        {
            Autodesk.Revit.DB.Color colArrangement = new Autodesk.Revit.DB.Color(255, 215, 0);
            Autodesk.Revit.DB.Color colDots = new Autodesk.Revit.DB.Color(255, 0, 144);
            Autodesk.Revit.DB.Color colLines = new Autodesk.Revit.DB.Color(0, 0, 0);
            Autodesk.Revit.DB.Color colInfinite = new Autodesk.Revit.DB.Color(0, 127, 0);
            string result;
            Document doc = UIDoc.Document;
            result = createHKLineStyle(doc, "=VelvaNexArrangement=", colArrangement);
            result += createHKLineStyle(doc, "=VelvaNexDots=", colDots);
            result += createHKLineStyle(doc, "=VelvaNexLines=", colLines);
            result += createHKLineStyle(doc, "=VelvaNexInfiniteLines=", colInfinite);
            myTaskDialogShow("VelvaNex Line Styles", result, TaskDialogCommonButtons.Ok);
        }
    }

    /// <summary>
    /// A trial is detected when VelvaNex.exe sits beside the add-in assembly. The help file chosen
    /// depends on that detection, and it must be resolved before the ribbon buttons take
    /// HelpLocation.
    /// </summary>
    private Shellable GetDemoVelvaNex()
    {
        Shellable shellable = new Shellable();
        shellable.InstallLocation = ButtonIconsFolder;
        shellable.ExePath = Path.Combine(ButtonIconsFolder, "VelvaNex.exe");
        // Detection is only a file-existence check. On success the version comes from the
        // executable's file version resource, and help points to that folder's help file.
        // Otherwise the fill-manager help file beside the add-in is used.
        shellable.Detected = File.Exists(shellable.ExePath);
        if (shellable.Detected)
        {
            shellable.DisplayName = "VelvaNex Trial";
            FileVersionInfo VI = FileVersionInfo.GetVersionInfo(shellable.ExePath);
            shellable.DisplayVersion = VI.FileVersion;
            HelpLocation = ButtonIconsFolder + "\\VelvaNex.chm";
        }
        else
        {
            shellable.DisplayName = "Not Available";
            shellable.DisplayVersion = " ";
            HelpLocation = ButtonIconsFolder + "\\VelvaNexFillManager.chm";
        }
        // No per-user registry key is recorded for this kind of installation, unlike
        // GetInnoVelvaNex.
        shellable.HKCU = null;
        SHK = shellable;
        return shellable;
    }


    /// <summary>
    /// Scans the machine's uninstall registry entries for a subkey whose name contains both the
    /// product word and "_is1". It accepts the first one whose "Inno Setup: Icon Group" value
    /// equals HName, ignoring case and outer spaces. On a match it fills the result, sets
    /// HelpLocation and SHK, and stops. Otherwise it returns a result with Detected false and
    /// leaves HelpLocation untouched.
    /// </summary>
    private Shellable GetInnoVelvaNex(string HName, string BelmevexKey)
    {
        string Path;
        if (Environment.Is64BitProcess) Path = @"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall";
        else Path = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
        Shellable shellable = new Shellable();
        shellable.Detected = false;
        using (RegistryKey rk = Registry.LocalMachine.OpenSubKey(Path))
        {
            foreach (string subkey_name in rk.GetSubKeyNames())
            {
                if (subkey_name.Contains("VelvaNex")&&subkey_name.Contains("_is1"))
                {
                    using (RegistryKey subkey = rk.OpenSubKey(subkey_name))
                    {
                        shellable.IconGroup = subkey.GetValue("Inno Setup: Icon Group").ToString();
                        // Comparison trims and upper-cases both sides. For example, " velvanex 4
                        // trial edition" matches HName "VelvaNex 4 Trial Edition".
                        if (shellable.IconGroup.Trim().ToUpper() == HName.Trim().ToUpper())
                        {
                            shellable.Detected = true;
                            shellable.DisplayName = shellable.IconGroup;
                            shellable.DisplayVersion = subkey.GetValue("DisplayVersion").ToString().Trim();
                            shellable.InstallLocation = subkey.GetValue("InstallLocation").ToString().Trim();
                            shellable.ExePath = System.IO.Path.Combine(shellable.InstallLocation, "VelvaNex.exe");
                            // The per-user key is built from BelmevexKey, and on every match the
                            // stored form top and left are reset to 100 under it.
                            shellable.HKCU = "Software\\Belmevex\\" + BelmevexKey;
                            HatchSettings.PutUserRegKey(shellable.HKCU, "IFrmTop", "100");
                            HatchSettings.PutUserRegKey(shellable.HKCU, "IFrmLeft", "100");
                            HelpLocation = System.IO.Path.Combine(shellable.InstallLocation, "VelvaNex.chm");
                            SHK = shellable;
                            break;
                        }
                    }
                }
            }
        }
        return shellable;
    }
    /// <summary>
    /// Runs a WMI query against the local root\CIMV2 namespace and returns the named property as
    /// text. If several objects come back, the last one's value wins. Any failure, such as a
    /// connection error or a null property, yields an empty string.
    /// </summary>
    public static string GetWmiPropertyValue(string sHive, string sName)
    {
        string temp = "";
        try
        {
            ManagementScope scope = new ManagementScope(@"\\.\root\CIMV2", null);
            scope.Connect();
            ObjectQuery query = new ObjectQuery("SELECT " + sName + " FROM " + sHive);
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(scope, query))
            {
                foreach (ManagementObject obj in searcher.Get())
                {
                    temp = obj[sName].ToString();
                }
            }
        }
        catch (Exception) { }
        return temp;
    }
    private void FindVelvaNex()
    {
        bool qKInno=false, qRPInno = false, qRPDemo=false, qRPSFX=false, qHKc=false, qHKi=false, qHKlc=false, qHKli=false, qFMc=false, qFMi=false, qFMlc=false, qFMli=false,qHKxlc=false,qHKxli=false,qC2Hc=false,qC2Hi=false,qC2Hlc=false,qC2Hli=false,qHKf=false,qHKdc=false,qHKtc=false,qHKtri=false,qDemo=false,qVReg=false,qPReg=false,qHKReg=false,qFMReg=false;
		// WMI reports the flag as a Boolean whose text is "True" or "False", so lower-casing makes
		// the comparison work. An empty result from a failed query gives false.
		isDomain = (GetWmiPropertyValue("Win32_ComputerSystem", "PartOfDomain").ToLower()=="true");

        if (!qDemo)
        {
			qHKtri = GetInnoVelvaNex("VelvaNex 4 Trial Edition", @"VelvaNex 4 Trial Edition\2019").Detected;            
            // The installed-edition result is copied into several flags at once and folded into
            // qDemo. qDemo then decides whether the file-beside-the-add-in check below still runs.
            qHKf=qHKdc= qHKtc=qHKtri = qDemo |= qHKtri;
        }

		// The local check runs only when no installed edition was found. This is also why
		// HelpLocation comes from exactly one of the two detection methods.
		if (!qDemo) qDemo |= qRPDemo = GetDemoVelvaNex().Detected;
 
        AddInLocation = ButtonIconsFolder;
        HatchSettings.PutKey("InstallPath", AddInLocation);
        // Only qHKtri, the flags assigned from it, qDemo and qRPDemo can become true here. So
        // isHKok is true exactly when either detection succeeded, and that gates building the
        // tools panel.
        isHKok =
            qRPDemo
            | qHKc | qHKi
            | qHKlc | qHKli
            | qFMc | qFMi
            | qFMlc | qFMli
            | qHKxlc | qHKxli
            | qC2Hc | qC2Hi
            | qC2Hlc | qC2Hli
            | qHKf
            | qHKdc | qHKtc | qHKtri
            | qDemo | qVReg | qPReg | qHKReg | qFMReg;
        // qHKtc carries the installed-edition result and qRPDemo the local one, so isTrial ends up
        // equal to isHKok.
        isTrial = qHKtc | qRPDemo;
    }

    /// <summary>
    /// Uses the host process's main window handle.
    /// </summary>
    private IntPtr GetAppHandle(UIControlledApplication application)
    {
        return Process.GetCurrentProcess().MainWindowHandle;
    }
    /// <summary>
    /// Each form gets its own request handler and an ExternalEvent raised on that handler. Work the
    /// form requests can then run in Revit's API context instead of the form's event thread.
    /// </summary>
    internal static VelvaNexForm CreateNewHKForm()
    {
        RequestHandler handler = new RequestHandler();
        return new VelvaNexForm(ExternalEvent.Create(handler), handler);
    }
    /// <summary>
    /// Fires once Revit has finished initialising. The version strings are read here because the
    /// controlled application object arrives as the event sender.
    /// </summary>
    private void ControlledApplication_ApplicationInitialized(object sender, ApplicationInitializedEventArgs e)
    {
        Autodesk.Revit.ApplicationServices.Application AA = sender as Autodesk.Revit.ApplicationServices.Application;
        VersionName   = AA.VersionName;
        VersionNumber = AA.VersionNumber;
        VersionBuild  = AA.VersionBuild;
        FillFormRequest = false;
    }
    public Result OnStartup(UIControlledApplication application)
    {
        application.ControlledApplication.ApplicationInitialized += ControlledApplication_ApplicationInitialized;
        myHandle = GetAppHandle(application);
        // Order matters: FindVelvaNex sets HelpLocation and isHKok, and the settings supply ribbon
        // names, UseTabSlideOut and defaults. Both must be done before the ribbon is built.
        FindVelvaNex();
        HatchSettings.GetSettings();
        CreateHKRibbonPanels(application);
        // Starts with no form and no active document. UIDoc and DBDoc stay null until
        // ViewActivated switches to a document, so methods that use them need a view to have been
        // activated first.
        qFormStarted = false;
        HKForm = null;
        isVisible = false;
        PathName = "";
        DBDoc = null;
        UIDoc = null;
        ProjectFillCount=0;
        FilteredFillCount=0;
        FilteredUsedCount=0;
        FilteredUnusedCount=0;
        ImportStyle = "Import all";
        return Result.Succeeded;
    }
    /// <summary>
    /// Only a form that is still visible is closed. A hidden form, or one stored for another
    /// document, is left as is.
    /// </summary>
    public Result OnShutdown(UIControlledApplication application)
    {
		if ((HKForm!=null) && (HKForm.Visible)) HKForm.Close();
        return Result.Succeeded;
    }
    internal void dump()
    {
    }
    /// <summary>
    /// Registers a new or opened document with no form yet. HKDocForm is a value type, so the list
    /// holds its own copy of these fields.
    /// </summary>
    internal void NewDocumentContext(Document D)
    {
		HKDocForm newDocForm=new HKDocForm();
		newDocForm.PathName=D.PathName;
		newDocForm.HKForm=null;
		newDocForm.isVisible=false;
		newDocForm.DBDoc=D;
		newDocForm.UIDoc=new UIDocument(D);
		HKDocForms.Add(newDocForm);
    }
    internal void DocumentOpened(object sender, DocumentOpenedEventArgs e)
    {
		NewDocumentContext (e.Document);
    }
    internal void DocumentCreated(object sender, DocumentCreatedEventArgs e)
    {
		NewDocumentContext (e.Document);
	}
    /// <summary>
    /// Closes every row popup and forgets all stored document entries and the active form,
    /// whichever document is closing. The next Fill Manager press starts from a clean state.
    /// </summary>
    internal void DocumentClosing(object sender, DocumentClosingEventArgs e)
    {
		//close any popups
		for(int i=PoppedRowForms.Count-1;i>=0;i--)
		{
			// Closing a popup can remove more than one entry from the list. This guard skips
			// indexes that have become out of range since the loop started. The explicit Remove
			// does nothing when the popup has already removed itself.
			if(i>=PoppedRowForms.Count)continue;
			RowPopupForm popup=(RowPopupForm)PoppedRowForms[i];
			if(popup!=null)
			{
				popup.Close();
				PoppedRowForms.Remove(popup);
			}
		}
		HKDocForms.Clear();
		if (HKForm != null) HKForm.Close();
		HKForm = null; // the next Fill Manager press makes a form for the active document
    }
    /// <summary>
    /// Documents are told apart only by PathName. A view switch inside the same document, or the
    /// first activation when no previous view exists, changes nothing here.
    /// </summary>
    internal void ViewActivated(object sender, ViewActivatedEventArgs e)
    {
        View oldView = e.PreviousActiveView;
        View newView = e.CurrentActiveView;
        Document oldDoc = oldView==null ? null : oldView.Document;
        Document newDoc = newView==null ? null : newView.Document;
        string oldDocName = oldDoc == null ? "" : oldDoc.PathName;
        string newDocName = newDoc == null ? "" : newDoc.PathName;
        if ((oldDocName != newDocName) && (oldDoc!=null))
        {
            // Any older entry for the document being left is dropped first, so the list never
            // holds two entries for one path.
            for (int i = HKDocForms.Count-1; i >= 0; i--)
            {
                if (oldDoc.PathName == HKDocForms[i].PathName)
                {
                    HKDocForms.Remove(HKDocForms[i]);
                }
            }
            // Stores the live globals for the document being left: its form, that form's current
            // visibility and the filter counters. They can then be restored when the user comes
            // back.
            HKDocForm oldDocForm = new HKDocForm();
            oldDocForm.PathName = oldDoc.PathName;
            oldDocForm.UIDoc = UIDoc;
            oldDocForm.DBDoc = DBDoc;
            oldDocForm.HKForm = HKForm;
            oldDocForm.isVisible = HKForm==null ? false : HKForm.Visible;
            oldDocForm.ProjectFillCount=ProjectFillCount;
            oldDocForm.FilteredFillCount=FilteredFillCount;
            oldDocForm.FilteredUsedCount=FilteredUsedCount;
            oldDocForm.FilteredUnusedCount=FilteredUnusedCount;
            HKDocForms.Add(oldDocForm);
            // The form is hidden, not closed, so it can be shown again for its own document. The
            // globals are then reset to an empty state for the incoming document.
            if (HKForm != null) HKForm.Visible = false;
            HKForm = null;
            isVisible = false;
            ProjectFillCount = 0;
            FilteredFillCount = 0;
            FilteredUsedCount = 0;
            FilteredUnusedCount = 0;
            DBDoc = newDoc;
            UIDoc = new UIDocument(newDoc);
            PathName=newDoc.PathName;
            // If the incoming document has a stored entry, its form, visibility and counters
            // replace the reset values. Otherwise the document starts with no form and zero
            // counts.
            for (int i = 0; i < HKDocForms.Count; i++)
            {
                HKDocForm HKDF = HKDocForms[i];
                if (newDoc.PathName == HKDF.PathName)
                {
                    ProjectFillCount = HKDF.ProjectFillCount;
                    FilteredFillCount = HKDF.FilteredFillCount;
                    FilteredUsedCount = HKDF.FilteredUsedCount;
                    FilteredUnusedCount = HKDF.FilteredUnusedCount;
                    HKForm = HKDF.HKForm;
                    isVisible = HKDF.isVisible;
                    UIDoc = HKDF.UIDoc;
                    DBDoc = HKDF.DBDoc;
                    PathName = HKDF.PathName;
                    break;
                }
            }
            // A restored form comes back only if it was visible when its document was left.
            if (HKForm != null) HKForm.Visible = isVisible;
			
			// Each closing popup removes itself from PoppedRowForms, so the list is walked backwards.
			for(int i=PoppedRowForms.Count-1;i>=0;i--) ((RowPopupForm)PoppedRowForms[i]).Close(); //drop those panels.	
        }
    }
    /// <summary>
    /// Only raises FillFormRequest. Any transaction whose name contains "fill" in any letter case
    /// counts, e.g. "Create Fill". Nothing happens unless the form is shown, and any exception here
    /// is swallowed so the change notification never fails.
    /// </summary>
    internal void DocumentChanged(object sender, DocumentChangedEventArgs e)
    {
      try
      {
          if ((sender != null) && (HKForm != null) && HKForm.Visible)
          { 
              foreach (string s in e.GetTransactionNames())
              {
                  if (s.ToUpper().Contains("FILL")) { FillFormRequest = true; break; }
              }
          }
      }
      catch { }
    }

	/// <summary>
	/// A pack URI into the "VelvaNexTrial2016" assembly's Resources; the name must match the built
	/// assembly.
	/// </summary>
	internal static System.Windows.Media.Imaging.BitmapImage GetImage(string s) { return new System.Windows.Media.Imaging.BitmapImage(new Uri("/VelvaNexTrial2016;component/Resources/" + s, UriKind.Relative)); }
	
	/// <summary>
	/// Adds the button to the given panel and attaches the same help file used by the data object.
	/// Because the item is added from data, one PushButtonData can be added to both panels.
	/// </summary>
	private PushButton NewPushB(RibbonPanel RP, PushButtonData PBD, string sLImage,string sTTImage)
	{
		ContextualHelp contextualHelp= new ContextualHelp(ContextualHelpType.ChmFile, HelpLocation);
		PushButton B=RP.AddItem(PBD) as PushButton;
		B.SetContextualHelp(contextualHelp);
		B.LargeImage = GetImage(sLImage);
		B.ToolTipImage = GetImage(sTTImage);
		return B;
	}
	/// <summary>
	/// The help topic is sTopicUrl plus ".htm" inside HelpLocation. Empty image or tooltip strings
	/// leave those properties unset, while the long description is always assigned.
	/// </summary>
	private PushButtonData NewPushBD(string internalname, string buttontext, string classname,string sImage, string sToolTip, string sTTImage, string LD, string sTopicUrl)
	{
		// The command class name is prefixed with the "SOLLELIX." namespace, so each classname must be
		// a type in that namespace.
		PushButtonData PBD1 = new PushButtonData(internalname, buttontext, AddInPath,"SOLLELIX." + classname);
		ContextualHelp pbDContextualHelp = new ContextualHelp(ContextualHelpType.ChmFile, HelpLocation);
		pbDContextualHelp.HelpTopicUrl = sTopicUrl + ".htm";
		PBD1.SetContextualHelp(pbDContextualHelp);
		if (sImage!="") PBD1.Image = GetImage(sImage);
		if (sToolTip!="") PBD1.ToolTip = sToolTip;
		if (sTTImage!="") PBD1.ToolTipImage = GetImage(sTTImage);
		PBD1.LongDescription = LD;
		return PBD1;
	}
	internal static System.Collections.Generic.IList<RibbonItem> stkNameE;    //new three way selector
	/// <summary>
	/// These stacks are kept so the static setters can later swap radio images, read the combo and
	/// text box, or hide and show a whole stack.
	/// </summary>
	internal static System.Collections.Generic.IList<RibbonItem> stkTypeE;
	internal static System.Collections.Generic.IList<RibbonItem> stkUnitE;
	internal static System.Collections.Generic.IList<RibbonItem> stkOrientE;
	internal static System.Collections.Generic.IList<RibbonItem> stkCurveQualE;
	internal static System.Collections.Generic.IList<RibbonItem> stkPlainE;
	internal static System.Collections.Generic.IList<RibbonItem> stkCustomE;
	private void HidePanel(System.Collections.Generic.IList<RibbonItem> RIs) { foreach (RibbonItem RI in RIs) { RI.Visible = false; } }
	private void ShowPanel(System.Collections.Generic.IList<RibbonItem> RIs) { foreach (RibbonItem RI in RIs) { RI.Visible = true; } }
	/// <summary>
	/// Hides every tracked popup, walking from the end of the list. ShowPopped below shows them
	/// again in the same order.
	/// </summary>
	internal static void HidePopped() {for(int i=PoppedRowForms.Count;i>0;i--){PoppedRowForms[i-1].Hide();}} 
	internal static void ShowPopped() {for(int i=PoppedRowForms.Count;i>0;i--){PoppedRowForms[i-1].Show();}}
	/// <summary>
	/// Diagnostic helper that lists each panel's name and title on the given tab in a message box,
	/// or a placeholder text when the tab has no panels.
	/// </summary>
	private void ListRibbonPanels(UIControlledApplication application, string Tab)
	{
	  string s="";
	  List<RibbonPanel> lrp=application.GetRibbonPanels(Tab);
	  if (lrp==null) s=" nuffink"; else
	  {
		  foreach (RibbonPanel RP in lrp) s=s+RP.Name+":"+RP.Title+System.Environment.NewLine;
	  }
	  System.Windows.Forms.MessageBox.Show(s);
	}
    /// <summary>
    /// Builds three stacked small buttons for the one-, two- and three-family hatches. The stack is
    /// kept in stkPlainE.
    /// </summary>
    private void AddPlainTools()
    {
		string sToolTip = "Create Basic hatch with one set of parallel lines.";
		string Ld="The fill is initalised as a set of parallel lines set at 45 degrees which can be immediately edited.";
        PushButtonData D01= NewPushBD("Parallel", "Parallel", "CmdGoPlain1", "Parallel.bmp",sToolTip, "355Parallel.png", Ld, "IDParallel");
		
		sToolTip = "Create Basic hatch with two sets of parallel lines.";
		 Ld="The fill is initalised as a two sets of parallel lines set at 45 and 135 degrees which can be immediately edited.";
        PushButtonData D02= NewPushBD("Crosshatch", "Crosshatch", "CmdGoPlain2", "Crosshatch.bmp", sToolTip, "355Crosshatch.png", Ld, "IDCrosshatch");
		
		sToolTip = "Create Basic hatch hatch with three sets of parallel lines.";
		 Ld="The fill is initalised as a three sets of parallel lines set at 30, 90 and 150 degrees which can be immediately edited.";;
        PushButtonData D03= NewPushBD("Triangular", "Triangular", "CmdGoPlain3", "Trihatch.png", sToolTip, "355Triangular.png", Ld, "IDTriangular");

		stkPlainE= rbpExpanded.AddStackedItems(D01, D02, D03);
    }
    private void AddCustomTools()
    {
		string sToolTip="Select elements drawn in XY on a Detail View then [Finish] to compile template to a custom fill. ";
		string Ld=  "The template is first analysed for a triple repetition defining an automatic arrangement and if not found the template is arranged using manual arranging rules.";
         Ld+="Fill is displayed for acceptance or further editing.";
        PushButtonData D051 = NewPushBD("HelloA", "Templated", "CmdGoTemplate", "Template16.png", sToolTip, "355Templated.png", Ld, "IDTemplated"); ;
		
		sToolTip="Create a named fill with VelvaNex 4 QuickFill Wizard."; 
		  Ld="QuickFill Wizards provide commonly required fills directly from specified dimensions.";
          Ld+="Fill is displayed for acceptance or further editing.";
        PushButtonData D052 = NewPushBD("HelloB", "QuickFill", "CmdGoQuickFill", "FillToGo16.png", sToolTip, "355quickfill2.png", Ld, "IDQuickFills"); ;
		
		sToolTip="Create a named fill with VelvaNex 4 Custom fill editor.";
		  Ld="Design fills from scratch in a graphical 2D editor."; Ld+="Fill is presented for acceptance or further editing.";
        PushButtonData D053 = NewPushBD("HelloC", "Custom", "CmdGoNewFill", "Velvanex16.png", sToolTip, "355Designer2.png", Ld, "IDCustomDesign");
        stkCustomE= rbpExpanded.AddStackedItems(D051, D052, D053);
		pTemplate=D051;
    }
    private void AddImportTools()
    {
		string sToolTip="Import fills from external texts.";
		string Ld = "Suitable fills can be found in text files such as Revit.pat or downloaded from online resources."; 
        Ld += "Inspect and select fills within the table of loaded fills for final import to your project.";
        PushButtonData D05 = NewPushBD("D5", "Import .PAT file", "CmdImportFile", "fileopen.bmp", sToolTip, "fileopen.bmp", Ld, "IDImportPATfile");
		
		sToolTip="Paste fills from Windows Clipboard text content.";
		Ld="Suitable fills can be copied from opened text file content or from web page content."; 
        Ld += "Inspect and select fills within the table of loaded fills for final import to your project.";
        PushButtonData D15 = NewPushBD("M5", "Paste Clipboard", "CmdImportClipboard", "paste16.png", sToolTip, "paste16.png", Ld, "IDPasteClipboard");
		
		sToolTip="Import external text fills.";
        ContextualHelp contextualHelp = new ContextualHelp(ContextualHelpType.ChmFile, HelpLocation);
        contextualHelp.HelpTopicUrl = "IDImporting.htm";
        PulldownButtonData D056 = new PulldownButtonData( "Hello5", "Import");
        D056.SetContextualHelp(contextualHelp);
        // The pulldown is created first and its two commands are then attached from their data.
        // Each child gets its small image reused as its large image and a description of its own.
        PulldownButton D0555 = rbpExpanded.AddItem(D056) as PulldownButton;
        D0555.LargeImage = GetImage("Import32.png");
        D0555.ToolTip=sToolTip;
        D0555.Enabled=true;
		Ld="Load fills from external text fill pattern definitions held in text (typically .PAT) files or from the Windows Clipboard.";
		Ld+="\nFills are presented in a table for inspection, selection and loading to the project.";
        D0555.LongDescription=Ld;
        PushButton newbutton1=D0555.AddPushButton(D05);
		newbutton1.LargeImage=D05.Image;
		Ld="Browse to any fill content file and open it.";
		newbutton1.LongDescription=Ld;
        PushButton newbutton2=D0555.AddPushButton(D15);
		newbutton2.LargeImage=D15.Image;
		Ld="Paste from Windows Clipboard content copied from text. Defaults will be applied where name, TYPE or UNITS are not specified.";
		newbutton2.LongDescription=Ld;
	}
    private void AddSettingsLinestylePurgeTools()
    {
		string sToolTip=     "Set:\n\n1. Fill name dropdown item content and history depth\n2. Installation Ribbon detail. \n\nRestart to effect changes.";
		string Ld="Placing this panel on a different tab can reduce Add-In tab congestion.";
         Ld+="\nAvoid clashes with other ribbon tab or panel names. \nDo not attempt to add the panel to a reserved tab";
         Ld+=" being tabs other than the OOTB Add-In and Analyse tabs as well as any custom tab added to the project.";
		 Ld+="\nChecking Fold halves the flyout Tools panel width by placing some controls on a slideout below the ribbon panel.";
        PushButtonData D08 = NewPushBD("VelvaNexSettings", "Settings", "CmdSettings", "settings-icon16.png", sToolTip, "355Settings.png", Ld, "IDSettings");
		
		sToolTip="Create specialised VelvaNex line styles to add to this project?\nNote: suitable standard OOTB styles may already be present.";
		Ld="The VelvaNex line styles can be used to create fill template within your project but as standard linestyles have assigned equivalence with";
		Ld+="the VelvaNex line styles the latter need not be used.";
        PushButtonData D07 = NewPushBD("VelvaNexLineStyles", "LineStyles", "CmdLineStyles", "VelvaNexLStyle_16Trans.png", sToolTip, "HK2.png", Ld, "IDAddLineStyles");
		
		sToolTip="Show unused fills to be purged from this project (upon confirmation).";
		Ld="Fills eligible for purging are those unassigned to any Material or Filled Region in your project.";
        PushButtonData D06 = NewPushBD("HKPurge", "Purge", "CmdPurge", "trashcan16.png", sToolTip, "trashcan32.png", Ld, "IDPurge");
		rbpExpanded.AddStackedItems(D08, D07, D06);
	}
    private void AddHelpLinks()
    {
		string sToolTip="View VelvaNex Help";
		string Ld = "Opens and displays locally hosted VelvaNex Helpfile content.";
        PushButtonData D09 = NewPushBD("VelvaNexHelp", "Help", "CmdHowTo2013", "Help2.bmp", sToolTip, "Help2.bmp", Ld, "IDHelp");
		
		sToolTip = "Download VelvaNex Template Tutorial Project.\nWeb access is required.";
		Ld = "This file contains annotated VelvaNex templates to demonstrate their contruction and use in fill generation.";
        PushButtonData D10 = NewPushBD("VelvaNexTut", "Tutorial", "CmdGetTutorial", "download-2-16.png", sToolTip, "355Template.png", Ld, "IDTutorial");
		
		sToolTip = "Open VelvaNex Website in web browser.\nWeb access is required.";
		Ld = "www.vendor.example is the place to go for new VelvaNex licenses, updates and upgrades.";
        PushButtonData D11 = NewPushBD("VelvaNexWeb", "Website", "CmdWebsite", "VelvaNex16.png", sToolTip, "VelvaNex32.png", Ld, "IDWebsite");
        rbpExpanded.AddStackedItems(D09, D10, D11);
	}
    /// <summary>
    /// Builds the name drop-down stacked with the Drafting and Model buttons. It must run before
    /// AddNameTextBox, whose SetDefTarget call indexes into stkTypeE.
    /// </summary>
    private void AddNameComboBox()
    {
        ComboBoxData CMBD060 = new ComboBoxData("Combo1");
		string sToolTip = "Set default fill target type to DRAFTING.";
		string Ld = "New fills will be created as DRAFTING fill target.\nThis can be adjusted during fill editing.";
        PushButtonData D160 = NewPushBD("D01", "Drafting", "CmdSetDrafting", "drafting.png", sToolTip, "drafting.png", Ld,"IDDefaultType");
		
		sToolTip = "Set default fill target type to MODEL.";
		Ld = "New fills will be created as MODEL fill target.\nThis can be adjusted during fill editing.";
       PushButtonData D260 = NewPushBD( "M01","Model", "CmdSetModel", "House.png",sToolTip, "House.png",Ld, "IDDefaultType");
		
		// Stack order fixes the indexes used elsewhere: 0 is the combo box, 1 is Drafting and 2 is
		// Model.
		stkTypeE=rbpExpanded.AddStackedItems(CMBD060, D160, D260);
        ComboBox cmbA = (ComboBox)stkTypeE[0];
        ContextualHelp contextualHelp = new ContextualHelp(ContextualHelpType.ChmFile, HelpLocation); //F1 key
        contextualHelp.HelpTopicUrl = "IDDefaultType.htm";
        cmbA.SetContextualHelp(contextualHelp);
        cmbA.DropDownOpened+=(OpenCbox);
        cmbA.CurrentChanged+=(ProcessCbox);
        cmbA.DropDownClosed+=(CloseCbox);
        cmbA.Image = GetImage("A16grey.png");
		sToolTip = "Select a item from this list to edit as new default fill name.";
		cmbA.ToolTip = sToolTip;
		Ld="List can contain \n1. recently specified fillnames.\n2. fillnames from current project.\n3. Detail View titles.";
		Ld+="\n\nChoose list content in Settings.";
		cmbA.LongDescription=Ld;
		// Seeds the list with one entry for the current default name, keyed "0" in the unnamed
		// group. RefreshNameComboBox later reuses that entry.
		ClearComboBox(cmbA);
		AddReplace(cmbA,"",0,defFillName,"");
    }
    /// <summary>
    /// Builds the editable name box with its own Drafting and Model buttons. It starts hidden, so
    /// only one of the two stacks shows at a time; the combo and text-box handlers swap them.
    /// </summary>
    private void AddNameTextBox()
    {
        TextBoxData TBD160 = new TextBoxData("TextBox");
		string sToolTip = "Set default fill target type to DRAFTING.";
		string Ld = "New fills will be created as DRAFTING fill target.\nThis can be adjusted during fill editing.";
        PushButtonData D160 = NewPushBD("D02", "Drafting", "CmdSetDrafting", "drafting.png", sToolTip, "drafting.png", Ld,"IDDefaultType");
		
		sToolTip = "Set default fill target type to MODEL.";
		Ld = "New fills will be created as MODEL fill target.\nThis can be adjusted during fill editing.";
        PushButtonData D260 = NewPushBD("M02", "Model", "CmdSetModel", "House.png",sToolTip, "House.png",Ld, "IDDefaultType");
		
		stkNameE=rbpExpanded.AddStackedItems(TBD160, D160, D260);
        TextBox tb = (TextBox)stkNameE[0];
        ContextualHelp contextualHelp = new ContextualHelp(ContextualHelpType.ChmFile, HelpLocation); //F1 key
        contextualHelp.HelpTopicUrl = "IDDefaultType.htm";
        tb.SetContextualHelp(contextualHelp);
        tb.PromptText="specify fill name";
        tb.SelectTextOnFocus=true;
        tb.ShowImageAsButton=true;
        tb.EnterPressed+=(NameTxtReturn);
        tb.Image = GetImage("A16grey.png");
		sToolTip = "Edit and click right hand button to confirm new name.";
		tb.ToolTip = sToolTip;
	  Ld = "Sets default fill name to be used in naming new fills.\n\nNote: names cannot contain any commas.";
		tb.LongDescription=Ld;
		// Both stacks now exist, so this call can set the radio images on both to match the loaded
		// default.
		SetDefTarget (defTarget);
		HidePanel(stkNameE);
    }
    private void AddOrientation()
    {
		string sToolTip="Set default orientation to Orient To View";
		string Ld="New fills will be created as Orient To View. This can easily be adjusted during fill editing.";
        PushButtonData D160 = NewPushBD("o1", "Orient To View", "CmdSetOTV", "OrientToView.png",sToolTip, "OrientToView.png",Ld, "IDDefaultOrientation");
		
		sToolTip="Set default orientation to Keep Readable";
		Ld="New fills will be created as Keep Readable. This can easily be adjusted during fill editing.";
        PushButtonData D260 = NewPushBD("o2", "Keep Readable", "CmdSetOKR", "OrientKeepReadable.png",sToolTip, "OrientKeepReadable.png",Ld, "IDDefaultOrientation");
		
		sToolTip="Set default orientation to Align With Element";
		Ld="New fills will be created as Align With Element. This can easily be adjusted during fill editing.";
       PushButtonData D360 = NewPushBD("o3", "Align With Element", "CmdSetOAE", "OrientAlignWithElement.png",sToolTip, "OrientAlignWithElement.png", Ld, "IDDefaultOrientation");
		
		// Shows the loaded default orientation on the new buttons.
		stkOrientE= rbpExpanded.AddStackedItems(D160, D260, D360);
		SetDefOrient(defHostOrientation);
	}
    private void AddCurveQuality()
    {
		string sToolTip="Increase curve fitting quality";
		string Ld = "Fill patterns cannot contain curved elements so must be approxiated by a set of connected straight lines.";
		Ld += "\nEmploying more lines creates a finer approximation at the possible cost of increasing the generated fill \"weight\".";
        PushButtonData D071 = NewPushBD("AQ0", "+", "CmdIncQuality", "triangleuparrow16.png",sToolTip, "triangleuparrow16.png",Ld, "IDCurveFitQuality");
		
		sToolTip = "Decrease curve fitting quality";
		Ld = "Fill patterns cannot contain curved elements so must be approxiated by a set of connected straight lines.";
		Ld += "\nEmploying fewer lines creates a coarser approximation and can decrease the generated fill's \"weight\".";
        PushButtonData D072 = NewPushBD("AQ1", "-", "CmdDecQuality", "triangledownarrow16.png", sToolTip, "triangledownarrow16.png", Ld, "IDCurveFitQuality");

        TextBoxData TBD161 = new TextBoxData("TextBox");
        TBD161.Image = GetImage("dividers16.png");
        TBD161.Name = "Text Box";
        sToolTip = "Current Curve Fit Quality setting.";
        TBD161.ToolTip = sToolTip;
        Ld = "Curve Fit Quality determines curve fitting fidelity used in templated fill generation.";
        Ld += "\nHigher settings enhance fidelity with increased fill weight.";
        Ld += "\nLower  settings degrade fidelity with lowered fill weight.";
        TBD161.LongDescription = Ld;
        TBD161.ToolTipImage=null;
		// The quality stack is "+", the text box, then "-". SetCurveQuality writes to item 1.
		stkCurveQualE = rbpExpanded.AddStackedItems(D071, TBD161, D072);
		
        TextBox TB161 = (TextBox)stkCurveQualE[1];
        ContextualHelp contextualHelp = new ContextualHelp(ContextualHelpType.ChmFile, HelpLocation); //F1 key
        contextualHelp.HelpTopicUrl = "IDCurveFitQuality.htm";
        TB161.SetContextualHelp(contextualHelp);
        TB161.PromptText="";
        TB161.EnterPressed+=(QualTxtReturn);
        TB161.Width=45;
		Ld = "use up and down arrows to adjust.";
		TB161.LongDescription=Ld;
		// The box is display-only. The value changes through the arrow buttons and
		// SetCurveQuality.
		TB161.Enabled=false;
		// Settings are re-read before the value is shown, so the box displays the saved quality
		// now that it exists.
		HatchSettings.GetSettings();
		SetCurveQuality((int)CurveQuality);
	}
    private void AddUnits()
    {
		string sToolTip = "Set default measurement units to MM.\nNote this only affects external fills.";
		string Ld = "All fills are dimensioned internally in feet.\nConversion to other units occurs on import and export.";
        PushButtonData D180 = NewPushBD("MM01", "MM", "CmdSetMetric", "Unitmm.png", sToolTip, "Unitmm.png", Ld, "IDDefaultlUnits");
		
		sToolTip = "Set default measurement units to INCH.\nNote this only affects external fills.";
		Ld = "All fills are dimensioned internally in feet.\nConversion to other units occurs on import and export.";
        PushButtonData D280 = NewPushBD( "IN01", "INCH", "CmdSetImperial", "UnitIn.png", sToolTip, "UnitIn.png",Ld , "IDDefaultlUnits");
		
		stkUnitE = rbpExpanded.AddStackedItems(D180, D280);
		SetDefUnits(isMetric);
	}

    /// <summary>
    /// Creates a custom tab when one is named, builds the collapsed panel and, when isHKok is set,
    /// an expanded panel. It then subscribes to the document and view events. A failure to create
    /// the tab, for example when it already exists, is reported and building carries on.
    /// </summary>
    private void CreateHKRibbonPanels(UIControlledApplication application)
    {
        string strNameL = "VelvaNex32.png";
        string strName = "VelvaNex16.png";
        if (RibbonTab != "" && RibbonTab != "Add-Ins")
        {
            try
            {
                application.CreateRibbonTab(RibbonTab);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Attempt to create new RibbonTab :"+ex.Message);
            }
        }
        // An empty panel name falls back to a fixed default. The expanded panel's name has a
        // trailing space, so the two panel names never collide.
        if (RibbonPanel == "") RibbonPanel = "VelvaNex Trial";
        if (RibbonTab == "Add-Ins")
        {
            rbpCollapsed = application.CreateRibbonPanel(RibbonPanel);
            if (isHKok) rbpExpanded = application.CreateRibbonPanel(RibbonPanel + " ");
        }
        else
        {
            rbpCollapsed = application.CreateRibbonPanel(RibbonTab, RibbonPanel);
            if (isHKok) rbpExpanded = application.CreateRibbonPanel(RibbonTab, RibbonPanel + " ");
        }

		string LD,sToolTip;
		sToolTip="VelvaNex Trial is an extended alternative to the stock Fill Pattern control.";
		LD = "Click to access the VelvaNex Fill Manager.";

        if (isHKok)
        {
			// The Fill Manager button is added to both panels, so it is reachable whichever panel
			// is showing.
			PushButtonData D01=NewPushBD("VelvaNexFillControl", "Fill\r\nManager", "CmdToggleFillManager",strName, sToolTip, "HK3.png", LD,"IDFillManager");
			NewPushB(rbpCollapsed, D01, strNameL, "HK3.png");
			NewPushB(rbpExpanded, D01, strNameL, "HK3.png");
			sToolTip="Click to show Tools panel.";
			LD = "Tools are enabled by coresident VelvaNex 4.";
			PushButtonData D02=NewPushBD("ShowTools", "Tools", "CmdShowTools", "lefttrianglearrow16.png",sToolTip, "HK3.png", LD,"IDTools");
			NewPushB(rbpCollapsed, D02, "lefttrianglearrow32.png", "HK3.png");
			sToolTip="Click to hide Tools panel.";
			LD = "Tools are enabled by coresident VelvaNex 4.";
			PushButtonData D03=NewPushBD("HideTools", "Tools", "CmdHideTools", "righttrianglearrow16.png",sToolTip, "", LD,"IDTools");
			NewPushB(rbpExpanded, D03, "righttrianglearrow32.png", "HK3.png");
			rbpExpanded.AddSeparator();
			
            // With the slide-out option, the items added after AddSlideOut go on the slide-out
            // below the expanded panel, which makes the panel narrower. Without it, every tool
            // stays on the panel in a different order.
            if (UseTabSlideOut)
            {
                AddPlainTools();
                AddCustomTools();
                AddImportTools();
                AddSettingsLinestylePurgeTools();
                AddHelpLinks();
				rbpExpanded.AddSeparator();
                rbpExpanded.AddSlideOut();
                AddNameComboBox();
                AddNameTextBox();
                AddOrientation();
                AddCurveQuality();
                AddUnits();
            }

            else
            {
                AddPlainTools();
                AddCustomTools();
                AddNameComboBox();
                AddNameTextBox();
                AddOrientation();
                AddCurveQuality();
                AddImportTools();
                AddUnits();
                AddSettingsLinestylePurgeTools();
                AddHelpLinks();
            }
            // Only the collapsed panel is visible at first. The expanded panel is shown and hidden
            // by the Tools buttons' commands.
            rbpCollapsed.Visible = true;
            rbpExpanded.Visible = false;
        }
        else
        {
            rbpCollapsed.Visible = true;
		// When nothing was detected, only the collapsed panel is filled, with a single Fill
		// Manager button and no tooltip image.
		PushButtonData D02e=NewPushBD("VelvaNexFillControl", "Fill\r\nManager", "CmdToggleFillManager",strName, sToolTip, "", LD,"IDFillManager");
           NewPushB(rbpCollapsed, D02e, strNameL, "HK3.png");
        }

        // Event handlers are attached whether or not the tools panel was built.
        application.ControlledApplication.DocumentCreated+=(DocumentCreated);
        application.ControlledApplication.DocumentOpened+=(DocumentOpened);
        application.ControlledApplication.DocumentChanged+=(DocumentChanged);
        application.ControlledApplication.DocumentClosing+=(DocumentClosing);
        application.ViewActivated+=(ViewActivated);
    }
    /// <summary>
    /// Ribbon combo members are hidden rather than removed. AddReplace later shows and reuses them
    /// by name.
    /// </summary>
    private void ClearComboBox(ComboBox CMB)
    {
        foreach (ComboBoxMember CBM in CMB.GetItems()) { CBM.Visible = false;}
    }
    /// <summary>
    /// Each member's name is GroupName plus index, e.g. "Recent0" or "from Project3". An existing
    /// member with that name is made visible and relabelled, and a new one is created only when
    /// none exists. An empty Image leaves the current image unchanged.
    /// </summary>
    private void AddReplace(ComboBox CMB, string GroupName, int idx, string ItemText,string Image="")
    {
		bool qnew=true;
        foreach (ComboBoxMember CBM in CMB.GetItems())
        {
            if (CBM.Name == (GroupName+idx.ToString()))
            {
                CBM.Visible = true;
                CBM.ItemText = ItemText;
                if(Image!="")CBM.Image = GetImage(Image);
                qnew = false;
                break;
            }
        }
        if (qnew)
        {
            ComboBoxMemberData CBMD = new ComboBoxMemberData(GroupName+idx.ToString(), ItemText);
            CBMD.GroupName = GroupName;
            ComboBoxMember CBM=CMB.AddItem(CBMD);
            if (Image != "") CBM.Image = GetImage(Image);
        }
    }
    /// <summary>
    /// Culture-aware ordering by fill name, used to sort the project fills for the drop-down.
    /// </summary>
    private int FillSort(FillPattern FP1, FillPattern FP2)
    {
        return FP1.Name.CompareTo(FP2.Name);        
    }
	/// <summary>
	/// Reloads the saved history as a comma-separated string and drops empty pieces. For example,
	/// "A,,B" gives A and B, and an empty string gives an empty list.
	/// </summary>
	private void GetHistoryNames()
	{
		HistoryNames.Clear();
		string s= HatchSettings.DefaultGetRegKey("HistoryNames", "");
		string[] ss = s.Split(',');
		for(int i=0;i<ss.Length;i++)
		{
			if(ss[i].Length>0)
			{
				HistoryNames.Add(ss[i]);
			}
		}
	}
	/// <summary>
	/// Hides all members, puts the default name back at key "0", then adds recent names, project
	/// fills and drafting view names, each only when its Show flag is set. It returns the count
	/// excluding the default entry, so 0 means only the default is listed.
	/// </summary>
	private int RefreshNameComboBox(ComboBox CMB)
	{
		ClearComboBox(CMB);

		int N=0;
		AddReplace(CMB,"",0,defFillName,"");
		GetHistoryNames();
		if(ShowHistoryNames)
		{
			for(int i=0;i<HistoryNames.Count;i++){AddReplace(CMB,"Recent",i,HistoryNames[i],""); N++;}
		}
		if(ShowFillNames)
		{
			List<FillPattern> FPL = RequestHandler.GetFills(); FPL.Sort(FillSort);
			// Project fills get an image showing their target: drafting fills one icon and model
			// fills another.
			for(int i=0;i<FPL.Count;i++){AddReplace(CMB,"from Project",i,FPL[i].Name,FPL[i].Target==FillPatternTarget.Drafting?"drafting.png":"House.png"); N++;}
		}
		if(ShowDVNames)
		{
			List<string> DVL = RequestHandler.GetViewNames(); DVL.Sort(); ;
			for(int i=0;i<DVL.Count;i++){AddReplace(CMB,"Drafting View",i,DVL[i],"DraftingView.png");N++;}
		}
		return N;
	}
	/// <summary>
	/// The document is refreshed from the active UI document before the list is rebuilt. If the
	/// list would hold only the default name, the text box is shown instead so the user can type
	/// one.
	/// </summary>
	private void OpenCbox(object sender, ComboBoxDropDownOpenedEventArgs args)
	{
	    ComboBox CMB = sender as ComboBox;
		DBDoc = args.Application.ActiveUIDocument.Document; // the list reads the active document, as the commands do
		if(RefreshNameComboBox(CMB)==0) {HidePanel(stkTypeE);ShowPanel(stkNameE);}
	}
	private void ProcessCbox(object sender, ComboBoxCurrentChangedEventArgs args)
	{
	}
    /// <summary>
    /// Copies the chosen entry into the default name and the text box. It then swaps to the
    /// text-box stack so the name can be edited and confirmed with Enter.
    /// </summary>
    private void CloseCbox(object sender, ComboBoxDropDownClosedEventArgs args)
    {
        TextBox TB = (TextBox)stkNameE[0];
        ComboBox CMB = sender as ComboBox;
		// An entry with this placeholder text keeps the existing default name.
		if (CMB.Current.ItemText != "<-- undecided -->")
		{
			defFillName=CMB.Current.ItemText;
			TB.Value=defFillName;
		}
		else
		{
			TB.Value=defFillName;
		}
		HidePanel(stkTypeE);ShowPanel(stkNameE);
    }
	
 	/// <summary>
 	/// Moves the name to the front, removes its other copies and trims the list to
 	/// HistoryNamesDepth. It then saves the list joined by commas, which is why names must not
 	/// contain commas. For example, with [A,B,C] and depth 3, "B" gives [B,A,C] and "D" gives
 	/// [D,A,B]. An empty name is ignored.
 	/// </summary>
 	private void GroomHistory(string s)
	{
		if (s.Length>0) 
		{
			while(HistoryNames.Contains(s))HistoryNames.Remove(s);
			HistoryNames.Insert(0,s);
			if(HistoryNames.Count>HistoryNamesDepth)HistoryNames.RemoveRange(HistoryNamesDepth,HistoryNames.Count-HistoryNamesDepth);
			s=HistoryNames[0];
			for(int i=1;i<HistoryNames.Count;i++)s+=","+HistoryNames[i];
		HatchSettings.PutKey("HistoryNames", s);
		}
	}
    /// <summary>
    /// Confirming in the text box sets the default name, records it in history and switches back to
    /// the drop-down stack.
    /// </summary>
    private void NameTxtReturn(object sender, TextBoxEnterPressedEventArgs args)
    {
        TextBox TB = sender as TextBox;
        defFillName = TB.Value as string;
        GroomHistory(defFillName);
		HidePanel(stkNameE);ShowPanel(stkTypeE);
    }
	private void QualTxtReturn(object sender, TextBoxEnterPressedEventArgs args)
	{
		string s = ((TextBox)sender).Value as string;
		System.Windows.Forms.MessageBox.Show(s);
		// On unparsable text, TryParse sets CurveQuality to 0. The value is saved as typed,
		// without the 1 to 20 clamp that SetCurveQuality applies.
		double.TryParse(s, out CurveQuality);
		HatchSettings.PutKey("CurveQuality", CurveQuality.ToString());
	}
    /// <summary>
    /// Scales a pixel size by the display factor and truncates. For example, 16 at 1.25 gives 20.
    /// Until fDisplayScale is set, the factor is 0 and every size comes out 0.
    /// </summary>
    internal static int Rescaled(int Size) 
	{ 
		return((int)(fDisplayScale * Size)) ;
	}
	internal static string sDisplayScale;
	internal static int iDisplayScale=0;
	internal static float fDisplayScale=0;
	internal static bool OkInViewer(string s)
	{
		return true;
	}
	/// <summary>
	/// Hides the form while the user picks elements for a template, then restores its earlier
	/// visibility. The current selection is first replaced with only the invalid id. A cancelled
	/// pick or any exception counts as no selection. On success the picked elements become the
	/// document selection. UIDoc must already be set.
	/// </summary>
	internal static bool SelectTemplate(Document doc) //returns whether there is an active selection
	{
        bool qVisible=false;
        if (isPicking) return false;
        bool qSelected = false;
        if (HKForm != null) { qVisible = HKForm.Visible; HKForm.Visible = false; }
        isPicking = true;
        ElementId elementIdToSelect = ElementId.InvalidElementId;
        List<ElementId> list = new List<ElementId>();
        // Replacing the selection before the pick means a cancelled pick leaves no earlier
        // elements selected.
        list.Add(elementIdToSelect); UIDoc.Selection.SetElementIds(list);
        IList<Reference> selection;
        try
        {
            selection = UIDoc.Selection.PickObjects(ObjectType.Element, "Select elements for VelvaNex template");
        }
        catch (Autodesk.Revit.Exceptions.OperationCanceledException) { selection = null; }
        catch (Autodesk.Revit.Exceptions.ArgumentNullException) { selection = null; }
        catch (Autodesk.Revit.Exceptions.ArgumentOutOfRangeException) { selection = null; }
        catch (Autodesk.Revit.Exceptions.ForbiddenForDynamicUpdateException) { selection = null; }
        catch (Exception) { selection = null; }
        qSelected = (selection != null) && (selection.Count > 0);
        if (qSelected)
        {
            List<ElementId> elementIds = (from r in selection select r.ElementId).ToList();
            if (qSelected) UIDoc.Selection.SetElementIds(elementIds);
        }
        isPicking = false;
        if (HKForm != null) HKForm.Visible = qVisible;
        return qSelected;
    }
    /// <summary>
    /// Each overload hides the tracked popups before the modal dialog opens and shows them again
    /// afterwards, so they do not sit over the dialog.
    /// </summary>
    internal static TaskDialogResult myTaskDialogShow(string c, string t)
    {
        HidePopped();
        TaskDialogResult result = TaskDialog.Show(c, t);
        ShowPopped();
        return result;
    }
    public static TaskDialogResult myTaskDialogShow(string c, string t, TaskDialogCommonButtons B)
    {
        HidePopped();
        TaskDialogResult result = TaskDialog.Show(c, t, B);
        ShowPopped();
        return result;
    }
    public static TaskDialogResult myTaskDialogShow(TaskDialog TD)
    {
        HidePopped();
        TaskDialogResult result = TD.Show();
        ShowPopped();
        return result;
    }
    /// <summary>
    /// Asks before downloading. Only OK opens the download address for the tutorial file in the
    /// default browser through Process.Start.
    /// </summary>
    public static void TutorialRequest()
    {
        TaskDialog TD = new TaskDialog("VelvaNex Tutorial Project");
        TD.MainInstruction = "Download " + HelpTutorialFile + " from http://www.vendor.example?";
        TD.CommonButtons = TaskDialogCommonButtons.Ok | TaskDialogCommonButtons.Cancel;
        if (myTaskDialogShow(TD) == TaskDialogResult.Ok)
        {
            Process.Start("http://www.vendor.example/files/file/" + HelpTutorialFile);
        }
    }
    /// <summary>
    /// A control's Tag holds its numeric help topic id. A missing or non-numeric tag, or a value of
    /// 0 or less such as "abc" or "0", shows nothing. The event is still marked handled, so no
    /// other help opens.
    /// </summary>
    public static void HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
    {
        string sTopic = (sender as System.Windows.Forms.Control).Tag as string;
        int topicId;
        topicId = int.TryParse(sTopic, out topicId) ? topicId : -1;
        if (topicId > 0) System.Windows.Forms.Help.ShowHelp(HKForm, HelpLocation, System.Windows.Forms.HelpNavigator.TopicId, sTopic);
        hlpevent.Handled = true;
    }
    /// <summary>
    /// Decodes the first frame of a BMP embedded in this assembly under the given manifest resource
    /// name.
    /// </summary>
    private System.Windows.Media.ImageSource BmpImageSource(string embeddedPath)
    {
        Stream stream = GetType().Assembly.GetManifestResourceStream(embeddedPath);
        System.Windows.Media.Imaging.BmpBitmapDecoder decoder = new System.Windows.Media.Imaging.BmpBitmapDecoder(stream, System.Windows.Media.Imaging.BitmapCreateOptions.PreservePixelFormat, System.Windows.Media.Imaging.BitmapCacheOption.Default);
        return decoder.Frames[0];
    }
	#region Structs
    /// <summary>
    /// Stored state for one document: its form, whether that form was visible, its document handles
    /// and its filter counters. As a struct it is copied into and out of HKDocForms, so entries are
    /// replaced rather than edited in place.
    /// </summary>
    internal struct HKDocForm
    {
        internal VelvaNexForm HKForm { get; set; }
        internal string PathName { get; set; }
        internal bool isVisible { get; set; }
        internal UIDocument UIDoc { get; set; }
        internal Document DBDoc { get; set; }
        internal int ProjectFillCount { get; set; }
        internal int FilteredFillCount { get; set; }
        internal int FilteredUsedCount { get; set; }
        internal int FilteredUnusedCount { get; set; }
    }
    /// <summary>
    /// Result of a detection attempt. Detected says whether the executable was found. The other
    /// fields hold its name, version, paths and, for installed editions only, the per-user registry
    /// key.
    /// </summary>
    internal struct Shellable
    {
        internal string DisplayName { get; set; }
        internal string DisplayVersion { get; set; }
        internal string ExePath { get; set; }
        internal string InstallLocation { get; set; }
        internal string IconGroup { get; set; }
        internal string HKCU { get; set; }
        internal bool Detected { get; set; }
    }
#endregion
}
}
