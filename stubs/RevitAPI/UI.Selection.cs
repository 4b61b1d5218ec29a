// Stand-in for Revit 2016's API (RevitAPIUI.dll): the user's selection and picking.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI.Selection
{
    public enum ObjectType { Element }

    /// <summary>The selected elements of one document. Picking goes through the replaceable Picker.</summary>
    public class Selection
    {
        private readonly Document document;

        internal Selection(Document document) { this.document = document; }

        /// <summary>
        /// Host: answers PickObjects(type, prompt) for a document with references to the elements the
        /// user picked, or throws Autodesk.Revit.Exceptions.OperationCanceledException for a cancel.
        /// With no Picker, every pick is cancelled.
        /// </summary>
        public static Func<Document, ObjectType, string, IList<Reference>> Picker { get; set; }

        /// <summary>A new list of the selected ids.</summary>
        public ICollection<ElementId> GetElementIds() { return new List<ElementId>(document.SelectedIds); }

        /// <summary>Selects the given elements; ids of no element in the document (InvalidElementId) are dropped.</summary>
        public void SetElementIds(ICollection<ElementId> elementIds)
        {
            List<ElementId> ids = elementIds.Where(id => document.GetElement(id) != null).Distinct().ToList();
            document.SelectedIds.Clear();
            document.SelectedIds.AddRange(ids);
        }

        public IList<Reference> PickObjects(ObjectType objectType, string statusPrompt)
        {
            var picker = Picker;
            if (picker == null) throw new Autodesk.Revit.Exceptions.OperationCanceledException();
            return picker(document, objectType, statusPrompt);
        }
    }
}
