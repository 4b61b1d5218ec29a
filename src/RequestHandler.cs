/*
 * Runs fill-pattern requests from the add-in's dialogs on Revit's main thread and holds the static
 * helpers that draw, export and build fill patterns. Execute takes one request id, dispatches it
 * to save, delete, purge, rename, export or a dialog, then rebuilds the pattern table and grid and
 * wakes the form even if a step throws. Swatch calls GetExtents to turn each fill grid into
 * DashRec records and sets the static view state (sx, O, o and the extents rectangle) that
 * ClipLine and PointD.ToScreen read, so these helpers are only meaningful after a Swatch call.
 * Template export reads selected line elements in a sizing pass and then a writing pass, sharing
 * Origin, RVec, BVec and XL through static fields. Pattern-file export relies on WriteHeader or
 * WriteTemplateHeader running first, because they set the XL unit factor that every written number
 * uses.
 */
#undef DEBUG
// The following line enables debugging code
#define DEBUG

using System;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.ComponentModel;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB.Structure;

using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Linq;

using Color = System.Drawing.Color;
using Point = System.Drawing.Point;
using Rectangle = System.Drawing.Rectangle;
using View = Autodesk.Revit.DB.View;

namespace SOLLELIX
{

  /// <summary>
  /// Implements the Revit add-in interface IExternalEventHandler, 
  /// and runs under Revit's main thread.
  /// Upon each request from the add-in user interface, it checks
  /// the request type and executes the request accordingly.
  /// </summary>
  class RequestHandler : IExternalEventHandler
  {
    /// <summary>
    /// The single request slot shared with the dialogs; they set it and Execute reads it through
    /// Request.Take.
    /// </summary>
    private Request m_request = new Request();

    /// <summary>
    /// A public property to access the current request 
    /// value from other classes.
    /// </summary>
    internal Request Request
    {
      get { return m_request; }
    }

    /// <summary>
    /// World units (feet) per bitmap pixel, chosen by Swatch so the whole visible rectangle fits;
    /// ToScreen divides by it and ToWorld multiplies by it, so it must be set before either is
    /// used.
    /// </summary>
    private static double sx = 0;
    private static double zoom = 0;
    /// <summary>
    /// World point that maps to the bitmap centre o; Swatch sets both, and ToScreen and ToWorld
    /// translate around them.
    /// </summary>
    private static PointD O;
    private static Point o;
    /// <summary>
    /// Shared rectangle: GetExtents fills it with the pattern's bounds, Swatch then replaces it
    /// with the world rectangle the bitmap covers, and ClipLine clips every drawn line to it.
    /// </summary>
    internal static double xMax = 0;
    internal static double yMax = 0;
    internal static double xMin = 0;
    internal static double yMin = 0;
    /// <summary>
    /// One record per continuous line family, dash or dot of every grid of the last pattern passed
    /// to GetExtents; each GetExtents call clears and refills it.
    /// </summary>
    static internal List<DashRec> DashList = new List<DashRec>();
    /// <summary>
    /// The record currently being drawn by Swatch; GetExtents declares locals of the same name, so
    /// it never writes this field.
    /// </summary>
    static internal DashRec DR;


    /// <summary>
    /// Running row number within one RefreshPatternTable call; it becomes PatOrder and the
    /// PatSwatch key, and is reset to zero at the start of each refresh.
    /// </summary>
    static internal int nPats;
    /// <summary>
    /// Number of listed patterns whose grid count exceeds App.MaxSwatchGrids, shown on the
    /// swatch-limit label.
    /// </summary>
    static internal int nBigPats;
    /// <summary>
    /// Patterns already listed in the current refresh, so AddPatternToTable can skip a pattern
    /// matched by more than one mask term.
    /// </summary>
    static internal List<FillPattern> fillPatterns;
    static internal DataTable dtbPattern;
    /// <summary>
    /// Cached collections read by PatternUsage; they are refilled only when PatternUsage is called
    /// with qScan true, otherwise the last scan is reused.
    /// </summary>
    static internal List<FilledRegionType> filledRegionTypes;
    static internal List<Material> Materials;

    /// <summary>
    /// While true, the next MaxMin call seeds MaxV and MinV from its point instead of widening
    /// them; WriteTemplateHeader sets it before each template is sized.
    /// </summary>
    static internal bool MaxFirst;
    static internal PointD MaxV = new PointD();
    static internal PointD MinV = new PointD();

    /// <summary>
    /// Feet-to-output-unit factor: 12 for inches or 304.8 for millimetres. Every coordinate and
    /// length written to a pattern or template line is multiplied by it.
    /// </summary>
    static internal double XL;

    /// <summary>
    /// The last tessellation made by SizeTemplateLine or CreateTemplateLine.
    /// </summary>
    static internal IList<XYZ> tess;

    /// <summary>
    /// True once an arrangement-style arc has supplied Origin; WriteTemplatePattern then keeps that
    /// origin instead of computing one.
    /// </summary>
    static internal bool bOrigin;

    /// <summary>
    /// ArcSeen is set by both WriteTemplateArc overloads; ManSeen is set by SizeTemplateGrid and
    /// decides whether a MAN record is written.
    /// </summary>
    static internal bool ArcSeen;
    static internal bool ManSeen;

    /// <summary>
    /// Arrangement-style lines collected in the sizing pass; GetTemplateLines clears it before each
    /// template so lines from an earlier run are not reused.
    /// </summary>
    static internal List<Line> Arrangements = new List<Line>();

    /// <summary>
    /// Arrangement lines whose length-scaled direction differs from every earlier one, opposite
    /// directions counting as equal; the first two set the repeat vectors.
    /// </summary>
    static internal List<Line> Meshes = new List<Line>();

    /// <summary>
    /// Template origin; WritePoint subtracts it from every written point, so all records are
    /// relative to it.
    /// </summary>
    static internal XYZ Origin;

    /// <summary>
    /// Length-scaled directions of the first two Meshes lines, kept for the convergence test at the
    /// end of WriteTemplatePattern.
    /// </summary>
    static internal XYZ AV1;
    static internal XYZ AV0;
    /// <summary>
    /// First repeat vector of the template tile; every record written ends with it and BVec, both
    /// scaled by XL.
    /// </summary>
    static internal XYZ RVec;

    /// <summary>
    /// Second repeat vector; in the default tiling it points down by the selection's height.
    /// </summary>
    static internal XYZ BVec;

    /// <summary>
    /// Name and target text chosen by GetFPName and written into the template header.
    /// </summary>
    static internal string FillName;
    static internal string FillType;

    internal static double FPI()
    {
      return Math.PI;
    }

    internal static double FAbs (double v)
    {
      return Math.Abs(v);
    }

    internal static double FPow(double v, double e)
    {
      return Math.Pow(v, e);
    }

    /// <summary>
    /// Rounds down, so for values below 1 it gives a negative power: Log10(0.5) = -0.3 becomes -1.
    /// </summary>
    internal static int IExp(double v)
    {
      return (int)Math.Floor(Math.Log10(v));
    }

    internal static int INInt(double v)
    {
      // Math.Round with no mode rounds halves to the even neighbour, so 2.5 gives 2 and 3.5 gives
      // 4.
      return (int)(Math.Round(v));
    }
    internal static double FDegRad(double deg)
    {
      return deg * Math.PI / 180;
    }
    internal static double FRadDeg(double rad)
    {
      return rad * 180 / Math.PI;
    }

    internal static double FCos(double a)
    {
      // Snapping results below 1E-8 to zero makes right-angle cases exact: Math.Cos(PI/2) is about
      // 6E-17, which would otherwise print and compare as a tiny nonzero value.
      double v = Math.Cos(a);
      if (FAbs(v) < 1E-8)
        v = 0;
      return v;
    }
    internal static double FSin(double a)
    {
      // Same snapping as FCos, so sin(PI) gives exactly 0.
      double v = Math.Sin(a);
      if (FAbs(v) < 1E-8)
        v = 0;
      return v;
    }
    internal static double FAtan2(double y, double x)
    {
      return Math.Atan2(y, x);
    }
    internal static double FMax(double y, double x)
    {
      return Math.Max(y,x);
    }
    internal static double FMin(double y, double x)
    {
      return Math.Min(y,x);
    }
    internal static double FFloor(double x)
    {
      return Math.Floor(x);
    }
    internal static double FCeiling(double x)
    {
      return Math.Ceiling(x);
    }
    internal static double Hypotenuse(double x, double y)
    {
      return Math.Sqrt(x * x + y * y);
    }

    /// <summary>
    /// Converts every fill grid of FP into DashRec records and grows the static extents over grid
    /// origins, offset points and dash starts, in the pattern's own U-V space. It must run before
    /// Swatch scales the extents, and it leaves the extents at zero when the pattern has no grids.
    /// </summary>
    internal static void GetExtents (FillPattern FP)
    {
      try
      {
        // Clearing the list and zeroing the extents first keeps records and bounds from a
        // previously drawn pattern out of this one.
        DashList.Clear();
        double angle;
        double originU;
        double originV;
        double shift;
        double offset;
        double cosA;
        double sinA;
        // The first grid seeds the extents from its origin; later grids only widen them.
        bool first = true;
        string name = FP.Name;
        xMax = 0;
        xMin = 0;
        yMax = 0;
        yMin = 0;
        PointD cP = new PointD();
        if (FP.GetFillGrids().Count > 0)
        {
          foreach (FillGrid FG in FP.GetFillGrids())
          {
            angle = FG.Angle;
            cosA = FCos(angle);
            sinA = FSin(angle);
            originU = FG.Origin.U;
            originV = FG.Origin.V;
            shift = FG.Shift;
            offset = FG.Offset;
            if (first)
            {
              xMax = originU;
              xMin = originU;
              yMax = originV;
              yMin = originV;
              first = false;
            }
            else
            {
              xMax = FMax(xMax, originU);
              xMin = FMin(xMin, originU);
              yMax = FMax(yMax, originV);
              yMin = FMin(yMin, originV);
            }
            // lower zero offset offset on line for arbitrary angle
            xMax = FMax(xMax, originU - offset * sinA);
            xMin = FMin(xMin, originU - offset * sinA);
            yMax = FMax(yMax, originV - offset * cosA);
            yMin = FMin(yMin, originV - offset * cosA);
            // upper zero offset offset on line for arbitrary angle
            xMax = FMax(xMax, originU + offset * sinA);
            xMin = FMin(xMin, originU + offset * sinA);
            yMax = FMax(yMax, originV + offset * cosA);
            yMin = FMin(yMin, originV + offset * cosA);
            // A grid with no segments is a family of continuous parallel lines and gets one
            // record.
            int nSegments = FG.GetSegments().Count;
            if (nSegments == 0)
            {
              DashRec DR = new DashRec();
              DR.A = angle;
              DR.X0 = originU;
              DR.Y0 = originV;
              // L of -1 marks the record as continuous for Swatch. D of 1 makes B a unit vector
              // along the line, and R, being (0, offset) rotated, is the step to the next parallel
              // line: with angle 90 degrees and offset 0.25, B is (0, 1) and R is (-0.25, 0).
              DR.L = -1;
              DR.dx = 0;
              DR.dy = offset;
              DR.D = 1;
              DR.Sin = sinA;
              DR.Cos = cosA;
              DR.B = new PointD(DR.D, 0).RotateAt(angle,cP);
              DR.R = new PointD(DR.dx, DR.dy).RotateAt(angle,cP);
              DashList.Add(DR);
            }
            else
            {
              IList<double> segs = FG.GetSegments();
              // The repeat length is the sum of absolute segment lengths: segments [0.5, 0.25]
              // give 0.75, which every record of this grid keeps as D.
              double totalLength = 0;
              for (int iSegment = 0; iSegment < nSegments; iSegment++)
              {
                double segLength = segs[iSegment];
                if (segLength >= 0)
                  totalLength = totalLength + segLength;
                else
                  totalLength = totalLength - segLength;
              }
              // SGN alternates so even-index entries are taken as dashes and odd-index entries as
              // spaces: [0.5, 0.25] gives a dash of +0.5 and a space of -0.25.
              int SGN = 1;
              for (int iSegment = 0; iSegment < nSegments; iSegment++)
              {
                DashRec DR = new DashRec();

                double segLength = SGN * segs[iSegment];
                SGN = -SGN;
                if (segLength > 0)
                { // line dash
                  DR.A = angle;
                  DR.X0 = originU;
                  DR.Y0 = originV;
                  DR.dx = shift;
                  DR.dy = offset;
                  DR.L = segLength;
                  DR.D = totalLength;
                  DR.Sin = sinA;
                  DR.Cos = cosA;
                  DR.B = new PointD(DR.D, 0).RotateAt(angle,cP);
                  // For dashed grids R includes the shift, so each next line starts shift along
                  // and offset across the previous one.
                  DR.R = new PointD(DR.dx, DR.dy).RotateAt(angle,cP);
                  DashList.Add(DR);
                }
                else if (segLength == 0)
                { // point 
                  // Two zero-length entries in a row produce only one dot record: the second is
                  // skipped by the extra increment, and SGN flips only once for the pair.
                  if (iSegment < nSegments - 1 && segs[iSegment+1] == 0)
                  { 
                    iSegment ++;
                  }
                  else
                  {
                    DR.A = angle;
                    DR.X0 = originU;
                    DR.Y0 = originV;
                    DR.dx = shift;
                    DR.dy = offset;

                    DR.L = segLength;
                    DR.D = totalLength;
                    DR.Sin = sinA;
                    DR.Cos = cosA;
                    DR.B = new PointD(DR.D, 0).RotateAt(angle,cP);
                    DR.R = new PointD(DR.dx, DR.dy).RotateAt(angle,cP);
                    DashList.Add(DR);
                  }
                }
                else
                {
                  // A space yields no record, but is made positive so the start point below
                  // advances past it.
                  segLength = -segLength;
                }
                // Each segment moves the start of the next one along the grid angle, so every
                // record carries its own X0 and Y0. With angle 0 and [0.5, 0.25], the dash starts
                // at the origin, the space starts 0.5 further on, and the last segment causes no
                // advance.
                if (iSegment < nSegments - 1)
                {
                  originU = originU + segLength * cosA;
                  originV = originV + segLength * sinA;
                  xMax = FMax(xMax, originU);
                  xMin = FMin(xMin, originU);
                  yMax = FMax(yMax, originV);
                  yMin = FMin(yMin, originV);
                }
              }
            }
          }
        }
      }
      catch
      {
        // Any exception ends the scan quietly, leaving DashList and the extents with whatever was
        // added before it.
        return;
      }
    }

