// Stand-in for Revit 2016's API (RevitAPI.dll): documents, elements, categories, transactions and collectors.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.ApplicationServices;

namespace Autodesk.Revit.DB
{
    public enum BuiltInCategory { OST_Lines }

    public enum ViewType { Undefined, DraftingView }

    /// <summary>An element's id; two ids are equal when their values are.</summary>
    public class ElementId
    {
        public ElementId(int id) { IntegerValue = id; }

        public static ElementId InvalidElementId { get { return new ElementId(-1); } }

        public int IntegerValue { get; private set; }

        public override bool Equals(object obj)
        {
            var other = obj as ElementId;
            return !ReferenceEquals(other, null) && other.IntegerValue == IntegerValue;
        }

        public override int GetHashCode() { return IntegerValue; }

        public override string ToString() { return IntegerValue.ToString(); }

        public static bool operator ==(ElementId a, ElementId b)
        {
            return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b);
        }

        public static bool operator !=(ElementId a, ElementId b) { return !(a == b); }
    }

    /// <summary>
    /// A project. It holds its elements in the order they were added; a host fills a new one with
    /// AddElement. Its categories start with the Lines category (OST_Lines) and no subcategories.
    /// </summary>
    public class Document
    {
        private readonly List<Element> elements = new List<Element>();
        private int nextId = 1;

        public Document(Application application)
        {
            Application = application;
            PathName = "";
            Settings = new Settings();
            SelectedIds = new List<ElementId>();
        }

        public Application Application { get; private set; }

        /// <summary>The file path; "" for a document never saved. A host sets it.</summary>
        public string PathName { get; set; }

        public Settings Settings { get; private set; }

        /// <summary>The first ProjectInfo element added, or null.</summary>
        public ProjectInfo ProjectInformation { get { return elements.OfType<ProjectInfo>().FirstOrDefault(); } }

        /// <summary>The view shown for this document; a host sets it. UIDocument.ActiveView reads it.</summary>
        public View ActiveView { get; set; }

        /// <summary>Host: adds an element, gives it a fresh id and returns that id.</summary>
        public ElementId AddElement(Element element)
        {
            element.Id = new ElementId(nextId++);
            element.Document = this;
            elements.Add(element);
            return element.Id;
        }

        /// <summary>The element with this id, or null.</summary>
        public Element GetElement(ElementId id)
        {
            return elements.FirstOrDefault(e => e.Id == id);
        }

        /// <summary>Removes the element; returns its id, or an empty collection when there is no such element.</summary>
        public ICollection<ElementId> Delete(ElementId elementId)
        {
            var deleted = new List<ElementId>();
            Element element = GetElement(elementId);
            if (element != null)
            {
                elements.Remove(element);
                SelectedIds.Remove(element.Id);
                deleted.Add(element.Id);
            }
            return deleted;
        }

        internal IList<Element> Elements { get { return elements; } }

        // The selection is kept here, so every UIDocument made for this document shares it.
        internal List<ElementId> SelectedIds { get; private set; }
    }

    public class Settings
    {
        internal Settings() { Categories = new Categories(); }

        public Categories Categories { get; private set; }
    }

    public class Categories
    {
        private readonly Category lines = new Category("Lines", null, BuiltInCategory.OST_Lines);

        /// <summary>A plain method, not an indexer: the add-in calls it by this name.</summary>
        public Category get_Item(BuiltInCategory category)
        {
            return category == BuiltInCategory.OST_Lines ? lines : null;
        }

        /// <summary>Adds a subcategory (for OST_Lines: a line style); a name already in use throws.</summary>
        public Category NewSubcategory(Category parentCategory, string name)
        {
            if (parentCategory.SubCategories.Any(c => c.Name == name))
                throw new ArgumentException("A subcategory named \"" + name + "\" already exists.");
            var category = new Category(name, parentCategory, null);
            parentCategory.AddSubCategory(category);
            return category;
        }
    }

    public class Category
    {
        private readonly List<Category> subCategories = new List<Category>();

        internal Category(string name, Category parent, BuiltInCategory? builtInCategory)
        {
            Name = name;
            Parent = parent;
            BuiltIn = builtInCategory;
            LineColor = new Color(0, 0, 0);
        }

        public string Name { get; private set; }

        public Category Parent { get; private set; }

        public IEnumerable<Category> SubCategories { get { return subCategories.AsReadOnly(); } }

        public Color LineColor { get; set; }

        internal BuiltInCategory? BuiltIn { get; private set; }

        internal void AddSubCategory(Category category) { subCategories.Add(category); }

        // True for the built-in category itself and for its subcategories.
        internal bool IsIn(BuiltInCategory category)
        {
            return BuiltIn == category || (Parent != null && Parent.IsIn(category));
        }
    }

    public class Color
    {
        public Color(byte red, byte green, byte blue)
        {
            Red = red;
            Green = green;
            Blue = blue;
        }

        public byte Red { get; private set; }

        public byte Green { get; private set; }

        public byte Blue { get; private set; }
    }

    /// <summary>
    /// A named change. Commit raises the application's DocumentChanged with this transaction's name.
    /// There is no undo: Dispose without Commit keeps the changes already made.
    /// </summary>
    public class Transaction : IDisposable
    {
        private readonly Document document;
        private string name;

        public Transaction(Document document) : this(document, "") { }

        public Transaction(Document document, string name)
        {
            this.document = document;
            this.name = name;
        }

        public string GetName() { return name; }

        public void SetName(string name) { this.name = name; }

        public void Start() { }

        public void Commit()
        {
            if (document != null && document.Application != null)
                document.Application.RaiseDocumentChanged(document, new[] { name });
        }

        public void Dispose() { }
    }

    /// <summary>Only the Execute parameter type; a host passes an empty one.</summary>
    public class ElementSet
    {
    }

    public class Reference
    {
        public Reference(Element element) { ElementId = element.Id; }

        public ElementId ElementId { get; private set; }
    }

    public class Element
    {
        private string name = "";
        private Category category;

        protected Element() { Id = ElementId.InvalidElementId; }

        /// <summary>InvalidElementId until Document.AddElement gives one.</summary>
        public ElementId Id { get; internal set; }

        public Document Document { get; internal set; }

        public virtual string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>Host: set it so that OfCategory finds the element.</summary>
        public virtual Category Category
        {
            get { return category; }
            set { category = value; }
        }
    }

    public class ProjectInfo : Element
    {
        public ProjectInfo() { Number = ""; }

        public string Number { get; set; }
    }

    public class SketchPlane : Element
    {
    }

    public class View : Element
    {
        public ViewType ViewType { get; set; }

        public SketchPlane SketchPlane { get; set; }
    }

    public class Material : Element
    {
        public Material()
        {
            CutPatternId = ElementId.InvalidElementId;
            SurfacePatternId = ElementId.InvalidElementId;
        }

        public ElementId CutPatternId { get; set; }

        public ElementId SurfacePatternId { get; set; }
    }

    public class FilledRegionType : Element
    {
        public FilledRegionType() { FillPatternId = ElementId.InvalidElementId; }

        public ElementId FillPatternId { get; set; }
    }

    /// <summary>A line style: named after, and belonging to, its subcategory of Lines.</summary>
    public class GraphicsStyle : Element
    {
        public GraphicsStyle(Category category)
        {
            GraphicsStyleCategory = category;
            Name = category.Name;
            Category = category;
        }

        public Category GraphicsStyleCategory { get; private set; }
    }

    public abstract class CurveElement : Element
    {
        public Curve GeometryCurve { get; set; }

        /// <summary>The line style; a host gives a GraphicsStyle.</summary>
        public Element LineStyle { get; set; }

        /// <summary>When not set, the category of the line style.</summary>
        public override Category Category
        {
            get { return base.Category ?? (LineStyle == null ? null : LineStyle.Category); }
            set { base.Category = value; }
        }
    }

    public abstract class DetailCurve : CurveElement { }

    public abstract class ModelCurve : CurveElement { }

    public class DetailLine : DetailCurve { }

    public class DetailArc : DetailCurve { }

    public class DetailEllipse : DetailCurve { }

    public class DetailNurbSpline : DetailCurve { }

    public class ModelLine : ModelCurve { }

    public class ModelArc : ModelCurve { }

    public class ModelEllipse : ModelCurve { }

    public class ModelNurbSpline : ModelCurve { }

    public class ModelHermiteSpline : ModelCurve { }

    public abstract class ElementFilter
    {
        internal abstract bool PassesElement(Element element);
    }

    /// <summary>Passes elements of the given class or of a class derived from it.</summary>
    public class ElementClassFilter : ElementFilter
    {
        private readonly Type type;

        public ElementClassFilter(Type type) { this.type = type; }

        internal override bool PassesElement(Element element) { return type.IsInstanceOfType(element); }
    }

    /// <summary>
    /// The document's elements (or the given ones) as they were when the collector was made, in the
    /// order they were added, narrowed by each filter applied.
    /// </summary>
    public class FilteredElementCollector : IEnumerable<Element>
    {
        private IEnumerable<Element> elements;

        public FilteredElementCollector(Document document)
        {
            elements = document.Elements.ToList();
        }

        public FilteredElementCollector(Document document, ICollection<ElementId> elementIds)
        {
            elements = document.Elements.Where(e => elementIds.Contains(e.Id)).ToList();
        }

        public FilteredElementCollector OfClass(Type type)
        {
            return WherePasses(new ElementClassFilter(type));
        }

        public FilteredElementCollector OfCategory(BuiltInCategory category)
        {
            elements = elements.Where(e => e.Category != null && e.Category.IsIn(category)).ToList();
            return this;
        }

        public FilteredElementCollector WherePasses(ElementFilter filter)
        {
            elements = elements.Where(filter.PassesElement).ToList();
            return this;
        }

        public IList<Element> ToElements() { return elements.ToList(); }

        public IEnumerator<Element> GetEnumerator() { return elements.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
