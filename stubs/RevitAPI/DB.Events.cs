// Stand-in for Revit 2016's API (RevitAPI.dll): the arguments of the application's events.
using System;
using System.Collections.Generic;

namespace Autodesk.Revit.DB.Events
{
    public class ApplicationInitializedEventArgs : EventArgs
    {
    }

    public class DocumentCreatedEventArgs : EventArgs
    {
        public DocumentCreatedEventArgs(Document document) { Document = document; }

        public Document Document { get; private set; }
    }

    public class DocumentOpenedEventArgs : EventArgs
    {
        public DocumentOpenedEventArgs(Document document) { Document = document; }

        public Document Document { get; private set; }
    }

    public class DocumentClosingEventArgs : EventArgs
    {
        public DocumentClosingEventArgs(Document document) { Document = document; }

        public Document Document { get; private set; }
    }

    /// <summary>
    /// This stub carries only the document and the transaction names, whereas Revit's
    /// DocumentChangedEventArgs also reports added, deleted and modified element ids.
    /// </summary>
    public class DocumentChangedEventArgs : EventArgs
    {
        private readonly Document document;
        private readonly List<string> transactionNames;

        public DocumentChangedEventArgs(Document document, IEnumerable<string> transactionNames)
        {
            this.document = document;
            this.transactionNames = new List<string>(transactionNames ?? new string[0]);
        }

        public Document GetDocument() { return document; }

        public ICollection<string> GetTransactionNames() { return new List<string>(transactionNames); }
    }
}