    internal static void DrawDotW (Graphics g, PointD P, Color col, int k)
    {
      // Converts with the view state of the last Swatch call.
      DrawDotS(g, P.ToScreen(), col, k);
    }

    internal static void DrawDotS(Graphics g, Point P, Color col, int k)
    {
      Pen p = new Pen(col);
      // k / 2 is integer division, so an odd k places the circle half a pixel off centre.
      g.DrawEllipse(p, P.X-k/2,P.Y-k/2, k, k);
      p.Dispose();
    }

    /// <summary>
    /// Quick placeholder swatch that only shows the grid count in parentheses; the caller owns and
    /// must dispose the bitmap.
    /// </summary>
    static internal Bitmap Swatch (FillPattern FP, int width, int height, Color backColor, Color foreColor)
    {
      Bitmap bmp = new Bitmap(width, height);
      Graphics gr = Graphics.FromImage(bmp);
      gr.Clear(backColor);
      Font ft = new Font("Arial", 10);
      SolidBrush b = new SolidBrush(foreColor);
      gr.DrawString("(" + FP.GridCount + ")", ft, b, 20, 30);
      gr.Dispose(); ft.Dispose(); b.Dispose();
      return bmp;
    }

    static internal Bitmap Swatch(FillPattern FP, int width, int height, double Zoom, int maxDrawn, bool doGrid, bool doMetric, Color backColor, ref string caption, bool monitor)
    {
      // Both overloads forward to the full Swatch: this one passes CurLine -1 so no line is
      // highlighted, and the next one discards the caption.
      return Swatch(FP, width, height, Zoom, maxDrawn, doGrid, doMetric, backColor, ref caption, monitor, -1);
    }
    static internal Bitmap Swatch(FillPattern FP, int width, int height, double Zoom, int maxDrawn, bool doGrid, bool doMetric, Color backColor, bool monitor, int CurLine)
    {
      string caption = "";
      return Swatch(FP, width, height, Zoom, maxDrawn, doGrid, doMetric, backColor, ref caption, monitor, CurLine);
    }

    /// <summary>
    /// Draws FP into a new bitmap: it sizes the view from the pattern extents, draws every line
    /// family in both directions clipped to the view, optionally highlights base lines and overlays
    /// a measuring grid, and returns a caption through ref. The static view state it leaves behind
    /// is what later ToScreen, ToWorld and ClipLine calls use.
    /// </summary>
    static internal Bitmap Swatch(FillPattern FP, int width, int height, double Zoom, int maxDrawn, bool doGrid, bool doMetric, Color backColor, ref string caption, bool monitor, int CurLine)
    {
      double dx;
      double dy;
      int i;
      int imax;
      double phase = 0;
      HatchWaitForm frmLoad;
      Bitmap bmp = new Bitmap(width, height);
      try
      {
        zoom = Zoom;
        // GetExtents must come first: it fills DashList and the extents that the scaling below
        // reads.
        GetExtents(FP);
        Graphics g = Graphics.FromImage(bmp);
        Rectangle R = new Rectangle(0, 0, width, height);
        imax = FP.GetFillGrids().Count;
        // A negative maxDrawn asks for a blank bitmap in the background colour.
        if (maxDrawn < 0)
        {
          g.Clear(backColor);
          g.Dispose();
          return bmp;
        }
        // A pattern with no grids is drawn as a black swatch labelled SOLID.
        if (imax == 0)
        {
          g.Clear(Color.Black);
          Font ft1 = new Font("Arial", 10);
          SolidBrush b1 = new SolidBrush(Color.Yellow);
          g.DrawString("SOLID", ft1, b1, 20, 30);
          g.Dispose();
          return bmp;
        }
        // Too many grids gives a yellow placeholder unless doGrid is set, which always draws the
        // full pattern.
        if (imax > maxDrawn && !doGrid)
        {
          g.Clear(Color.Yellow);
          Font ft2 = new Font("Arial", 10);
          SolidBrush b2 = new SolidBrush(Color.Black);
          g.DrawString(">" + maxDrawn.ToString() + Environment.NewLine + "grids", ft2, b2, 30, 20);
          g.Dispose();
          return bmp;
        }
        g.Clear(backColor);
        Color dotCol;
        // Lines are dark on a white background and white on any other background; grid mode uses
        // dim grey so the overlay stands out.
        if (backColor == Color.White)
        {
          if (doGrid)
            dotCol = Color.DimGray;
          else
            dotCol = Color.Black;
        }
        else
          dotCol = Color.White;
        Pen myPen = new Pen(dotCol);
        // If there is a fill, adopt a reasonable region.
        O = new PointD(0.5 * (xMax + xMin), 0.5 * (yMax + yMin));
        // The extents are scaled by Zoom about their centre, so a Zoom of 2 shows twice the
        // pattern's own span in each direction.
        dx = (xMax - xMin) * Zoom;
        dy = (yMax - yMin) * Zoom;
        xMax = O.X + dx / 2;
        xMin = O.X - dx / 2;
        yMax = O.Y + dy / 2;
        yMin = O.Y - dy / 2;
        //
        // Iterate towards a good fit, but its always OK.
        // 
        sx = FMax(dx / width, dy / height);
        // Recentring is needed because the extents were just replaced by the zoomed ones.
        O = new PointD(0.5 * (xMax + xMin), 0.5 * (yMax + yMin));
        // Bitmap centre in pixels; integer division drops the half pixel of odd sizes.
        o = new Point (width / 2, height / 2);
        PointD A;
        // Mapping the bitmap corners back to world space widens the looser dimension to the
        // bitmap's aspect. Example: extents 1 by 0.5 with Zoom 2 in a 100 by 75 bitmap gives sx
        // 0.02, x from -1 to 1 and y from -0.76 to 0.74.
        A = new PointD().ToWorld(width, 0);
        xMax = A.X;
        yMax = A.Y;
        A = new PointD().ToWorld(0, height);
        xMin = A.X;
        yMin = A.Y;
        dx = xMax - xMin;
        dy = yMax - yMin;
        // sx, O and o are recomputed from the widened rectangle; these are the values used for all
        // drawing below.
        sx = FMax(dx / width, dy / height);
        O = new PointD(0.5 * (xMax + xMin), 0.5 * (yMax + yMin));
        o = new Point(width / 2, height / 2);
        //
        double d = Hypotenuse(dx, dy);
        //
        frmLoad = new HatchWaitForm();
        // The progress form is created every time but shown only when monitor is true.
        frmLoad.pbLoading.Value = 0;
        frmLoad.txtPatName.Text = FP.Name;
        if (monitor)
          frmLoad.Show();
        DR = new DashRec();
        for (i = 0; i < DashList.Count; i++)
        {
          if (monitor)
            frmLoad.pbLoading.Value = i * 100 / DashList.Count;
          DR = DashList[i];
          myPen.Color = dotCol;
          myPen.Width = 0;          
          double R1 = DR.D * 2;     // R1 is the S-E span, twice the pattern length
          double keyD = DR.D / R1;  // one pattern repeat as a fraction of S-E
          // S lies D ahead of A along the line and E lies D behind it, so A sits at parameter 0.5
          // on S to E, and the parameter grows against the grid's direction.
          A = new PointD(DR.X0, DR.Y0);
          PointD S = A + DR.B;
          PointD E = A - DR.B;
          PointD SClip, EClip;
          double p0, p1;
          // ClipLine treats S to E as an infinite line, so each family line is clipped to the view
          // whatever D is. The walk adds R until a line misses the view rectangle, which ends that
          // direction.
          while (ClipLine(S, E, out SClip, out EClip, out p0, out p1))
          {
            if (DR.L < 0)
            { // continuous line
              g.DrawLine(myPen, SClip.ToScreen(), EClip.ToScreen());
            }
            else
            { // dash and space
              // The clip parameters are snapped outward to the repeat grid anchored at 0.5 with
              // step keyD, one repeat D in world units. Example: p0 of -1.3 and p1 of 2.2 give t0
              // of -1.5 and t1 of 2.5, so nine dashes are drawn; phase is 0, so no shift is added.
              double t0 = 0.5 + FFloor((p0 - 0.5) / keyD) * keyD - phase * keyD;
              double t1 = 0.5 + FCeiling((p1 - 0.5) / keyD) * keyD + phase * keyD;
              for (double t = t0; t <= t1; t += keyD)
              {
                // Each dash starts at parameter t and runs L forward along the grid angle; a dot
                // record with L of 0 draws a zero-length line.
                PointD BEG = new PointD(t, S, E);
                PointD END = BEG.Polar(DR.L, DR.A);
                g.DrawLine(myPen, BEG.ToScreen(), END.ToScreen());
              }
            }
            // Steps to the next parallel line of the family.
            A = A + DR.R;
            S = A + DR.B;
            E = A - DR.B;
          }
          // reverse chain
          A = new PointD(DR.X0, DR.Y0);
          // The reverse walk starts one step back so the line through the record's own start is
          // not drawn twice.
          A = A - DR.R;
          S = A + DR.B;
          E = A - DR.B;
          while (ClipLine(S, E, out SClip, out EClip, out p0, out p1))
          {
            if (DR.L < 0)
            { // continuous line
              g.DrawLine(myPen, SClip.ToScreen(), EClip.ToScreen());
            }
            else
            { // dash and space
              double t0 = 0.5 + FFloor((p0 - 0.5) / keyD) * keyD - phase * keyD;
              double t1 = 0.5 + FCeiling((p1 - 0.5) / keyD) * keyD + phase * keyD;
              for (double t = t0; t <= t1; t += keyD)
              {
                PointD BEG = new PointD(t, S, E);
                PointD END = BEG.Polar(DR.L, DR.A);
                g.DrawLine(myPen, BEG.ToScreen(), END.ToScreen());
              }
            }
            A = A - DR.R;
            S = A + DR.B;
            E = A - DR.B;
          }
          // Highlighting needs grid mode or a selected line index; on a white background the
          // selected record is green and the rest red, otherwise all are yellow.
          if (doGrid || CurLine >= 0)
          { // draw the first (and only first) or currently looked at line in the same angle and location to request dash with bolder red or green line.
            A = new PointD(DR.X0, DR.Y0);
            S = A + DR.B;
            E = A - DR.B;
            if (ClipLine(S, E, out SClip, out EClip, out p0, out p1))
            { 
              if (backColor == Color.White)
              {
                if (i == CurLine)
                  myPen.Color = Color.Green;
                else 
                  myPen.Color = Color.Red;
              }
              else
                myPen.Color = Color.Yellow;
              // Width 3 makes the highlight cover the width-0 (one-pixel) pattern line drawn under
              // it.
              myPen.Width = 3;
              if (DR.L < 0)
              { // continuous line
                g.DrawLine(myPen, SClip.ToScreen(), EClip.ToScreen());
              }
              else
              { // dash and space
                // For dashed records only the dash at the record's start is highlighted.
                PointD BEG = new PointD(A.X, A.Y);
                PointD END = BEG.Polar(DR.L, DR.A);
                g.DrawLine(myPen, BEG.ToScreen(), END.ToScreen());
              }
            }
          }
        }
        double X;
        double w;
        int k;
        double m;
        double mex;
        string FPT;
        // Display units per foot: 12 inches, or 304.8 millimetres when doMetric is set.
        X = 12;
        if (doMetric)
          X = X * 25.4;
        // The grid spacing is the power of ten just below the view width in display units,
        // converted back to feet. Example: a width of 1.5 ft in inches is 18, IExp gives 1, so m
        // is 10/12 ft and mex is 10.
        k = IExp(dx * X);
        m = FPow(10, k) / X;      // rule of thumb match that on the swatch
        mex = m * X;

        // The caption carries name, target and grid count, plus the grid spacing in grid mode.
        FPT = FP.Name + " [" + FP.Target.ToString() + "] [" + FP.GridCount  + "]";
        if (doGrid)
        {
          FPT = FPT + " Grid @" + mex.ToString ("g5");
          if (doMetric)
            FPT = FPT + "mm";
          else
            FPT = FPT + "in";
        }
        // The caption reaches the caller only through the ref parameter; the overload without one
        // discards it.
        caption = FPT;

        if (doGrid)
        {
          myPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
          myPen.Color = Color.Blue;
          myPen.Width = 0;

          // Draw origin
          DrawDotW(g, new PointD(0, 0), Color.Blue, 36);

          // Draw V Axis
          A = new PointD(0, yMin);
          PointD B = new PointD(0, yMax);
          g.DrawLine(myPen, A.ToScreen(), B.ToScreen());
          // Draw H Axis
          A = new PointD(xMin, 0);
          B = new PointD(xMax, 0);
          g.DrawLine(myPen, A.ToScreen(), B.ToScreen());

          myPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
          myPen.Color = Color.Blue;

          // Dotted grid lines are drawn at multiples of m out from each axis; the loops start at
          // plus and minus m, so the axes are not drawn over.
          for (w = m; w < xMax; w += m)
          {
            g.DrawLine(myPen, new PointD(w, yMin).ToScreen(), new PointD(w, yMax).ToScreen());
          }
          for (w = -m; w > xMin; w -= m)
          {
            g.DrawLine(myPen, new PointD(w, yMin).ToScreen(), new PointD(w, yMax).ToScreen());
          }
          for (w = m; w < yMax; w += m)
          {
            g.DrawLine(myPen, new PointD(xMin, w).ToScreen(), new PointD(xMax, w).ToScreen());
          }
          for (w = -m; w > yMin; w -= m)
          {
            g.DrawLine(myPen, new PointD(xMin, w).ToScreen(), new PointD(xMax, w).ToScreen());
          }
          myPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
        }
        // The pen and graphics are released before the progress form is closed.
        myPen.Dispose();
        g.Dispose();
        if (monitor)
          frmLoad.Close();
      }
      catch
      {
        // A drawing failure returns the bitmap as far as it was drawn.
        return bmp;
      }
      return bmp;
    }

