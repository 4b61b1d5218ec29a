// Stand-in for Revit 2016's API (RevitAPI.dll): the application objects and their events.
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;

namespace Autodesk.Revit.ApplicationServices
{
    /// <summary>
    /// The running Revit 2016. A host creates one and raises its events with the Raise methods; every
    /// event's sender is this Application. Transaction.Commit raises DocumentChanged by itself.
    /// </summary>
    public class Application
    {
        public string VersionName { get { return "Autodesk Revit 2016"; } }

        public string VersionNumber { get { return "2016"; } }

        public string VersionBuild { get { return "stand-in"; } }

        public event EventHandler<DocumentCreatedEventArgs> DocumentCreated;

        public event EventHandler<DocumentOpenedEventArgs> DocumentOpened;

        public event EventHandler<DocumentClosingEventArgs> DocumentClosing;

        public event EventHandler<DocumentChangedEventArgs> DocumentChanged;

        // Offered to add-ins only through ControlledApplication, as in Revit.
        internal event EventHandler<ApplicationInitializedEventArgs> ApplicationInitialized;

        public void RaiseApplicationInitialized()
        {
            var handler = ApplicationInitialized;
            if (handler != null) handler(this, new ApplicationInitializedEventArgs());
        }

        public void RaiseDocumentCreated(Document document)
        {
            var handler = DocumentCreated;
            if (handler != null) handler(this, new DocumentCreatedEventArgs(document));
        }

        public void RaiseDocumentOpened(Document document)
        {
            var handler = DocumentOpened;
            if (handler != null) handler(this, new DocumentOpenedEventArgs(document));
        }

        public void RaiseDocumentClosing(Document document)
        {
            var handler = DocumentClosing;
            if (handler != null) handler(this, new DocumentClosingEventArgs(document));
        }

        public void RaiseDocumentChanged(Document document, IEnumerable<string> transactionNames)
        {
            var handler = DocumentChanged;
            if (handler != null) handler(this, new DocumentChangedEventArgs(document, transactionNames));
        }
    }

    /// <summary>
    /// The application as an add-in sees it during OnStartup (UIControlledApplication.ControlledApplication).
    /// Its events are those of the Application it wraps.
    /// </summary>
    public class ControlledApplication
    {
        private readonly Application application;

        internal ControlledApplication(Application application) { this.application = application; }

        public event EventHandler<ApplicationInitializedEventArgs> ApplicationInitialized
        {
            add { application.ApplicationInitialized += value; }
            remove { application.ApplicationInitialized -= value; }
        }

        public event EventHandler<DocumentCreatedEventArgs> DocumentCreated
        {
            add { application.DocumentCreated += value; }
            remove { application.DocumentCreated -= value; }
        }

        public event EventHandler<DocumentOpenedEventArgs> DocumentOpened
        {
            add { application.DocumentOpened += value; }
            remove { application.DocumentOpened -= value; }
        }

        public event EventHandler<DocumentClosingEventArgs> DocumentClosing
        {
            add { application.DocumentClosing += value; }
            remove { application.DocumentClosing -= value; }
        }

        public event EventHandler<DocumentChangedEventArgs> DocumentChanged
        {
            add { application.DocumentChanged += value; }
            remove { application.DocumentChanged -= value; }
        }
    }
}
