// Stand-in for Revit 2016's API (RevitAPI.dll): points, vectors, transforms and curves, computed for real.
// Lengths are in feet and angles in radians, as in Revit.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class UV
    {
        public UV(double u, double v)
        {
            U = u;
            V = v;
        }

        public double U { get; private set; }

        public double V { get; private set; }

        public static UV operator *(double value, UV uv) { return new UV(value * uv.U, value * uv.V); }

        public static UV operator *(UV uv, double value) { return value * uv; }

        public override string ToString() { return "(" + U + ", " + V + ")"; }
    }

    public class XYZ
    {
        public XYZ(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public static XYZ BasisX { get { return new XYZ(1, 0, 0); } }

        public static XYZ BasisY { get { return new XYZ(0, 1, 0); } }

        public static XYZ BasisZ { get { return new XYZ(0, 0, 1); } }

        public double X { get; private set; }

        public double Y { get; private set; }

        public double Z { get; private set; }

        public XYZ Add(XYZ source) { return new XYZ(X + source.X, Y + source.Y, Z + source.Z); }

        public XYZ Subtract(XYZ source) { return new XYZ(X - source.X, Y - source.Y, Z - source.Z); }

        public XYZ Divide(double value) { return new XYZ(X / value, Y / value, Z / value); }

        public double GetLength() { return Math.Sqrt(Dot(this)); }

        public double DistanceTo(XYZ source) { return Subtract(source).GetLength(); }

        public XYZ CrossProduct(XYZ source)
        {
            return new XYZ(Y * source.Z - Z * source.Y, Z * source.X - X * source.Z, X * source.Y - Y * source.X);
        }

        /// <summary>The vector scaled to length 1; a zero vector stays zero.</summary>
        public XYZ Normalize()
        {
            double length = GetLength();
            return length == 0 ? new XYZ(0, 0, 0) : Divide(length);
        }

        public bool IsZeroLength() { return GetLength() < 1e-9; }

        /// <summary>True when every coordinate differs by no more than the tolerance.</summary>
        public bool IsAlmostEqualTo(XYZ source, double tolerance)
        {
            return Math.Abs(X - source.X) <= tolerance && Math.Abs(Y - source.Y) <= tolerance && Math.Abs(Z - source.Z) <= tolerance;
        }

        /// <summary>The angle between the two vectors, 0 to pi.</summary>
        public double AngleTo(XYZ source)
        {
            return Math.Atan2(CrossProduct(source).GetLength(), Dot(source));
        }

        /// <summary>
        /// The angle from this vector to right, both projected onto the plane of normal, measured
        /// counterclockwise about normal: 0 to 2 pi.
        /// </summary>
        public double AngleOnPlaneTo(XYZ right, XYZ normal)
        {
            XYZ n = normal.Normalize();
            XYZ a = Subtract(n.Dot(this) * n);
            XYZ b = right.Subtract(n.Dot(right) * n);
            double angle = Math.Atan2(n.Dot(a.CrossProduct(b)), a.Dot(b));
            return angle < 0 ? angle + 2 * Math.PI : angle;
        }

        public static XYZ operator -(XYZ point) { return new XYZ(-point.X, -point.Y, -point.Z); }

        public static XYZ operator -(XYZ left, XYZ right) { return left.Subtract(right); }

        public static XYZ operator *(double value, XYZ point) { return new XYZ(value * point.X, value * point.Y, value * point.Z); }

        public override string ToString() { return "(" + X + ", " + Y + ", " + Z + ")"; }

        internal double Dot(XYZ source) { return X * source.X + Y * source.Y + Z * source.Z; }
    }

    /// <summary>An origin and three basis vectors; points map to origin + x*BasisX + y*BasisY + z*BasisZ.</summary>
    public class Transform
    {
        private readonly XYZ origin;
        private readonly XYZ basisX;
        private readonly XYZ basisY;
        private readonly XYZ basisZ;

        private Transform(XYZ origin, XYZ basisX, XYZ basisY, XYZ basisZ)
        {
            this.origin = origin;
            this.basisX = basisX;
            this.basisY = basisY;
            this.basisZ = basisZ;
        }

        public static Transform Identity
        {
            get { return new Transform(new XYZ(0, 0, 0), XYZ.BasisX, XYZ.BasisY, XYZ.BasisZ); }
        }

        /// <summary>The same transform with each basis vector multiplied by scale; the origin is kept.</summary>
        public Transform ScaleBasis(double scale)
        {
            return new Transform(origin, scale * basisX, scale * basisY, scale * basisZ);
        }

        internal XYZ OfVector(XYZ vector)
        {
            return (vector.X * basisX).Add(vector.Y * basisY).Add(vector.Z * basisZ);
        }

        internal XYZ OfPoint(XYZ point) { return origin.Add(OfVector(point)); }
    }

    public abstract class Curve
    {
        // Tessellation keeps each chord within this distance (feet) of the curve, and each step
        // under MaxTessellationStep radians, so a curve scaled up tessellates more finely.
        internal const double TessellationTolerance = 0.002;
        internal const double MaxTessellationStep = Math.PI / 16;

        /// <summary>Points along the curve, ends included; a new, writable list each call.</summary>
        public abstract IList<XYZ> Tessellate();

        public abstract Curve CreateTransformed(Transform transform);

        // Number of equal parameter steps over sweep for a curve of the given (largest) radius.
        internal static int TessellationSteps(double sweep, double radius)
        {
            double step = MaxTessellationStep;
            if (radius > TessellationTolerance)
                step = Math.Min(step, 2 * Math.Acos(1 - TessellationTolerance / radius));
            return Math.Max(1, Math.Min(100000, (int)Math.Ceiling(Math.Abs(sweep) / step)));
        }
    }

    public class Line : Curve
    {
        private readonly XYZ start;
        private readonly XYZ end;

        private Line(XYZ start, XYZ end)
        {
            this.start = start;
            this.end = end;
        }

        public static Line CreateBound(XYZ endpoint1, XYZ endpoint2) { return new Line(endpoint1, endpoint2); }

        /// <summary>End 0 or end 1.</summary>
        public XYZ GetEndPoint(int index)
        {
            if (index != 0 && index != 1) throw new ArgumentOutOfRangeException("index");
            return index == 0 ? start : end;
        }

        /// <summary>The unit vector from end 0 to end 1.</summary>
        public XYZ Direction { get { return end.Subtract(start).Normalize(); } }

        public double Length { get { return start.DistanceTo(end); } }

        public override IList<XYZ> Tessellate() { return new List<XYZ> { start, end }; }

        public override Curve CreateTransformed(Transform transform)
        {
            return new Line(transform.OfPoint(start), transform.OfPoint(end));
        }
    }

    /// <summary>An ellipse or an arc of one: center + xRadius cos(t) xAxis + yRadius sin(t) yAxis.</summary>
    public class Ellipse : Curve
    {
        private readonly XYZ xAxis;
        private readonly XYZ yAxis;
        private readonly double xRadius;
        private readonly double yRadius;
        private readonly double startParameter;
        private readonly double endParameter;

        internal Ellipse(XYZ center, double xRadius, double yRadius, XYZ xAxis, XYZ yAxis, double startParameter, double endParameter)
        {
            Center = center;
            this.xRadius = xRadius;
            this.yRadius = yRadius;
            this.xAxis = xAxis.Normalize();
            this.yAxis = yAxis.Normalize();
            this.startParameter = startParameter;
            this.endParameter = endParameter;
        }

        public static Ellipse Create(XYZ center, double xRadius, double yRadius, XYZ xAxis, XYZ yAxis, double startParameter, double endParameter)
        {
            return new Ellipse(center, xRadius, yRadius, xAxis, yAxis, startParameter, endParameter);
        }

        public XYZ Center { get; private set; }

        public override IList<XYZ> Tessellate()
        {
            int steps = TessellationSteps(endParameter - startParameter, Math.Max(xRadius, yRadius));
            var points = new List<XYZ>();
            for (int i = 0; i <= steps; i++)
            {
                double t = startParameter + (endParameter - startParameter) * i / steps;
                points.Add(Center.Add((xRadius * Math.Cos(t)) * xAxis).Add((yRadius * Math.Sin(t)) * yAxis));
            }
            return points;
        }

        public override Curve CreateTransformed(Transform transform)
        {
            XYZ x = transform.OfVector(xRadius * xAxis);
            XYZ y = transform.OfVector(yRadius * yAxis);
            return new Ellipse(transform.OfPoint(Center), x.GetLength(), y.GetLength(), x, y, startParameter, endParameter);
        }
    }

    /// <summary>A circular arc from startAngle to endAngle, measured from xAxis towards yAxis.</summary>
    public class Arc : Curve
    {
        private readonly Ellipse shape;

        private Arc(Ellipse shape) { this.shape = shape; }

        public static Arc Create(XYZ center, double radius, double startAngle, double endAngle, XYZ xAxis, XYZ yAxis)
        {
            return new Arc(new Ellipse(center, radius, radius, xAxis, yAxis, startAngle, endAngle));
        }

        public XYZ Center { get { return shape.Center; } }

        public override IList<XYZ> Tessellate() { return shape.Tessellate(); }

        /// <summary>Right for the transforms offered here (identity and uniform scale), which keep an arc circular.</summary>
        public override Curve CreateTransformed(Transform transform)
        {
            return new Arc((Ellipse)shape.CreateTransformed(transform));
        }
    }

    /// <summary>Only tested for with "as"; none can be built here. Tessellates to its points.</summary>
    public class NurbSpline : Curve
    {
        private readonly List<XYZ> points;

        internal NurbSpline(IEnumerable<XYZ> points) { this.points = points.ToList(); }

        public override IList<XYZ> Tessellate() { return points.ToList(); }

        public override Curve CreateTransformed(Transform transform)
        {
            return new NurbSpline(points.Select(transform.OfPoint));
        }
    }
}