    /// <summary>
    /// Clips the line through P and Q, taken as infinite, to the static xMin..yMax rectangle. p0
    /// and p1 are parameters along P-&gt;Q, where 0 is P and 1 is Q. Returns true only when at least
    /// two edge crossings are found.
    /// </summary>
    internal static bool ClipLine(PointD P, PointD Q, out PointD PC, out PointD QC, out double p0, out double p1)
    {
      // With fewer than two crossings the outputs stay at p0 of 0, p1 of 1 and two zero points.
      p0 = 0; p1 = 1;
      PC = new PointD();
      QC = new PointD();
      double t;
      double param;
      bool inBounds = false;
      double[] P_List = new double[4];
      int addInt = 0;
      double Pi = 0;
      double Pj = 0;
      double Pk = 0;
      double Pl = 0;

      double uDiff = Q.X - P.X;
      double vDiff = Q.Y - P.Y;

      // Vertical edges are tested only when the line has a real x component, and horizontal edges
      // only when it has a real y component, which avoids dividing by nearly zero.
      if (FAbs(uDiff) > 1E-7)
      {
        // Example: P (0,0), Q (1,0) and a view from -2 to 2 by -1 to 1 give crossings at -2 and 2,
        // so PC is (-2,0) and QC is (2,0).
        Pi = (xMin - P.X) / uDiff;
        t = P.Y + Pi * vDiff;
        if (t >= yMin && t <= yMax)
          P_List[addInt++] = Pi;
      }
      if (FAbs(uDiff) > 1E-7)
      {
        Pj = (xMax - P.X) / uDiff;
        t = P.Y + Pj * vDiff;
        if (t >= yMin && t <= yMax)
          P_List[addInt++] = Pj;
      }
      if (FAbs(vDiff) > 1E-7)
      {
        Pl = (yMin - P.Y) / vDiff;
        t = P.X + Pl * uDiff;
        if (t >= xMin && t <= xMax)
          P_List[addInt++] = Pl;
      }
      if (FAbs(vDiff) > 1E-7)
      {
        Pk = (yMax - P.Y) / vDiff;
        t = P.X + Pk * uDiff;
        if (t >= xMin && t <= xMax)
          P_List[addInt++] = Pk;
      }

      // A line that passes exactly through a corner hits two edges at the same point, so up to
      // four crossings are kept and the outermost two are taken.
      if (addInt >= 2)
      {
        // Only the filled slots are compared, so unused zeros in the array never become p0 or p1.
        p0 = P_List.Take(addInt).Min();
        p1 = P_List.Take(addInt).Max();
        PC.X = P.X + p0 * uDiff;
        PC.Y = P.Y + p0 * vDiff;
        QC.X = P.X + p1 * uDiff;
        QC.Y = P.Y + p1 * vDiff;
        inBounds = true;
      }
      return inBounds;
    }

    /// <summary>
    /// A value type: reading DashList[i] yields a copy, so changing that copy does not change the
    /// list.
    /// </summary>
    public struct DashRec
    {
      double a;        // line angle wrt +x
      double x0;       // line origin x
      double y0;       // line origin y
      double xOffset;  // line origin x offset to dash
      double yOffset;  // line origin y offset to dash
      double sin; 
      double cos;
      double l;   // dash length, -ve for a continuous line, 0 for a point;
      double d;   // length of whole pattern instance along a
      internal double A { get { return a; } set { a = value; } }
      internal double X0 { get { return x0; } set { x0 = value; } }
      internal double Y0 { get { return y0; } set { y0 = value; } }
      internal double dx { get { return xOffset; } set { xOffset = value; } }
      internal double dy { get { return yOffset; } set { yOffset = value; } }
      internal double L { get { return l; } set { l = value; } }
      internal double D { get { return d; } set { d = value; } }
      internal double Sin { get { return sin; } set { sin = value; } }
      internal double Cos { get { return cos; } set { cos = value; } }
      /// <summary>
      /// B spans one repeat D along the line (one unit for continuous lines); R is the step from
      /// one parallel line to the next, shift included.
      /// </summary>
      internal PointD B;
      internal PointD R;
    } 

    /// <summary>
    /// Mutable reference point in world units (feet); the operators return new instances and leave
    /// their operands unchanged.
    /// </summary>
    internal class PointD
    {
      internal PointD()
      {
        X = 0;
        Y = 0;
      }
      internal PointD(double x, double y)
      {
        X = x;
        Y = y;
      }
      /// <summary>
      /// Point at distance d from this one in direction a radians.
      /// </summary>
      internal PointD Polar (double d, double a )
      {
        return new PointD(X + d * FCos(a), Y + d * FSin(a));
      }
      internal double Distance(PointD P)
      {
        double du = X - P.X;
        double dv = Y - P.Y;
        return Hypotenuse(du, dv);
      }
      /// <summary>
      /// Linear interpolation: p of 0 gives P0, 1 gives P1, and values outside 0 to 1 extend past
      /// them.
      /// </summary>
      internal PointD(double p, PointD P0, PointD P1)
      {
        X = P0.X + p * (P1.X - P0.X);
        Y = P0.Y + p * (P1.Y - P0.Y);
      }
      internal double X { get; set; }
      internal double Y { get; set; }
      public static PointD operator +(PointD P1, PointD P2)
      {
        return new PointD(P1.X + P2.X, P1.Y + P2.Y);
      }
      public static PointD operator -(PointD P1, PointD P2)
      {
        return new PointD(P1.X - P2.X, P1.Y - P2.Y);
      }
      public static PointD operator -(PointD P1)
      {
        return new PointD(-P1.X, -P1.Y);
      }
      /// <summary>
      /// Counterclockwise rotation by a radians about oP; GetExtents rotates about (0,0).
      /// </summary>
      internal PointD RotateAt (double a, PointD oP)
      {
        PointD R = new PointD();
        R.X = oP.X + (X - oP.X) * FCos(a) - (Y - oP.Y) * FSin(a);
        R.Y = oP.Y + (X - oP.X) * FSin(a) + (Y - oP.Y) * FCos(a);
        return R;
      }
      /// <summary>
      /// Uses the view state of the last Swatch call. Y is negated because bitmap rows grow
      /// downward, and the int cast truncates toward zero.
      /// </summary>
      internal Point ToScreen()
      {
        Point P = new Point();
        P.X = o.X + (int)((X - O.X) / sx);
        P.Y = o.Y - (int)((Y - O.Y) / sx);
        return P;
      }
      /// <summary>
      /// Inverse of ToScreen except for ToScreen's truncation.
      /// </summary>
      internal PointD ToWorld(int x, int y)
      {
        PointD P = new PointD();
        P.X = sx * (x - o.X) + O.X;
        P.Y = sx * (o.Y - y) + O.Y;
        return P;
      }
    }

    /// <summary>
    /// A function to get the requestHandler is friendly name
    /// </summary>
    /// <returns></returns>
    public String GetName()
    {
      // Revit uses this string to identify the external event handler.
      return "VelvaNex Trial External Event";
    }

    internal static void myMessage(string s, string c)
    {
      // The hidden TopMost owner form keeps the message box above other windows; the form itself
      // is never shown.
      Form topForm = new Form { TopMost = true };
      MessageBox.Show(topForm, s, c);
      topForm.Dispose();
    }

    /// <summary>
    /// Returns the selected elements in the Lines category, or null when nothing is selected, no UI
    /// document is open, or the collector cannot be built.
    /// </summary>
    internal static ICollection<Element> GetTemplateLines()
    {
      // Clearing here gives each template run a fresh set of arrangement lines.
      Arrangements.Clear();
      int nSel;
      Selection selection = null;
      ICollection<Element> lineSet = null;
      FilteredElementCollector lfc = null;

      if (App.UIDoc != null && App.UIDoc.Selection != null)
      {
        selection = App.UIDoc.Selection;
        nSel  = selection.GetElementIds().Count;
      }
      else
      {
        nSel = 0;
      }

      try
      {
        if (nSel > 0)
        {
          // The collector is limited to the selected ids, so unselected lines are never read.
          lfc = new FilteredElementCollector(App.DBDoc, selection.GetElementIds());
        }
      }
      catch (System.Exception e)
      {
        App.myTaskDialogShow("Cannot form selection", "Error: " + e.Message);
        return null;
      }

      if (lfc != null)
      {
        // Selected elements outside the Lines category are ignored.
        lineSet = lfc.OfCategory(BuiltInCategory.OST_Lines).ToElements();
      }

      return lineSet;
    }

    // This template export does not append to an opened stream OL
    //
    internal static bool PackTemplate(string OutFile)
    {
      bool packed = false;
      try
      {
        // Origin defaults to 0,0, unless defined by a grid
        Origin = new XYZ(0, 0, 0);
        // Clearing bOrigin lets an arrangement-style arc in this selection supply the origin.
        bOrigin = false;
        StringBuilder OL = new StringBuilder();
        // The header must come first: it sets XL, resets the bounding box and chooses the name.
        // Without a name nothing is written and false is returned.
        if (WriteTemplateHeader(OL))
        {
          int template_verified = WriteTemplatePattern(RequestHandler.GetTemplateLines(), OL);
          // The file is written even when verification fails, but the result is then false; with
          // nothing selected the verifier returns 0, so the header-only file counts as packed.
          File.WriteAllText(OutFile, OL.ToString());
          packed = (template_verified >= 0);
        }
      }
      catch (ArgumentException e)
      {
        myMessage(e.Message, "Selected template must be horizontal");
      }
      // Runs on success and after an ArgumentException; any other exception leaves isPicking
      // unchanged.
      App.isPicking = false;
      return packed;
    }

    /// <summary>
    /// Widens the running XY bounding box in MaxV and MinV; Z is ignored.
    /// </summary>
    internal static void MaxMin (XYZ P)
    {
      if (MaxFirst)
      {
        MaxV.X = P.X;
        MinV.X = P.X;
        MaxV.Y = P.Y;
        MinV.Y = P.Y;
        MaxFirst = false;
      }
      else
      {
        MaxV.X = FMax(MaxV.X, P.X);
        MinV.X = FMin(MinV.X, P.X);
        MaxV.Y = FMax(MaxV.Y, P.Y);
        MinV.Y = FMin(MinV.Y, P.Y);
      }
    }
    /// <summary>
    /// Writes a point relative to Origin in output units with up to five decimals and no thousands
    /// separator: X of 1.5 ft with Origin X of 0.5 and XL of 12 gives 12.
    /// </summary>
    internal static void WritePoint (StringBuilder OL, XYZ P)
    {
      OL.AppendFormat("{0:####0.#####}", (P.X - Origin.X) * XL);
      OL.Append(",");
      OL.AppendFormat("{0:####0.#####}", (P.Y - Origin.Y) * XL);
    }
    /// <summary>
    /// Writes one template line record: angle in degrees, start point, length code, then RVec and
    /// BVec in output units.
    /// </summary>
    internal static void WriteTemplateLine(StringBuilder OL, XYZ dir, XYZ org, double Len)
    {
      OL.Append(";;><");
      double ang = RequestHandler.FAtan2(dir.Y, dir.X);
      OL.AppendFormat("{0:###0.########}", RequestHandler.FRadDeg(ang));
      OL.Append(",");
      WritePoint(OL, org);
      OL.Append(",");
      // A negative length marks an infinite line: it is coded -1 when the line runs within 0.01
      // radian of BVec or its reverse, and -2 otherwise.
      if (Len < 0)
      {
        if (dir.AngleTo(BVec) < 0.01)
          OL.AppendFormat("{0:#######0.########}", -1);
        else if (dir.AngleTo(-BVec) < 0.01)
          OL.AppendFormat("{0:#######0.########}", -1);
        else
          OL.AppendFormat("{0:#######0.########}", -2);
      }
      else
        OL.AppendFormat("{0:#######0.########}", XL * Len);
      // A zero length writes a dot; a positive one is scaled, so 0.5 ft in inches gives 6.
      OL.Append(",");
      OL.AppendFormat("{0:#######0.########}", RVec.X * XL);
      OL.Append(",");
      OL.AppendFormat("{0:#######0.########}", RVec.Y * XL);
      OL.Append(",");
      OL.AppendFormat("{0:#######0.########}", BVec.X * XL);
      OL.Append(",");
      OL.AppendFormat("{0:#######0.########}", BVec.Y * XL);
      OL.Append(Environment.NewLine);
    }

    /// <summary>
    /// Same record as the overload above, with the length taken from the distance between e0 and
    /// e1.
    /// </summary>
    internal static void WriteTemplateLine(StringBuilder OL, XYZ dir, XYZ e0, XYZ e1)
    {
      OL.Append(";;><");
      double ang = RequestHandler.FAtan2(dir.Y, dir.X);
      OL.AppendFormat("{0:###0.########}", RequestHandler.FRadDeg(ang));
      OL.Append(",");
      WritePoint(OL, e0);
      OL.Append(",");
      OL.AppendFormat("{0:#######0.########}", e0.DistanceTo(e1) * XL);
      OL.Append(",");
      OL.AppendFormat("{0:#######0.########}", RVec.X * XL);
      OL.Append(",");
      OL.AppendFormat("{0:#######0.########}", RVec.Y * XL);
      OL.Append(",");
      OL.AppendFormat("{0:#######0.########}", BVec.X * XL);
      OL.Append(",");
      OL.AppendFormat("{0:#######0.########}", BVec.Y * XL);
      OL.Append(Environment.NewLine);
    }

