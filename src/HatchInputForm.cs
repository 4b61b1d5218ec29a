/*
 * Lets the user bring fill patterns into the open Revit document from a .pat file, from clipboard
 * text, or by running the external VelvaNex program and reading the pattern file it writes back.
 * On load the form branches on the request id. VelvaNex requests write a transfer file, start the
 * program, wait for it, and load the returned file only when it was written after the launch. File
 * and clipboard requests fill a grid the user chooses from. ReadPatterns parses the text line by
 * line and passes each finished pattern to AddPatternToInputTable, which adds a FillPattern, a
 * grid row and a swatch image at the same index; LoadFills later picks rows by import style,
 * applies each row's scale and creates or replaces fill pattern elements.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using JTLibrary;
using Autodesk.Revit.UI;
using System.Drawing.Drawing2D;
using System.Diagnostics;
using Color = System.Drawing.Color;
using Point = System.Drawing.Point;
using Form = System.Windows.Forms.Form;
using Panel = System.Windows.Forms.Panel;

namespace SOLLELIX
{
    /// <summary>
    /// This form presents a list of available fill patterns and a count of those already in use in model.
    /// The user may add selected ones to the current model or simply abort.
    /// </summary>
    class HatchInputForm : Form
    {
        /// <summary>
        /// Largest and smallest grid sizes, in feet, for a fill target; GetMaxAllowed and
        /// GetMinAllowed recompute them before each comparison, so they only hold for the pattern
        /// last checked.
        /// </summary>
        double MaxRep = 0;
        double MinRep = 0;
        /// <summary>
        /// Set by ReadPatterns when a comment line mentions velvanex, and reset at the start of
        /// each read. Once seen it stays true for every later pattern of that file, and only then
        /// does AddPatternToInputTable show its tweak and zigzag warnings.
        /// </summary>
        bool fromVelvaNex = false;
        // colors for data grid assocc with attributes
        Color colorUsed = Color.PowderBlue;
        /// <summary>
        /// Row colours chosen in dgvInputPats_CellFormatting, in this order of precedence: used,
        /// duplicate, too large, too small, near-zero minimum (red), expanded.
        /// </summary>
        Color colorDupl = Color.LightSteelBlue;
        Color colorExpanded = Color.Honeydew;
        Color colorMax = Color.Beige;
        Color colorMin = Color.MistyRose;
        Color colorBad = Color.Red;
        /// <summary>
        /// Stamped just before VelvaNex starts; a transfer file last written at or before this
        /// moment counts as not updated.
        /// </summary>
        DateTime Kickoff;
        /// <summary>
        /// Progress window created and closed by each ReadPatterns call; AddPatternToInputTable
        /// draws on it, so that method must only run while a read is in progress.
        /// </summary>
        HatchWaitForm HW = null;
        /// <summary>
        /// Reset to white in Load; AddPatternToInputTable declares a local of the same name, and
        /// that local is what its swatch call uses.
        /// </summary>
        Color popColor = Color.White;
        /// <summary>
        /// Request chosen by the caller; HatchInputForm_Load branches on it to choose a VelvaNex
        /// run, a file or clipboard import, or nothing.
        /// </summary>
        RequestId RequestAction;
        int InUsedCount = 0;  // patterns both defined AND assigned
        int InProjectCount = 0;  // total defined in Document
        /// <summary>
        /// Popup showing the first pattern returned by VelvaNex; it is also registered in
        /// App.PoppedRowForms.
        /// </summary>
        RowPopupForm m_MyRowForm;

        DataTable dtbInputPats = null; // datasource for the input pattern grid

        // list of patterns loaded for presentation grid or for drawing input
        
        List<FillPattern> InputPatterns = new List<FillPattern>();

        /// <summary>
        /// Holds components created in InitializeComponent, such as the image list and tooltip, and
        /// is disposed in Dispose.
        /// </summary>
        System.ComponentModel.IContainer components;
        /// <summary>
        /// One swatch per pattern, added in the same order as InputPatterns, so a row's PatOrder is
        /// also its image index.
        /// </summary>
        private ImageList imgPatInputs;
        private ToolTip ttpInputForm;
        private DataGridView dgvInputPats;
        private Panel panel4;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel tslDisabled;
        private ToolStripStatusLabel tslUsed;
        private ToolStripDropDownButton tsbSelected;
        private ToolStripMenuItem selectAllToolStripMenuItem;
        private ToolStripMenuItem selectNoneToolStripMenuItem;
        private ToolStripDropDownButton tsbCancel;
        private ToolStripMenuItem invertToolStripMenuItem;
        private ToolStripStatusLabel tslTotal;
        private ToolStripStatusLabel tslProject;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private ToolStripSplitButton tsbLoad;
        private ToolStripMenuItem btnImportUnmatched;
        private ToolStripMenuItem btnImportMatched;
        private ToolStripMenuItem btnImportMatchedUsed;
        private ToolStripMenuItem btnImportMatchedUnused;
        private ToolStripMenuItem btnImportSelected;
        private ToolStripMenuItem btnImportAll;
        private DataGridViewCheckBoxColumn PatDuplicate;
        private DataGridViewCheckBoxColumn PatUsed;
        private DataGridViewCheckBoxColumn PatCheck;
        private DataGridViewTextBoxColumn PatSwatch;
        private DataGridViewTextBoxColumn PatName;
        private DataGridViewTextBoxColumn PatComment;
        private DataGridViewTextBoxColumn PatType;
        private DataGridViewTextBoxColumn PatUnits;
        private DataGridViewTextBoxColumn PatOrder;
        private DataGridViewTextBoxColumn PatLines;
        private DataGridViewTextBoxColumn Simple;
        private DataGridViewTextBoxColumn PatScale;
        private DataGridViewCheckBoxColumn PatExpanded;
        private DataGridViewTextBoxColumn PatMaximum;
        private DataGridViewTextBoxColumn PatMinimum;
        private HelpProvider helpProvider1;

        /// <summary>
        /// Only stores the request; reading, launching and loading all happen in
        /// HatchInputForm_Load when the form loads.
        /// </summary>
        internal HatchInputForm(RequestId doWhat)
        {
            InitializeComponent();
            RequestAction = doWhat;
        }
        //=============================================================================
        //      Velvanex pattern file handshaking
        //=============================================================================
        private bool CheckPatternFileSavedByVelvaNex(string sFile,out int ierror)
        {
            // Returns true only when the file exists and was written after Kickoff; ierror ends as
            // 1 for a missing file, 2 for a stale one, and 0 otherwise.
            ierror = 0;
            FileInfo fi = new FileInfo(sFile);
            if (fi.Exists)
            {
                // Example: Kickoff at 10:00:00 and a file last written at 09:59:58 gives ierror 2;
                // a write at 10:00:05 passes.
                if (Kickoff >= fi.LastWriteTime)
                {
                    ierror = 2;  // not updated
                }
            }
            else
            {
                ierror = 1;  // missing
            }
            return (ierror == 0);
        }
        //=============================================================================
        private bool GetPatternFileSavedByVelvaNex()
        {
            // The error code is dropped; callers only learn whether a fresh file is present.
            int ibad;
            if (CheckPatternFileSavedByVelvaNex(App.InFile, out ibad)) return true;
            return false;
        }
        //=============================================================================
        private void LoadPatternsFromVelvaNex()
        {
            // The file is read only if it is fresh and parses without a cancel marker, and is
            // loaded only if it gave a pattern. Otherwise the form just closes.
            if (GetPatternFileSavedByVelvaNex() && ReadPatterns(App.InFile) && InputPatterns.Count > 0)
            {
                // Regardless marks every row, skips the duplicate prompt and the summary, and
                // still renames, retargets and rescales each pattern, but creates or replaces no
                // fill element, so the patterns stay in InputPatterns for the popup below.
                LoadFills(idImport.Regardless);
                // just will serve as confirmation that work was done
                m_MyRowForm = new RowPopupForm(InputPatterns[0]);
                // The popup is owned by App.HKForm when that window is visible, otherwise by the
                // host window handle when one is known, and otherwise has no owner.
                if (App.HKForm.Visible)
                {
                    m_MyRowForm.Show(App.HKForm);
                }
                else
                {
                    m_MyRowForm.Show(App.myHandle == IntPtr.Zero ? null : new JtWindowHandle(App.myHandle)); // Mono gives no main window handle
                }
                
                App.PoppedRowForms.Add(m_MyRowForm);
            }
            // Reached on every path, whether or not anything was loaded.
            Close();
        }
        //=============================================================================
        private bool MakeSelection()
        {
            // Always true, so the GoAutoDrafting and GoAutoModel branches depend only on packing
            // the template and on the VelvaNex exit code.
            return true;
        }

        //=============================================================================

        private void ShowPopups()
        {
            // Called after each successful VelvaNex branch, pairing with the App.HidePopped call
            // made in ShellOutToVelvaNex before the program starts.
            App.ShowPopped();
        }
        //=============================================================================
        //      Process Load and all operations comming from tray buttons
        //=============================================================================
        private void HatchInputForm_Load(object sender, EventArgs e)
        {
            // Controls are scaled by the display factor held in App by hand, since the designer
            // sets AutoScaleMode to None.
            SizeF factor = new SizeF(App.fDisplayScale, App.fDisplayScale);
            Scale(factor);

            System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.CreateSpecificCulture("en-US");

            // CreateSubdirectory returns the folder as is when it already exists, so this works on
            // first and later runs alike.
            DirectoryInfo dirRoam = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
            DirectoryInfo dirThis = dirRoam.CreateSubdirectory(@"Belmevex\VelvaNexTrial");

            //delete every file left in this directory by an earlier run
            foreach (FileInfo file in dirThis.GetFiles())
            {
                // With the folder emptied, a pattern file from an earlier run cannot be read back
                // as if VelvaNex had just written it.
                file.Delete();
            }

            // App.OutFile carries data to VelvaNex and App.InFile is where its result is expected;
            // both sit in the emptied folder.
            App.OutDir = dirThis.FullName;
            App.OutFile = App.OutDir + @"\VelvaNexXfer.hkt"; // for selection of fill patterns
            App.InFile = App.OutDir + @"\VelvaNexXfer.pat";// for returning egan patterns

            // The default 'Import all' equals btnImportAll's text, so btnLoad_Click maps a first
            // run to idImport.All.
            App.ImportStyle = HatchSettings.DefaultGetRegKey("ImportStyle", "Import all");
            tsbLoad.Text = App.ImportStyle;

            // Tooltips follow the user option held in App.qShowToolTips.
            ttpInputForm.Active = App.qShowToolTips;

            // A new list on each load; ReadPatterns also clears it before it reads.
            InputPatterns = new List<FillPattern>();

            // Runs for every request id and packs a default pattern, named by
            // RequestHandler.GetNextPatternName, into App.OutFile; the EditWithVelvaNex branch
            // then packs App.FPnew into the same file.
            RequestHandler.PackPattern(App.OutFile, RequestHandler.GetNextPatternName(App.defFillName, App.defTarget), App.defTarget, App.isMetric);



            // Each VelvaNex request differs only in the switches passed and in whether a pattern
            // or a template is packed first. Every successful run ends in
            // LoadPatternsFromVelvaNex, which closes this form.
            if (RequestAction == RequestId.EditWithVelvaNex)
            {
                // The && means VelvaNex is not started when packing fails, and the result is
                // loaded only when the program exits with code 0.
                if (RequestHandler.PackPattern(App.OutFile, App.FPnew, App.isMetric)
                && ShellOutToVelvaNex((App.SHK.ExePath), App.OutFile, "/e", true, true))
                {
                    LoadPatternsFromVelvaNex();
                    ShowPopups();
                }
            }
            else if (RequestAction == RequestId.GoVelvaNex)
            {
                // New-pattern requests pass '/n'; GoNewModelHK adds '/M' and GoNewDraftingHK adds
                // '/D'.
                if (ShellOutToVelvaNex((App.SHK.ExePath), App.OutFile, "/n", true, true))
                {
                    LoadPatternsFromVelvaNex();
                    ShowPopups();
                }
            }
            else if (RequestAction == RequestId.GoNewModelHK)
            {
                if (ShellOutToVelvaNex((App.SHK.ExePath), App.OutFile, "/n /M", true, true))
                {
                    LoadPatternsFromVelvaNex();
                    ShowPopups();
                }
            }
            else if (RequestAction == RequestId.GoNewDraftingHK)
            {
                if (ShellOutToVelvaNex((App.SHK.ExePath), App.OutFile, "/n /D", true, true))
                {
                    LoadPatternsFromVelvaNex();
                    ShowPopups();
                }
            }
            else if (RequestAction == RequestId.QuickFill)
            {
                // Quick requests pass '/b'; GoQuickDrafting adds '/D' and GoQuickModel adds '/M'.
                if (ShellOutToVelvaNex((App.SHK.ExePath), App.OutFile, "/b", true, true))
                {
                    LoadPatternsFromVelvaNex();
                    ShowPopups();
                }
            }
            else if (RequestAction == RequestId.GoQuickDrafting)
            {
                if (ShellOutToVelvaNex((App.SHK.ExePath), App.OutFile, "/b /D", true, true))
                {
                    LoadPatternsFromVelvaNex();
                    ShowPopups();
                }
            }
            else if (RequestAction == RequestId.GoQuickModel)
            {
                if (ShellOutToVelvaNex((App.SHK.ExePath), App.OutFile, "/b /M", true, true))
                {
                    LoadPatternsFromVelvaNex();
                    ShowPopups();
                }
            }
            else if (RequestAction == RequestId.ManualArrange)
            {
                // Template requests pack a template rather than a pattern and pass waitEdit false,
                // which appends ' /x' to the switches.
                if (RequestHandler.PackTemplate(App.OutFile)
                    && ShellOutToVelvaNex((App.SHK.ExePath), App.OutFile, "/t", true, false))
                {
                    LoadPatternsFromVelvaNex();
                    ShowPopups();
                }
            }
            else if (RequestAction == RequestId.GoManualDrafting)
            {
                // ManualArrange, GoManualDrafting and GoManualModel send the same '/t' command
                // line and differ only in request id.
                if (RequestHandler.PackTemplate(App.OutFile)
                    && ShellOutToVelvaNex((App.SHK.ExePath), App.OutFile, "/t", true, false))
                {
                    LoadPatternsFromVelvaNex();
                    ShowPopups();
                }
            }
            else if (RequestAction == RequestId.GoManualModel)
            {
                if (RequestHandler.PackTemplate(App.OutFile)
                    && ShellOutToVelvaNex((App.SHK.ExePath), App.OutFile, "/t", true, false))
                {
                    LoadPatternsFromVelvaNex();
                    ShowPopups();
                }
            }
            else if (RequestAction == RequestId.AutoArrange)
            {
                // Auto requests pass '/a'; the drafting and model variants first go through
                // MakeSelection.
                if (RequestHandler.PackTemplate(App.OutFile)
                    && ShellOutToVelvaNex((App.SHK.ExePath), App.OutFile, "/a", true, false))
                {
                    LoadPatternsFromVelvaNex();
                    ShowPopups();
                }
            }
            else if (RequestAction == RequestId.GoAutoDrafting)
            {
                if (MakeSelection()
                    && RequestHandler.PackTemplate(App.OutFile)
                    && ShellOutToVelvaNex((App.SHK.ExePath), App.OutFile, "/a", true, false))
                {
                    LoadPatternsFromVelvaNex();
                    ShowPopups();
                }
            }
            else if (RequestAction == RequestId.GoAutoModel)
            {
                if (MakeSelection()
                    && RequestHandler.PackTemplate(App.OutFile)
                    && ShellOutToVelvaNex((App.SHK.ExePath), App.OutFile, "/a", true, false))
                {
                    LoadPatternsFromVelvaNex();
                    ShowPopups();
                }
            }
            else if (
          RequestAction == RequestId.CmdGoPlainDrafting1
          || RequestAction == RequestId.CmdGoPlainModel1
          || RequestAction == RequestId.CmdGoPlainDrafting2
          || RequestAction == RequestId.CmdGoPlainModel2
          || RequestAction == RequestId.CmdGoPlainDrafting3
          || RequestAction == RequestId.CmdGoPlainModel3
          )
            {
                //do nothing this exists for backward compatibility of journals
            }
            else if (RequestAction == RequestId.ImportPats)
            {
                // The dialog result is not read; an empty FileName is taken as cancel.
                OpenFileDialog dlgOpen = new OpenFileDialog();
                dlgOpen.Filter = "Fill patterns|*.pat|Any file|*.*";
                dlgOpen.FilterIndex = 1;
                dlgOpen.Title = "Select fill pattern file";
                dlgOpen.ShowDialog();
                if (dlgOpen.FileName != "")  // FileName is empty if Cancel button has been hit
                    ReadPatterns(dlgOpen.FileName);
                else
                    Close();
            }
            else if (RequestAction == RequestId.ImportFromClipboard)
            {
                // An empty path makes ReadPatterns read the clipboard text instead of a file.
                ReadPatterns(@"");
            }

            popColor = Color.White;
            // An empty list closes the form; the backward-compatibility commands read nothing, so
            // they end here.
            if (InputPatterns.Count() > 0)
            {
                ShowPatternList();
            }
            else
                Close();
        }
        //=============================================================================
        string WrapQuotes(string s)
        {
            // Quoting keeps a path that contains spaces as one command-line argument.
            return ("\"" + s + "\"");
        }
        //=============================================================================
        private bool ShellOutToVelvaNex(string exepath, string outfile, string switches, bool wait4Exit, bool waitEdit)
        {
            ProcessStartInfo PSIO;
            // Kickoff must be stamped before the process starts, so that
            // CheckPatternFileSavedByVelvaNex can tell a freshly written transfer file from an old
            // one.
            Kickoff = DateTime.Now;
            // Popups stay hidden while the external program runs; Load calls ShowPopups after a
            // successful run.
            App.HidePopped();
            if (waitEdit)
            {
                // Example: with '/n' the arguments are the quoted transfer path then ' /n'; a
                // template call with waitEdit false gives the quoted path, ' /t' and ' /x'.
                PSIO = new ProcessStartInfo(exepath, (WrapQuotes(outfile) + " " + switches));
            }
            else
            {
                PSIO = new ProcessStartInfo(exepath, (WrapQuotes(outfile) + " " + switches + " /x"));
            }

            // UseShellExecute must be false for CreateNoWindow to take effect and for the exe path
            // to be started directly.
            PSIO.UseShellExecute = false;

            PSIO.CreateNoWindow = true;// outof our control if we use the real VelvaNex.exe  
            Process P = new Process();
            P.StartInfo = PSIO;
            try
            {
                P.Start();
                // ExitCode can only be read once the process has exited; callers treat 0 as
                // success.
                if (wait4Exit) P.WaitForExit();
                return (P.ExitCode == 0);
            }
            catch (Exception ex)
            {
                // A start failure, such as a missing exe, is reported and closes the form; the
                // caller then gets false and skips loading.
                TaskDialog.Show("Cannot shell" + exepath, "Error: " + ex.Message + ":" + PSIO.Arguments);
                Close();
                return false;
            }
            finally
            {
                // The Process object is released on every path, after ExitCode has been read.
                P.Dispose();
            }
        }
        //=============================================================================
        internal static bool AnalyseGrid(FillPattern fillPattern, 
            String PatName, String PatUnits, List<String> PatLines, out double maxD, out double minD, out bool simple)
        {
            double d = 0;

            double dScale = 0;

            // MM lengths are divided by 304.8 mm per foot and anything else is taken as inches and
            // divided by 12, so every stored length is in feet; an offset of 6 in an inch file
            // becomes 0.5.
            if (PatUnits.ToUpper() == "MM")
                dScale = 1 / 304.8;
            else 
                dScale = 1 / 12.0; 
               
            List<FillGrid> fillGrids = new List<FillGrid>();
            maxD = 0;
            // minD starts very large so the first dashed line sets it; with no dashed line it
            // stays 1.0e300 and maxD stays 0.
            minD = 1.0e300;
            simple = true;// until proven innocent
            foreach (String s in PatLines)
            {
                List<double> vv = new List<double>();

                // Example: '45,0,0,0,0.125' gives five numbers, so only the frame is set: angle 45
                // degrees, offset 0.125/12 feet, no segments; spaces around a value still parse.
                String[] Parse = s.Split(new Char[] { ',' });// separates line into terms
                bool allok = true;
                foreach (string V in Parse)
                {
                    // One bad term fails the whole line, but d is still added, so vv keeps its
                    // positions for the indices used below.
                    allok = allok && double.TryParse(V, out d);
                    vv.Add(d);
                }
                if (allok)
                {
                    FillGrid gr = new FillGrid();
                    // vv indices: 0 angle in degrees, 1 and 2 origin, 3 shift, 4 offset, 5 onward
                    // dashes and gaps.
                    gr.Origin = new UV(vv[1] * dScale, vv[2] * dScale);
                    gr.Offset = vv[4] * dScale;
                    gr.Angle = (RequestHandler.FDegRad(vv[0]));
                    gr.Shift = vv[3] * dScale;
                    // If line has dots...

                    List<double> gridSegments = new List<double>();

                    // More than five terms means dashes, so the pattern is no longer simple. dd
                    // sums absolute lengths: '0,0,0,0,6,3,-3' in inches gives 3/12 + 3/12 = 0.5
                    // feet, making both maxD and minD 0.5.
                    if (vv.Count > 5)
                    {
                        simple = false; //yes complicated
                        double dd = 0;
                        for (int i = 5; i < vv.Count; i++)
                        {
                            double v = vv[i];

                            // A negative first term is a leading gap: the origin moves along the
                            // line angle by its length and the value is appended to vv. The loop
                            // bound is vv.Count, so the appended gap is read again as a trailing
                            // segment. Example: '0,0,0,0,1,-1,2' in inches gives origin x 1/12
                            // feet and segments 2/12 then 1/12.
                            if (v < 0 && i == 5)
                            {
                                // special case for leading gaps in grid line 
                                gr.Origin = new UV(dScale * (vv[1] - (v * RequestHandler.FCos(gr.Angle))), dScale * (vv[2] - (v * RequestHandler.FSin(gr.Angle))));
                                vv.Add(vv[i]);
                            }
                            else
                            {
                                double f = RequestHandler.FAbs(v) * dScale;// special case for dots with radius 0 and negative spacing
                                dd += f;
                                gridSegments.Add(f);
                            }
                        }
                        // Only dashed lines update maxD and minD, so both describe dash cycles,
                        // not line spacing.
                        maxD = RequestHandler.FMax(maxD, dd);
                        minD = RequestHandler.FMin(minD, dd);
                    }
                    // An undashed line gets an empty segment list, which Revit draws as a
                    // continuous line.
                    gr.SetSegments(gridSegments);
                    fillGrids.Add(gr);
                }
                else
                {
                    // The dialog names the pattern and the failing line, and this call sets no
                    // grids on the pattern.
                    TaskDialog.Show("Input problem", "can't make sense of " + PatName + ":" + s);
                    return false;
                }
            }
            // Grids are set only after every line has parsed.
            fillPattern.SetFillGrids(fillGrids);
            return false;
        }
        //=============================================================================
        private bool AddPatternToInputTable(String PatName, String PatComment, FillPatternTarget FT, String PatUnits, 
            List<String> PatLines, int nPats, int baremax)
        {
            // Builds one FillPattern from the collected lines and adds it to InputPatterns, adds a
            // grid row whose PatOrder is its index there, and adds its swatch to imgPatInputs at
            // the same index. It returns false only when the user declines a warning, before
            // anything is added; ReadPatterns then does not advance nPats, which keeps PatOrder,
            // list index and image index equal.
            bool goodPattern = true;
            // these are troublesome HK extensions to the standard AutoCAD patterns
            // Note that this test can only be run correctly if the .pat file has
            // been generated by VelvaNex, and is why good folks do not recompute definf files
            if (fromVelvaNex)
            {
                // baremax is ReadPatterns' product baremax*groupCount*groupSign. Example: a marked
                // file whose longest grid run is 3 lines gives 3 with groupSign 1, which shows the
                // spread warning, or -3 with groupSign -1, which shows the zigzag warning; 1, 0
                // and -1 show neither.
                if (baremax > 1)
                {
                    String sf = "This very small fill pattern was tweaked to allow it to load." + System.Environment.NewLine;
                    sf += "Some lines have been spread over " + baremax.ToString() + " instances which may be slow to load." + System.Environment.NewLine;
                    sf += "Also, fills containing lines spread over more than 10 instances may be too small to be actually useful in Revit." + System.Environment.NewLine;
                    sf += System.Environment.NewLine;
                    sf += "Hint: VelvaNex's 'Rescale' button can set a larger size." + System.Environment.NewLine;
                    // Text holds the source path set by ReadPatterns, so the message names the
                    // file the pattern came from.
                    sf += "Your fill pattern is stored in " + Text + System.Environment.NewLine;
                    sf += System.Environment.NewLine;
                    sf += "Proceed anyway?";
                    if (TaskDialog.Show(PatName, sf, TaskDialogCommonButtons.Yes |
                                    TaskDialogCommonButtons.No) == TaskDialogResult.No) return false;
                }
                else if (baremax < -1)
                {
                    String sf = "Zigzags detected in " + PatName + "." + System.Environment.NewLine;
                    sf += "Some lines have been approximated by zigzagging segments to allow this fill pattern to load at 1:1 scale. " + System.Environment.NewLine;
                    sf += "The zigzags may affect pattern appearance." + System.Environment.NewLine;
                    sf += System.Environment.NewLine;
                    sf += "If you wish to revise your fill pattern it can be found in " + System.Environment.NewLine;
                    sf += Text + System.Environment.NewLine;
                    sf += System.Environment.NewLine;
                    sf += "Proceed anyway?";
                    if (TaskDialog.Show(PatName, sf, TaskDialogCommonButtons.Yes |
                                    TaskDialogCommonButtons.No) == TaskDialogResult.No) return false;
                }
            }
            //--------------------------
            //Process a segement into a pattern

            HW.txtPatName.Text = "Reading:" + PatName;
            // The progress bar colour marks the stage: blue while grids are built, red while the
            // row and swatch are made, green when done.
            HW.pbLoading.ForeColor = Color.Blue;
            HW.Refresh();

            double maxX = 0;
            double minX = 0;
            bool Simple;
            // This local hides the popColor field, so swatches made here use white.
            Color popColor = Color.White;

            // New patterns take App's default host orientation, which drafting rows show in
            // PatType.
            FillPattern FP = new FillPattern(PatName, FT, App.defHostOrientation);

            // This next call floats as it either uses length units (in paper space as read from file)
            // to place local origin of hatching, or applies scale to lengthunits in fill before placing
            // grid
            bool IsExpanded = AnalyseGrid(FP, PatName, PatUnits, PatLines, out maxX, out minX, out Simple);

            HW.pbLoading.ForeColor = Color.Red;
            HW.Refresh();
            //------------
            InputPatterns.Add(FP);
            DataRow NewRow = dtbInputPats.NewRow();

            // A pattern already in the document under the same name and target adds to
            // InProjectCount and flags the row as a duplicate.
            FillPatternElement fillPatternElement = FillPatternElement.GetFillPatternElementByName(App.DBDoc, FT, PatName);

            if (null != fillPatternElement) InProjectCount++;

            // A non-empty usage string from RequestHandler.PatternUsage marks the pattern as in
            // use.
            if (RequestHandler.PatternUsage(PatName, FT, 1, true) != "")
            {
                NewRow["PatUsed"] = true;
                InUsedCount++;
            }
            else
            {
                NewRow["PatUsed"] = false;
            }

            // nPats is a copy, so PatOrder gets the caller's count and the increment only reaches
            // the swatch label: the third pattern gets PatOrder 2 and PatSwatch '3'.
            NewRow["PatOrder"] = nPats++;
            NewRow["PatName"] = PatName;
            NewRow["PatComment"] = PatComment;
            NewRow["PatCheck"] = false;
            NewRow["PatDuplicate"] = (null != fillPatternElement);
            if (FP.Target == FillPatternTarget.Model)
            {
                NewRow["PatType"] = (App.Target2String(FP.Target));
            }
            else
            {
                NewRow["PatType"] = (App.Target2String(FP.Target) + "/" + App.HostOrientation2String(FP.HostOrientation));
            }
            NewRow["PatUnits"] = PatUnits;
            NewRow["PatLines"] = PatLines.Count();
            // No lines shows SOLID; otherwise Basic when no line had dashes and Custom when one
            // did.
            NewRow["PatSimple"] = (PatLines.Count() > 0) ? (Simple ? "Basic" : "Custom") : "SOLID";
            NewRow["PatExpanded"] = IsExpanded;
            NewRow["PatMaximum"] = maxX;
            NewRow["PatMinimum"] = minX;
            NewRow["PatSwatch"] = nPats.ToString();

            // Suggested scale. For a model fill, MaxRep is 848.5/12, about 70.71 feet, so a maxX
            // of 100 gives 0.7071; a drafting fill with minX 0.0001 against 0.002/12, about
            // 0.000167, gives about 1.667. The maximum test wins when both apply, and undashed
            // patterns (maxX 0, minX 1.0e300) get 1.
            MaxRep = GetMaxAllowed(FT);
            MinRep = GetMinAllowed(FT);

            if (maxX > MaxRep)
            {
                NewRow["PatScale"] = (MaxRep/ maxX);
            }
            else if (minX < MinRep)
            {
                NewRow["PatScale"] = (MinRep / minX);
            }
            else
            {
                NewRow["PatScale"] = 1;
            }
            //----
            string sExceptions = "";
            // Each swatch is 100 by 75 pixels, matching the image list size and the 75-pixel row
            // height.
            imgPatInputs.Images.Add(RequestHandler.Swatch
                ( FP, 100, 75, 
                1, App.MaxSwatchGrids,
                false, App.isMetric, popColor, ref sExceptions,true));

            HW.pbLoading.ForeColor = Color.Green;
            HW.Refresh();

            PatName = "";
            PatLines.Clear();// 'Clear()' doesn't actually release the memory reserved - only TrimExcess does (make sure not to call TrimExcess in a loop, it is slow).

            // On this path, clearing PatLines empties the list ReadPatterns keeps filling, so the
            // next pattern starts with no lines. AcceptChanges leaves the new row unmodified in
            // the table's change tracking.
            dtbInputPats.Rows.Add(NewRow);
            dtbInputPats.AcceptChanges();

            return goodPattern;
        }
        //=============================================================================
        private DataTable BuildGrid()
        {
            // Column names match the designer columns' DataPropertyName; PatSimple shows in the
            // grid column named Simple, so grid cell lookups for it must use 'Simple'.
            dtbInputPats = new DataTable();
            dtbInputPats.Columns.Add("PatCheck", typeof(System.Boolean));
            dtbInputPats.Columns.Add("PatDuplicate", typeof(System.Boolean));
            dtbInputPats.Columns.Add("PatUsed", typeof(System.Boolean));
            dtbInputPats.Columns.Add("PatOrder", typeof(System.Int32));
            dtbInputPats.Columns.Add("PatName");
            dtbInputPats.Columns.Add("PatComment");
            dtbInputPats.Columns.Add("PatType");
            dtbInputPats.Columns.Add("PatUnits");
            dtbInputPats.Columns.Add("PatLines", typeof(System.Int32));
            dtbInputPats.Columns.Add("PatSimple");
            dtbInputPats.Columns.Add("PatScale", typeof(System.Double));
            dtbInputPats.Columns.Add("PatExpanded", typeof(System.Boolean));
            dtbInputPats.Columns.Add("PatMaximum", typeof(System.Double));
            dtbInputPats.Columns.Add("PatMinimum", typeof(System.Double));
            dtbInputPats.Columns.Add("PatSwatch");
            return dtbInputPats;
        }
        //=============================================================================
        public static System.IO.Stream GenerateStreamFromString(string s)
        {
            // The writer is flushed but not disposed, because disposing a StreamWriter closes the
            // stream it wraps; the position is reset so reading starts at the first character.
            var stream = new MemoryStream();
            var writer = new StreamWriter(stream);
            writer.Write(s);
            writer.Flush();
            stream.Position = 0;
            return stream;
        }
        //=============================================================================
        /// <summary>
        /// Read the pattern file (pass an empty string to read from the clipboard instead)
        /// Add patterns to list as an early pass and then clone the list 
        /// of patterns into the (user visible) data grid "input pattern" list.
        /// Assign swatch images: a 100x75 pixel color image of each pattern
        /// for the 'Input Patterns' grid
        /// </summary>
        private bool ReadPatterns(string sFile)
        {
            bool retcode = true;

            // A new progress window for each read; AddPatternToInputTable draws on it, and it is
            // closed at the end of this method.
            HW = new HatchWaitForm();
            HW.pbLoading.Value = 0;
            // The caption becomes the source path, empty for the clipboard, and
            // AddPatternToInputTable quotes it in its warnings.
            Text = sFile;
            HW.Show();
            InUsedCount = 0;// no device patterns defined and used in project
            InProjectCount = 0;// no patterns defined in project
            InputPatterns.Clear();

            // reset buffer
            dgvInputPats.DataSource = BuildGrid();
            string PatName = "";
            string PatComment = "";
            // Units, target and name start from App defaults and carry over from pattern to
            // pattern until a header or ';%' line changes them.
            string PatUnits = App.fillUnits;

            fromVelvaNex = false;

            FillPatternTarget FT = App.defTarget;
            List<String> PatLines = new List<String>();
            String Pattern;
            int i;

            try
            {
                // Images are cleared together with the table, so image indices restart at 0 along
                // with PatOrder.
                imgPatInputs.Images.Clear();
                StreamReader sr;
                if (sFile == "")
                {
                    sr = new StreamReader(GenerateStreamFromString(Clipboard.GetText()));
                }
                else
                {
                    sr = File.OpenText(sFile);
                }
                // The using disposes the reader, and with it the file or memory stream, even when
                // parsing throws.
                using (sr)
                {
                    //*style,com
                    //,units=mm
                    //;x-angl,orig-phase,global-phase,spacing/cos(ltangl),ignore,line-offs,dash1,gap1,dots
                    //lines***********;x-angl
                    int nLinesTotal = 0;
                    // nLines grows by 100 per line so nLines/nLinesTotal is a whole percent.
                    // GridCount counts grid lines since the last header or comment line,
                    // groupCount keeps the longest such run seen when a comment line arrives, and
                    // groupSign is 1, or -1 when the second grid line's first term differs from
                    // the first line's.
                    int nLines = 0;
                    int GridCount = 0;
                    int groupCount = 0;
                    int groupSign = 0;
                    // Set to 1 by a ';;><' line and not reset between patterns of the same file.
                    int baremax = 0;// can be negative to signifiy zigzags size

                    string GridGroup = "";// can get split into 2
                    int nPats = 0;
                    while ((Pattern = sr.ReadLine()) != null)// total count only of pattern file
                    {
                        nLinesTotal++;
                    }
                    // StreamReader reads ahead into a buffer, so the buffer must be discarded as
                    // well as the stream rewound, or the second pass would start from stale
                    // buffered text.
                    sr.DiscardBufferedData();
                    sr.BaseStream.Seek(0, SeekOrigin.Begin);
                    if (nLinesTotal > 0)
                    {
                        while ((Pattern = sr.ReadLine()) != null)// read 'lines'  
                        {
                            nLines += 100;
                            // Example: with 4 lines in total the bar reads 25, 50, 75, 100.
                            HW.pbLoading.Value = nLines / nLinesTotal;
                            // Everything from the first '\x1a' character onward is dropped from
                            // the line.
                            i = Pattern.IndexOf('\x1a');
                            if (i >= 0)
                            {
                                Pattern = Pattern.Substring(0, i);
                            }
                            if (Pattern.Trim() != "")
                            {
                                Pattern = Pattern.Trim();
                                // A header '*NAME,comment' first hands the previous pattern to
                                // AddPatternToInputTable and then starts the new one; the first
                                // header has no previous name and adds nothing.
                                if (Pattern.Substring(0, 1) == "*")// start of new pattern
                                {
                                    Pattern = Pattern.Substring(1);
                                    if (("" != PatName) && AddPatternToInputTable(PatName, PatComment, FT, PatUnits, PatLines, nPats, baremax*groupCount*groupSign))  nPats++;

                                    // Grid counters restart for each pattern; baremax does not.
                                    GridCount = 0;
                                    groupCount = 0;
                                    groupSign = 0;

                                    // Only the first comma splits, so a comment may itself contain
                                    // commas.
                                    if (Pattern.Contains(","))
                                    {
                                        i = Pattern.IndexOf(",");
                                        PatName = Pattern.Substring(0, i).Trim();
                                        PatComment = Pattern.Substring(i + 1).Trim();
                                    }
                                    else
                                    {
                                        PatName = Pattern;
                                        PatComment = "";
                                    }
                                }
                                else if (Pattern.Substring(0, 1) == ";")// ignore all command lines except those assocc with VelvaNex
                                {
                                    // Only a comment line ends a grid run for groupCount, so grid
                                    // lines after a pattern's last comment line are not counted.
                                    if (GridCount > groupCount) groupCount = GridCount;

                                    // ';%UNITS=' and ';%TYPE=' set units and target for this and
                                    // later patterns, taking everything after the first '='.
                                    if (Pattern.ToUpper().Contains(";%"))
                                    {
                                        if (Pattern.ToUpper().Contains("UNITS"))
                                        {
                                            i = Pattern.IndexOf('=');
                                            PatUnits = Pattern.Substring(i + 1).Trim();
                                        }
                                        else if (Pattern.ToUpper().Contains("TYPE"))
                                        {
                                            i = Pattern.IndexOf('=');
                                            FT = App.String2Target(Pattern.Substring(i + 1).Trim());
                                        }
                                    }
                                    else if (Pattern.Contains(";;><"))  // marks a pattern that was tweaked to load
                                    {
                                        baremax = 1;
                                    }
                                    else if (Pattern.ToLower().Contains("globalcad"))
                                    {
                                        // This is attempt to filter out patterns from alternative source
                                    }
                                    else if (Pattern.ToLower().Contains("hatch22"))
                                    {
                                        // ignore, assume that it came from another pattern source
                                    }
                                    else if (Pattern.ToLower().Contains("mertens3d.com"))
                                    {
                                        // ignore, assume that it came from another application
                                    }
                                    else if (Pattern.ToLower().Contains("velvanex"))
                                    {
                                        fromVelvaNex = true;// enables post open modification test in AddPatternToInputTable
                                    }
                                    else if (Pattern.ToUpper().Contains("###CANCELLED###"))
                                    {
                                        // Reading stops at once; patterns finished before the
                                        // marker stay, the one in progress is dropped, and the add
                                        // after the loop is skipped because retcode is false.
                                        retcode = false;
                                        break;
                                    }
                                    // Every comment line except the cancel marker restarts the
                                    // grid run.
                                    GridCount = 0;
                                }
                                else
                                {
                                    // Every other line is a grid definition, kept as text for
                                    // AnalyseGrid.
                                    GridCount++;
                                    if (GridCount == 1)
                                    {
                                        i = Pattern.IndexOf(",");
                                        if (i > 0)
                                        {
                                            // The first term of the first grid line is kept to
                                            // compare with the second line's.
                                            GridGroup = Pattern.Substring(0, i).Trim();
                                        }
                                        else
                                        {
                                            GridGroup = "";
                                        }
                                        groupSign = 1;
                                    }
                                    else if (GridCount == 2)
                                    {
                                        i = Pattern.IndexOf(",");
                                        // Example: a first line starting '0' and a second starting
                                        // '90' give groupSign -1; two lines both starting '45'
                                        // keep 1.
                                        if (i > 0 && GridGroup != Pattern.Substring(0, i).Trim())
                                        {
                                            groupSign = -1; // negative to avoid messages about device patten 
                                        }
                                    }
                                    PatLines.Add(Pattern);
                                }
                            }
                        }
                    }
                    // The last pattern has no following header, so it is added here.
                    if ((retcode == true)  // dont show message for uncleared one if cancelled
                        && (PatName != "")
                        && AddPatternToInputTable(PatName, PatComment, FT, PatUnits, PatLines, nPats, baremax* groupCount* groupSign))  nPats++;
                }
            }
            catch (Exception ex)
            {
                // A read or parse error closes the form; patterns added before the error remain in
                // InputPatterns.
                TaskDialog.Show("Cannot read file", "Error: " + ex.Message);
                retcode = false;
                Close();
            }
           

            // Counters and selection are refreshed after every read, successful or not;
            // chkAllSet(false) leaves no row selected.
            HW.pbLoading.Value = 100;
            chkAllSet(false);

            tslUsed.Text = " In use: " + InUsedCount.ToString() + " ";
            tslProject.Text = " In project: " + InProjectCount.ToString() + " ";
            tslTotal.Text = " Available: " + dgvInputPats.RowCount.ToString() + " ";
            tsbSelected.Text = " Selected: " + dgvInputPats.SelectedRows.Count.ToString() + " ";
            HW.Close();
            return retcode;
        }




        /// <summary>
        /// Revit requires an open transaction around Document.Delete and this method starts none,
        /// so the caller must. Delete also returns dependent elements it removed, so the count can
        /// exceed one; an empty result is treated as failure.
        /// </summary>
        internal static void DeleteElement(Autodesk.Revit.DB.Document document, Autodesk.Revit.DB.Element element)
        {
            ElementId id = element.Id;

            ICollection<ElementId> deletedIds = document.Delete(id);
            if (0 == deletedIds.Count)
            {
                throw new Exception("Deleting the selected element in Revit failed.");
            }

            return;
        }


        //=============================================================================
        #region User Interface


        //=============================================================================
        private void btnQuit_Click(object sender, EventArgs e)
        {
            // Cancel only closes the form; no row is loaded.
            Close();
        }
        //=============================================================================
        private string AddLineTo(string sErr, string sLine)
        {
            // Each message line is indented five spaces and ends with a newline, for the summary
            // LoadFills shows.
            return sErr + "     " + sLine + System.Environment.NewLine;
        }
        //=============================================================================
        private bool ImportableRow(idImport action, bool selected, bool isUsed, bool isMatch)
        {
            // isMatch is the PatDuplicate flag, meaning the name already exists in the project.
            // MatchedUsed tests only isUsed, as only a matched fill can be in use.
            if (action == idImport.Regardless) return true;
            // Regardless and All accept every row; Selected reads the grid selection, not the
            // PatCheck column.
            if (action == idImport.All) return true;
            if (action == idImport.Selected && selected) return true;
            if (action == idImport.Matched && isMatch) return true;
            if (action == idImport.Unmatched && !isMatch) return true;
            if (action == idImport.MatchedUsed && isUsed) return true;
            if (action == idImport.MatchedUnused && isMatch && !isUsed) return true;
            return false;
        }
        //=============================================================================
        private void LoadFills(idImport action)
        {
            // Marks rows chosen by action in PatCheck, asks before replacing names already in the
            // project, then for each checked row renames, retargets and rescales its FillPattern
            // and creates or replaces the element. OK decides whether the form closes: a rejected
            // pattern or a Retry answer keeps it open.
            bool OK = true;

            DataRow row;
            int nDups = 0;// check for duplicates
            int ngrids = 0;

            // Each grid row is read with the table row it shows, whatever order the grid is
            // sorted in.
            for (int i = 0; i < dgvInputPats.Rows.Count; i++)  // count load candidates
            {
                row = ((DataRowView)dgvInputPats.Rows[i].DataBoundItem).Row;

                // PatCheck is only ever set to true here, so rows checked by an earlier pass on
                // the same form stay checked.
                if (ImportableRow(action, dgvInputPats.Rows[i].Selected, (bool)row["PatUsed"], (bool)row["PatDuplicate"]))
                {
                    ngrids++;
                    row["PatCheck"] = true;
                    if ((bool)row["PatDuplicate"]) nDups++;
                }
            }

            bool docontinue = true;
            // The listing in the dialog is built from every table row flagged PatDuplicate.
            if (nDups > 0)// ask for confirmation if this project already contains any names to be loaded
            {
                string sdups = System.Environment.NewLine;
                for (int i = 0; i < dgvInputPats.Rows.Count; i++)
                {
                    row = dtbInputPats.Rows[i];
                    if ((bool)row["PatDuplicate"])
                    {
                        sdups += row["PatType"]?.ToString() + " : " + row["PatName"]?.ToString() + Environment.NewLine;
                    }
                }

                // Regardless skips the confirmation, since that path replaces nothing.
                if (action != idImport.Regardless)
                {
                    string smsg = (nDups > 1) ? "fills" : "fill";
                    if (TaskDialog.Show("Replace existing " + smsg + "?", sdups,
                             TaskDialogCommonButtons.Ok |
                         TaskDialogCommonButtons.Cancel) == TaskDialogResult.Cancel)
                        docontinue = false;
                }
            }
            else if (ngrids == 0)
            {
                // Ok keeps the form open for another choice; Cancel leaves OK true, so the form
                // closes at the end.
                if (TaskDialog.Show("Nothing to do", "Retry?", TaskDialogCommonButtons.Ok | TaskDialogCommonButtons.Cancel)
                    == TaskDialogResult.Ok)
                {
                    OK = false;// still don't quit
                    docontinue = false; // but drop out to pattern selection   
                }
            }

            if (docontinue && ngrids > 0)
            {
                String sdsps = "";// accumulate error messages to report together 
                for (int i = 0; i < dgvInputPats.Rows.Count; i++)
                {
                    row = dtbInputPats.Rows[i];

                    if ((bool)row["PatCheck"]) // Load only if checked within Window
                    {
                        // PatOrder, not the row position, picks the FillPattern, so each row maps
                        // to the pattern it was built from.
                        int porder = (int)row["PatOrder"];// move back up into global library
                        FillPattern NewPat = InputPatterns[porder];

                        string name = (string)row["PatName"];
                        // Name edits made in the grid are copied onto the pattern here, before
                        // validation and creation.
                        NewPat.Name = name;

                        string type = (string)row["PatType"];
                        NewPat.Target = App.String2Target(type);

                      
                        // Proportional rescale here if necessary
                        double sca = (double)row["PatScale"];

                        // Each length is multiplied by the row's scale: with 0.5, an offset of 0.2
                        // feet becomes 0.1 and a 0.25-foot dash becomes 0.125. Angles stay as they
                        // are, and scales within 1e-8 of 1 are left alone.
                        if (RequestHandler.FAbs(sca - 1) > .00000001)// user has resized this fill for loading
                        {
                            for (int iGrid = 0; iGrid < NewPat.GridCount; iGrid++)
                            {
                                FillGrid FG = NewPat.GetFillGrid(iGrid);
                                // can't simply rescale a point since it is a struct we must either extract or reset it
                                FG.Origin = sca * FG.Origin;
                                FG.Offset = sca * FG.Offset;
                                FG.Shift = sca * FG.Shift;
                                IList<double> segments = FG.GetSegments();
                                for (int iseg = 0; iseg < segments.Count; iseg++)
                                {
                                    segments[iseg] = segments[iseg] * sca;
                                }
                                FG.SetSegments(segments);
                            }
                        }

                        MaxRep = GetMaxAllowed(NewPat.Target);
                        MinRep = GetMinAllowed(NewPat.Target);
                      
                        // Omit bad patterns -----------------------
                        if (NewPat.Name.ToUpper()=="SOLID")
                        {
                            // Rejected patterns only appear in the summary and set OK false; the
                            // loop goes on with the next row.
                            sdsps = AddLineTo(sdsps, "Attempt to redefine reserved SOLID fillname ignored.");
                            OK = false;
                        }
                        else if (NewPat.GridCount <= 0)
                        {
                            sdsps = AddLineTo(sdsps, "Attempt to load empty fill " + name + " ignored");
                            OK = false;
                        }
                        else if (NewPat.Name == "")
                        {
                            sdsps = AddLineTo(sdsps, "Attempt to load an unnamed fill ignored");
                            OK = false;
                        }

                        else if (action != idImport.Regardless)
                        {
                            // check if this pattern already exists in this project
                            FillPatternElement fillPatternElement =
                                FillPatternElement.GetFillPatternElementByName(App.DBDoc, NewPat.Target, NewPat.Name);

                            // A missing name gets a new element; an existing one keeps its element
                            // and has its definition replaced.
                            if (null == fillPatternElement)
                            {
                                sdsps = AddLineTo(sdsps, "Added " + NewPat.Target.ToString() + " fill " + NewPat.Name);
                                // Each pattern gets its own named transaction, so each appears as
                                // a separate undo step.
                                Transaction trx = new Transaction(App.DBDoc);
                                trx.SetName("HK - Import " + NewPat.Name);
                                trx.Start();
                                FillPatternElement.Create(App.DBDoc, NewPat);// create in current project
                                trx.Commit();
                            }
                            else
                            {

                                sdsps = AddLineTo(sdsps, "Replaced " + NewPat.Target.ToString() + " fill " + NewPat.Name);

                                Transaction trx = new Transaction(App.DBDoc);
                                trx.SetName("HK - Replace " + NewPat.Name);
                                trx.Start();
                                fillPatternElement.SetFillPattern(NewPat);// replace in current project
                                trx.Commit();
                            }
                        }
                    }
                }
                if (!action.Equals(idImport.Regardless))
                {
                    // The summary is titled with the current load button text.
                    RequestHandler.myMessage(sdsps, this.tsbLoad.Text);
                }
            }

            if (OK) Close();
        }
        //=============================================================================
        /// <summary>
        /// Select or deselect all rows
        /// </summary>
        /// <param name="q"></param>

        private void chkAllSet(bool q)
        {
            // Import selected reads this row selection; EndEdit commits any cell being edited.
            for (int i = 0; i < dgvInputPats.RowCount; i++) dgvInputPats.Rows[i].Selected = q;
            dgvInputPats.EndEdit();
            ShowPatternList();
        }
        private void btnAll_Click(object sender, EventArgs e)
        {
            chkAllSet(true);
        }
        //=============================================================================
        private void btnNone_Click(object sender, EventArgs e)
        {
            chkAllSet(false);
        }
        //=============================================================================
        private void btnInvert_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < dgvInputPats.RowCount; i++)
            {
                // Inverts the selection row by row.
                dgvInputPats.Rows[i].Selected = !dgvInputPats.Rows[i].Selected;
            }
            dgvInputPats.EndEdit();
            ShowPatternList();
        }
        //=============================================================================
        /// <summary>
        /// Clamp by pixel size rather than absolute sizes
        /// </summary>
        /// <param name="FT"></param>
        /// <returns></returns>
        /// 
        internal static double GetMinAllowed(FillPatternTarget FT)
        {
            // Parsed with the thread culture, which Load sets to en-US. Model fills get 0.5/12,
            // about 0.04167 feet, and other targets 0.002/12, about 0.000167 feet.
            double InchesPerFoot = Convert.ToDouble("12.0");

            return ((FT == FillPatternTarget.Model) ? Convert.ToDouble("0.5") / InchesPerFoot : Convert.ToDouble("0.002") / InchesPerFoot);
        }
        //=============================================================================
        /// <summary>
        /// Largest allowed grid size for the fill target
        /// </summary>
        /// <param name="FT"></param>
        /// <returns></returns>
        /// 
        internal static double GetMaxAllowed(FillPatternTarget FT)
        {
            double InchesPerFoot = Convert.ToDouble("12.0");

            // Model fills allow 848.5/12, about 70.71 feet, and other targets 84.85/12, about
            // 7.071 feet; both are compared with the summed dash lengths from AnalyseGrid.
            return ((FT == FillPatternTarget.Model) ? Convert.ToDouble("848.5") / InchesPerFoot : Convert.ToDouble("84.85") / InchesPerFoot);
        }
        //=============================================================================
        /// <summary>
        /// Double-click on a swatch opens a detail view of the pattern
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private void dgvInputPats_DoubleClick(object sender, EventArgs e)
        {
            DataGridViewCell currentcell = dgvInputPats.CurrentCell;
            // Only the swatch column opens a detail view. PatOrder picks the pattern, so sort
            // order does not matter, and the RowCount check relies on there being one row per
            // pattern.
            if (currentcell.OwningColumn.Name == "PatSwatch")
            {
                int porder = (int)(currentcell.OwningRow.Cells["PatOrder"].Value);
                if (porder > -1 && porder < dgvInputPats.RowCount)
                {
                    HatchPopForm HP = new HatchPopForm(porder, Color.White, InputPatterns[porder]);

                    HP.Show(this);
                }
            }
        }

        //=============================================================================
        private void dgvInputPats_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex == -1 && e.ColumnIndex == 0) // dummy startup call to hide first column
            {
                // in effect executes once as the blank row above the header clears checkbox
                // of the primary row

 
            }
            else
            {

                if (e.Value != null
                    && dgvInputPats.Columns[e.ColumnIndex].Name == "PatSwatch"
                    && e.RowIndex > -1)
                {
                    // at this point we can test the row data to know its type etc

                    // and supress any fgraphics nolonger appropriate
                    e.PaintBackground(e.ClipBounds, false);
                    int porder;
                    // The cell text is the 1-based label from AddPatternToInputTable; the image at
                    // index PatOrder is drawn in its place, and Handled stops the default drawing
                    // of that text.
                    porder = (int)(dgvInputPats.Rows[e.RowIndex].Cells["PatOrder"].Value);
                    if (porder > -1 && porder < dgvInputPats.RowCount)
                    {
                        imgPatInputs.Draw(e.Graphics, e.CellBounds.Location, porder);
                        e.Handled = true;
                    }
                }
            }
        }
        //=============================================================================
        /// <summary>
        /// Color each row by pattern existence, usage and size.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvInputPats_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Limits are recomputed per cell from the row's type text, then the first matching
            // rule sets the colour and returns. Example: a model row with PatMaximum 100 and scale
            // 0.7 gives 70, under about 70.71, so it is not marked as too large.
            string sTarget = dgvInputPats.Rows[e.RowIndex].Cells["PatType"].Value.ToString();
            MaxRep = GetMaxAllowed(App.String2Target(sTarget));
            MinRep = GetMinAllowed(App.String2Target(sTarget));

            // Used comes before duplicate and the size checks, so a used pattern is shown
            // PowderBlue whatever its size.
            if ((bool)dgvInputPats.Rows[e.RowIndex].Cells["PatUsed"].Value)
            {
                e.CellStyle.BackColor = colorUsed;
                return;
            }
            if ((bool)dgvInputPats.Rows[e.RowIndex].Cells["PatDuplicate"].Value)
            {
                e.CellStyle.BackColor = colorDupl;
                return;
            }
            if ((double)dgvInputPats.Rows[e.RowIndex].Cells["PatMaximum"].Value * (double)dgvInputPats.Rows[e.RowIndex].Cells["PatScale"].Value > MaxRep)
            {
                e.CellStyle.BackColor = colorMax;
                return;
            }
            if ((double)dgvInputPats.Rows[e.RowIndex].Cells["PatMinimum"].Value * (double)dgvInputPats.Rows[e.RowIndex].Cells["PatScale"].Value < MinRep)
            {
                e.CellStyle.BackColor = colorMin;
                return;
            }
            // A minimum below 1e-6 feet is shown red only when no earlier rule matched.
            if (RequestHandler.FAbs((double)dgvInputPats.Rows[e.RowIndex].Cells["PatMinimum"].Value) < 0.000001)
            {
                // bad can't handle this size
                e.CellStyle.BackColor = colorBad;
                return;
            }
            if ((bool)dgvInputPats.Rows[e.RowIndex].Cells["PatExpanded"].Value)
            {
                e.CellStyle.BackColor = colorExpanded;
                return;
            }
        }
        //=============================================================================
        /// <summary>
        /// Validate edited scale and name cells
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// 
        private void dgvInputPats_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            string sColumn = dgvInputPats.Columns[e.ColumnIndex].Name;
            string s = e.FormattedValue.ToString().Trim();
            // A blank scale is accepted as is; a non-number, or a scale under 1e-8 in absolute
            // value, cancels the edit and keeps the cell in edit mode.
            if (sColumn == "PatScale")
            {
                double d;
                if (s == "") { d = 0; return; }
                if (double.TryParse(s, out d))
                {
                    if (RequestHandler.FAbs(d) < 0.00000001)
                    {
                        e.Cancel = true;
                        TaskDialog.Show("Scale too small", "Absolute value of scale must not be so small.");
                        return;
                    }
                }
                else
                {
                    e.Cancel = true;
                    TaskDialog.Show("Invalid", "String must be represent a real number.");
                    return;
                }
            }
            else if (sColumn == "PatName" && s == "")
            {
                // A blank name cancels the edit; Escape restores the old value, as the dialog
                // says.
                e.Cancel = true;
                TaskDialog.Show("Name must not be blank", "Provide a name or key Escape to restore.");
            }
        }
        //===============================================================
        /// <summary>
        /// Clear row error after editing
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// 
        private void dgvInputPats_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Clears any row error and resets the cursor once editing ends.
            dgvInputPats.Rows[e.RowIndex].ErrorText = string.Empty;
            Cursor.Current = Cursors.Default;
        }
        //===============================================================
        /// <summary>
        /// Recheck duplicates after a rename
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// 
        private void dgvInputPats_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // rename duplicate check
            if (dgvInputPats.Columns[e.ColumnIndex].Name == "PatName")
            {
                // The edited text is used rather than the stored value. A new name that already
                // exists for the row's target sets PatDuplicate, which changes the row colour and
                // the matched import choices; blank names are skipped.
                String newname = dgvInputPats.CurrentCell.EditedFormattedValue.ToString();
                if (newname != "")
                {
                    string typestring = dgvInputPats.CurrentRow.Cells["PatType"].Value.ToString();
                    FillPatternElement fillPatternElement =
                        FillPatternElement.GetFillPatternElementByName(App.DBDoc, App.String2Target(typestring), newname);

                    dgvInputPats.CurrentRow.Cells["PatDuplicate"].Value = (null != fillPatternElement);
                }
            }
        }
        //=============================================================================
        private void dgvInputPats_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {// clicking a cell toggles selection
            // A negative RowIndex is the header row, which has no selection to toggle.
            if (e.RowIndex >= 0)
                dgvInputPats.Rows[e.RowIndex].Selected = !dgvInputPats.Rows[e.RowIndex].Selected;
        }
        //=============================================================================
        private void ShowPatternList()
        {
            // The form takes the grid's width and repaints, so CellPainting redraws the swatches.
            Width = dgvInputPats.Width;
            Refresh();
        }
        //=============================================================================
        private void HatchInputForm_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        /// <summary>
        /// Keeps the Selected label in step with every selection change.
        /// </summary>
        private void dgvInputPats_SelectionChanged(object sender, EventArgs e)
        {
            tsbSelected.Text = " Selected: " + dgvInputPats.SelectedRows.Count.ToString() + " ";
        }

        private void btnLoad_Click(object sender, EventArgs e)
        {

            // The style is saved under ImportStyle in the user registry key and read back as the
            // default on the next Load.
            App.ImportStyle = tsbLoad.Text;
           HatchSettings.PutUserRegKey(App.SKCU, "ImportStyle", App.ImportStyle);




            // The button text picks the import mode by matching a menu item's text; text that
            // matches no item loads nothing.
            if (tsbLoad.Text == btnImportAll.Text) LoadFills(idImport.All);
            else if (tsbLoad.Text == btnImportSelected.Text) LoadFills(idImport.Selected);
            else if (tsbLoad.Text == btnImportUnmatched.Text) LoadFills(idImport.Unmatched);
            else if (tsbLoad.Text == btnImportMatched.Text) LoadFills(idImport.Matched);
            else if (tsbLoad.Text == btnImportMatchedUsed.Text) LoadFills(idImport.MatchedUsed);
            else if (tsbLoad.Text == btnImportMatchedUnused.Text) LoadFills(idImport.MatchedUnused);
        }

        private void btnImportUnmatched_Click(object sender, EventArgs e)
        {
            // Each menu item makes itself the split button's default text, then loads at once.
            tsbLoad.Text = btnImportUnmatched.Text;
            btnLoad_Click(sender, e);
        }

        private void btnImportMatched_Click(object sender, EventArgs e)
        {
            tsbLoad.Text = btnImportMatched.Text;
            btnLoad_Click(sender, e);
        }

        private void btnImportMatchedUsed_Click(object sender, EventArgs e)
        {
            tsbLoad.Text = btnImportMatchedUsed.Text;
            btnLoad_Click(sender, e);
        }

        private void btnImportMatchedUnused_Click(object sender, EventArgs e)
        {
            tsbLoad.Text = btnImportMatchedUnused.Text;
            btnLoad_Click(sender, e);
        }

        private void btnImportSelected_Click(object sender, EventArgs e)
        {
            tsbLoad.Text = btnImportSelected.Text;
            btnLoad_Click(sender, e);
        }

        private void btnImportAll_Click(object sender, EventArgs e)
        {
            tsbLoad.Text = btnImportAll.Text;
            btnLoad_Click(sender, e);
        }

        private void tsb_MouseEnter(object sender, EventArgs e)
        {
            // Hover and press colours for Cancel; Gold, restored on leave, matches the status
            // strip background.
            tsbCancel.BackColor = System.Drawing.Color.LightSteelBlue;
        }

        private void tsb_MouseLeave(object sender, EventArgs e)
        {
            tsbCancel.BackColor = System.Drawing.Color.Gold;
        }

        private void tsb_MouseDown(object sender, MouseEventArgs e)
        {
            tsbCancel.BackColor = System.Drawing.Color.LightSlateGray;
        }

        private void tsb_MouseUp(object sender, MouseEventArgs e)
        {
            tsbCancel.BackColor = System.Drawing.Color.LightSteelBlue;
        }

        private void tsbLoad_MouseDown(object sender, MouseEventArgs e)
        {
            // The same hover and press colours for the Load button.
            tsbLoad.BackColor = System.Drawing.Color.LightSlateGray;
        }

        private void tsbLoad_MouseEnter(object sender, EventArgs e)
        {
            tsbLoad.BackColor = System.Drawing.Color.LightSteelBlue;
        }

        private void tsbLoad_MouseLeave(object sender, EventArgs e)
        {
            tsbLoad.BackColor = System.Drawing.Color.Gold;
        }

        private void tsbLoad_MouseUp(object sender, MouseEventArgs e)
        {
            tsbLoad.BackColor = System.Drawing.Color.LightSteelBlue;
        }

        /// <summary>
        /// The sender's Tag is the help topic id; the designer gives the form and its status items
        /// the same Tag, and a control without a Tag passes null as the topic.
        /// </summary>
        private void HatchInputForm_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // Get the control that we'd like to display
            // help for.
            Control ctl = (Control)sender;
            // Obtain the string that is stored in the Tag
            // property of the control.
            string topic = (string)ctl.Tag;
            // Display the specified topic of help for the 
            // Control.
            Help.ShowHelp(this, App.HelpLocation, HelpNavigator.TopicId, topic);

            // Set the Handled property of HelpEventArgs to true 
            // to indicate that this event has been handled.
            hlpevent.Handled = true;
        }

        /// <summary>
        /// Disposes the components created in InitializeComponent, such as the image list and
        /// tooltip, before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the grid fills a panel above a gold status strip, most data columns are
        /// hidden, and the grid events, load menu items and Cancel hover handlers are wired here.
        /// AutoScaleMode is None, which is why Load scales the form by hand.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HatchInputForm));
            this.imgPatInputs = new System.Windows.Forms.ImageList(this.components);
            this.dgvInputPats = new System.Windows.Forms.DataGridView();
            this.PatDuplicate = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.PatUsed = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.PatCheck = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.PatSwatch = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PatName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PatComment = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PatType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PatUnits = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PatOrder = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PatLines = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Simple = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PatScale = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PatExpanded = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.PatMaximum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PatMinimum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ttpInputForm = new System.Windows.Forms.ToolTip(this.components);
            this.panel4 = new System.Windows.Forms.Panel();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.tslTotal = new System.Windows.Forms.ToolStripStatusLabel();
            this.tslDisabled = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsbSelected = new System.Windows.Forms.ToolStripDropDownButton();
            this.selectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectNoneToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.invertToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tslProject = new System.Windows.Forms.ToolStripStatusLabel();
            this.tslUsed = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsbLoad = new System.Windows.Forms.ToolStripSplitButton();
            this.btnImportUnmatched = new System.Windows.Forms.ToolStripMenuItem();
            this.btnImportMatched = new System.Windows.Forms.ToolStripMenuItem();
            this.btnImportMatchedUsed = new System.Windows.Forms.ToolStripMenuItem();
            this.btnImportMatchedUnused = new System.Windows.Forms.ToolStripMenuItem();
            this.btnImportSelected = new System.Windows.Forms.ToolStripMenuItem();
            this.btnImportAll = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbCancel = new System.Windows.Forms.ToolStripDropDownButton();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            ((System.ComponentModel.ISupportInitialize)(this.dgvInputPats)).BeginInit();
            this.panel4.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // imgPatInputs
            // 
            this.imgPatInputs.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imgPatInputs.ImageSize = new System.Drawing.Size(100, 75);
            this.imgPatInputs.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // dgvInputPats
            // 
            this.dgvInputPats.AllowUserToAddRows = false;
            this.dgvInputPats.AllowUserToResizeRows = false;
            this.dgvInputPats.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this.dgvInputPats.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvInputPats.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvInputPats.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvInputPats.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.PatDuplicate,
            this.PatUsed,
            this.PatCheck,
            this.PatSwatch,
            this.PatName,
            this.PatComment,
            this.PatType,
            this.PatUnits,
            this.PatOrder,
            this.PatLines,
            this.Simple,
            this.PatScale,
            this.PatExpanded,
            this.PatMaximum,
            this.PatMinimum});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvInputPats.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgvInputPats.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvInputPats.Location = new System.Drawing.Point(0, 0);
            this.dgvInputPats.MinimumSize = new System.Drawing.Size(400, 300);
            this.dgvInputPats.Name = "dgvInputPats";
            this.dgvInputPats.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvInputPats.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgvInputPats.RowHeadersVisible = false;
            this.dgvInputPats.RowTemplate.Height = 75;
            this.dgvInputPats.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvInputPats.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvInputPats.Size = new System.Drawing.Size(702, 400);
            this.dgvInputPats.TabIndex = 0;
            this.dgvInputPats.Tag = "8200";
            this.ttpInputForm.SetToolTip(this.dgvInputPats, "Click on row to select, Shift-click or Control-Click to mutiply select.\r\nDouble-c" +
        "click on Swatch to inspect pattern detail.");
            this.dgvInputPats.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvInputPats_CellContentClick);
            this.dgvInputPats.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvInputPats_CellEndEdit);
            this.dgvInputPats.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgvInputPats_CellFormatting);
            this.dgvInputPats.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgvInputPats_CellPainting);
            this.dgvInputPats.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgvInputPats_CellValidating);
            this.dgvInputPats.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvInputPats_CellValueChanged);
            this.dgvInputPats.SelectionChanged += new System.EventHandler(this.dgvInputPats_SelectionChanged);
            this.dgvInputPats.DoubleClick += new System.EventHandler(this.dgvInputPats_DoubleClick);
            // 
            // PatDuplicate
            // 
            this.PatDuplicate.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.PatDuplicate.DataPropertyName = "PatDuplicate";
            this.PatDuplicate.FalseValue = "false";
            this.PatDuplicate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.PatDuplicate.HeaderText = "Duplicate";
            this.PatDuplicate.IndeterminateValue = "false";
            this.PatDuplicate.Name = "PatDuplicate";
            this.PatDuplicate.ReadOnly = true;
            this.PatDuplicate.ToolTipText = "pattern exists in this project";
            this.PatDuplicate.TrueValue = "true";
            this.PatDuplicate.Visible = false;
            // 
            // PatUsed
            // 
            this.PatUsed.DataPropertyName = "PatUsed";
            this.PatUsed.HeaderText = "Used";
            this.PatUsed.Name = "PatUsed";
            this.PatUsed.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.PatUsed.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.PatUsed.ToolTipText = "Pattern is in use in this project";
            this.PatUsed.Visible = false;
            this.PatUsed.Width = 57;
            // 
            // PatCheck
            // 
            this.PatCheck.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.PatCheck.DataPropertyName = "PatCheck";
            this.PatCheck.FalseValue = "false";
            this.PatCheck.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.PatCheck.HeaderText = "Load";
            this.PatCheck.IndeterminateValue = "false";
            this.PatCheck.Name = "PatCheck";
            this.PatCheck.ToolTipText = "include/exclude during load";
            this.PatCheck.TrueValue = "true";
            this.PatCheck.Visible = false;
            // 
            // PatSwatch
            // 
            this.PatSwatch.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.PatSwatch.DataPropertyName = "PatSwatch";
            this.PatSwatch.HeaderText = "Swatch";
            this.PatSwatch.MinimumWidth = 100;
            this.PatSwatch.Name = "PatSwatch";
            this.PatSwatch.ToolTipText = "doubleclick to view";
            // 
            // PatName
            // 
            this.PatName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.PatName.DataPropertyName = "PatName";
            this.PatName.HeaderText = "Name";
            this.PatName.Name = "PatName";
            this.PatName.ToolTipText = "pattern name (editable)";
            this.PatName.Width = 60;
            // 
            // PatComment
            // 
            this.PatComment.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.PatComment.DataPropertyName = "PatComment";
            this.PatComment.HeaderText = "Comment";
            this.PatComment.Name = "PatComment";
            this.PatComment.ReadOnly = true;
            this.PatComment.ToolTipText = "comment from definition file (readonly)";
            // 
            // PatType
            // 
            this.PatType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.PatType.DataPropertyName = "PatType";
            this.PatType.HeaderText = "Type";
            this.PatType.Name = "PatType";
            this.PatType.ReadOnly = true;
            this.PatType.ToolTipText = "pattern type (readonly)";
            this.PatType.Width = 56;
            // 
            // PatUnits
            // 
            this.PatUnits.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.PatUnits.DataPropertyName = "PatUnits";
            this.PatUnits.HeaderText = "Units";
            this.PatUnits.Name = "PatUnits";
            this.PatUnits.ReadOnly = true;
            this.PatUnits.ToolTipText = "pattern units (readonly)";
            this.PatUnits.Width = 56;
            // 
            // PatOrder
            // 
            this.PatOrder.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.PatOrder.DataPropertyName = "PatOrder";
            this.PatOrder.HeaderText = "Order";
            this.PatOrder.Name = "PatOrder";
            this.PatOrder.ToolTipText = "should not see this";
            this.PatOrder.Visible = false;
            // 
            // PatLines
            // 
            this.PatLines.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.PatLines.DataPropertyName = "PatLines";
            this.PatLines.HeaderText = "Grids";
            this.PatLines.Name = "PatLines";
            this.PatLines.ReadOnly = true;
            this.PatLines.ToolTipText = "definition linecount (readonly)";
            this.PatLines.Width = 56;
            // 
            // Simple
            // 
            this.Simple.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.Simple.DataPropertyName = "PatSimple";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Simple.DefaultCellStyle = dataGridViewCellStyle4;
            this.Simple.HeaderText = "Style";
            this.Simple.Name = "Simple";
            this.Simple.ReadOnly = true;
            this.Simple.ToolTipText = "Basic fills contain only unbroken grids";
            this.Simple.Width = 60;
            // 
            // PatScale
            // 
            this.PatScale.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.PatScale.DataPropertyName = "PatScale";
            dataGridViewCellStyle5.Format = "g5";
            dataGridViewCellStyle5.NullValue = null;
            this.PatScale.DefaultCellStyle = dataGridViewCellStyle5;
            this.PatScale.HeaderText = "Scale";
            this.PatScale.Name = "PatScale";
            this.PatScale.ToolTipText = " scale to apply on loading (editable)";
            this.PatScale.Visible = false;
            // 
            // PatExpanded
            // 
            this.PatExpanded.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.PatExpanded.DataPropertyName = "PatExpanded";
            this.PatExpanded.FalseValue = "false";
            this.PatExpanded.HeaderText = "Expanded";
            this.PatExpanded.Name = "PatExpanded";
            this.PatExpanded.ReadOnly = true;
            this.PatExpanded.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.PatExpanded.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.PatExpanded.ToolTipText = "dots were expanded";
            this.PatExpanded.TrueValue = "true";
            this.PatExpanded.Visible = false;
            // 
            // PatMaximum
            // 
            this.PatMaximum.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.PatMaximum.DataPropertyName = "PatMaximum";
            dataGridViewCellStyle6.Format = "g5";
            this.PatMaximum.DefaultCellStyle = dataGridViewCellStyle6;
            this.PatMaximum.HeaderText = "Maximum";
            this.PatMaximum.Name = "PatMaximum";
            this.PatMaximum.ToolTipText = "Maximum grid sixe";
            this.PatMaximum.Visible = false;
            // 
            // PatMinimum
            // 
            this.PatMinimum.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.PatMinimum.DataPropertyName = "PatMinimum";
            dataGridViewCellStyle7.Format = "g5";
            this.PatMinimum.DefaultCellStyle = dataGridViewCellStyle7;
            this.PatMinimum.HeaderText = "Minimum";
            this.PatMinimum.Name = "PatMinimum";
            this.PatMinimum.ToolTipText = "Minimum grid size";
            this.PatMinimum.Visible = false;
            // 
            // ttpInputForm
            // 
            this.ttpInputForm.ToolTipTitle = "Importable Patterns ";
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.statusStrip1);
            this.panel4.Controls.Add(this.dgvInputPats);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(702, 400);
            this.panel4.TabIndex = 6;
            // 
            // statusStrip1
            // 
            this.statusStrip1.BackColor = System.Drawing.Color.Gold;
            this.statusStrip1.GripMargin = new System.Windows.Forms.Padding(0);
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tslTotal,
            this.tslDisabled,
            this.tsbSelected,
            this.tslProject,
            this.tslUsed,
            this.toolStripStatusLabel1,
            this.tsbLoad,
            this.tsbCancel});
            this.statusStrip1.Location = new System.Drawing.Point(0, 378);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.ShowItemToolTips = true;
            this.statusStrip1.Size = new System.Drawing.Size(702, 22);
            this.statusStrip1.TabIndex = 5;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // tslTotal
            // 
            this.tslTotal.Margin = new System.Windows.Forms.Padding(0);
            this.tslTotal.Name = "tslTotal";
            this.tslTotal.Size = new System.Drawing.Size(60, 22);
            this.tslTotal.Tag = "8200";
            this.tslTotal.Text = "from total";
            // 
            // tslDisabled
            // 
            this.tslDisabled.BackColor = System.Drawing.Color.LightSalmon;
            this.tslDisabled.Margin = new System.Windows.Forms.Padding(0);
            this.tslDisabled.Name = "tslDisabled";
            this.tslDisabled.Size = new System.Drawing.Size(72, 22);
            this.tslDisabled.Tag = "8200";
            this.tslDisabled.Text = " suppressed ";
            this.tslDisabled.Visible = false;
            // 
            // tsbSelected
            // 
            this.tsbSelected.BackColor = System.Drawing.SystemColors.Highlight;
            this.tsbSelected.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbSelected.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.selectAllToolStripMenuItem,
            this.selectNoneToolStripMenuItem,
            this.invertToolStripMenuItem});
            this.tsbSelected.ForeColor = System.Drawing.SystemColors.Control;
            this.tsbSelected.Image = ((System.Drawing.Image)(resources.GetObject("tsbSelected.Image")));
            this.tsbSelected.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSelected.Margin = new System.Windows.Forms.Padding(0);
            this.tsbSelected.Name = "tsbSelected";
            this.tsbSelected.Size = new System.Drawing.Size(51, 22);
            this.tsbSelected.Tag = "8200";
            this.tsbSelected.Text = "Select";
            this.tsbSelected.ToolTipText = "Selected fill count menu";
            // 
            // selectAllToolStripMenuItem
            // 
            this.selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
            this.selectAllToolStripMenuItem.Size = new System.Drawing.Size(104, 22);
            this.selectAllToolStripMenuItem.Text = "All";
            this.selectAllToolStripMenuItem.Click += new System.EventHandler(this.btnAll_Click);
            // 
            // selectNoneToolStripMenuItem
            // 
            this.selectNoneToolStripMenuItem.Name = "selectNoneToolStripMenuItem";
            this.selectNoneToolStripMenuItem.Size = new System.Drawing.Size(104, 22);
            this.selectNoneToolStripMenuItem.Text = "None";
            this.selectNoneToolStripMenuItem.Click += new System.EventHandler(this.btnNone_Click);
            // 
            // invertToolStripMenuItem
            // 
            this.invertToolStripMenuItem.Name = "invertToolStripMenuItem";
            this.invertToolStripMenuItem.Size = new System.Drawing.Size(104, 22);
            this.invertToolStripMenuItem.Text = "Invert";
            this.invertToolStripMenuItem.Click += new System.EventHandler(this.btnInvert_Click);
            // 
            // tslProject
            // 
            this.tslProject.BackColor = System.Drawing.Color.LightSteelBlue;
            this.tslProject.Margin = new System.Windows.Forms.Padding(0);
            this.tslProject.Name = "tslProject";
            this.tslProject.Size = new System.Drawing.Size(41, 22);
            this.tslProject.Tag = "8200";
            this.tslProject.Text = "match";
            // 
            // tslUsed
            // 
            this.tslUsed.BackColor = System.Drawing.Color.PowderBlue;
            this.tslUsed.Margin = new System.Windows.Forms.Padding(0);
            this.tslUsed.Name = "tslUsed";
            this.tslUsed.Size = new System.Drawing.Size(32, 22);
            this.tslUsed.Tag = "8200";
            this.tslUsed.Text = "used";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(352, 17);
            this.toolStripStatusLabel1.Spring = true;
            this.toolStripStatusLabel1.Tag = "8200";
            // 
            // tsbLoad
            // 
            this.tsbLoad.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnImportUnmatched,
            this.btnImportMatched,
            this.btnImportMatchedUsed,
            this.btnImportMatchedUnused,
            this.btnImportSelected,
            this.btnImportAll});
            this.tsbLoad.Image = ((System.Drawing.Image)(resources.GetObject("tsbLoad.Image")));
            this.tsbLoad.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbLoad.Name = "tsbLoad";
            this.tsbLoad.Size = new System.Drawing.Size(104, 20);
            this.tsbLoad.Tag = "8200";
            this.tsbLoad.Text = "((notsetyet))";
            this.tsbLoad.ButtonClick += new System.EventHandler(this.btnLoad_Click);
            this.tsbLoad.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tsbLoad_MouseDown);
            this.tsbLoad.MouseEnter += new System.EventHandler(this.tsbLoad_MouseEnter);
            this.tsbLoad.MouseLeave += new System.EventHandler(this.tsbLoad_MouseLeave);
            this.tsbLoad.MouseUp += new System.Windows.Forms.MouseEventHandler(this.tsbLoad_MouseUp);
            // 
            // btnImportUnmatched
            // 
            this.btnImportUnmatched.Name = "btnImportUnmatched";
            this.btnImportUnmatched.Size = new System.Drawing.Size(202, 22);
            this.btnImportUnmatched.Text = "Import unmatched";
            this.btnImportUnmatched.Click += new System.EventHandler(this.btnImportUnmatched_Click);
            // 
            // btnImportMatched
            // 
            this.btnImportMatched.Name = "btnImportMatched";
            this.btnImportMatched.Size = new System.Drawing.Size(202, 22);
            this.btnImportMatched.Text = "Import matched";
            this.btnImportMatched.Click += new System.EventHandler(this.btnImportMatched_Click);
            // 
            // btnImportMatchedUsed
            // 
            this.btnImportMatchedUsed.Name = "btnImportMatchedUsed";
            this.btnImportMatchedUsed.Size = new System.Drawing.Size(202, 22);
            this.btnImportMatchedUsed.Text = "Import matched used";
            this.btnImportMatchedUsed.Click += new System.EventHandler(this.btnImportMatchedUsed_Click);
            // 
            // btnImportMatchedUnused
            // 
            this.btnImportMatchedUnused.Name = "btnImportMatchedUnused";
            this.btnImportMatchedUnused.Size = new System.Drawing.Size(202, 22);
            this.btnImportMatchedUnused.Text = "Import matched unused";
            this.btnImportMatchedUnused.Click += new System.EventHandler(this.btnImportMatchedUnused_Click);
            // 
            // btnImportSelected
            // 
            this.btnImportSelected.Name = "btnImportSelected";
            this.btnImportSelected.Size = new System.Drawing.Size(202, 22);
            this.btnImportSelected.Text = "Import selected";
            this.btnImportSelected.Click += new System.EventHandler(this.btnImportSelected_Click);
            // 
            // btnImportAll
            // 
            this.btnImportAll.Name = "btnImportAll";
            this.btnImportAll.Size = new System.Drawing.Size(202, 22);
            this.btnImportAll.Text = "Import all";
            this.btnImportAll.Click += new System.EventHandler(this.btnImportAll_Click);
            // 
            // tsbCancel
            // 
            this.tsbCancel.BackColor = System.Drawing.Color.Gold;
            this.tsbCancel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbCancel.Image = ((System.Drawing.Image)(resources.GetObject("tsbCancel.Image")));
            this.tsbCancel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbCancel.Margin = new System.Windows.Forms.Padding(0);
            this.tsbCancel.Name = "tsbCancel";
            this.tsbCancel.ShowDropDownArrow = false;
            this.tsbCancel.Size = new System.Drawing.Size(47, 22);
            this.tsbCancel.Tag = "8200";
            this.tsbCancel.Text = "Cancel";
            this.tsbCancel.Click += new System.EventHandler(this.btnQuit_Click);
            this.tsbCancel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tsb_MouseDown);
            this.tsbCancel.MouseEnter += new System.EventHandler(this.tsb_MouseEnter);
            this.tsbCancel.MouseLeave += new System.EventHandler(this.tsb_MouseLeave);
            this.tsbCancel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.tsb_MouseUp);
            // 
            // HatchInputForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(702, 400);
            this.Controls.Add(this.panel4);
            this.DoubleBuffered = true;
            this.HelpButton = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(1000, 1000);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(600, 376);
            this.Name = "HatchInputForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Tag = "8200";
            this.Text = "Select fills to import";
            this.ttpInputForm.SetToolTip(this, "select fills to import to current project");
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.HatchInputForm_HelpButtonClicked);
            this.Load += new System.EventHandler(this.HatchInputForm_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.HatchInputForm_HelpRequested);
            ((System.ComponentModel.ISupportInitialize)(this.dgvInputPats)).EndInit();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);

        }


        
        #endregion
    }
}
