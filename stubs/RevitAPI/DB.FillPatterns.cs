// Stand-in for Revit 2016's API (RevitAPI.dll): fill patterns, their grids and the elements that store them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public enum FillPatternTarget { Drafting, Model }

    public enum FillPatternHostOrientation { AsText, ToView, ToHost }

    /// <summary>One family of parallel lines: angle, origin, offset between lines, shift along them, and dashes.</summary>
    public class FillGrid
    {
        private List<double> segments = new List<double>();

        public FillGrid() { Origin = new UV(0, 0); }

        public FillGrid(double angle, double offset) : this()
        {
            Angle = angle;
            Offset = offset;
        }

        internal FillGrid(FillGrid source)
        {
            Angle = source.Angle;
            Origin = source.Origin;
            Offset = source.Offset;
            Shift = source.Shift;
            segments = new List<double>(source.segments);
        }

        public double Angle { get; set; }

        public UV Origin { get; set; }

        public double Offset { get; set; }

        public double Shift { get; set; }

        /// <summary>A new, writable copy of the dash and space lengths; none for a continuous line.</summary>
        public IList<double> GetSegments() { return new List<double>(segments); }

        /// <summary>Keeps a copy of the given lengths.</summary>
        public void SetSegments(IList<double> segments) { this.segments = new List<double>(segments); }
    }

    /// <summary>
    /// A named set of grids. A pattern with no grids is the solid fill. GetFillGrid(i) and the items of
    /// GetFillGrids() are this pattern's own grids, so changing one changes the pattern; the list itself
    /// is new each call, and SetFillGrids keeps copies of the grids it is given.
    /// </summary>
    public class FillPattern
    {
        private List<FillGrid> grids = new List<FillGrid>();

        public FillPattern()
        {
            Name = "";
            Target = FillPatternTarget.Drafting;
            HostOrientation = FillPatternHostOrientation.ToView;
        }

        /// <summary>A deep copy.</summary>
        public FillPattern(FillPattern source)
        {
            Name = source.Name;
            Target = source.Target;
            HostOrientation = source.HostOrientation;
            SetFillGrids(source.grids);
        }

        public FillPattern(string name, FillPatternTarget target, FillPatternHostOrientation hostOrientation)
        {
            Name = name;
            Target = target;
            HostOrientation = hostOrientation;
        }

        /// <summary>Parallel lines at angle, spacing apart.</summary>
        public FillPattern(string name, FillPatternTarget target, FillPatternHostOrientation hostOrientation, double angle, double spacing)
            : this(name, target, hostOrientation)
        {
            grids.Add(new FillGrid(angle, spacing));
        }

        /// <summary>A crosshatch: lines at angle, spacing1 apart, and lines at angle + 90 degrees, spacing2 apart.</summary>
        public FillPattern(string name, FillPatternTarget target, FillPatternHostOrientation hostOrientation, double angle, double spacing1, double spacing2)
            : this(name, target, hostOrientation)
        {
            grids.Add(new FillGrid(angle, spacing1));
            grids.Add(new FillGrid(angle + Math.PI / 2, spacing2));
        }

        public string Name { get; set; }

        public FillPatternTarget Target { get; set; }

        public FillPatternHostOrientation HostOrientation { get; set; }

        public int GridCount { get { return grids.Count; } }

        public bool IsSolidFill { get { return grids.Count == 0; } }

        public IList<FillGrid> GetFillGrids() { return new List<FillGrid>(grids); }

        public FillGrid GetFillGrid(int gridIndex) { return grids[gridIndex]; }

        public void SetFillGrids(IList<FillGrid> fillGrids)
        {
            grids = fillGrids.Select(g => new FillGrid(g)).ToList();
        }
    }

    /// <summary>A fill pattern stored in a document, named by its pattern. It keeps its own copy of the pattern.</summary>
    public class FillPatternElement : Element
    {
        private FillPattern pattern;

        private FillPatternElement(FillPattern pattern) { this.pattern = new FillPattern(pattern); }

        /// <summary>Adds a new element holding a copy of the pattern to the document.</summary>
        public static FillPatternElement Create(Document document, FillPattern fillPattern)
        {
            var element = new FillPatternElement(fillPattern);
            document.AddElement(element);
            return element;
        }

        /// <summary>The element whose pattern has this target and exactly this name, or null.</summary>
        public static FillPatternElement GetFillPatternElementByName(Document document, FillPatternTarget target, string name)
        {
            return document.Elements.OfType<FillPatternElement>()
                .FirstOrDefault(e => e.pattern.Target == target && e.pattern.Name == name);
        }

        public override string Name
        {
            get { return pattern.Name; }
            set { pattern.Name = value; }
        }

        /// <summary>A copy of the stored pattern.</summary>
        public FillPattern GetFillPattern() { return new FillPattern(pattern); }

        /// <summary>Stores a copy of the pattern.</summary>
        public void SetFillPattern(FillPattern fillPattern) { pattern = new FillPattern(fillPattern); }
    }
}