    /// <summary>
    /// Writes a full ellipse record: centre, first axis vector scaled by rX, axis ratio rY/rX,
    /// start angle 0, sweep of 2 pi radians, then the repeat vectors.
    /// </summary>
    internal static void WriteTemplateArc(StringBuilder OL, XYZ C, double rX, double rY, XYZ dX, XYZ dY)
    {
      ArcSeen = true;
      OL.Append(";;>ARC<");
      WritePoint(OL, C);
      OL.Append(",");
      double d;
      // The first axis vector is dX stretched to the radius rX, written in output units.
      d = dX.X * rX;
      OL.AppendFormat("{0:####0.#####}", d * XL);
      OL.Append(",");
      d = dX.Y * rX;
      OL.AppendFormat("{0:####0.#####}", d * XL);
      OL.Append(",");
      double k = rY / rX;
      OL.AppendFormat("{0:#######0.########}", k);
      OL.Append(",");
      double ang = 0;
      OL.AppendFormat("{0:#######0.########}", ang);
      OL.Append(",");
      double sweep = FPI() * 2;
      OL.AppendFormat("{0:#######0.########}", sweep);
      OL.Append(",");

      OL.AppendFormat("{0:#######0.########}", RVec.X * XL);
      OL.Append(",");
      OL.AppendFormat("{0:#######0.########}", RVec.Y * XL);
      OL.Append(",");
      OL.AppendFormat("{0:#######0.########}", BVec.X * XL);
      OL.Append(",");
      OL.AppendFormat("{0:#######0.########}", BVec.Y * XL);
      OL.Append(Environment.NewLine);
    }
    /// <summary>
    /// Writes a partial ellipse record like the overload above, with start and end angles measured
    /// to e1 and e2.
    /// </summary>
    internal static void WriteTemplateArc(StringBuilder OL, XYZ C, double rX, double rY, XYZ dX, XYZ dY, XYZ e1, XYZ e2)
    {
      ArcSeen = true;
      OL.Append(";;>ARC<");
      WritePoint (OL, C);
      OL.Append(",");
      double dU;
      dU = dX.X * rX;
      OL.AppendFormat("{0:####0.#####}", dU * XL);
      OL.Append(",");
      double dV;
      dV = dX.Y * rX;
      OL.AppendFormat("{0:####0.#####}", dV * XL);
      OL.Append(",");
      double k = rY / rX;
      OL.AppendFormat("{0:#######0.########}", k);
      OL.Append(",");
      double ang;
      // The normal orients the angle measurement; its sign decides the half-turn correction below.
      XYZ Normal = dX.CrossProduct(dY);
      XYZ EX = new XYZ(dU, dV, 0);
      XYZ E = e1 - C;
      // Only the angle is taken, so the output-unit scaling of EX does not matter against E in
      // feet.
      ang = EX.AngleOnPlaneTo(E, Normal);
      // The measured angle is mapped through atan2(k sin, cos): with k of 0.5, 90 degrees stays 90
      // while 45 degrees becomes about 26.6.
      dU = FCos(ang);
      dV = FSin(ang) * k;
      ang = FAtan2(dV, dU);
      // A downward normal adds half a turn to the angle.
      if (Normal.Z < 0)
        ang += FPI();
      
      OL.AppendFormat("{0:#######0.########}", ang);
      OL.Append(",");
      XYZ H = e2 - C;
      ang = EX.AngleOnPlaneTo(H, Normal);
      dU = FCos(ang);
      dV = FSin(ang) * k;
      ang = FAtan2(dV, dU);
      if (Normal.Z < 0)
        ang += FPI();

      OL.AppendFormat("{0:#######0.########}", ang);
      OL.Append(",");
      OL.AppendFormat("{0:#######0.########}", RVec.X * XL);
      OL.Append(",");
      OL.AppendFormat("{0:#######0.########}", RVec.Y * XL);
      OL.Append(",");
      OL.AppendFormat("{0:#######0.########}", BVec.X * XL);
      OL.Append(",");
      OL.AppendFormat("{0:#######0.########}", BVec.Y * XL);
      OL.Append(Environment.NewLine);
    }
    /// <summary>
    /// Writes a polyline as one segment record per pair of consecutive points, each starting where
    /// the previous one ended; fewer than two points write nothing.
    /// </summary>
    internal static void WriteTesselation(StringBuilder OL, IList<XYZ> tess)
    {
      if (tess.Count > 1)
      {
        XYZ P;
        P = tess[0];
        for (int i = 1; i < tess.Count; i++)
        {
          XYZ Q = tess[i];
          OL.Append(";;><");
          double dang = FAtan2(Q.Y - P.Y, Q.X - P.X);
          OL.AppendFormat("{0:###0.########}", RequestHandler.FRadDeg(dang));
          OL.Append(",");
          WritePoint(OL, P);
          OL.Append(",");
          OL.AppendFormat("{0:#######0.########}", P.DistanceTo(Q) * XL);
          OL.Append(",");
          OL.AppendFormat("{0:#######0.########}", RVec.X * XL);
          OL.Append(",");
          OL.AppendFormat("{0:#######0.########}", RVec.Y * XL);
          OL.Append(",");
          OL.AppendFormat("{0:#######0.########}", BVec.X * XL);
          OL.Append(",");
          OL.AppendFormat("{0:#######0.########}", BVec.Y * XL);
          OL.Append(Environment.NewLine);
          P = Q;
        }
      }
    }
    /// <summary>
    /// Widens the bounding box over every point of a tessellation with at least two points.
    /// </summary>
    internal static void SizeTesselation(IList<XYZ> tess)
    {
      if (tess.Count > 1)
      {
        foreach (XYZ P in tess)
        {
          MaxMin (P);
        }
      }
    }
    /// <summary>
    /// Widens the box by the centre and the four axis ends C plus or minus dX and dY; the radii and
    /// OL are not used, and the second overload ignores its end points.
    /// </summary>
    internal static void SizeTemplateArc(StringBuilder OL, XYZ C, double rX, double rY, XYZ dX, XYZ dY)
    {
      MaxMin(C);
      MaxMin(C.Add(dX));
      MaxMin(C.Subtract(dX));
      MaxMin(C.Add(dY));
      MaxMin(C.Subtract(dY));
    }
    internal static void SizeTemplateArc(StringBuilder OL, XYZ C, double rX, double rY, XYZ dX, XYZ dY, XYZ e1, XYZ e2)
    {
      MaxMin(C);
      MaxMin(C.Add(dX));
      MaxMin(C.Subtract(dX));
      MaxMin(C.Add(dY));
      MaxMin(C.Subtract(dY));
    }
    /// <summary>
    /// Only lines contribute, through both end points.
    /// </summary>
    internal static void SizeTemplateInfinite(StringBuilder OL, CurveElement elem)
    {
      if (elem != null)
      {
        if (elem is DetailCurve || elem is ModelCurve)
        {
          Curve crv = elem.GeometryCurve;
          if (elem is DetailLine || elem is ModelLine)
          {
            Line l = crv as Line;
            MaxMin(l.GetEndPoint(0));
            MaxMin(l.GetEndPoint(1));
          }
        }
      }
    }

    /// <summary>
    /// Arcs and ellipses contribute their centres, and lines their end points, matching where
    /// CreateTemplateDot places dots.
    /// </summary>
    internal static void SizeTemplateDot(StringBuilder OL, CurveElement elem)
    {
      if (elem != null)
      {
        if (elem is DetailCurve || elem is ModelCurve)
        {
          Curve crv = elem.GeometryCurve;
          if (elem is DetailArc || elem is ModelArc)
          {
            Arc a = crv as Arc;
            MaxMin(a.Center);
          }
          else if (elem is DetailLine || elem is ModelLine)
          {
            Line l = crv as Line;
            MaxMin(l.GetEndPoint(0));
            MaxMin(l.GetEndPoint(1));
          }
          else if (elem is DetailEllipse || elem is ModelEllipse)
          {
            Ellipse l = crv as Ellipse;
            MaxMin(l.Center);
          }
        }
      }
    }

    /// <summary>
    /// Arrangement-style lines are queued for the mesh step and arcs set the template origin; when
    /// several arcs are selected, the last one read wins. ManSeen is set even when elem is null.
    /// </summary>
    internal static void SizeTemplateGrid(StringBuilder OL, CurveElement elem)
    {
      ManSeen = true;
      if (elem != null)
      {
        if (elem is DetailCurve || elem is ModelCurve)
        {
          Curve crv = elem.GeometryCurve;
          if (elem is DetailLine || elem is ModelLine)
          {
            Arrangements.Add(crv as Line);
          }
          else if (elem is DetailArc || elem is ModelArc)
          {
            Origin = (crv as Arc).Center;
            bOrigin = true;
          }
        }
      }
    }

    /// <summary>
    /// Lines add their end points; arcs, ellipses and splines are tessellated and every point is
    /// added. Other curve kinds are skipped.
    /// </summary>
    internal static void SizeTemplateLine(StringBuilder OL, CurveElement elem)
    {
      if (elem != null)
      {
        if (elem is DetailCurve || elem is ModelCurve)
        {
          Curve crv = elem.GeometryCurve;
          if (elem is DetailLine || elem is ModelLine)
          {
            Line l = crv as Line;
            MaxMin(l.GetEndPoint(0));
            MaxMin(l.GetEndPoint(1));
          }
          else if (elem is DetailArc || elem is ModelArc)
          {
            tess = crv.Tessellate();
            SizeTesselation(tess);
          }
          else if (elem is DetailEllipse || elem is ModelEllipse)
          {
            tess = crv.Tessellate();
            SizeTesselation(tess);
          }
          else if (elem is ModelHermiteSpline)
          {
            tess = crv.Tessellate();
            SizeTesselation(tess);
          }
          else if (elem is DetailNurbSpline || elem is ModelNurbSpline)
          {
            tess = crv.Tessellate();
            SizeTesselation(tess);
          }
        }
      }
    }

    /// <summary>
    /// Writes each line as an infinite-line record through its start point.
    /// </summary>
    internal static void CreateTemplateInfinite(StringBuilder OL, CurveElement elem)
    {
      if (elem != null)
      {
        if (elem is DetailCurve || elem is ModelCurve)
        {
          Curve crv = elem.GeometryCurve;
          if (elem is DetailLine || elem is ModelLine)
          {
            Line l = crv as Line;
            WriteTemplateLine(OL, l.Direction, l.GetEndPoint(0), -1.0);
          }
        }
      }
    }

    /// <summary>
    /// Arcs and ellipses become dots at their centres heading along +X; lines become a dot at the
    /// start point heading along the line.
    /// </summary>
    internal static void CreateTemplateDot(StringBuilder OL, CurveElement elem)
    {
      if (elem != null)
      {
        if (elem is DetailCurve || elem is ModelCurve)
        {
          Curve crv = elem.GeometryCurve;
          if (elem is DetailArc || elem is ModelArc)
          {
            Arc a = crv as Arc;
            XYZ u = new XYZ(1, 0, 0);
            WriteTemplateLine(OL, u, a.Center, 0.0);
          }
          else if (elem is DetailLine || elem is ModelLine)
          {
            Line l = crv as Line;
            WriteTemplateLine(OL, l.Direction, l.GetEndPoint(0), 0.0);
          }
          else if (elem is DetailEllipse || elem is ModelEllipse)
          {
            Ellipse l = crv as Ellipse;
            XYZ u = new XYZ(1, 0, 0);
            WriteTemplateLine(OL, u, l.Center, 0.0);
          }
        }
      }
    }

    /// <summary>
    /// Shortest distance between consecutive points, or 0 for fewer than two points.
    /// </summary>
    internal static double MinStroke(IList<XYZ> tess)
    {
      double L;
      if (tess.Count > 1)
      {
        double w;
        XYZ P0 = tess[0];
        XYZ P1 = tess[1];
        L = P0.DistanceTo(P1);
        P0 = P1;
        for (int i = 2; i < tess.Count; i++)
        {
          P1 = tess[i];
          w = P0.DistanceTo(P1);
          if (w < L)
            L = w;
          P0 = P1;
        }
      }
      else
        L = 0.0;
      return L;
    }

    /// <summary>
    /// Searches scale factors between App.CurveQuality and 1. Each trial tessellates a copy scaled
    /// up by the factor and divides the points back, and the last result whose shortest stroke is
    /// at least 1/32 inch is kept. If no trial passes, the unscaled tessellation is returned.
    /// </summary>
    internal static IList<XYZ> ScaleTessellate(Curve curv)
    {
      IList<XYZ> tess1 = curv.Tessellate();
      IList<XYZ> tessKept = tess1;
      double xT = 1;     // Do we need to apply scaling?
      double xL = App.CurveQuality;  // Low quality scale factor
      double xH;            // High quality scale factor
      xH = xL;

      // The loop ends when the bracket is under 0.1, so a CurveQuality within 0.1 of 1 skips
      // scaling entirely.
      while (Math.Abs(xL - xT) > 0.1)
      {
        // ScaleBasis scales about the world origin, so dividing each point by the same factor
        // restores the original positions.
        Transform scale = Transform.Identity.ScaleBasis(xH);
        Curve scaled = curv.CreateTransformed(scale);
        tess1 = scaled.Tessellate();
        for (int i = 0; i < tess1.Count; i++)
          tess1[i] = tess1[i].Divide(xH);
        // 1/12 ft per inch divided by 32 gives 1/384 ft. A passing factor becomes the new good
        // bound, while a failing one becomes the new trial bound.
        if (MinStroke(tess1) >= (1.0 / 12.0) / 32.0)  // no stroke shorter than 1/32 inch
        {
          xT = xH;
          tessKept = tess1;
        }
        else
          xL = xH;
        // Bisection: with CurveQuality 8, a failing first trial moves the next trial to 4.5, then
        // halfway again toward 1 or toward 8 depending on the result.
        xH = (xL + xT) / 2;
      }
      return tessKept;
    }

    /// <summary>
    /// Lines become one segment record; arcs, ellipses and splines become polylines from
    /// ScaleTessellate. Other curve kinds write nothing.
    /// </summary>
    internal static void CreateTemplateLine(StringBuilder OL, CurveElement elem)
    {
      if (elem != null)
      {
        if (elem is DetailCurve || elem is ModelCurve)
        {
          Curve crv = elem.GeometryCurve;
          if (elem is DetailLine || elem is ModelLine)
          {
            Line l = crv as Line;            
            WriteTemplateLine(OL, l.Direction, l.GetEndPoint(0), l.GetEndPoint(1));
          }
          else if (elem is DetailArc || elem is ModelArc)
          {
            tess = ScaleTessellate(crv);
            WriteTesselation(OL, tess);
          }
          else if (elem is DetailEllipse || elem is ModelEllipse)
          {
            tess = ScaleTessellate(crv);
            WriteTesselation(OL, tess);
          }
          else if (elem is ModelHermiteSpline)
          {
            tess = ScaleTessellate(crv);
            WriteTesselation(OL, tess);
          }
          else if (elem is DetailNurbSpline || elem is ModelNurbSpline)
          {
            tess = ScaleTessellate(crv);
            WriteTesselation(OL, tess);
          }
        }
      }
    }

