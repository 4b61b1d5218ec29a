// Stand-in for Revit 2016's API (RevitAPIUI.dll): the add-in interfaces, the UI application objects,
// external events and task dialogs.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Events;

namespace Autodesk.Revit.UI
{
    public enum Result { Succeeded, Failed, Cancelled }

    public interface IExternalApplication
    {
        Result OnStartup(UIControlledApplication application);

        Result OnShutdown(UIControlledApplication application);
    }

    public interface IExternalCommand
    {
        Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements);
    }

    public interface IExternalEventHandler
    {
        void Execute(UIApplication app);

        string GetName();
    }

    /// <summary>What a command gets; a host builds it around its UIApplication.</summary>
    public class ExternalCommandData
    {
        public ExternalCommandData(UIApplication application) { Application = application; }

        public UIApplication Application { get; private set; }
    }

    public class UIApplication
    {
        public UIApplication(Application application) { Application = application; }

        public Application Application { get; private set; }

        /// <summary>The document in front; a host sets it.</summary>
        public UIDocument ActiveUIDocument { get; set; }
    }

    /// <summary>A document as the user sees it. Every UIDocument of one Document shares its selection and active view.</summary>
    public class UIDocument
    {
        public UIDocument(Document document)
        {
            Document = document;
            Selection = new Autodesk.Revit.UI.Selection.Selection(document);
        }

        public Document Document { get; private set; }

        public Autodesk.Revit.UI.Selection.Selection Selection { get; private set; }

        /// <summary>The document's ActiveView.</summary>
        public View ActiveView { get { return Document.ActiveView; } }
    }

    /// <summary>
    /// What OnStartup gets. A host creates it around its Application, reads the ribbon back through
    /// RibbonPanels, and raises ViewActivated with RaiseViewActivated.
    /// </summary>
    public class UIControlledApplication
    {
        private readonly List<RibbonPanel> panels = new List<RibbonPanel>();

        public UIControlledApplication(Application application)
        {
            ControlledApplication = new ControlledApplication(application);
        }

        public ControlledApplication ControlledApplication { get; private set; }

        public event EventHandler<ViewActivatedEventArgs> ViewActivated;

        public void RaiseViewActivated(View previousActiveView, View currentActiveView)
        {
            var handler = ViewActivated;
            if (handler != null) handler(this, new ViewActivatedEventArgs(previousActiveView, currentActiveView));
        }

        /// <summary>Host: every panel created, in order; each knows its TabName.</summary>
        public IList<RibbonPanel> RibbonPanels { get { return panels.AsReadOnly(); } }

        /// <summary>Records nothing: a tab shows through the panels created on it.</summary>
        public void CreateRibbonTab(string tabName) { }

        /// <summary>A panel on the Add-Ins tab.</summary>
        public RibbonPanel CreateRibbonPanel(string panelName) { return CreateRibbonPanel("Add-Ins", panelName); }

        public RibbonPanel CreateRibbonPanel(string tabName, string panelName)
        {
            var panel = new RibbonPanel(tabName, panelName);
            panels.Add(panel);
            return panel;
        }

        public List<RibbonPanel> GetRibbonPanels(string tabName)
        {
            return panels.Where(p => p.TabName == tabName).ToList();
        }
    }

    /// <summary>
    /// Lets a modeless window ask for handler.Execute(uiapp) to run in Revit's API context. Raise never
    /// runs the handler itself: it queues the event (once, until it runs) and hands RunPending to
    /// Dispatcher when one is set (a host sets e.g. a => form.BeginInvoke(a)); otherwise the request
    /// waits until someone (a test) calls RunPending. Handlers get CurrentUIApplication.
    /// </summary>
    public class ExternalEvent : IDisposable
    {
        private static readonly List<ExternalEvent> pending = new List<ExternalEvent>();
        private IExternalEventHandler handler;

        private ExternalEvent(IExternalEventHandler handler) { this.handler = handler; }

        /// <summary>Host: the UIApplication that handlers are given.</summary>
        public static UIApplication CurrentUIApplication { get; set; }

        /// <summary>Host: schedules the given action (RunPending) to run later on the UI thread; null to leave requests queued.</summary>
        public static Action<Action> Dispatcher { get; set; }

        public static ExternalEvent Create(IExternalEventHandler handler)
        {
            if (handler == null) throw new Autodesk.Revit.Exceptions.ArgumentNullException("handler");
            return new ExternalEvent(handler);
        }

        public void Raise()
        {
            if (handler == null) return;
            lock (pending)
            {
                if (pending.Contains(this)) return;
                pending.Add(this);
            }
            var dispatcher = Dispatcher;
            if (dispatcher != null) dispatcher(() => RunPending());
        }

        /// <summary>
        /// Runs the handlers of the events raised so far, in order, and returns how many ran. Events
        /// raised while they run wait for the next call. A handler's exception propagates.
        /// </summary>
        public static int RunPending()
        {
            List<ExternalEvent> batch;
            lock (pending)
            {
                batch = new List<ExternalEvent>(pending);
                pending.Clear();
            }
            int count = 0;
            foreach (ExternalEvent externalEvent in batch)
            {
                IExternalEventHandler eventHandler = externalEvent.handler;
                if (eventHandler == null) continue;
                count++;
                eventHandler.Execute(CurrentUIApplication);
            }
            return count;
        }

        public void Dispose()
        {
            handler = null;
            lock (pending) pending.Remove(this);
        }
    }

    public enum TaskDialogResult { Ok, Cancel, Yes, No }

    [Flags]
    public enum TaskDialogCommonButtons { Ok = 1, Cancel = 2, Yes = 4, No = 8 }

    /// <summary>
    /// Every Show goes to Responder(title, main instruction, buttons): a host sets it to show a message
    /// box, a test to answer. With no Responder the safe answer is given: Cancel if offered, else No,
    /// else Ok, else Yes. A dialog with no buttons named shows Ok (Revit shows Close).
    /// </summary>
    public class TaskDialog
    {
        public TaskDialog(string title)
        {
            Title = title;
            MainInstruction = "";
            CommonButtons = TaskDialogCommonButtons.Ok;
        }

        public static Func<string, string, TaskDialogCommonButtons, TaskDialogResult> Responder { get; set; }

        public string Title { get; private set; }

        public string MainInstruction { get; set; }

        public TaskDialogCommonButtons CommonButtons { get; set; }

        public TaskDialogResult Show() { return Show(Title, MainInstruction, CommonButtons); }

        public static TaskDialogResult Show(string title, string mainInstruction)
        {
            return Show(title, mainInstruction, TaskDialogCommonButtons.Ok);
        }

        public static TaskDialogResult Show(string title, string mainInstruction, TaskDialogCommonButtons buttons)
        {
            if (buttons == 0) buttons = TaskDialogCommonButtons.Ok;
            var responder = Responder;
            if (responder != null) return responder(title, mainInstruction, buttons);
            if ((buttons & TaskDialogCommonButtons.Cancel) != 0) return TaskDialogResult.Cancel;
            if ((buttons & TaskDialogCommonButtons.No) != 0) return TaskDialogResult.No;
            if ((buttons & TaskDialogCommonButtons.Ok) != 0) return TaskDialogResult.Ok;
            return TaskDialogResult.Yes;
        }
    }
}
