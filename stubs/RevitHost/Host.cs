// Stands in for Revit 2016 itself (the host program). It reads an add-in manifest (.addin), loads the
// add-in and starts it with the stand-in API (stubs/RevitAPI), gives it documents and views, and runs its
// commands. This file needs no window; HostForm.cs is the window, which shows the ribbon the add-in built.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Microsoft.Win32;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace RevitHost
{
    /// <summary>An external command that the manifest names (AddIn Type="Command").</summary>
    public class ManifestCommand
    {
        public string Text { get; set; }

        public string AssemblyPath { get; set; }

        public string FullClassName { get; set; }
    }

    /// <summary>The running stand-in Revit: its application objects, the loaded add-in and the open documents.</summary>
    public class Host
    {
        private readonly List<IExternalApplication> addIns = new List<IExternalApplication>();
        private readonly List<ManifestCommand> commands = new List<ManifestCommand>();
        private readonly List<Document> documents = new List<Document>();

        private Host()
        {
            Application = new Application();
            UIControlledApplication = new UIControlledApplication(Application);
            UIApplication = new UIApplication(Application);
        }

        public Application Application { get; private set; }

        public UIControlledApplication UIControlledApplication { get; private set; }

        public UIApplication UIApplication { get; private set; }

        /// <summary>The assembly of the manifest's (first) external application.</summary>
        public Assembly AddInAssembly { get; private set; }

        /// <summary>What each external application's OnStartup returned, in manifest order.</summary>
        public IList<Result> StartupResults { get; private set; }

        public IList<ManifestCommand> Commands { get { return commands.AsReadOnly(); } }

        public IList<Document> Documents { get { return documents.AsReadOnly(); } }

        public Document ActiveDocument
        {
            get { return UIApplication.ActiveUIDocument == null ? null : UIApplication.ActiveUIDocument.Document; }
        }

        /// <summary>
        /// Reads the manifest, creates the Uninstall registry key, loads each external application and
        /// calls its OnStartup, then raises ApplicationInitialized. No document is open yet, and
        /// ExternalEvent.Dispatcher is left as it is (the window sets it).
        /// </summary>
        public static Host Start(string manifestPath)
        {
            var host = new Host();
            string folder = Path.GetDirectoryName(Path.GetFullPath(manifestPath));
            ExternalEvent.CurrentUIApplication = host.UIApplication;
            CreateUninstallKey();
            // The add-in's own dependencies (e.g. System.Resources.Extensions for its forms) lie beside it.
            AppDomain.CurrentDomain.AssemblyResolve += (sender, args) =>
            {
                string path = Path.Combine(folder, new AssemblyName(args.Name).Name + ".dll");
                return File.Exists(path) ? Assembly.LoadFrom(path) : null;
            };
            var results = new List<Result>();
            foreach (XElement addIn in XDocument.Load(manifestPath).Root.Elements("AddIn"))
            {
                string assemblyPath = Path.Combine(folder, (string)addIn.Element("Assembly"));
                string className = (string)addIn.Element("FullClassName");
                if ((string)addIn.Attribute("Type") == "Command")
                {
                    host.commands.Add(new ManifestCommand { Text = (string)addIn.Element("Text"), AssemblyPath = assemblyPath, FullClassName = className });
                }
                else if ((string)addIn.Attribute("Type") == "Application")
                {
                    Assembly assembly = Assembly.LoadFrom(assemblyPath);
                    if (host.AddInAssembly == null) host.AddInAssembly = assembly;
                    var application = (IExternalApplication)Activator.CreateInstance(assembly.GetType(className, true));
                    host.addIns.Add(application);
                    results.Add(application.OnStartup(host.UIControlledApplication));
                }
            }
            host.StartupResults = results.AsReadOnly();
            host.Application.RaiseApplicationInitialized();
            return host;
        }

        /// <summary>Calls each external application's OnShutdown, as Revit does on exit.</summary>
        public void Shutdown()
        {
            foreach (IExternalApplication application in addIns) application.OnShutdown(UIControlledApplication);
        }

        /// <summary>
        /// The key every Windows machine has and the add-in reads: HKLM ...\CurrentVersion\Uninstall, under
        /// Wow6432Node for a 64-bit process (as the add-in chooses). Nothing is created under it.
        /// </summary>
        public static void CreateUninstallKey()
        {
            string path = Environment.Is64BitProcess
                ? @"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall"
                : @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(path)) { }
        }

        /// <summary>Creates a new project (see NewDocument), opens it and makes it the active one.</summary>
        public Document OpenNewDocument(string name)
        {
            Document document = NewDocument(Application, name);
            Open(document);
            return document;
        }

        /// <summary>Raises DocumentCreated and DocumentOpened for the document, then activates its view.</summary>
        public void Open(Document document)
        {
            documents.Add(document);
            Application.RaiseDocumentCreated(document);
            Application.RaiseDocumentOpened(document);
            Activate(document);
        }

        /// <summary>Makes the document the active one and raises ViewActivated from the former view to its view.</summary>
        public void Activate(Document document)
        {
            Document former = ActiveDocument;
            if (former == document) return;
            UIApplication.ActiveUIDocument = new UIDocument(document);
            UIControlledApplication.RaiseViewActivated(former == null ? null : former.ActiveView, document.ActiveView);
        }

        /// <summary>Raises DocumentClosing and closes the document; another open one, if any, becomes active.</summary>
        public void Close(Document document)
        {
            Application.RaiseDocumentClosing(document);
            documents.Remove(document);
            if (ActiveDocument != document) return;
            UIApplication.ActiveUIDocument = null;
            if (documents.Count > 0) Activate(documents[documents.Count - 1]);
        }

        /// <summary>
        /// Runs an external command as Revit does: a new instance of the named class (from the given
        /// assembly, or else the add-in's) and Execute. A command's exception is not caught.
        /// </summary>
        public Result RunCommand(string className, out string message, string assemblyPath = null)
        {
            Assembly assembly = assemblyPath == null ? AddInAssembly : Assembly.LoadFrom(assemblyPath);
            var command = (IExternalCommand)Activator.CreateInstance(assembly.GetType(className, true));
            message = "";
            return command.Execute(new ExternalCommandData(UIApplication), ref message, new ElementSet());
        }

        /// <summary>
        /// Presses the ribbon's visible and enabled push button (pulldown items included) whose text,
        /// with line breaks read as spaces, or whose name is the given one, and runs its command.
        /// </summary>
        public Result Press(string text, out string message)
        {
            PushButton button = UIControlledApplication.RibbonPanels.Where(p => p.Visible)
                .SelectMany(p => p.GetItems()).Where(i => i.Visible)
                .SelectMany(i => i is PulldownButton ? ((PulldownButton)i).GetItems().Where(b => b.Visible) : new[] { i as PushButton })
                .FirstOrDefault(b => b != null && b.Enabled && (b.Name == text || b.ItemText.Replace("\r\n", " ").Replace("\n", " ") == text));
            if (button == null) throw new InvalidOperationException("No visible, enabled ribbon button \"" + text + "\".");
            return RunCommand(button.ClassName, out message, button.AssemblyName);
        }

        /// <summary>
        /// A new, unsaved project (PathName "") holding what a new Revit project gives: the solid fill,
        /// some drafting and model fill patterns, the line styles Lines, Thin Lines, Wide Lines and Hidden
        /// Lines, one material and one filled region type that use patterns, project information named
        /// name, and an active drafting view "Drafting 1" with detail lines and an arc.
        /// </summary>
        public static Document NewDocument(Application application, string name)
        {
            var document = new Document(application);
            double inch = 1.0 / 12, deg = Math.PI / 180;
            Func<FillPattern, FillPatternElement> addPattern = pattern => FillPatternElement.Create(document, pattern);

            addPattern(new FillPattern("<Solid fill>", FillPatternTarget.Drafting, FillPatternHostOrientation.ToView));
            addPattern(new FillPattern("Diagonal up", FillPatternTarget.Drafting, FillPatternHostOrientation.ToView, 45 * deg, inch / 16));
            FillPatternElement diagonalDown = addPattern(new FillPattern("Diagonal down", FillPatternTarget.Drafting, FillPatternHostOrientation.ToView, 135 * deg, inch / 16));
            addPattern(new FillPattern("Crosshatch", FillPatternTarget.Drafting, FillPatternHostOrientation.ToView, 0, inch / 8, inch / 8));
            FillPatternElement diagonalCrosshatch = addPattern(new FillPattern("Diagonal crosshatch", FillPatternTarget.Drafting, FillPatternHostOrientation.ToView, 45 * deg, inch / 8, inch / 8));
            addPattern(new FillPattern("Tile 12\"", FillPatternTarget.Model, FillPatternHostOrientation.ToHost, 0, 12 * inch, 12 * inch));
            var block = new FillPattern("Block 8x16", FillPatternTarget.Model, FillPatternHostOrientation.ToHost, 0, 8 * inch);
            var joints = new FillGrid(90 * deg, 16 * inch) { Shift = 8 * inch };
            joints.SetSegments(new[] { 8 * inch, 8 * inch });
            block.SetFillGrids(new[] { block.GetFillGrid(0), joints });
            FillPatternElement blockElement = addPattern(block);

            document.AddElement(new Material { Name = "Masonry - Concrete Block", CutPatternId = diagonalCrosshatch.Id, SurfacePatternId = blockElement.Id });
            document.AddElement(new FilledRegionType { Name = "Diagonal Down", FillPatternId = diagonalDown.Id });
            document.AddElement(new ProjectInfo { Name = name, Number = "0001" });

            Category lines = document.Settings.Categories.get_Item(BuiltInCategory.OST_Lines);
            var styles = new Dictionary<string, GraphicsStyle>();
            foreach (string style in new[] { "Lines", "Thin Lines", "Wide Lines", "Hidden Lines" })
            {
                styles[style] = new GraphicsStyle(document.Settings.Categories.NewSubcategory(lines, style));
                document.AddElement(styles[style]);
            }

            var sketchPlane = new SketchPlane { Name = "Drafting 1" };
            document.AddElement(sketchPlane);
            var view = new View { Name = "Drafting 1", ViewType = ViewType.DraftingView, SketchPlane = sketchPlane };
            document.AddElement(view);
            document.ActiveView = view;
            AddDetailLine(document, styles["Hidden Lines"], 0, 0, 1, 0);
            AddDetailLine(document, styles["Hidden Lines"], 0, 0, 0, 1);
            AddDetailLine(document, styles["Lines"], 0.1, 0.1, 0.9, 0.9);
            AddDetailLine(document, styles["Lines"], 0.1, 0.9, 0.9, 0.1);
            AddDetailLine(document, styles["Wide Lines"], 0.2, 0.5, 0.8, 0.5);
            document.AddElement(new DetailArc
            {
                GeometryCurve = Arc.Create(new XYZ(0.5, 0.5, 0), 0.25, 0, Math.PI, XYZ.BasisX, XYZ.BasisY),
                LineStyle = styles["Thin Lines"]
            });
            return document;
        }

        private static void AddDetailLine(Document document, GraphicsStyle style, double x1, double y1, double x2, double y2)
        {
            document.AddElement(new DetailLine { GeometryCurve = Line.CreateBound(new XYZ(x1, y1, 0), new XYZ(x2, y2, 0)), LineStyle = style });
        }
    }
}