    // Find whether the lines intersect, 
    // and whether the lines' segments intersect.
    static internal void FindIntersection(
        System.Drawing.PointF p1, System.Drawing.PointF p2,
        System.Drawing.PointF p3, System.Drawing.PointF p4,
        out bool lines_intersect, out bool segments_intersect,
        out System.Drawing.PointF intersection,
        out System.Drawing.PointF close_p1, out System.Drawing.PointF close_p2)
    {
      // Get the segments' parameters.
      float dx12 = p2.X - p1.X;
      // Intersects the infinite lines p1-p2 and p3-p4 in float precision, reports whether the
      // segments themselves meet, and returns the closest points on each segment.
      float dy12 = p2.Y - p1.Y;
      float dx34 = p4.X - p3.X;
      float dy34 = p4.Y - p3.Y;

      // Solve for t1 and t2
      float denominator = (dy12 * dx34 - dx12 * dy34);

      // With a zero denominator (parallel lines) t1 becomes infinite and the early exit reports
      // NaN points. Example: p1 (0,0), p2 (2,0), p3 (1,-1), p4 (1,1) give a denominator of -4, t1
      // of 0.5 and an intersection at (1,0).
      float t1 = ((p1.X - p3.X) * dy34 + (p3.Y - p1.Y) * dx34) / denominator;
      if (float.IsInfinity(t1))
      {
        // The lines are parallel (or close enough to it).
        lines_intersect = false;
        segments_intersect = false;
        intersection = new System.Drawing.PointF(float.NaN, float.NaN);
        close_p1 = new System.Drawing.PointF(float.NaN, float.NaN);
        close_p2 = new System.Drawing.PointF(float.NaN, float.NaN);
        return;
      }
      lines_intersect = true;

      // t2 is the matching parameter on p3-p4; in the example it is also 0.5, so the segments
      // intersect.
      float t2 = ((p3.X - p1.X) * dy12 + (p1.Y - p3.Y) * dx12) / -denominator;

      // Find the point of intersection.
      intersection = new System.Drawing.PointF(p1.X + dx12 * t1, p1.Y + dy12 * t1);

      // The segments intersect if t1 and t2 are between 0 and 1.
      segments_intersect = ((t1 >= 0) && (t1 <= 1) && (t2 >= 0) && (t2 <= 1));

      // Find the closest points on the segments.
      if (t1 < 0)
      {
        // Clamping to 0..1 turns the line parameters into the nearest end points when the crossing
        // lies off a segment.
        t1 = 0;
      }
      else if (t1 > 1)
      {
        t1 = 1;
      }

      if (t2 < 0)
      {
        t2 = 0;
      }
      else if (t2 > 1)
      {
        t2 = 1;
      }

      close_p1 = new System.Drawing.PointF(p1.X + dx12 * t1, p1.Y + dy12 * t1);
      close_p2 = new System.Drawing.PointF(p3.X + dx34 * t2, p3.Y + dy34 * t2);
    }

    /// <summary>
    /// Finds a unit normal to the curve's plane from its tessellation: the chord from first to last
    /// point is crossed with the first interior point off that chord.
    /// </summary>
    private XYZ GetCurveNormal(Curve curve)
    {
      IList<XYZ> tess = curve.Tessellate();
      int numPoints = tess.Count;
      XYZ P0 = tess[0];
      XYZ P = tess[numPoints - 1] - P0;

      XYZ Ref;
      XYZ N = null;
      if (2 == numPoints)
      {
        // For a two-point curve the chord is crossed with Z, or with Y when the chord is nearly
        // vertical, since crossing with Z would then give zero.
        Ref = (Math.Abs(P.X) + Math.Abs(P.Y) > 1E-9) ? XYZ.BasisZ : XYZ.BasisY;
        N = P.CrossProduct(Ref).Normalize();
      }
      else
      {
        int i = 0;
        // Returns null when every interior point is collinear with the chord.
        while (++i < numPoints - 1)
        {
          Ref = tess[i] - P0;
          N = P.CrossProduct(Ref);
          if (!(N.IsZeroLength()))
          {
            N = N.Normalize();
            break;
          }
        }
      }
      return N;
    }

    /// <summary>
    /// Writes the template body in two passes over the same elements: the first sizes the template
    /// and collects arrangement lines and the origin, the second writes one record per curve. It
    /// returns the number of unique arrangement directions, or -1, -2 or -4 for a single direction,
    /// converging directions or too short a direction.
    /// </summary>
    internal static int WriteTemplatePattern(ICollection<Element> lineSet, StringBuilder OL)
    {
      SketchPlane skplane;
      string styleName;
      int arrangeCount = 0;

      skplane = App.UIDoc.ActiveView.SketchPlane;
      ArcSeen = false;
      ManSeen = false;
      // A null selection returns 0 with only the header written.
      if (lineSet == null)
      {
        return 0;
      }

      // traverse ICollection and size the template (arrangement, origin and extents)
      foreach (Element x in lineSet)
      {
        CurveElement elem = x as CurveElement;
        if (elem != null)
        {
          styleName = elem.LineStyle.Name;
          // The tests are ordered, so a style named Hidden Lines counts as arrangement and not as
          // lines; styles matching no test are ignored.
          if (styleName == "=VelvaNexArrangement=" || styleName == "hatch22 - Boundary" || styleName.ToLower().Contains("hidden"))
          {
            SizeTemplateGrid(OL, elem);
          }
          else if (styleName == "=VelvaNexDots=" || styleName == "hatch22 - Dot")
          {
            SizeTemplateDot(OL, elem);
          }
          else if (styleName == "=VelvaNexInfiniteLines=" || styleName == "hatch22 - Continuous")
          {
            SizeTemplateInfinite(OL, elem);
          }
          else if (styleName.ToLower().Contains("wide"))
          {
            // Styles containing wide write lines as infinite lines and other curves as dots.
            if (elem is DetailCurve || elem is ModelCurve)
            {
              if (elem is DetailLine || elem is ModelLine)
              {
                SizeTemplateInfinite(OL, elem);
              }
              else 
              {
                SizeTemplateDot(OL, elem); 
              }
            }
          }
          else if (styleName == "=VelvaNexLines=" || styleName == "hatch22 - Dashed" || styleName.ToLower().Contains("lines"))
          {
            SizeTemplateLine(OL, elem);
          }
        }
      }

// Find the Unique Mesh directions
      Meshes.Clear();
      // Arrangement lines are reduced to unique length-scaled vectors, opposite vectors counting
      // as equal, so two copies of one arrangement line give one mesh.
      foreach (Line l in Arrangements)
      {
        bool unique = true;
        XYZ dl = l.Length * l.Direction;
        foreach (Line m in Meshes)
        {
          XYZ dm = m.Length * m.Direction;
          // Tolerance 0.001 applies to vectors scaled by line length, in feet.
          if (dl.IsAlmostEqualTo(dm, 0.001))
          {
            unique = false;
            break;
          }
          if (dl.IsAlmostEqualTo(-dm, 0.001))
          {
            unique = false;
            break;
          }
        }
        if (unique)
          Meshes.Add(l);
      }

      arrangeCount = Meshes.Count();

      if (arrangeCount == 0)
      {
        // Without arrangement lines the tile is the selection's bounding box: RVec is its width
        // and BVec its height.
        RVec = new XYZ(MaxV.X - MinV.X, 0, 0);
        // BVec points down because MinV.Y - MaxV.Y is negative.
        BVec = new XYZ(0, MinV.Y - MaxV.Y, 0);
        // The default origin is the bounding box's lower-left corner unless an arrangement arc
        // supplied one.
        if (!bOrigin)
          Origin = new XYZ(MinV.X, MinV.Y, 0);
      }
      else if (arrangeCount == 1)
      {
        // One direction cannot define a tile, so -1 is returned after the ORG-less header and
        // nothing else is written.
        arrangeCount = -1;
        TaskDialog.Show("One arranging line selected", "To arrange, select two differently oriented arranging lines" + Environment.NewLine + "or deselect all arranging lines to obtain a default tiling.");
        return arrangeCount;
      }
      else if (arrangeCount > 1)
      {
        // Only the first two unique meshes set the repeat vectors; any further ones are used only
        // in the length check.
        AV0 = Meshes[0].Length * Meshes[0].Direction;
        AV1 = Meshes[1].Length * Meshes[1].Direction;
        RVec = new XYZ(AV0.X, AV0.Y, 0);
        BVec = new XYZ(AV1.X, AV1.Y, 0);

        if (!bOrigin)
        {
          // obtain intersection for origin
          double x1, x2, x3, x4;
          double y1, y2, y3, y4;
          // The origin defaults to where the infinite lines through the first two meshes cross,
          // computed in float precision.
          x1 = Meshes[0].GetEndPoint(0).X;
          y1 = Meshes[0].GetEndPoint(0).Y;
          x2 = Meshes[0].GetEndPoint(1).X;
          y2 = Meshes[0].GetEndPoint(1).Y;
          x3 = Meshes[1].GetEndPoint(0).X;
          y3 = Meshes[1].GetEndPoint(0).Y;
          x4 = Meshes[1].GetEndPoint(1).X;
          y4 = Meshes[1].GetEndPoint(1).Y;
          System.Drawing.PointF p1 = new System.Drawing.PointF((float)x1, (float)y1);
          System.Drawing.PointF p2 = new System.Drawing.PointF((float)x2, (float)y2);
          System.Drawing.PointF p3 = new System.Drawing.PointF((float)x3, (float)y3);
          System.Drawing.PointF p4 = new System.Drawing.PointF((float)x4, (float)y4);

          System.Drawing.PointF intPnt;
          System.Drawing.PointF pc1;
          System.Drawing.PointF pc2;
          bool lOlap;
          bool sOlap;

          FindIntersection(p1, p2, p3, p4, out lOlap, out sOlap, out intPnt, out pc1, out pc2);
          Origin = new XYZ(intPnt.X, intPnt.Y, 0);
        }
        // The MAN record is written only together with an arrangement.
        if (ManSeen)
        {
          OL.Append(";;>MAN<");
          OL.Append(Environment.NewLine);
        }
      }
      // The ORG record is written in every case that reaches here, after any MAN record and before
      // the curve records.
      OL.Append(";;>ORG<");
      WritePoint(OL, Origin);
      OL.Append(Environment.NewLine);
      //
      // Now we must traverse each line style.....
      //

      // traverse ICollection and write each curve's template record
      foreach (Element x in lineSet)
      {
        CurveElement elem = x as CurveElement;
        if (elem != null)
        {
          styleName = elem.LineStyle.Name;
          // Arrangement elements were consumed in the sizing pass and write no record.
          if (styleName == "=VelvaNexArrangement=" || styleName == "hatch22 - Boundary" || styleName.ToLower().Contains("hidden"))
          {

          }
          else if (styleName == "=VelvaNexDots=" || styleName == "hatch22 - Dot")
          {
            CreateTemplateDot(OL, elem);
          }
          else if (styleName == "=VelvaNexInfiniteLines=" || styleName == "hatch22 - Continuous")
          {
            CreateTemplateInfinite(OL, elem);
          }
          else if (styleName.ToLower().Contains("wide"))
          {
            if (elem is DetailCurve || elem is ModelCurve)
            {
              if (elem is DetailLine || elem is ModelLine)
              {
                CreateTemplateInfinite(OL, elem);
              }
              else
              {
                CreateTemplateDot(OL, elem);
              }
            }
          }
          else if (styleName == "=VelvaNexLines=" || styleName == "hatch22 - Dashed" || styleName.ToLower().Contains("lines"))
          {
            CreateTemplateLine(OL, elem);
          }
        }
      }
      double uMinSep = 0.008333333333333335;     // 0.1 inch in feet

      // The cross-product test rejects directions whose angle has a sine under 0.1, about 5.7
      // degrees apart; the records are already in OL, and PackTemplate still writes them.
      if (arrangeCount > 1 && FAbs(AV1.CrossProduct(AV0).GetLength()) < 0.1 * AV1.GetLength() * AV0.GetLength())
      {
        // arrangement vectors are too close together
        arrangeCount = -2;
        TaskDialog.Show("Arrangement vectors are too convergent", "Provide two (or more) more widely divergent vectors");
      }
      else
      {
        // Each arrangement line must be at least 0.1 inch long; the first short one returns -4.
        foreach (Line l in Meshes)
        {
          if (l.Length < uMinSep)
          {
            arrangeCount = -4;
            TaskDialog.Show("Short arrangement vector", "Arrangement vector length must be at least 2.54mm  (.1)");
            return arrangeCount;
          }
        }
      }
      return arrangeCount;
    }
    /// <summary>
    /// Removes commas because the name is written before the comma that separates it from the tag
    /// on the header name line.
    /// </summary>
    internal static string ExceptCommas(string str)
    {
      // read the input string and copy the characters 
      // from it if character is not comma 
      // using StringBuilder class

      // using StringBuilder class
      StringBuilder NsB = new StringBuilder(str.Length);

      // read the input string and copy all the 
      // characters from it and except comma in the 
      // string builder object
      for (int j = 0; j < str.Length; j++)
      {
        char C = str[j];
        if (C != ',')
          NsB.Append(C);
      }

      // return the string 
      return NsB.ToString();
    }
    /// <summary>
    /// Creates App.FPnew as a new element when none with its name and target exists, otherwise
    /// overwrites the existing element's pattern, each inside its own transaction.
    /// </summary>
    private void SavePattern()
    {
      FillPatternElement FSElement = FillPatternElement.GetFillPatternElementByName(App.DBDoc, App.FPnew.Target, App.FPnew.Name);
      if (FSElement == null)
      {
        Transaction transaction = new Transaction(App.DBDoc);
        transaction.SetName("Add " + App.FPnew.Name);
        transaction.Start();
        FSElement = FillPatternElement.Create(App.DBDoc, App.FPnew);
        transaction.Commit();
      }
      else
      {
        Transaction transaction = new Transaction(App.DBDoc);
        transaction.SetName("Replace " + App.FPnew.Name);
        transaction.Start();
        FSElement.SetFillPattern(App.FPnew);
        transaction.Commit();
      }
    }
    /// <summary>
    /// Tag written after the pattern name on name lines.
    /// </summary>
    internal static string GetFPTag()
    {
      {
        return "VelvaNex Trial";
      }
    }
    /// <summary>
    /// Picks a name not used by any pattern of the default target or any open row popup; returns
    /// false when that name is empty.
    /// </summary>
    internal static bool GetFPName()
    {
      string FName;
      string FTtext;

      FName = GetNextPatternName(ExceptCommas(App.defFillName), App.defTarget);
      FTtext = App.Target2String(App.defTarget);
      FillName = FName;
      FillType = FTtext;
      return FName != "";
    }
    /// <summary>
    /// Writes the template banner and units, sets XL, resets the bounding box, then writes the name
    /// and type lines. It returns false, with no name line, when GetFPName fails.
    /// </summary>
    internal static bool WriteTemplateHeader(StringBuilder OL)
    {
      OL.Append(";;*** VelvaNex Template File ***");
      OL.Append(Environment.NewLine);
      OL.Append(";;*** VelvaNex Trial copyright (c) 2013 - 2024 Belmevex Pty Ltd ***");
      OL.Append(Environment.NewLine);
      OL.Append(";;***              available from www.patternvendor.example      ***");
      OL.Append(Environment.NewLine);
      OL.Append(";;***");
      OL.Append(Environment.NewLine);

      // Units follow App.isMetric, independent of the App.fillUnits text written on the next line.
      if (App.isMetric)
        XL = .3048 * 1000;
      else
        XL = 12;
      OL.Append(";%UNITS=" + App.fillUnits);
      OL.Append(Environment.NewLine);

      MaxV = new PointD();
      MinV = new PointD();
      MaxFirst = true;

      if (GetFPName())
      {
        OL.Append("*" + FillName);
        OL.Append("," + GetFPTag());
        OL.Append(Environment.NewLine);
        OL.Append(";%TYPE=" + FillType);
        OL.Append(Environment.NewLine);
        return true;
      }
      return false;
    }


    /// <summary>
    /// Writes ;; and 78 asterisks, an 80-character ruler.
    /// </summary>
    internal static void WriteRuler(StringBuilder OL)
    {
      OL.Append(";;" + new string('*', 78));
      OL.Append(Environment.NewLine);
    }

    /// <summary>
    /// Keeps letters and digits, and accepts _, - and $ only after a kept character; it stops after
    /// 31 kept characters. Example: -My pattern #2 becomes Mypattern2.
    /// </summary>
    internal static string GetAutoCADName(string str)
    {
      // read the input string and copy its legal characters
      // using StringBuilder class
      StringBuilder NsB = new StringBuilder(str.Length);

      int snm = 0;
      // Legal characters are A-Z 0-9 $ - _
      for (int j = 0; j < str.Length; j++)
      {
        char C = str[j];
        if (char.IsLetterOrDigit(C))
        {
          NsB.Append(C);
          snm++;
        }
        else if (C == '_' && snm > 0)
        {
          NsB.Append(C);
          snm++;
        }
        else if (C == '-' && snm > 0)
        {
          NsB.Append(C);
          snm++;
        }
        else if (C == '$' && snm > 0)
        {
          NsB.Append(C);
          snm++;
        }
        // The check follows the append, so the 31st kept character is the last one.
        if (snm > 30)
          break;
      }

      // return the string 
      string outStr = NsB.ToString();
      // A name with no usable characters gets a fixed fallback name.
      if (outStr == "")
        outStr = "RevitNameWasInvalid";
      return outStr;
    }
    /// <summary>
    /// Writes the name line between two rulers; the type line is written only when qAutoCAD is
    /// false, and names are filtered by GetAutoCADName only when it is true.
    /// </summary>
    internal static void WritePatternName(StringBuilder OL, string FName, FillPatternTarget FT, bool qAutoCAD)
    {
      WriteRuler(OL);
      if (qAutoCAD)
        OL.Append("*" + GetAutoCADName(FName));
      else
        OL.Append("*" + FName);
      OL.Append(",");
      OL.Append(GetFPTag());
      OL.Append(Environment.NewLine);
      if (!qAutoCAD)
      {
        OL.Append(";%TYPE=");
        if (FT == FillPatternTarget.Drafting)
          OL.Append("DRAFTING");
        else
          OL.Append("MODEL");
        OL.Append(Environment.NewLine);
      }
      WriteRuler(OL);
    }
    /// <summary>
    /// Writes one line per grid: angle in degrees, origin U and V, shift and offset in output
    /// units, then any segments. It relies on XL having been set.
    /// </summary>
    internal static void WriteOnePattern(StringBuilder OL, FillPattern FP, bool qAutoCAD)
    {
      WritePatternName(OL, FP.Name, FP.Target, qAutoCAD);
      if (FP.GetFillGrids().Count > 0)
      {
        foreach (FillGrid FG in FP.GetFillGrids())
        {
          double angle = FG.Angle;
          OL.AppendFormat("{0:###0.########}", RequestHandler.FRadDeg(angle));
          OL.Append(",");
          double originU = FG.Origin.U;
          OL.AppendFormat("{0:####0.#####}", originU * XL);
          OL.Append(",");
          double originV = FG.Origin.V;
          OL.AppendFormat("{0:####0.#####}", originV * XL);
          OL.Append(",");
          double shift = FG.Shift;
          OL.AppendFormat("{0:#######0.########}", shift * XL);
          OL.Append(",");
          double offset = FG.Offset;
          OL.AppendFormat("{0:#######0.########}", offset * XL);
          if (FG.GetSegments().Count > 0)
          {
            int SGN;
            SGN = 1;
            IList<double> segs = FG.GetSegments();
            foreach (double segment in FG.GetSegments())
            {
              OL.Append(",");
              // Dashes are written positive and spaces negative: [0.5, 0.25] ft in inches gives 6
              // and -3.
              OL.AppendFormat("{0:#######0.########}", (SGN) * XL * segment);
              SGN = -SGN;
            }
          }
          OL.Append(Environment.NewLine);
        }
      }
    }
    /// <summary>
    /// Writes the export banner with plural wording when k exceeds 1, project details and the
    /// current date and time, then version and units lines unless qWriteAutoCAD is set. It sets XL
    /// for the pattern lines that follow.
    /// </summary>
    internal static void WriteHeader (StringBuilder OL, bool qWriteMetric, bool qWriteAutoCAD, int k)
    {
      WriteRuler(OL);
      string exportLine = "";
      if (qWriteAutoCAD)
      {
        exportLine = ";;* Hatch";
        if (k > 1)
          exportLine += "es";
        exportLine += " exported for AutoCAD";
      }
      else
      {
        exportLine = ";;* Fill";
        if (k > 1)
          exportLine += "s";
        exportLine += " exported";
      }
      OL.Append(exportLine + " by VelvaNex Trial v" + App.addinVersion);
      OL.Append(Environment.NewLine);
      OL.Append(";;* Copyright (c) 2013 - 2024 Belmevex Pty Ltd");
      OL.Append(Environment.NewLine);
      OL.Append(";;* www.patternvendor.example");
      OL.Append(Environment.NewLine);
      OL.Append(";;*");
      OL.Append(Environment.NewLine);
      OL.Append(";;* Project Name   :" + App.projectName);
      OL.Append(Environment.NewLine);
      OL.Append(";;* Project Number :" + App.projectNumber);
      OL.Append(Environment.NewLine);
      OL.Append(";;* Date           :" + DateTime.Now.ToString("D"));
      OL.Append(Environment.NewLine);
      OL.Append(";;* Time           :" + DateTime.Now.ToString("T"));
      OL.Append(Environment.NewLine);
      if (!qWriteAutoCAD)
      {
        WriteRuler(OL);
        OL.Append(";%VERSION=3.0");
        OL.Append(Environment.NewLine);
        if (qWriteMetric)
          OL.Append(";%UNITS=MM");
        else
          OL.Append(";%UNITS=INCH");
        OL.Append(Environment.NewLine);
      }
      // XL is set after the units line, so the header's units and later numbers always agree.
      if (qWriteMetric)
        XL = .3048 * 1000;
      else
        XL = 12;
    }

    /// <summary>
    /// Writes a one-pattern file with its grids; it returns true whenever no exception is thrown.
    /// </summary>
    internal static bool PackPattern(string OutFile, FillPattern FP, bool qWriteMetric)
    {
      StringBuilder OL = new StringBuilder();
      WriteHeader(OL, qWriteMetric, false, 1);
      WriteOnePattern(OL, FP, false);
      File.WriteAllText(OutFile, OL.ToString());
      return true;
    }

    /// <summary>
    /// Writes only a header and a name block, with no grid lines.
    /// </summary>
    internal static bool PackPattern(string OutFile, string FN, FillPatternTarget FT, bool qWriteMetric)
    {
      StringBuilder OL = new StringBuilder();
      WriteHeader(OL, qWriteMetric, false, 1);
      WritePatternName(OL, FN, FT, false);
      File.WriteAllText(OutFile, OL.ToString());
      return true;
    }

    /// <summary>
    /// Builds a text key from each segmented grid's angle, origin, shift, offset and signed
    /// segments, then counts adjacent equal keys after sorting. It returns true when there are more
    /// than 21 such pairs; grids without segments are ignored.
    /// </summary>
    private bool Detect22(FillPattern FP)
    {
      bool fill22Encountered = false;

      int nSegments;
      List<string> FGList = new List<string>();
      if (FP.GetFillGrids().Count > 0)
      {
        foreach (FillGrid FG in FP.GetFillGrids())
        {
          nSegments = FG.GetSegments().Count;
          if (nSegments > 0)
          {
            string FGS = FG.Angle.ToString();
            FGS = FGS + "," + FG.Origin.U.ToString();
            FGS = FGS + "," + FG.Origin.V.ToString();
            FGS = FGS + "," + FG.Shift.ToString();
            FGS = FGS + "," + FG.Offset.ToString();
            int SGN = 1;
            foreach (double seg in FG.GetSegments())
            {
              FGS = FGS + "," + (SGN * XL * seg);
              SGN = -SGN;
            }
            FGList.Add(FGS);
          }
        }
        FGList.Sort();
        nSegments = 0;
        // A matched pair skips past its partner, so three equal keys count once and four count
        // twice.
        for (int j = 0; j < FGList.Count - 1; j++)
        {
          if (FGList[j] == FGList[j + 1])
          {
            nSegments++;
            j++;
          }
        }
        if (nSegments > 21)
          fill22Encountered = true;
      }
      return fill22Encountered;
    }

    /// <summary>
    /// Exports the grid's selected patterns to OutFile, or to the clipboard when OutFile is empty.
    /// Patterns flagged by Detect22 are replaced by a comment line, with one message shown per
    /// export. Returns true when at least one row was selected.
    /// </summary>
    private bool PackExport(string OutFile, bool qWriteMetric, bool qWriteAutoCAD)
    {
      int fillCount;
      StringBuilder OL;
      bool unboundWarn;

      if (App.isTrial)
      {
        string tts = "Fill Export disabled";
        string ttf = "VelvaNex Trial Version disables Export";
        App.myTaskDialogShow(tts, ttf);
        return false;
      }

      OL = new StringBuilder();

      fillCount = App.HKForm.dgvAllPat.SelectedRows.Count;

      WriteHeader(OL, qWriteMetric, qWriteAutoCAD, fillCount);
      unboundWarn = true;
      if (fillCount > 0)
      {
        foreach (DataGridViewRow row in App.HKForm.dgvAllPat.SelectedRows)
        {
          string name = row.Cells["PatName"].Value.ToString();
          string type = row.Cells["PatType"].Value.ToString();
          FillPatternElement FP = FillPatternElement.GetFillPatternElementByName(App.DBDoc, App.FTOstring2Target(type), name);
          FillPattern FPb = FP.GetFillPattern();
          // Detect22 reads XL, which WriteHeader has just set for this export.
          if (Detect22(FPb))
          {
            if (unboundWarn)
            {
              myMessage("Watermarked fills cannot be exported", "Watermarked fill?");
              unboundWarn = false;
            }
            OL.Append("; <<<<<< " + name + " export blocked by VelvaNex Trial Version watermark >>>>>>");
            OL.Append(Environment.NewLine);
          }
          else
            RequestHandler.WriteOnePattern(OL, FP.GetFillPattern(), qWriteAutoCAD);
        }
        // The clipboard path is used by ExportToClipboard, which passes an empty file name.
        if (OutFile == "")
          Clipboard.SetText(OL.ToString());
        else
          File.WriteAllText(OutFile, OL.ToString());
        return true;
      }
      else
      {
        App.myTaskDialogShow("No pattern(s) selected", "Select fill patterns to export.");
      }
      return false;
    }

    /// <summary>
    /// Asks for a file and exports the selected patterns in one of four formats chosen by the
    /// filter index.
    /// </summary>
    private void PackExportToFile()
    {
      SaveFileDialog saveFileDialog = new SaveFileDialog();
      saveFileDialog.Filter = "Revit Fill patterns [inch]|*.pat|Revit Fill patterns [mm]|*.pat|AutoCAD patterns [inch]|*.pat|AutoCAD patterns [mm]|*.pat";
      saveFileDialog.Title = "Save selected fill patterns to external text file";
      saveFileDialog.FilterIndex = App.PatSaveFilterIndex;
      if (App.HKForm.dgvAllPat.SelectedRows.Count > 0)
        saveFileDialog.FileName = App.HKForm.dgvAllPat.SelectedRows[0].Cells["PatName"].Value.ToString();
      int k = App.HKForm.dgvAllPat.SelectedRows.Count;
      // Example: three selected rows starting with Brick suggest Brick(+2).
      if (k > 1) 
        saveFileDialog.FileName = saveFileDialog.FileName + "(+" + (k - 1) + ")";
      if (saveFileDialog.ShowDialog() != DialogResult.OK)
        return;
      if (saveFileDialog.FileName == "")
        return;
      // Create the file.
      switch (saveFileDialog.FilterIndex)
      {
        // Index 1 is inches and 2 millimetres for Revit patterns; 3 and 4 are the same units with
        // the qWriteAutoCAD output.
        case 1:
          PackExport(saveFileDialog.FileName, false, false);
          break;
        case 2:
          PackExport(saveFileDialog.FileName, true, false);
          break;
        case 3:
          PackExport(saveFileDialog.FileName, false, true);
          break;
        case 4:
          PackExport(saveFileDialog.FileName, true, true);
          break;
      }
      // The chosen filter is remembered only after a confirmed dialog; cancelling returns before
      // this line.
      App.PatSaveFilterIndex = saveFileDialog.FilterIndex;
      return;
    }

    /// <summary>
    /// This is a member function of the RequestHandler class, 
    /// i.e. the next step in the event handling process 
    /// following the handler Execute.
    /// This is the main command processing loop
    /// </summary>
    /// <param name="uiapp"></param>
    public void Execute(UIApplication uiapp)
    {
      // await request from the invoking dialog
      try
      {
        // Take returns the pending request id; each branch then runs on Revit's main thread, where
        // transactions and dialogs can be used.
        switch (Request.Take())
        {
          case RequestId.None:
            {
              // This return still passes through the finally block, so the form is woken even when
              // nothing was requested.
              return;  // no request at this time -> we can leave immediately
            }
          case RequestId.AddNew:
          case RequestId.Add:
          case RequestId.Replace:
            {
              SavePattern();
              break;
            }
          case RequestId.Delete:
            {
              DeleteListedPatterns();
              break;
            }
          case RequestId.DeleteSelected:
            {
              DeleteSelectedPatterns();
              break;
            }
          case RequestId.Edit:
            {
              HatchInputForm FGForm = new HatchInputForm(RequestId.Edit);
              FGForm.ShowDialog();
              break;
            }
          case RequestId.EditWithVelvaNex:
            {
              HatchInputForm FGForm = new HatchInputForm(RequestId.EditWithVelvaNex);
              FGForm.ShowDialog();
              break;
            }
          case RequestId.Purge:
            {
              PurgePatterns();
              break;
            }
          case RequestId.ManualArrange:
            {
              HatchInputForm FGForm = new HatchInputForm(RequestId.ManualArrange);
              FGForm.ShowDialog();
              break;
            }
          case RequestId.GoManualDrafting:
            {
              HatchInputForm FGForm = new HatchInputForm(RequestId.GoManualDrafting);
              FGForm.ShowDialog();
              break;
            }
          case RequestId.GoManualModel:
            {
              HatchInputForm FGForm = new HatchInputForm(RequestId.GoManualModel);
              FGForm.ShowDialog();
              break;
            }
          case RequestId.AutoArrange:
            {
              HatchInputForm FGForm = new HatchInputForm(RequestId.AutoArrange);
              FGForm.ShowDialog();
              break;
            }
          case RequestId.GoAutoDrafting:
            {
              HatchInputForm FGForm = new HatchInputForm(RequestId.GoAutoDrafting);
              FGForm.ShowDialog();
              break;
            }
          case RequestId.CmdGoPlainDrafting1:
            {
              App.HKForm.NewDraftingPatternAction(1);
              break;
            }
          case RequestId.CmdGoPlainModel1:
            {
              App.HKForm.NewModelPatternAction(1);
              break;
            }
          case RequestId.CmdGoPlainDrafting2:
            {
              App.HKForm.NewDraftingPatternAction(2);
              break;
            }
          case RequestId.CmdGoPlainModel2:
            {
              App.HKForm.NewModelPatternAction(2);
              break;
            }
          case RequestId.CmdGoPlainDrafting3:
            {
              App.HKForm.NewDraftingPatternAction(3);
              break;
            }
          case RequestId.CmdGoPlainModel3:
            {
              App.HKForm.NewModelPatternAction(3);
              break;
            }
          case RequestId.GoAutoModel:
            {
              HatchInputForm FGForm = new HatchInputForm(RequestId.GoAutoModel);
              FGForm.ShowDialog();
              break;
            }
          case RequestId.GoVelvaNex:
            {
              HatchInputForm FGForm = new HatchInputForm(RequestId.GoVelvaNex);
              FGForm.ShowDialog();
              break;
            }
          case RequestId.GoNewDraftingHK:
            {
              HatchInputForm FGForm = new HatchInputForm(RequestId.GoNewDraftingHK);
              FGForm.ShowDialog();
              break;
            }
          case RequestId.GoNewModelHK:
            {
              HatchInputForm FGForm = new HatchInputForm(RequestId.GoNewModelHK);
              FGForm.ShowDialog();
              break;
            }
          case RequestId.QuickFill:
            {
              HatchInputForm FGForm = new HatchInputForm(RequestId.QuickFill);
              FGForm.ShowDialog();
              break;
            }
          case RequestId.GoQuickDrafting:
            {
              HatchInputForm FGForm = new HatchInputForm(RequestId.GoQuickDrafting);
              FGForm.ShowDialog();
              break;
            }
          case RequestId.GoQuickModel:
            {
              HatchInputForm FGForm = new HatchInputForm(RequestId.GoQuickModel);
              FGForm.ShowDialog();
              break;
            }
          case RequestId.ImportPats:
            {
              HatchInputForm FGForm = new HatchInputForm(RequestId.ImportPats);
              FGForm.ShowDialog();
              break;
            }
          case RequestId.ExportPats:
            {
              PackExportToFile();
              break;
            }
          case RequestId.ImportFromClipboard:
            {
              HatchInputForm FGForm = new HatchInputForm(RequestId.ImportFromClipboard);
              FGForm.ShowDialog();
              break;
            }
          case RequestId.ExportToClipboard:
            {
              PackExport("", App.isMetric, false);
              break;
            }
          case RequestId.fillOutForm:
            {
              App.HKForm.dgvAllPat.Sort(App.HKForm.dgvAllPat.Columns["PatName"], ListSortDirection.Ascending);
              break;
            }
          case RequestId.AddLineStyles:
            {
              App.CreateLineStyles();
              break;
            }
          case RequestId.ShowSettings:
            {
              HatchSettings HSForm = new HatchSettings();
              HSForm.ShowDialog();
              break;
            }
          case RequestId.validateType:
            {
              ValidateType();
              break;
            }
          case RequestId.validateName:
            {
              ValidateName();
              break;
            }
        }
        // Every handled request, and any id not listed, is followed by a full rebuild of the table
        // and grid.
        RefreshPatternTable();
        RefreshPatternGrid();
      }
      finally
      {
        // Runs even when a request throws.
        WakeFormUp();
      }
    }

    internal void WakeFormUp()
    {
      if (App.HKForm != null)
        App.HKForm.WakeUp();
    }

    /// <summary>
    /// Validate a Name change in the DataGridView
    /// </summary>
    private void ValidateName()
    {
      // Finds the pattern by its old name and target and renames it in one transaction; nothing
      // happens when it is not found.
      FillPatternElement FP = FillPatternElement.GetFillPatternElementByName(App.DBDoc, App.FTOstring2Target(App.oldTarget), App.oldName);
      if (FP != null)
      {
        FillPattern FPG = FP.GetFillPattern();
        Transaction transaction = new Transaction(App.DBDoc, "Rename Pattern");
        transaction.Start();
        FPG.Name = App.newName;
        FP.SetFillPattern(FPG);
        transaction.Commit();
      }
    }

    /// <summary>
    /// Change pattern target (drafting to model, model to drafting, or change orientation.
    /// </summary>
    private void ValidateType()
    {
      // Changes the target of the pattern found by its old name and target; the host orientation
      // is set only when the new target is Drafting.
      FillPatternElement FP = FillPatternElement.GetFillPatternElementByName(App.DBDoc, App.FTOstring2Target(App.oldTarget), App.oldName);
      if (FP != null)
      {
        FillPattern FPB = FP.GetFillPattern();
        if (FPB != null)
        {
          Transaction transaction = new Transaction(App.DBDoc, "Change Pattern Target/Orientation");
          transaction.Start();
          FPB.Target = App.FTOstring2Target(App.newTarget);
          if (FPB.Target == FillPatternTarget.Drafting)
            FPB.HostOrientation = App.String2HostOrientation(App.newOrientation);
          FP.SetFillPattern(FPB);
          transaction.Commit();
        }
      }
    }

    /// <summary>
    /// Lists the filled region types (f:), material cut patterns (c:) and surface patterns (s:)
    /// that use the named pattern. Up to maxFRT - 1 users are named, a ... line marks the limit,
    /// and the total is appended once the count reaches maxFRT. Example: maxFRT 5 with 7 users
    /// shows 4 names, ..., then (7 in all).
    /// </summary>
    internal static string PatternUsage(string FN, FillPatternTarget FT, int maxFRT, bool qScan)
    {
      string fillUse = "";
      FillPatternElement FP = FillPatternElement.GetFillPatternElementByName(App.DBDoc, FT, FN);
      if (FP == null)
      {
        return "";
      }
      // With qScan false the cached lists from an earlier scan are used, so they must have been
      // filled before the first call.
      if (qScan)
        filledRegionTypes = GetAllElements<FilledRegionType>();
      ElementId id = FP.Id;
      int nFRT = 0;
      foreach (FilledRegionType FRT in filledRegionTypes)
      {
        if (id == FRT.FillPatternId)
        {
          nFRT++;
          if (nFRT == 1)
            fillUse = "  f: " + FRT.Name;
          else if (nFRT < maxFRT)
            fillUse = fillUse + Environment.NewLine + "  f: " + FRT.Name;
          else if (nFRT == maxFRT)
            fillUse = fillUse + Environment.NewLine + " ... ";
        }
      }
      if (qScan)
        Materials = GetAllElements<Material>();
      ElementId mID;
      foreach (Material mat in Materials)
      {
        mID = mat.CutPatternId;
        if (id == mID)
        {
          nFRT++;
          if (nFRT == 1)
            fillUse = "  c: " + mat.Name;
          else if (nFRT < maxFRT)
            fillUse = fillUse + Environment.NewLine + "  c: " + mat.Name;
          else if (nFRT == maxFRT)
            fillUse = fillUse + Environment.NewLine + " ... ";
        }
        mID = mat.SurfacePatternId;
        if (id == mID)
        {
          nFRT++;
          if (nFRT == 1)
            fillUse = "  s: " + mat.Name;
          else if (nFRT < maxFRT)
            fillUse = fillUse + Environment.NewLine + "  s: " + mat.Name;
          else if (nFRT == maxFRT)
            fillUse = fillUse + Environment.NewLine + " ... ";
        }
      }
      // With maxFRT 1 even a single user gets (1 in all), so callers test only whether the result
      // is empty.
      if (nFRT >= maxFRT)
        fillUse = fillUse + "(" + nFRT + " in all)";
      return fillUse;
    }

    /// <summary>
    /// Deletes one element and throws when Revit reports that nothing was deleted; the caller must
    /// have a transaction open.
    /// </summary>
    internal static void DeleteElement(
      Autodesk.Revit.DB.Document document,
      Autodesk.Revit.DB.Element element)
    {
      Autodesk.Revit.DB.ElementId id = element.Id;

      ICollection<Autodesk.Revit.DB.ElementId> ids = document.Delete(id);

      if (0 == ids.Count)
        throw new System.Exception("Deleting the selected element in Revit failed.");
    }

    /// <summary>
    /// Delete one fill if it is not in use
    /// </summary>
    internal static void DeleteOnePattern(string PN, FillPatternTarget FT, bool complain)
    {
      // Deletes only when PatternUsage finds no users, and refuses solid fill only when complain is
      // set. Without complain, as in a purge, a solid fill reaching this point would be deleted, so
      // callers must filter solid fills first. The caller must have an open transaction.
      FillPatternElement FP = FillPatternElement.GetFillPatternElementByName(App.DBDoc, FT, PN);
      if (FP == null)
        return;
      FillPattern FPG = FP.GetFillPattern();

      // qScan is true, so every deletion rescans filled region types and materials.
      string fUsage = PatternUsage(PN, FT, 30, true);
      if (fUsage == "")
      {
        if (FPG.IsSolidFill && complain)
        {
          App.myTaskDialogShow("Solid fill", "Solid fill pattern cannot be deleted.");
          return;
        }
        DeleteElement(App.DBDoc, FP);
      }
      else if (complain)
      {
        App.myTaskDialogShow("Fill pattern in use", "\"" + PN + "\" is in use by:-" + Environment.NewLine + fUsage);
      }
      return;
    }

    /// <summary>
    /// Deletes the selected grid rows' patterns in one transaction, reporting each pattern that is
    /// in use or solid.
    /// </summary>
    internal static void DeleteSelectedPatterns()
    {
      if (App.HKForm.dgvAllPat.SelectedRows.Count > 0)
      {
        using (Transaction transaction = new Transaction(App.DBDoc, "Delete selected fills"))
        {
          transaction.Start();
          foreach (DataGridViewRow row in App.HKForm.dgvAllPat.SelectedRows)
          {
            string name = row.Cells["PatName"].Value.ToString();
            string type = row.Cells["PatType"].Value.ToString();
            DeleteOnePattern(name, App.FTOstring2Target(type), true);
          }
          transaction.Commit();
        }
      }
      return;
    }
    /// <summary>
    /// Same as DeleteSelectedPatterns but for the patterns in App.SelectedPatterns.
    /// </summary>
    internal static void DeleteListedPatterns()
    {
      if (App.SelectedPatterns.Count > 0)
      {
        using (Transaction transaction = new Transaction(App.DBDoc, "Delete selected fills"))
        {
          transaction.Start();
          foreach (FillPattern FP in App.SelectedPatterns)
          {
            string name = FP.Name;
            FillPatternTarget type = FP.Target;
            DeleteOnePattern(name, type, true);
          }
          transaction.Commit();
        }
      }
      return;
    }

    /// <summary>
    /// PurgePatterns
    /// </summary>
    private void PurgePatterns()
    {
      // Patterns are ordered by name so the confirmation lists them alphabetically.
      List<FillPatternElement> PatternsFiltered = (from fp in new FilteredElementCollector(App.DBDoc).OfClass(typeof(FillPatternElement)).OfType<FillPatternElement>() orderby fp.Name select fp).ToList();
      string confirm = "Purge these unused fills?";
      int purgeCount = 0;
      for (int iPattern = 0; iPattern < PatternsFiltered.Count; iPattern++)
      {
        FillPattern FP = PatternsFiltered[iPattern].GetFillPattern();
        // maxFRT 1 keeps the usage text short, since only its emptiness matters here.
        bool isUnused = PatternUsage(FP.Name, FP.Target, 1, true) == "";
        if (!FP.IsSolidFill && isUnused)
        {
          confirm = confirm + Environment.NewLine + "      " + FP.Name + " (" + FP.Target.ToString() + ")";
          purgeCount++;
        }
      }
      // Nothing is deleted unless the user confirms with OK.
      if (purgeCount > 0)
      {
        if (App.myTaskDialogShow("Purge", confirm, TaskDialogCommonButtons.Cancel | TaskDialogCommonButtons.Ok) == TaskDialogResult.Ok)
        {
          using (Transaction transaction = new Transaction(App.DBDoc, "Purge unused fills"))
          {
            transaction.Start();
            for (int iPattern = 0; iPattern < PatternsFiltered.Count; iPattern++)
            {
              FillPattern FP = PatternsFiltered[iPattern].GetFillPattern();
              // DeleteOnePattern checks usage again, so only unused patterns are deleted, and
              // solid fills are filtered out here because complain is false.
              if (!FP.IsSolidFill) DeleteOnePattern(FP.Name, FP.Target, false);
            }
            transaction.Commit();
          }
        }
      }
      else
      {
        App.myTaskDialogShow("Purge", "All loaded fills are currently in use", TaskDialogCommonButtons.Ok);
      }
    }

    //
    //  Pattern processing Functions
    //

    internal static List<T> GetAllElements<T>()
    {
      // Collects every element of class T in the document; the cast fails for a T that the class
      // filter does not accept.
      ElementClassFilter ecf = new ElementClassFilter(typeof(T));
      return new FilteredElementCollector(App.DBDoc).WherePasses(ecf).Cast<T>().ToList<T>();
    }

    internal static void enableCell(DataGridViewCell dc, bool enabled)
    {
      // Disabled cells become read-only and grey; enabled ones take the column's default colours.
      dc.ReadOnly = !enabled;         // allow modification
      if (!enabled)
      {
        dc.Style.BackColor = System.Drawing.Color.LightGray;
        dc.Style.ForeColor = System.Drawing.Color.DarkGray;             // block modification
      }
      else
      {
        dc.Style.BackColor = dc.OwningColumn.DefaultCellStyle.BackColor;
        dc.Style.ForeColor = dc.OwningColumn.DefaultCellStyle.ForeColor;
      }
    }

    /// <summary>
    /// Is this a fill pattern a basic Revit lines pattern?
    /// </summary>
    /// <param name="FP"></param>
    /// <returns></returns>
    public static bool isPlainFP(FillPattern FP)
    {
      // True when no grid has segments, including a pattern with no grids at all.
      bool plainFill = true;
      for (int i = 0; i < FP.GridCount; i++)
      {
        FillGrid FG = FP.GetFillGrid(i);
        plainFill = plainFill && (FG.GetSegments().Count == 0);
        if (plainFill == false)
        {
          break;
        }
      }
      return plainFill;
    }

    /// <summary>
    /// Add a fill pattern (if it is not already listed) to the collection that is written to the window grid.
    /// </summary>
    /// <param name="FP"></param>
    internal static void AddPatternToTable(FillPattern FP)
    {
      // A pattern matched by two comma-separated masks is listed once: patterns are compared by
      // name and target, because each lookup gives a new FillPattern instance.
      if (!fillPatterns.Any(p => p.Name == FP.Name && p.Target == FP.Target))
      {
        // The pattern is recorded before the usage scan below, so the rescan test sees a count of
        // 1 only for the first pattern of a refresh.
        fillPatterns.Add(FP);
        string PatN = FP.Name;
        // The swatch image is appended to the image list in the same order as rows are added.
        App.HKForm.imgSwatch.Images.Add(Swatch(FP, 100, 75, Color.Yellow, Color.Black));
        DataRow newRow = dtbPattern.NewRow();
        // nPats is incremented before use, so row numbers start at 1.
        newRow["PatOrder"] = ++nPats;
        newRow["PatName"] = PatN;
        if (FP.Target == FillPatternTarget.Model)
          newRow["PatType"] = App.Target2String(FP.Target);
        else
          newRow["PatType"] = App.Target2String(FP.Target) + "/" + App.HostOrientation2String(FP.HostOrientation);
        newRow["PatGrids"] = FP.GridCount;
        // Patterns with more grids than App.MaxSwatchGrids are counted and the label turns yellow
        // to show how many.
        if (FP.GridCount > App.MaxSwatchGrids)
        {
          nBigPats++;
          App.HKForm.lblSwatchLimit.BackColor = System.Drawing.Color.Yellow;
          if (nBigPats > 0)
          {
            App.HKForm.lblSwatchLimit.Text = nBigPats + ((nBigPats == 1) ? " grid >" : " grids >");
          }
        }

        // Shows Basic for patterns whose grids are all continuous, Custom when any grid has
        // dashes, and SOLID when there are no grids.
        newRow["PatStyle"] = (FP.GridCount > 0) ? (RequestHandler.isPlainFP(FP) ? "Basic" : "Custom") : "SOLID";

        // Only the first pattern of a refresh rescans usage; later ones reuse the cached lists,
        // which keeps a refresh to one scan.
        string fillUse = PatternUsage(FP.Name, FP.Target, 5, (fillPatterns.Count == 1));
        if (fillUse == "")
          App.FilteredUnusedCount++;
        else
          App.FilteredUsedCount++;
        newRow["PatUsed"] = (fillUse);
        // Provide index for location of Bitmap image
        newRow["PatSwatch"] = nPats.ToString();
        // New rows start unpicked.
        newRow["PatPicked"] = (false);
        // AcceptChanges marks the row as unchanged so it is not reported as pending.
        dtbPattern.Rows.Add(newRow);
        dtbPattern.AcceptChanges();
      }
    }

    /// <summary>
    /// Counts every fill pattern element in the document, ignoring the mask.
    /// </summary>
    internal static int GetProjectFillCount ()
    {
      return new FilteredElementCollector(App.DBDoc).OfClass(typeof(FillPatternElement)).OfType<FillPatternElement>().Count();
    }

    /// <summary>
    /// Rebuilds the pattern table from scratch: new columns, cleared counters and swatch images,
    /// then one AddPatternToTable call per matching pattern.
    /// </summary>
    internal static void RefreshPatternTable()
    {
      App.ProjectFillCount = GetProjectFillCount();
      // Create a Pattern data table 

      dtbPattern = new DataTable();
      dtbPattern.Columns.Add("PatOrder", typeof(int));
      dtbPattern.Columns.Add("PatName");
      dtbPattern.Columns.Add("PatType");
      dtbPattern.Columns.Add("PatGrids", typeof(int));
      dtbPattern.Columns.Add("PatStyle");
      dtbPattern.Columns.Add("PatUsed", typeof(string));
      dtbPattern.Columns.Add("PatSwatch");
      dtbPattern.Columns.Add("PatPicked", typeof(bool));
      dtbPattern.AcceptChanges();



      // A fresh list resets the duplicate check for this refresh.
      fillPatterns = new List<FillPattern>();
      nPats = 0;
      nBigPats = 0;
      App.HKForm.lblSwatchLimit.BackColor = System.Drawing.Color.White;
      App.HKForm.lblSwatchLimit.Text = "All <= ";
      App.HKForm.imgSwatch.Images.Clear();
      App.FilteredFillCount = 0;
      App.FilteredUsedCount = 0;
      App.FilteredUnusedCount = 0;
      List<FillPatternElement> PatternsFiltered;

      // A comma-separated mask is matched piece by piece with *term* wildcards; FilteredFillCount
      // counts the patterns listed, so a pattern hit by two terms is counted once.
      if (App.fillNameMask != "" && App.fillNameMask != "*")
      {
        // Mask terms are used as split, without trimming, so a term after a comma and a space
        // keeps its leading space.
        string[] mList = App.fillNameMask.Split(',');
        for (int j = 0; j < mList.Length; j++)
        {
          string mString = mList[j];
          PatternsFiltered = (from fpe in new FilteredElementCollector(App.DBDoc).OfClass(typeof(FillPatternElement)).OfType<FillPatternElement>() where fpe.Name.Like("*" + mString + "*") orderby fpe.Name select fpe).ToList<FillPatternElement>();
          int nPatternsFiltered = PatternsFiltered.Count();
          for (int i = 0; i < nPatternsFiltered; i++)
          {
            AddPatternToTable(PatternsFiltered[i].GetFillPattern());
          }
          App.FilteredFillCount = fillPatterns.Count;
        }
      }
      else
      {
        // Without a mask, or with a bare *, every pattern is listed in name order.
        PatternsFiltered = (from fpe in new FilteredElementCollector(App.DBDoc).OfClass(typeof(FillPatternElement)).OfType<FillPatternElement>() orderby fpe.Name select fpe).ToList<FillPatternElement>();
        int nPatternsFiltered = PatternsFiltered.Count();
        App.FilteredFillCount = App.FilteredFillCount + nPatternsFiltered;
        for (int i = 0; i < nPatternsFiltered; i++)
        {
          AddPatternToTable(PatternsFiltered[i].GetFillPattern());
        }

      }

    }

    /// <summary>
    /// Returns the index of the row whose name and type match the stashed pattern, or 0 when none
    /// is stashed or none matches.
    /// </summary>
    internal static int GetScrollingRowIndex()
    {
      int scrollIndex = 0;
      if (App.StashedFPName != null)
      {
        foreach (DataGridViewRow row in App.HKForm.dgvAllPat.Rows)
        {
          if (row.Cells["Patname"].Value.ToString().Equals(App.StashedFPName) && row.Cells["PatType"].Value.ToString().Equals(App.StashedFPTypeOrient))
          {
            scrollIndex = row.Index;
            break;
          }
        }
      }
      return scrollIndex;
    }

    /// <summary>
    /// Rebinds the grid, keeps a descending name sort if it had one and sorts ascending otherwise,
    /// scrolls back to the stashed pattern and clears the selection.
    /// </summary>
    internal static void RefreshPatternGrid()
    {
      App.HKForm.dgvAllPat.DataSource = dtbPattern;
      if (App.HKForm.dgvAllPat.SortOrder == SortOrder.Descending)
        App.HKForm.dgvAllPat.Sort(App.HKForm.dgvAllPat.Columns["PatName"], ListSortDirection.Descending);
      else
        App.HKForm.dgvAllPat.Sort(App.HKForm.dgvAllPat.Columns["PatName"], ListSortDirection.Ascending);
      App.HKForm.dgvAllPat.FirstDisplayedScrollingRowIndex = GetScrollingRowIndex();
      App.HKForm.dgvAllPat.ClearSelection();
    }

    /// <summary>
    /// Generates a new name by incrementing trailing number, or adding a number if None.
    /// </summary>
    /// <param name="FN"></param>
    /// <param name="FT"></param>
    /// <returns></returns>
    internal static string BumpPatternName(string FN, FillPatternTarget FT)
    {
      // Builds a new name from FN, dropping any final number word, and appends a counter that
      // starts at 2.
      string NName;
      int i, k;
      string baseName = FN;

      string[] words = baseName.Split(' ');
      int n = words.Count();
      // Only a last word that parses as an integer is removed: Brick 3 gives the base Brick, and
      // Brick 3a keeps its full text.
      if (Int32.TryParse(words[n - 1], out k))
      {
        baseName = "";
        for (i = 0; i < n - 1; i++)
        {
          baseName = baseName + words[i] + " ";
        }
        baseName = baseName.Trim();
      }
      else
        k = 0;
      // Counting starts at 2 whatever number was removed, so Brick 7 becomes Brick 2 when that
      // name is free.
      i = 2;
      NName = baseName + " " + (i.ToString().Trim());
      // The counter rises until the name is used neither by a pattern of the same target nor by an
      // open row popup.
      while (FillPatternElement.GetFillPatternElementByName(App.DBDoc, FT, NName) != null || !NameNotInPlay(NName, FT))
      {
        i++;
        NName = baseName + " " + (i.ToString().Trim());
      }
      return NName;
    }

    /// <summary>
    /// Return whether no current RowPopupForm shows this name and target
    /// </summary>
    /// <param name="FN"></param>
    /// <param name="FT"></param>
    /// <returns></returns>
    internal static bool NameNotInPlay(string FN, FillPatternTarget FT)
    {
      // Compares the name and target text of every open row popup; any match means the name is in
      // use.
      string T = App.Target2String(FT);
      bool isNotInPlay = true;
      for (int i = 0; i < App.PoppedRowForms.Count; i++)
      {
        RowPopupForm form = (RowPopupForm)App.PoppedRowForms[i];
        if (FN == form.txtPatName.Text && T == form.cmbType.Text)
          isNotInPlay = false;
      }
      return isNotInPlay;
    }

    /// <summary>
    /// Return a non-duplicate name (new or bumped)
    /// </summary>
    /// <param name="FN"></param>
    /// <param name="FT"></param>
    /// <returns></returns>
    internal static string GetNextPatternName(string FN, FillPatternTarget FT)
    {
      // FN is kept when it is free in the document and in open popups; otherwise a numbered
      // variant is made.
      if (FillPatternElement.GetFillPatternElementByName(App.DBDoc, FT, FN) == null && NameNotInPlay(FN,FT))
      {
        return FN;
      }
      return BumpPatternName(FN, FT);
    }

    // Catalogue selection routines

    internal static List<string> GetViewNames()
    {
      // Returns the names of drafting views only, sorted.
      List<View> Views = (from x in new FilteredElementCollector(App.DBDoc).OfClass(typeof(View)).ToElements().Cast<View>() where x.ViewType == ViewType.DraftingView select x).ToList<View>();
      List<string> ViewNames = (from v in Views select v.Name).ToList<string>();
      ViewNames.Sort();
      return ViewNames;
    }

    /// <summary>
    /// Returns all non-solid fill patterns, of either target.
    /// </summary>
    internal static List<FillPattern> GetFills()
    {
      List<FillPattern> Patterns = new List<FillPattern>();
      List<FillPatternElement> Elements = GetAllElements<FillPatternElement>();
      for (int i = 0; i < Elements.Count; i++)
      {
        FillPattern FP = Elements[i].GetFillPattern();
        if (!FP.IsSolidFill) Patterns.Add(FP);
      }
      return Patterns;
    }

    /// <summary>
    /// Names of all non-solid patterns; the same name can appear twice when used by both targets.
    /// </summary>
    internal static List<string> GetFillNames()
    {
      List<string> Patterns = new List<string>();
      List<FillPatternElement> Elements = GetAllElements<FillPatternElement>();
      for (int i = 0; i < Elements.Count; i++)
      {
        FillPattern FP = Elements[i].GetFillPattern();
        if (!FP.IsSolidFill) Patterns.Add(FP.Name);
      }
      return Patterns;
    }
    /// <summary>
    /// Names of non-solid patterns of one target only.
    /// </summary>
    internal static List<string> GetFillNames(FillPatternTarget FT)
    {
      List<string> Patterns = new List<string>();
      List<FillPatternElement> Elements = GetAllElements<FillPatternElement>();
      for (int i = 0; i < Elements.Count; i++)
      {
        FillPattern FP = Elements[i].GetFillPattern();
        if (!FP.IsSolidFill && FP.Target == FT) Patterns.Add(FP.Name);
      }
      return Patterns;
    }


  }
}
