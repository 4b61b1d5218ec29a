/*
 * Shows a pop-up editor for one fill pattern, with a preview swatch on the left and the name,
 * target, orientation and a tab control on the right. The constructor stores the source pattern,
 * and Load makes a working copy of it. Each edit then rebuilds or changes that copy and repaints
 * it through PopupRepaint. The transform tab parses the scale, rotation and move boxes and passes
 * them to TransformFP, while the basic edit tab mirrors unbroken grids in a DataTable that
 * PutSimple turns back into grids. Ok and the design tab hand the copy to the main form through
 * Exit, which also closes the form.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Color = System.Drawing.Color;
using Point = System.Drawing.Point;
using Form = System.Windows.Forms.Form;
using HorizontalAlignment = System.Windows.Forms.HorizontalAlignment;

namespace SOLLELIX
{

	//RowPopupForm

	internal class RowPopupForm : Form
	{

		#region Class data
		private const uint WM_KEYDOWN = 0x0100;
		private const uint WM_KEYUP = 0x0101;


		/// <summary>
		/// Source pattern given to the constructor; it is only read, as the base that every
		/// transform starts from.
		/// </summary>
		private FillPattern FPin;
		/// <summary>
		/// Working copy that the preview draws, the edits change, and Exit hands to App.FPnew.
		/// </summary>
		private FillPattern FPout;

		/// <summary>
		/// Rows of the basic edit grid, one per unbroken fill grid, in display units; bound to
		/// dgrSimple in Load.
		/// </summary>
		private System.Data.DataTable dtBasic;
		private Color popColor;
		/// <summary>
		/// Starts at zoomZero and is recomputed from the slider in trkHatchPop_ValueChanged.
		/// </summary>
		private double zoom;   //zoom value as exponential
		private bool bIsSolid;
		private bool bIsMetric;
		private bool bIsBasic;
		/// <summary>
		/// Also picks the preview colour in PopupRepaint and decides whether Ok and the edit tabs
		/// are enabled.
		/// </summary>
		private bool bOk2Go; //true if params OK for transformed pattern
		private bool bIsClosing;  //true if Close operation started
		private double dN; //num of transform fraction N/D
		private double dD; //den of transform fraction N/D
		private double dR; //transform rotation
		private double dX; //transform X axis movement 
		private double dY;//transform Y axis movement

		private const int zoomZero = 2; //corresponds to 100%
		/// <summary>
		/// Display units per pattern unit: 12 for inches or 12 × 25.4 = 304.8 for millimetres; grid
		/// and move values are divided by it before they go into the pattern.
		/// </summary>
		private double XL;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolTip ttpRowPop;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox txtNumerator;
		private System.Windows.Forms.TextBox txtDenominator;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox txtRotate;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox txtX;
		private System.Windows.Forms.TextBox txtY;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label lblAddLine;
		private System.Windows.Forms.Label lblDelLine;
		private System.Windows.Forms.DataGridView dgrSimple;
		private System.Windows.Forms.Panel pnlSimple;
		private System.Windows.Forms.Panel pnlTransform;
		private System.Windows.Forms.ComboBox cmbOrient;
		private System.Windows.Forms.Label lblCount;
		private System.Windows.Forms.Label lblType;
		private System.Windows.Forms.Label lblOrient;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Panel pnlRight;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.TextBox txtWhereUsed;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Panel pnlAttributes;
		private System.Windows.Forms.Panel pnlLeft;
		private System.Windows.Forms.Panel pnlSwatch;
		private System.Windows.Forms.PictureBox pbxRowPopup;
		private System.Windows.Forms.Panel pnlSwatchControl;
		private System.Windows.Forms.TrackBar trkHatchPop;
		private System.Windows.Forms.RadioButton rdbMm;
		private System.Windows.Forms.RadioButton rdbInch;
		private System.Windows.Forms.TabControl tabStyle;
		private System.Windows.Forms.TabPage tpgEdit;
		private System.Windows.Forms.TabPage tpgTransform;
		private System.Windows.Forms.Panel pnlMiddle;
		private System.Windows.Forms.Panel panel6;
		private System.Windows.Forms.Panel panel7;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.ImageList ImageList;
		private System.Windows.Forms.Panel panel8;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label lblStyle;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.TabPage tpgDesign;
		private System.Windows.Forms.DataGridViewTextBoxColumn Angle;
		private System.Windows.Forms.DataGridViewTextBoxColumn OriginX;
		private System.Windows.Forms.DataGridViewTextBoxColumn OriginY;
		private System.Windows.Forms.DataGridViewTextBoxColumn Spacing;
		private System.Windows.Forms.StatusStrip stsButtons;
		private System.Windows.Forms.GroupBox grpGrid;
		private System.Windows.Forms.RadioButton rdbOff;
		private System.Windows.Forms.ToolStripDropDownButton tsbCancel;
		internal System.Windows.Forms.ComboBox cmbType;
		internal System.Windows.Forms.TextBox txtPatName;
		private System.Windows.Forms.ToolStripSplitButton tsbPadding;
		internal System.Windows.Forms.ToolStripDropDownButton tsbOk;
		private System.Windows.Forms.HelpProvider helpProvider1;

		#endregion 
		#region Form init

		/// <summary>
		/// Owner is App.HKForm, which Load also uses to keep the first pop-up inside its size.
		/// </summary>
		internal RowPopupForm(FillPattern FP)
		{
			#region OPTIONAL
			//rescale the form to the display scale
			this.Owner = App.HKForm;
			// InitializeComponent must run before Scale, since it creates the controls being
			// scaled.
			InitializeComponent();
			SizeF scale = new SizeF(App.fDisplayScale, App.fDisplayScale);
			// Scale resizes the controls by the display factor, but column widths, the row
			// template, tool strip items and the tab item size are not controls, so the lines
			// below rescale them one by one.
			this.Scale(scale);

			//form-specific rescales
			for (int n = 0; n < dgrSimple.ColumnCount; n++)
			{
				dgrSimple.Columns[n].Width = App.Rescaled(dgrSimple.Columns[n].Width);
			}
			dgrSimple.RowTemplate.Height = App.Rescaled(dgrSimple.RowTemplate.Height);
			dgrSimple.ColumnHeadersHeight = App.Rescaled(dgrSimple.ColumnHeadersHeight);

			this.tsbCancel.Width = App.Rescaled(this.tsbCancel.Width);
			this.tsbOk.Width = App.Rescaled(this.tsbOk.Width);
			this.tsbPadding.Width = App.Rescaled(this.tsbPadding.Width);
			this.tabStyle.ItemSize = new Size(
													App.Rescaled(tabStyle.ItemSize.Width),
													App.Rescaled(tabStyle.ItemSize.Height)
													);
			#endregion

			FPin = FP;
		}

		/// <summary>
		/// Keeps the designer sizes with no display rescale and takes its owner from the caller
		/// instead of App.HKForm.
		/// </summary>
		internal RowPopupForm(FillPattern FP, Form myOwner)
		{
			this.Owner = myOwner;
			InitializeComponent();
			FPin = FP;
		}

		#endregion

		#region Swatch

		//redisplay the fill with changes
		private void PopupRepaint()
		{
			if (pbxRowPopup != null)
			{
				// This blank bitmap only supplies the width and height for Swatch, which returns
				// the bitmap that is actually shown.
				Bitmap Btm = new Bitmap(pbxRowPopup.Width, pbxRowPopup.Height);
				Bitmap Sized = Btm;  // only gives the size; disposed below
				string s = "";
				if (FPout != null)
				{
					// No grids means a solid fill, drawn in black with -1 passed where the valid
					// patterned case passes App.MaxSwatchGrids.
					if (FPout.GridCount == 0)
					{
						Btm = RequestHandler.Swatch(FPout, Btm.Width, Btm.Height, zoom, -1, !this.rdbOff.Checked, bIsMetric, Color.Black, ref s, false);
					}
					else
					{
						// When the transform inputs fail, FPout still holds the last valid pattern
						// and is drawn in light grey, so the user sees that the entry is not
						// applied.
						if (bOk2Go)
							Btm = RequestHandler.Swatch(FPout, Btm.Width, Btm.Height, zoom, App.MaxSwatchGrids, !this.rdbOff.Checked, bIsMetric, popColor, ref s, false);
						else
							Btm = RequestHandler.Swatch(FPout, Btm.Width, Btm.Height, zoom, -1, !this.rdbOff.Checked, bIsMetric, Color.LightGray, ref s, false);
					}
					// The old image is disposed only after the new one is in place, so the picture
					// box never holds a disposed image.
					Image Old = pbxRowPopup.Image;
					pbxRowPopup.Image = Btm;
					if (Old != null) Old.Dispose();
				}
				// Sized is the original blank bitmap, so this frees the blank once Btm points at
				// the swatch; when FPout is null it frees the same unused bitmap.
				Sized.Dispose();
				// Swatch fills s through ref and it becomes the window title; it stays empty when
				// FPout is null.
				this.Text = s;
			}
		}

		#endregion

		#region General Methods


		#region Simple line points - dealing with datatable

		/// <summary>
		/// These column names must match the grid columns' DataPropertyName and the keys that
		/// GetBasicTable, AddSimpleRow and PutSimple use.
		/// </summary>
		private DataTable BuildSimpleLineTable()
		{
			// All four columns are double, so the grid formats the cells as numbers and
			// GetDoubleFromColumn can parse them back.
			DataTable DT = new DataTable
			{
				Columns = { 
                                { "Angle", typeof(double) },
                                { "OriginX", typeof(double) },
                                { "OriginY", typeof(double) },
                                { "Spacing", typeof(double) } }
			};
			return DT;
		}


		//returns false if the FP is not basic
		//config datatable for displaying grid when basic
		private bool GetBasicTable(FillPattern FP)
		{

			// Once a grid with segments is found, bRslt stays false, so that grid and every later
			// one add no row and the method returns false.
			bool bRslt = true;
			// Pattern lengths are multiplied by XL to show them in inches or millimetres; for
			// example, an offset of 0.5 shows as 6 in or 152.4 mm.
			XL = (bIsMetric) ? 12d * 25.4 : 12d;
			//build a datatable to use on datagrid
			dtBasic.Clear();

			for (int i = 0; i < FP.GridCount; i++)
			{
				FillGrid FG = FP.GetFillGrid(i);
				bRslt = bRslt && FG.GetSegments().Count == 0;
				if (bRslt)
				{
					DataRow DR = dtBasic.NewRow();
					DR["Angle"] = RequestHandler.FRadDeg(FG.Angle);
					DR["OriginX"] = FG.Origin.U * XL;
					DR["OriginY"] = FG.Origin.V * XL;
					DR["Spacing"] = FG.Offset * XL;
					dtBasic.Rows.Add(DR);
					dtBasic.AcceptChanges();
				}
			}

			return bRslt;
		}

		#endregion


		//used by preview and also by ok button by caller
		// local transform transposes the original pattern to desired scale, rotation, and move; 
		// returns the transformed original pattern.
		// rotation and scale are about the origin, the move is applied afterwards
		// arguments: the original pattern, desired name and target, the intended scale, 
		//  rotation, and movement of new pattern
		//
		private FillPattern TransformFP(FillPattern FP, string PName, FillPatternTarget PType, FillPatternHostOrientation POrient, double Rotation, double TransX, double TransY, double ScaleUp)
		{
			// The result shares no grid objects with FP, because each grid is rebuilt below, so
			// changing the result leaves the source untouched.
			FillPattern NewFP = new FillPattern
			{
				Name = PName,
				HostOrientation = POrient,
				Target = PType
			};

			//get the grids
			List<FillGrid> LFG = new List<FillGrid>();
			for (int n = 0; n < FP.GridCount; n++)
			{
				FillGrid pFG = FP.GetFillGrid(n);
				FillGrid FG = new FillGrid();

				//transform all grids' angle (radians), origin uv, segment list, offset, shift here
				FG.Angle = pFG.Angle + Rotation;

				// The steps are rotate, then scale, then move; for example, origin (1, 0) with
				// dCos 0, dSin 1, ScaleUp 2 and a move of (0.5, 0) becomes (0, 1), then (0, 2),
				// then (0.5, 2).
				UV uv = pFG.Origin;
				double dU = uv.U;
				double dV = uv.V;

				// Rotation is in radians, the unit the caller converts to with FDegRad, so it is
				// added straight to the grid angle above.
				double dCos = RequestHandler.FCos(Rotation);
				double dSin = RequestHandler.FSin(Rotation);

				//rotate the origin about (0,0)
				FG.Origin = new UV(dU * dCos - dV * dSin,
												dU * dSin + dV * dCos);

				// scale by ScaleUp factor
				FG.Origin = FG.Origin * ScaleUp;

				//and finally, move the origin to desired x,y and adjust the rest of the parameters for scaling
				dU = FG.Origin.U;
				dV = FG.Origin.V;
				FG.Origin = new UV(dU + TransX, dV + TransY);
				// Shift, Offset and every segment length are scaled by ScaleUp but not rotated,
				// since they are measured along and across the grid's own direction.
				FG.Shift = pFG.Shift * ScaleUp;
				FG.Offset = pFG.Offset * ScaleUp;

				//lastly, rebuild the segment list
				IList<double> ld = pFG.GetSegments();
				IList<double> li = new List<double>();
				for (int i = 0; i < ld.Count; i++)
				{
					li.Add(ld[i] * ScaleUp);
				}
				FG.SetSegments(li);

				LFG.Add(FG);
			}
			NewFP.SetFillGrids(LFG);

			NewFP.Name = PName;
			NewFP.HostOrientation = POrient;
			NewFP.Target = PType;
			return NewFP;
		}

		//true if FP has no segments at all
		private bool IsFPBasic(FillPattern FP)
		{
			// A pattern with zero grids also returns true, so Load tests for solid before basic.
			bool bRslt = true;
			for (int n = 0; n < FP.GridCount; n++)
			{
				if (FP.GetFillGrid(n).GetSegments().Count > 0)
				{
					bRslt = false;
					break;
				}
			}
			return bRslt;
		}

		//returns constant in current units
		private double GetXL(bool isMetric)
		{
			// Same factor as set at the top of GetBasicTable: 12 or 304.8.
			return ((isMetric) ? 12 * 25.4 : 12);
		}

		//used to apply transform and redisplay
		private void PresentTransformOptions()
		{
			// Runs first, so the Ok button reads Add or Replace for the current name and type even
			// when the inputs below fail.
			CheckExistence();
			bool bNum_OK = double.TryParse(this.txtNumerator.Text, out this.dN);
			bool bDen_OK = double.TryParse(this.txtDenominator.Text, out this.dD);
			bool bRot_OK = double.TryParse(this.txtRotate.Text, out this.dR);
			bool bX_OK = double.TryParse(this.txtX.Text, out this.dX);
			bool bY_OK = double.TryParse(this.txtY.Text, out this.dY);
			// A failed parse falls back to the identity values (scale 1/1, no rotation, no move),
			// but bOk2Go below still blocks the transform.
			if (!bNum_OK) this.dN = 1d;
			if (!bDen_OK) this.dD = 1d;
			if (!bRot_OK) this.dR = 0d;
			if (!bX_OK) this.dX = 0d;
			if (!bY_OK) this.dY = 0d;
			// Every box must parse and be non-empty, N and D must be non-zero, the name must be
			// non-empty and the pattern must not be solid; for example, a D of 0 parses but fails
			// dD != 0.
			this.bOk2Go = bRot_OK && bX_OK && bY_OK &&
				!string.Equals(this.txtDenominator.Text, "0") &&
				bNum_OK && !(dN == 0) &&
				bDen_OK && !(dD == 0) &&
				!string.Equals(this.txtPatName.Text, "") &&
				!string.Equals(this.txtX.Text, "") &&
				!string.Equals(this.txtY.Text, "") &&
				!string.Equals(this.txtNumerator.Text, "") &&
				!string.Equals(this.txtDenominator.Text, "") &&
				!this.bIsSolid;
			if (bOk2Go)
			{
				// Move values are typed in display units and divided by XL into pattern units, so
				// a metric X of 304.8 gives dX 1; the scale is N/D, so 3 and 2 give 1.5.
				XL = GetXL(this.bIsMetric);
				this.dX = this.dX / XL;
				this.dY = this.dY / XL;
				// Each call starts again from FPin, so one transform never piles on top of an
				// earlier result.
				this.FPout = TransformFP(
					 this.FPin, //fill pattern
					 this.txtPatName.Text, //name
					 App.String2Target(cmbType.Text),   //target
					 App.String2HostOrientation(cmbOrient.Text),  //host orientation
					 RequestHandler.FDegRad(dR),   //rotation about (0,0) base plane
					 this.dX,    //x move after rotate
					 this.dY,  //y move after rotate
					 this.dN / this.dD); //"scale" up or down by this scaling factor
			}//always update the display - even if no transform to make
			PopupRepaint();
			// Filled for FPout's current name and target; when bOk2Go is false, FPout still holds
			// the last valid pattern.
			txtWhereUsed.Text = RequestHandler.PatternUsage(FPout.Name, FPout.Target, 50, true);
			lblCount.Text = this.FPout.GridCount.ToString();
			// The edit tabs and Ok are usable only while the inputs are valid, and the design tab
			// also needs App.isHKok.
			this.tpgEdit.Enabled = bOk2Go;
			this.tpgDesign.Enabled = bOk2Go && App.isHKok;
			tsbOk.Enabled = bOk2Go;

		}

		#endregion

		#region Form events

		private void RowPopupForm_Load(object sender, EventArgs e)
		{

			// An identity transform (no rotation or move, scale 1) copies FPin into FPout with
			// fresh grids, so edits never reach the source pattern.
			FPout = TransformFP(FPin, FPin.Name, FPin.Target, FPin.HostOrientation, 0d, 0d, 0d, 1d);
			ttpRowPop.Active = App.qShowToolTips;
			// Solid is judged by the grid count of the copy and basic by the segments of the
			// source, a test that a zero-grid pattern also passes.
			bIsSolid = FPout.GridCount == 0;
			bIsBasic = IsFPBasic(FPin);
			bOk2Go = true;

			//if this is a SOLID FILL disable edit stuff
			if (bIsSolid)
			{
				this.pnlTransform.Enabled = false;
				this.cmbOrient.Enabled = false;
				this.cmbType.Enabled = false;
				this.txtPatName.Enabled = false;
				this.trkHatchPop.Enabled = false;
				ttpRowPop.SetToolTip(this.pbxRowPopup, " This is SOLID FILL");
			}

			//install the simple line table
			dtBasic = BuildSimpleLineTable();
			int nByt = dtBasic.Rows.Count;
			// The table stays empty until the edit tab is opened, when GetBasicTable fills it from
			// FPout.
			dgrSimple.DataSource = dtBasic;

			// Without App.isHKok the design tab is disabled, so PageTab_Selecting refuses it and
			// PageTab_DrawItem greys it.
			if (!App.isHKok)
			{
				tpgDesign.ToolTipText = "requires coresident VelvaNex 4";
				if (App.isDomain)
				{
					tpgDesign.ToolTipText = tpgDesign.ToolTipText + " Professional or Team Edition";
				}
				tpgDesign.Enabled = false;
				tpgDesign.Cursor = Cursors.No;
			}

			//position the form
			this.StartPosition = FormStartPosition.Manual;
			// Each new pop-up sits 30 px right of and below the last one in App.PoppedRowForms;
			// the first one opens at the cursor.
			if (App.PoppedRowForms.Count > 0)
			{
				Form FM = App.PoppedRowForms[App.PoppedRowForms.Count - 1];
				this.Top = FM.Top + 30;
				this.Left = FM.Left + 30;
			}
			else
			{
				this.Top = Cursor.Position.Y;
				this.Left = Cursor.Position.X;
				// The cursor position is pulled back so that the form's bottom and right edges
				// stay within App.HKForm's height and width.
				if (this.Top > App.HKForm.Height - this.Height)
					this.Top = App.HKForm.Height - this.Height;
				if (this.Left > App.HKForm.Width - this.Width)
					this.Left = App.HKForm.Width - this.Width;
			}

			//init and DE-ASSOCIATE events watching user changes 
			this.txtDenominator.TextChanged -= txt_TextChanged;
			// These handlers are off while the default texts and selections are set below, so
			// those assignments don't fire them before zoom and units are set.
			this.txtNumerator.TextChanged -= txt_TextChanged;
			this.txtRotate.TextChanged -= txt_TextChanged;
			this.cmbOrient.SelectedIndexChanged -= cmbOrient_TextChanged;
			this.cmbType.SelectedIndexChanged -= cmbType_TextChanged;
			this.txtPatName.TextChanged -= txtPatName_TextChanged;

			this.txtDenominator.Text = "1";
			this.txtNumerator.Text = "1";
			this.txtRotate.Text = "0";
			this.txtX.Text = "0";
			this.txtY.Text = "0";
			this.txtPatName.Text = FPout.Name;
			// IndexOf maps the target and orientation text to the combo items; text not in the
			// list gives -1, which leaves no selection.
			this.cmbType.SelectedIndex = cmbType.Items.IndexOf(App.Target2String(FPout.Target));
			this.cmbOrient.SelectedIndex = cmbOrient.Items.IndexOf(App.HostOrientation2String(FPout.HostOrientation));

			//default zoom
			zoom = zoomZero; //zoom value as exponential
			popColor = Color.White;
			//RESTORE events watching user changes 
			this.txtDenominator.TextChanged += txt_TextChanged;
			// From here on, numeric, name and combo changes reach their handlers; the name box
			// gets txtPatName_TextChanged in addition to the designer's txtPatName_TextChanged_1.
			this.txtNumerator.TextChanged += txt_TextChanged;
			this.txtRotate.TextChanged += txt_TextChanged;
			this.cmbOrient.SelectedIndexChanged += cmbOrient_TextChanged;
			this.cmbType.SelectedIndexChanged += cmbType_TextChanged;
			this.txtPatName.TextChanged += txtPatName_TextChanged;

			//restore unit preferences
			bIsMetric = App.isMetric;

			//manage tabstyle editors & tooltips
			this.tabStyle.SelectedTab = this.tpgTransform;
			if (bIsSolid) //no editing allowed for solid
			{
				this.lblStyle.Text = "SOLID";
			}
			else
			{
				if (bIsBasic)
				{
					this.lblStyle.Text = "Basic";
				}
				else //pattern with segments
				{
					this.lblStyle.Text = "Custom";
					// Custom patterns have segments that the basic table can't hold, so the basic
					// edit tab is removed.
					tabStyle.TabPages.Remove(tpgEdit);
					ttpRowPop.SetToolTip(tabStyle, "Transform or edit Custom fill");
					// The remaining tabs share the control width; for example, 230 px over 2 pages
					// gives (230 - 3) / 2 = 113 px each.
					int n = (tabStyle.Width - 3) / tabStyle.TabPages.Count;
					tabStyle.ItemSize = new Size(n, tabStyle.ItemSize.Height);
				}
			}
			this.SetOrientVisible();

			//owner-drawn tabs
			this.tabStyle.DrawMode = TabDrawMode.OwnerDrawFixed;
			// Owner drawing lets disabled tabs show a dimmed icon and grey text.
			this.tabStyle.DrawItem += new DrawItemEventHandler(this.PageTab_DrawItem);
			this.tabStyle.Selecting += new TabControlCancelEventHandler(this.PageTab_Selecting);

			//validate the entries and present the pattern
			PresentTransformOptions();
		}

		private void SetOrientVisible()
		{
			// Host orientation applies only to drafting patterns, so the combo and its label hide
			// for model patterns.
			this.cmbOrient.Visible = FPout.Target == FillPatternTarget.Drafting;
			this.lblOrient.Visible = this.cmbOrient.Visible;
		}

		private void PageTab_Selecting(object sender, TabControlCancelEventArgs e)
		{
			// Disabled pages can't be selected, whether by a tab click or by code.
			if (!e.TabPage.Enabled) e.Cancel = true;
		}

		private void PageTab_DrawItem(object sender, DrawItemEventArgs e)
		{
			TabPage thisTab;
			TabControl thisTabControl;
			thisTabControl = sender as TabControl;
			thisTab = thisTabControl.TabPages[e.Index];
			RectangleF tabTextArea = (RectangleF)e.Bounds;
			// Only pages with an image index and a loaded image get an icon; other pages draw
			// their text from the tab's left edge.
			if (((thisTab.ImageIndex >= 0) &&
					(this.ImageList != null)) &&
					(this.ImageList.Images[thisTab.ImageIndex] != null))
			{
				int x = 3; //push image to right padding x pix
				int gap = 1; //gap in pixels between image and text
				int imgIndex = 0;
				// A disabled page swaps to its dim icon: index 4 for the edit page, 5 for the
				// design page and 0 for any other page.
				if (!thisTab.Enabled)
				{
					//dim the ImageIndex control
					if (thisTab == this.tpgEdit)
					{
						imgIndex = 4;
					}
					else
					{

						if (thisTab == this.tpgDesign)
						{
							imgIndex = 5;
						}
						else
						{
							imgIndex = 0;
						}
					}
				}
				else
				{
					//bright
					imgIndex = thisTab.ImageIndex;
				}
				Image thisImage = ImageList.Images[imgIndex];
				Rectangle imageBounds = new Rectangle(e.Bounds.X + x, e.Bounds.Y + 1, 16, 16);
				// Text starts after the padding, the image width and the gap; with a 16 px image
				// that is 3 + 16 + 1 = 20 px.
				float intBuffer = x + thisImage.Width + gap;

				// Centre the image vertically in the tab.
				imageBounds.Y += ((e.Bounds.Height - thisImage.Height) / 2);

				// Adjust text area.
				tabTextArea.X += intBuffer;
				tabTextArea.Width -= intBuffer;

				// Draw the image to the tab.
				e.Graphics.DrawImage(thisImage, imageBounds);
			}
			//grey text when disabled
			if (!thisTab.Enabled)
			{
				// Disabled pages draw their text in the system grey, and each brush is disposed
				// after its draw.
				using (System.Drawing.SolidBrush brushGray = new System.Drawing.SolidBrush(System.Drawing.SystemColors.GrayText))
				{
					e.Graphics.DrawString(thisTab.Text, thisTab.Font, brushGray, tabTextArea.X + 1, e.Bounds.Y + 3);
				}
			}
			else
			{
				using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(thisTab.ForeColor))
				{
					e.Graphics.DrawString(thisTab.Text, thisTab.Font, brush, tabTextArea.X + 1, e.Bounds.Y + 3);
				}
			}
		}

		//set the ok button text by whether the name exists
		private bool CheckExistence()
		{
			//Does fill of same target and name already exist in this document? 
			bool bRslt = FillPatternElement.GetFillPatternElementByName(App.DBDoc, App.String2Target(cmbType.Text), txtPatName.Text) != null;
			// The lookup uses the current type combo and name box, so both handlers that change
			// them call this to keep the button text right.
			this.tsbOk.Text = (bRslt) ? "Replace" : "Add";
			return bRslt;
		}

		//event when user changes a numerical control parameter
		private void txt_TextChanged(object sender, EventArgs e)
		{
			// Any of the five transform boxes rebuilds FPout from FPin and repaints.
			PresentTransformOptions();
		}

		//event form to user change fill name textbox
		private void txtPatName_TextChanged(object sender, EventArgs e)
		{
			// Renames the working copy in place without running a new transform, so the other
			// edits are kept.
			FPout.Name = txtPatName.Text;
			PopupRepaint();
		}

		//event form to user change type combobox
		private void cmbType_TextChanged(object sender, EventArgs e)
		{
			// SetOrientVisible reads FPout.Target, so the target is set first; CheckExistence
			// reads the combo text itself.
			FPout.Target = App.String2Target(cmbType.Text);
			CheckExistence();
			this.SetOrientVisible();
			PopupRepaint();
		}

		//event form to user change orientation
		private void cmbOrient_TextChanged(object sender, EventArgs e)
		{
			// Only the stored orientation changes; the swatch is not redrawn.
			FPout.HostOrientation = App.String2HostOrientation(cmbOrient.Text);
		}

		private void lblDelLine_MouseEnter(object sender, EventArgs e)
		{
			// The hover, press and release colours give the label button feedback, and leaving
			// restores the gold background.
			lblDelLine.BackColor = Color.FromArgb(192, 192, 255);    // "#C0C0FF"
		}
		private void lblDelLine_MouseLeave(object sender, EventArgs e)
		{
			lblDelLine.BackColor = Color.FromName("Gold");
		}
		private void lblDelLine_MouseDown(object sender, MouseEventArgs e)
		{
			lblDelLine.BackColor = Color.FromArgb(128, 128, 255);    // "#8080FF"
		}
		private void lblDelLine_MouseUp(object sender, MouseEventArgs e)
		{
			lblDelLine.BackColor = Color.FromArgb(192, 192, 255);    // "#C0C0FF"
		}


		private void lblAddLine_MouseEnter(object sender, EventArgs e)
		{
			lblAddLine.BackColor = Color.FromArgb(192, 192, 255);    // "#C0C0FF"
		}
		private void lblAddLine_MouseLeave(object sender, EventArgs e)
		{
			lblAddLine.BackColor = Color.FromName("Gold");
		}
		private void lblAddLine_MouseDown(object sender, MouseEventArgs e)
		{
			lblAddLine.BackColor = Color.FromArgb(128, 128, 255);    // "#8080FF"
		}
		private void lblAddLine_MouseUp(object sender, MouseEventArgs e)
		{
			lblAddLine.BackColor = Color.FromArgb(192, 192, 255);    // "#C0C0FF"
		}


		//dataRow list edits - update the count for user
		private void dgrSimple_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
		{
			// Shows the table's row count, which matches the number of grids PutSimple builds when
			// every row parses.
			lblCount.Text = dtBasic.Rows.Count.ToString();
		}

		private void dgrSimple_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
		{
			lblCount.Text = dtBasic.Rows.Count.ToString();
		}


		#region Simple line cell editing stuff

		//cell complaint hook; the message is not displayed
		private void CellComplain(string S)
		{

			DataGridViewTextBoxEditingControl dtc = dgrSimple.EditingControl as DataGridViewTextBoxEditingControl;
		}

		//returns true if value no good
		private bool CancelCell(int row, string h, string s)
		{
			bool bRslt = false;
			// Redraws the swatch with the row index passed to Swatch, before the value is checked.
			pbxRowPopup.Image = RequestHandler.Swatch(FPout, pbxRowPopup.Image.Width, pbxRowPopup.Image.Height, zoom, App.MaxSwatchGrids, !this.rdbOff.Checked, bIsMetric, popColor, false, row);
			DataGridViewTextBoxEditingControl dtc = dgrSimple.EditingControl as DataGridViewTextBoxEditingControl;
			double d;
			if (!double.TryParse(s, out d))
			{
				bRslt = true;
				CellComplain("must be real number");
			}
			else
			{
				if (h.Equals("Spacing"))
				{
					// The value is divided by XL into pattern units before the limit; for example,
					// a metric 3 mm gives about 0.0098 and passes, while 0.5 mm gives about 0.0016
					// and is rejected.
					if (Math.Abs(d) / XL < 0.00328084) //less than 1mm
					{
						bRslt = true;
						CellComplain("Spacing is too small");
					}
				}
				else
				{
					if (string.IsNullOrEmpty(s))
					{
						CellComplain("Cell cannot be empty");
						bRslt = true;
					}
				}
			}
			return bRslt;
		}

		private void dgrSimple_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			// Runs the same check on the committed value but ignores the result, so it only
			// refreshes the swatch for that row.
			if (dgrSimple.CurrentCell != null)
			{
				CancelCell(e.RowIndex,
										dgrSimple.Columns[e.ColumnIndex].HeaderText,
										(dgrSimple.CurrentCell.Value).ToString());
			}
		}

		//validate data row cell data for cell change
		private void dgrSimple_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
			// The new-row placeholder is skipped; for other rows, a true from CancelCell keeps the
			// user in the cell.
			if (!dgrSimple.Rows[e.RowIndex].IsNewRow)
				e.Cancel = CancelCell(e.RowIndex,
										dgrSimple.Columns[e.ColumnIndex].HeaderText,
										e.FormattedValue.ToString());
		}

		//used by putsimple:  get the elements of a data row
		private bool GetDoubleFromColumn(DataRow DR, string S, out double d)
		{
			d = 0d;
			bool bRslt = false;
			// An empty cell holds DBNull rather than null, so it reaches TryParse as an empty
			// string and fails, giving false and d = 0.
			if (DR[S] != null)
			{
				bRslt = double.TryParse(DR[S].ToString(), out d);
			}
			return bRslt;
		}

		//converts the datatable set to fill grids and pushes them in Preview
		private bool PutSimple()
		{
			// bRslt is ANDed across rows, so after the first row that fails to parse, no later row
			// adds a grid; the grids gathered up to then still replace FPout's grids.
			bool bRslt = true;
			XL = GetXL(bIsMetric);
			List<FillGrid> LFG = new List<FillGrid>();
			foreach (DataRow DR in this.dtBasic.Rows)
			{
				FillGrid FG = new FillGrid();
				double dOx = 0d;
				double dOy = 0d;
				double dA = 0d;
				double dS = 0d;

				bRslt = bRslt && GetDoubleFromColumn(DR, "OriginX", out dOx);
				bRslt = bRslt && GetDoubleFromColumn(DR, "OriginY", out dOy);
				bRslt = bRslt && GetDoubleFromColumn(DR, "Angle", out dA);
				bRslt = bRslt && GetDoubleFromColumn(DR, "Spacing", out dS);
				if (bRslt) //if parsing went ok, then add a grid
				{
					// Display values go back to pattern units by dividing by XL, and degrees go
					// back to radians; Shift is 0 and no segments are set, so each grid is an
					// unbroken line.
					FG.Origin = new UV(dOx / XL, dOy / XL);
					FG.Offset = dS / XL;
					FG.Angle = RequestHandler.FDegRad(dA);
					FG.Shift = 0;
					LFG.Add(FG);
				}
			}
			this.FPout.SetFillGrids(LFG);
			// The swatch is redrawn only when all rows parsed.
			if (bRslt) PopupRepaint();
			return bRslt;
		}

		private void dgrSimple_CellValidated(object sender, DataGridViewCellEventArgs e)
		{
			// After a cell passes validation, the whole table is rebuilt into FPout.
			PutSimple();
		}

		//get a default grid spacing in current units
		private double GetSpacing()
		{
			double dSpacing;
			// The defaults depend on target and units: model gets 250 mm or 8 in, and drafting
			// gets 3 mm or 0.125 in.
			if (FPout.Target == FillPatternTarget.Model)
			{
				dSpacing = (bIsMetric) ? 250d : 8d;
			}
			else
			{
				dSpacing = (bIsMetric) ? 3d : 0.125;
			}
			return dSpacing;
		}

		//generates row default values
		private void dgrSimple_DefaultValuesNeeded(object sender, DataGridViewRowEventArgs e)
		{
			// Rows added by lblAddLine use AddSimpleRow instead, with an angle of 0 rather than
			// 45.
			e.Row.Cells["Angle"].Value = 45d; //45 degrees angle to horizontal
			e.Row.Cells["OriginX"].Value = 0d;
			e.Row.Cells["OriginY"].Value = 0d;
			e.Row.Cells["Spacing"].Value = GetSpacing();
		}

		//injects new line data in simple dataset; caller must handle pattern presentation
		private void AddSimpleRow(double A)
		{
			//add new row
			DataRow DR = dtBasic.NewRow();
			DR["Angle"] = A;
			DR["OriginX"] = 0d;
			DR["OriginY"] = 0d;
			DR["Spacing"] = GetSpacing();
			// The row goes into the table the grid is bound to, so the grid shows it and RowsAdded
			// updates the count.
			dtBasic.Rows.Add(DR);
			dtBasic.AcceptChanges();
		}

		private void lblAddLine_Click(object sender, EventArgs e)
		{
			lblAddLine.BackColor = Color.FromName("Gold");
			// The table change alone does not reach FPout, so PutSimple follows; the delete label
			// shows once there are two or more rows.
			AddSimpleRow(0);
			PutSimple();
			lblDelLine.Visible = dtBasic.Rows.Count > 1;
		}

		private void lblDelLine_Click(object sender, EventArgs e)
		{
			lblDelLine.BackColor = Color.FromName("Gold");
			// The current cell's row index is used as the table index, so grid rows and table rows
			// must stay in the same order.
			if (dgrSimple.Rows.Count > 1)//never allow row count zero
			{
				int n = dgrSimple.CurrentCell.RowIndex;
				// Delete followed by AcceptChanges removes the row at once, so Rows.Count drops
				// before PutSimple rebuilds the grids.
				dtBasic.Rows[n].Delete();
				dtBasic.AcceptChanges();
				PutSimple();
			}
			lblDelLine.Visible = dtBasic.Rows.Count > 1; //can't have 0 left
		}

		//open the point entry form for the clicked cell
		private void dgrSimple_CellMouseRightClick(object sender, int RowIndex, int ColumnIndex)
		{
			// Header clicks have a RowIndex of -1 and are ignored.
			if (RowIndex >= 0)
			{
				string sHeader = dgrSimple.Columns[ColumnIndex].Name;

				Point pt = new Point();
				pt.X = this.Location.X + dgrSimple.Location.X + 200;
				pt.Y = this.Location.X + this.dgrSimple.Location.Y;
				// The swatch is redrawn with the clicked row passed to Swatch before the dialog
				// opens.
				pbxRowPopup.Image = RequestHandler.Swatch(FPout, pbxRowPopup.Image.Width, pbxRowPopup.Image.Height, zoom, App.MaxSwatchGrids, !this.rdbOff.Checked, bIsMetric, popColor, false, RowIndex);

				// Each column opens PointEntryForm in its own mode: 2 for the angle, 3 for spacing
				// with the angle also given, and 1 for the origin pair; OK writes RV1, and RV2 for
				// the origin, back into the cells.
				if (sHeader.Equals("Angle"))
				{
					string sV1 = dgrSimple.Rows[RowIndex].Cells["Angle"].Value.ToString();
					string sV2 = "1.0";
					using (PointEntryForm PEF = new PointEntryForm(
							2, //mode
							bIsMetric, //isMetric
							sV1, //value 1
							sV2)) //value 2
					{
						PEF.StartPosition = FormStartPosition.CenterParent;
						PEF.Text = "A point on this line (relative to line origin)";
						DialogResult DR = PEF.ShowDialog(this);
						// Assigning None keeps this form's own DialogResult unset after the child
						// dialog closes.
						DialogResult = DialogResult.None;
						if (DR == DialogResult.OK)
						{
							dgrSimple.Rows[RowIndex].Cells["Angle"].Value = PEF.RV1;
						}
					}
				}
				else
				{
					if (sHeader.Equals("Spacing"))
					{
						//prompt user to re-enter spacing 
						string sV1 = dgrSimple.Rows[RowIndex].Cells["Angle"].Value.ToString();
						string sV2 = dgrSimple.Rows[RowIndex].Cells["Spacing"].Value.ToString();
						using
								(PointEntryForm PEF = new PointEntryForm(
									3,
									bIsMetric,
									sV1,
									sV2))
						{
							PEF.StartPosition = FormStartPosition.CenterParent;
							PEF.Text = "A point on adjacent line (relative to line origin)";
							DialogResult DR = PEF.ShowDialog(this);
							DialogResult = DialogResult.None;
							if (DR == DialogResult.OK)
							{
								dgrSimple.Rows[RowIndex].Cells["Spacing"].Value = PEF.RV1;
							}
						}
					}
					else
					{
						if (sHeader.Equals("OriginX")
								|| sHeader.Equals("OriginY"))
						{
							//prompt user to re-enter origin 
							string sV1 = dgrSimple.Rows[RowIndex].Cells["OriginX"].Value.ToString();
							string sV2 = dgrSimple.Rows[RowIndex].Cells["OriginY"].Value.ToString();
							using (PointEntryForm PEF = new PointEntryForm(
										  1, //mode
										  bIsMetric, //metric or imperial units
										  sV1,
										  sV2))
							{
								PEF.StartPosition = FormStartPosition.CenterParent;
								PEF.Text = "Line origin (relative to global origin)";
								DialogResult DR = PEF.ShowDialog(this);
								DialogResult = DialogResult.None;
								if (DR == DialogResult.OK)
								{
									dgrSimple.Rows[RowIndex].Cells["OriginX"].Value = PEF.RV1;
									dgrSimple.Rows[RowIndex].Cells["OriginY"].Value = PEF.RV2;
								}
							}
						}
					}
				}
				// The entered value goes to the pattern at once, as a cell edit does when validated.
				PutSimple();
			}
		}

		//open a text editor over the given cell
		private void dgrSimple_CellGo(int ColumnIndex, int RowIndex)
		{
			// Header rows (-1) are skipped; a txtForm is laid over the cell at its screen position
			// and size.
			if (RowIndex >= 0)
			{
				DataGridViewCell dgvc = dgrSimple.CurrentCell;
				Rectangle rect = dgrSimple.GetCellDisplayRectangle(ColumnIndex, RowIndex, false);
				Point loc = dgrSimple.PointToScreen(rect.Location);
				Point size = new Point(rect.Width, rect.Height);
				Font thisfont = dgrSimple.Font;
				string value = dgvc.Value.ToString();

				FieldType FT;
				// Spacing cells get FieldType.Adequate and other columns get FieldType.Float; OK
				// writes the typed text into the cell.
				if (dgrSimple.Columns[ColumnIndex].HeaderText.Equals("Spacing"))
				{
					FT = FieldType.Adequate;
				}
				else
				{
					FT = FieldType.Float;
				}

				using (var txtBox = new txtForm(this, value, loc, size, thisfont, 0, FT, HorizontalAlignment.Right))
				{
					DialogResult dr = txtBox.ShowDialog();
					if (dr == DialogResult.OK)
					{
						dgvc.Value = txtBox.tbx.Text;
					}
				}

			}
		}

		private void dgrSimple_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			// The help handler sets App.bisHelping, so the click that follows a help request is
			// swallowed once and the flag is cleared.
			if (App.bisHelping)
			{
				App.bisHelping = false;
				return;   //skip behavior
			}
			if (e.Button == MouseButtons.Right)
			{
				dgrSimple_CellMouseRightClick(sender, e.RowIndex, e.ColumnIndex);
			}
			else
			{
				dgrSimple_CellMouseRightClick(sender, e.RowIndex, e.ColumnIndex);
			}
		}

		private void dgrSimple_CellClick(object sender, DataGridViewCellEventArgs e)
		{
			dgrSimple_CellMouseRightClick(sender, e.RowIndex, e.ColumnIndex);
		}

		#endregion

		//hand the result to the main form and close
		private void Exit(RequestId Id)
		{
			// MakeRequest takes only the request id, so the pattern travels through App.FPnew,
			// which is set first.
			App.FPnew = this.FPout;
			App.HKForm.MakeRequest(Id);
			this.Close();
		}

		//user confirms "OK": add or replace the fill
		private void btnOk_Click(object sender, EventArgs e)
		{
			// The same Add request is sent whether the button reads Add or Replace.
			Exit(RequestId.Add);
		}


		//user selects tab - act accordingly
		private void tabStyle_Selected(object sender, TabControlEventArgs e)
		{
			if (tabStyle.SelectedTab == this.tpgEdit)  //change the payload, but not the tab
			{
				// The table is filled from FPout, the transformed copy, so basic editing starts
				// from the current transform.
				this.GetBasicTable(this.FPout);
				// The tab pages change only after the TabControl's own Selected event is over.
				BeginInvoke((MethodInvoker)delegate
				{
					// With the transform page gone, a later transform can't rebuild FPout from
					// FPin over the line edits.
					tabStyle.TabPages.Remove(tpgTransform);
					ttpRowPop.SetToolTip(tabStyle, "edit Basic or Custom fill");
					// Same width split as in Load, for the pages that remain.
					int n = (tabStyle.Width - 3) / tabStyle.TabPages.Count;
					tabStyle.ItemSize = new Size(n, tabStyle.ItemSize.Height);
					tabStyle.Refresh();
				});
			}
			else
			{
				if (tabStyle.SelectedTab == this.tpgDesign)
				{
					TabPage TP = tpgDesign;
					if (TP.Enabled)
					{
						// Exit is deferred in the same way, so the form closes after the Selected
						// event finishes.
						BeginInvoke((MethodInvoker)delegate { Exit(RequestId.EditWithVelvaNex); });
					}
					else
					{
						TP.Cursor = Cursors.No;
					}
				}
			}
		}


		#endregion
		#region User input and Alternate events

		private void trkHatchPop_ValueChanged(object sender, EventArgs e)
		{
			// The exponent passed to FPow is 1 at the default value of 40, 3 at 0 and -1 at 80,
			// and it moves by 0.05 per tick.
			this.zoom = RequestHandler.FPow(2, (1 - 0.05 * (trkHatchPop.Value - 40)));
			PopupRepaint();
		}

		private void RowPopupForm_Resize(object sender, EventArgs e)
		{
			// The swatch bitmap is sized to the picture box, so each resize redraws it.
			PopupRepaint();
		}

		#region session dialog
		private void RowPopupForm_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
		{
		}
		//This logic recovers the help topic for hovered element from the controls tag
		private void RowPopupForm_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
			// Set before help is shown, so the next grid or text box click is skipped rather than
			// opening an editor.
			App.bisHelping = true;
			// The control's Tag string is passed as the topic id; a control without a Tag passes
			// null.
			string sA = (string)((Control)sender).Tag;
			Help.ShowHelp(
							this,
							App.HelpLocation,
							HelpNavigator.TopicId,    //helpTopicId
							sA);
			hlpevent.Handled = true;
		}

		private void RowPopupForm_DoubleClick(object sender, EventArgs e)
		{
		}

		//remove this form from the popped form list
		private void RowPopupForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Keeps the list to open forms, so the cascade placement in Load offsets from a form
			// that is still shown.
			App.PoppedRowForms.Remove(this);
		}

		private void RowPopupForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			bIsClosing = true;
		}

		//user cancels; close the form
		private void btnCancel_Click(object sender, EventArgs e)
		{
			// Closing this way sends no request and doesn't set App.FPnew.
			bIsClosing = true;
			this.Close();
		}
		#endregion

		//focus
		private void RowPopupForm_Activated(object sender, EventArgs e)
		{
			// App.isActive tracks whether this pop-up has focus.
			App.isActive = true;
		}

		private void RowPopupForm_Deactivate(object sender, EventArgs e)
		{
			App.isActive = false;
		}


		private void txtPatName_TextChanged_1(object sender, EventArgs e)
		{
			// Wired by the designer; it keeps the Add or Replace text in step with the name.
			CheckExistence();
		}

		//user changes units
		private void rdb_CheckedChanged(object sender, EventArgs e)
		{
			// The off and inch buttons both leave bIsMetric false; only rdbMm switches to
			// millimetres, while rdbOff only turns the preview grid off.
			bIsMetric = (this.rdbMm.Checked);
			// A loaded lines table shows the same lines in the new unit, as PutSimple reads them.
			if (tabStyle.SelectedTab == this.tpgEdit) this.GetBasicTable(this.FPout);
			PopupRepaint();
		}

		private void tsb_MouseDown(object sender, MouseEventArgs e)
		{
			// The cast requires a ToolStripDropDownButton sender, which tsbCancel and tsbOk are.
			ToolStripDropDownButton tsb = (ToolStripDropDownButton)sender;
			tsb.BackColor = Color.LightSlateGray;
		}

		private void tsb_MouseUp(object sender, MouseEventArgs e)
		{
			ToolStripDropDownButton tsb = (ToolStripDropDownButton)sender;
			tsb.BackColor = Color.LightSteelBlue;
		}

		private void tsb_MouseEnter(object sender, EventArgs e)
		{
			ToolStripDropDownButton tsb = (ToolStripDropDownButton)sender;
			tsb.BackColor = Color.LightSteelBlue;
		}

		private void tsb_MouseLeave(object sender, EventArgs e)
		{
			ToolStripDropDownButton tsb = (ToolStripDropDownButton)sender;
			tsb.BackColor = Color.Gold;
		}

		private void btn_MouseDown(object sender, MouseEventArgs e)
		{
			// These handlers are shared by the radio buttons and the tab control, so the sender is
			// taken as a plain Control.
			Control C = (Control)sender;
			C.BackColor = Color.LightSlateGray;
		}

		private void btn_MouseUp(object sender, MouseEventArgs e)
		{
			Control C = (Control)sender;
			C.BackColor = Color.LightSteelBlue;
		}

		private void btn_MouseEnter(object sender, EventArgs e)
		{
			Control C = (Control)sender;
			C.BackColor = Color.LightSteelBlue;
		}

		private void btn_MouseLeave(object sender, EventArgs e)
		{
			Control C = (Control)sender;
			C.BackColor = Color.Gold;
		}

		private void txtGo(object sender, EventArgs e)
		{
			if (App.bisHelping)
			{
				App.bisHelping = false;
				return;   //skip behavior
			}
			// The transform and name boxes are read-only, so their text is entered only through
			// this overlay form placed over the box.
			var txtBox = (TextBox)sender;
			Point loc = txtBox.PointToScreen(new Point(0, 0));
			Point size = new Point(txtBox.Width, txtBox.Height);
			Font thisfont = txtBox.Font;

			FieldType FT;
			// N and D use FieldType.NonZero, the name uses FieldType.Text and the rest use
			// FieldType.Float.
			if ((txtBox == txtNumerator) || (txtBox == txtDenominator))
			{
				FT = FieldType.NonZero;
			}
			else
			{
				if (txtBox == txtPatName)
				{
					FT = FieldType.Text;
				}
				else
				{
					FT = FieldType.Float;
				}
			}
			using (var W = new txtForm(this, txtBox.Text, loc, size, thisfont, 0, FT, txtBox.TextAlign))
			{
				DialogResult dr = W.ShowDialog();
				if (dr == DialogResult.OK)
				{
					// Writing Text fires the box's TextChanged handler, which reapplies the
					// transform or the rename.
					txtBox.Text = W.tbx.Text;
				}
			}
		}

		private void txt_Click(object sender, EventArgs e)
		{
			txtGo(sender, e);
		}


		//swallow the Delete key
		#region Key handling

		private void RowPopupForm_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
		}

		//based on value of message, return true if processed
		protected override bool ProcessKeyPreview(ref Message m)
		{
			// The Delete key is swallowed at every key-processing stage, so the
			// grid and text boxes never act on it.
			if (((int)m.WParam & 0xffff) == (int)Keys.Delete)
			{
				return true;
			}
			return base.ProcessKeyPreview(ref m);
		}

		protected override bool ProcessKeyEventArgs(ref Message m)
		{
			// The low 16 bits of WParam carry the virtual key code that is compared with
			// Keys.Delete.
			if (((int)m.WParam & 0xffff) == (int)Keys.Delete)
			{
				return true;
			}
			return base.ProcessKeyEventArgs(ref m);
		}

		//"true" means "I handled the keystroke"
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// keyData includes the modifiers, so only a bare Delete matches here; the two
			// overrides above compare the key code alone.
			if (keyData == Keys.Delete)
			{
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}




		#endregion
		#endregion

		protected override void Dispose(bool disposing)
		{
			// components holds the tooltip and the image list, so they are disposed with the form.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Builds and wires the controls: the transform boxes, the name box and the grid are
		/// read-only, so edits pass through txtGo and the point dialog; control Tags feed the help
		/// topics; the slider runs from 0 to 80 starting at 40; and KeyPreview lets the form see
		/// keys first.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle25 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle26 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle27 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle28 = new System.Windows.Forms.DataGridViewCellStyle();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RowPopupForm));
			this.ttpRowPop = new System.Windows.Forms.ToolTip(this.components);
			this.pnlTransform = new System.Windows.Forms.Panel();
			this.label8 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.txtY = new System.Windows.Forms.TextBox();
			this.txtX = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.txtRotate = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.txtDenominator = new System.Windows.Forms.TextBox();
			this.txtNumerator = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.pnlSimple = new System.Windows.Forms.Panel();
			this.dgrSimple = new System.Windows.Forms.DataGridView();
			this.Angle = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.OriginX = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.OriginY = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Spacing = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.lblDelLine = new System.Windows.Forms.Label();
			this.lblAddLine = new System.Windows.Forms.Label();
			this.cmbType = new System.Windows.Forms.ComboBox();
			this.cmbOrient = new System.Windows.Forms.ComboBox();
			this.txtPatName = new System.Windows.Forms.TextBox();
			this.txtWhereUsed = new System.Windows.Forms.TextBox();
			this.rdbInch = new System.Windows.Forms.RadioButton();
			this.rdbMm = new System.Windows.Forms.RadioButton();
			this.trkHatchPop = new System.Windows.Forms.TrackBar();
			this.pbxRowPopup = new System.Windows.Forms.PictureBox();
			this.tpgEdit = new System.Windows.Forms.TabPage();
			this.tpgTransform = new System.Windows.Forms.TabPage();
			this.tabStyle = new System.Windows.Forms.TabControl();
			this.tpgDesign = new System.Windows.Forms.TabPage();
			this.ImageList = new System.Windows.Forms.ImageList(this.components);
			this.panel3 = new System.Windows.Forms.Panel();
			this.panel8 = new System.Windows.Forms.Panel();
			this.lblCount = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.lblStyle = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.lblOrient = new System.Windows.Forms.Label();
			this.lblType = new System.Windows.Forms.Label();
			this.lblName = new System.Windows.Forms.Label();
			this.pnlRight = new System.Windows.Forms.Panel();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.panel6 = new System.Windows.Forms.Panel();
			this.label2 = new System.Windows.Forms.Label();
			this.pnlAttributes = new System.Windows.Forms.Panel();
			this.panel7 = new System.Windows.Forms.Panel();
			this.panel4 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.stsButtons = new System.Windows.Forms.StatusStrip();
			this.tsbPadding = new System.Windows.Forms.ToolStripSplitButton();
			this.tsbCancel = new System.Windows.Forms.ToolStripDropDownButton();
			this.tsbOk = new System.Windows.Forms.ToolStripDropDownButton();
			this.pnlLeft = new System.Windows.Forms.Panel();
			this.pnlSwatch = new System.Windows.Forms.Panel();
			this.pnlSwatchControl = new System.Windows.Forms.Panel();
			this.grpGrid = new System.Windows.Forms.GroupBox();
			this.rdbOff = new System.Windows.Forms.RadioButton();
			this.pnlMiddle = new System.Windows.Forms.Panel();
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.pnlTransform.SuspendLayout();
			this.pnlSimple.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgrSimple)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.trkHatchPop)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbxRowPopup)).BeginInit();
			this.tpgEdit.SuspendLayout();
			this.tpgTransform.SuspendLayout();
			this.tabStyle.SuspendLayout();
			this.panel3.SuspendLayout();
			this.panel8.SuspendLayout();
			this.panel1.SuspendLayout();
			this.pnlRight.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.panel6.SuspendLayout();
			this.pnlAttributes.SuspendLayout();
			this.panel7.SuspendLayout();
			this.panel4.SuspendLayout();
			this.panel2.SuspendLayout();
			this.stsButtons.SuspendLayout();
			this.pnlLeft.SuspendLayout();
			this.pnlSwatch.SuspendLayout();
			this.pnlSwatchControl.SuspendLayout();
			this.grpGrid.SuspendLayout();
			this.pnlMiddle.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlTransform
			// 
			this.pnlTransform.BackColor = System.Drawing.Color.Gold;
			this.pnlTransform.Controls.Add(this.label8);
			this.pnlTransform.Controls.Add(this.label7);
			this.pnlTransform.Controls.Add(this.txtY);
			this.pnlTransform.Controls.Add(this.txtX);
			this.pnlTransform.Controls.Add(this.label6);
			this.pnlTransform.Controls.Add(this.label5);
			this.pnlTransform.Controls.Add(this.txtRotate);
			this.pnlTransform.Controls.Add(this.label3);
			this.pnlTransform.Controls.Add(this.label1);
			this.pnlTransform.Controls.Add(this.txtDenominator);
			this.pnlTransform.Controls.Add(this.txtNumerator);
			this.pnlTransform.Controls.Add(this.label4);
			this.pnlTransform.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlTransform.Location = new System.Drawing.Point(0, 0);
			this.pnlTransform.Name = "pnlTransform";
			this.pnlTransform.Size = new System.Drawing.Size(222, 151);
			this.pnlTransform.TabIndex = 38;
			this.ttpRowPop.SetToolTip(this.pnlTransform, "scale, rotate, move entire fill");
			// 
			// label8
			// 
			this.label8.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(89, 91);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(14, 13);
			this.label8.TabIndex = 41;
			this.label8.Text = "X";
			// 
			// label7
			// 
			this.label7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(139, 91);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(14, 13);
			this.label7.TabIndex = 40;
			this.label7.Text = "Y";
			// 
			// txtY
			// 
			this.txtY.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.txtY.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtY.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtY.Location = new System.Drawing.Point(153, 91);
			this.txtY.Name = "txtY";
			this.txtY.ReadOnly = true;
			this.txtY.Size = new System.Drawing.Size(34, 15);
			this.txtY.TabIndex = 4;
			this.txtY.Text = "0";
			this.txtY.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.ttpRowPop.SetToolTip(this.txtY, "vertical translation (units)");
			this.txtY.Click += new System.EventHandler(this.txt_Click);
			this.txtY.TextChanged += new System.EventHandler(this.txt_TextChanged);
			// 
			// txtX
			// 
			this.txtX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.txtX.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtX.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtX.Location = new System.Drawing.Point(104, 91);
			this.txtX.Name = "txtX";
			this.txtX.ReadOnly = true;
			this.txtX.Size = new System.Drawing.Size(34, 15);
			this.txtX.TabIndex = 3;
			this.txtX.Text = "0";
			this.txtX.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.ttpRowPop.SetToolTip(this.txtX, "horizontal translation (units)");
			this.txtX.Click += new System.EventHandler(this.txt_Click);
			this.txtX.TextChanged += new System.EventHandler(this.txt_TextChanged);
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(22, 91);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(46, 13);
			this.label6.TabIndex = 37;
			this.label6.Text = "Move";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.ttpRowPop.SetToolTip(this.label6, "Set scaling factor as vulgar fraction N/D");
			// 
			// label5
			// 
			this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(139, 67);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(45, 13);
			this.label5.TabIndex = 36;
			this.label5.Text = "degrees";
			// 
			// txtRotate
			// 
			this.txtRotate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.txtRotate.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtRotate.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtRotate.Location = new System.Drawing.Point(104, 67);
			this.txtRotate.Name = "txtRotate";
			this.txtRotate.ReadOnly = true;
			this.txtRotate.Size = new System.Drawing.Size(34, 15);
			this.txtRotate.TabIndex = 2;
			this.txtRotate.Text = "0";
			this.txtRotate.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.ttpRowPop.SetToolTip(this.txtRotate, "rotation about origin in degrees");
			this.txtRotate.Click += new System.EventHandler(this.txt_Click);
			this.txtRotate.TextChanged += new System.EventHandler(this.txt_TextChanged);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(22, 69);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(46, 13);
			this.label3.TabIndex = 34;
			this.label3.Text = "Rotate";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.ttpRowPop.SetToolTip(this.label3, "Rotation about origin in degrees");
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(139, 43);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(12, 13);
			this.label1.TabIndex = 33;
			this.label1.Text = "/";
			// 
			// txtDenominator
			// 
			this.txtDenominator.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.txtDenominator.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtDenominator.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtDenominator.Location = new System.Drawing.Point(153, 43);
			this.txtDenominator.Name = "txtDenominator";
			this.txtDenominator.ReadOnly = true;
			this.txtDenominator.Size = new System.Drawing.Size(34, 15);
			this.txtDenominator.TabIndex = 1;
			this.txtDenominator.Text = "1";
			this.txtDenominator.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.ttpRowPop.SetToolTip(this.txtDenominator, "scale factor denominator");
			this.txtDenominator.Click += new System.EventHandler(this.txt_Click);
			this.txtDenominator.TextChanged += new System.EventHandler(this.txt_TextChanged);
			// 
			// txtNumerator
			// 
			this.txtNumerator.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.txtNumerator.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtNumerator.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtNumerator.Location = new System.Drawing.Point(104, 43);
			this.txtNumerator.Name = "txtNumerator";
			this.txtNumerator.ReadOnly = true;
			this.txtNumerator.Size = new System.Drawing.Size(34, 15);
			this.txtNumerator.TabIndex = 0;
			this.txtNumerator.Text = "1";
			this.txtNumerator.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.ttpRowPop.SetToolTip(this.txtNumerator, "scale factor numerator");
			this.txtNumerator.Click += new System.EventHandler(this.txt_Click);
			this.txtNumerator.TextChanged += new System.EventHandler(this.txt_TextChanged);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(22, 45);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(46, 13);
			this.label4.TabIndex = 0;
			this.label4.Text = "Scale";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.ttpRowPop.SetToolTip(this.label4, "Set scaling factor as fraction N/D");
			// 
			// pnlSimple
			// 
			this.pnlSimple.BackColor = System.Drawing.Color.Cornsilk;
			this.pnlSimple.Controls.Add(this.dgrSimple);
			this.pnlSimple.Controls.Add(this.lblDelLine);
			this.pnlSimple.Controls.Add(this.lblAddLine);
			this.pnlSimple.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlSimple.Location = new System.Drawing.Point(0, 0);
			this.pnlSimple.Name = "pnlSimple";
			this.pnlSimple.Size = new System.Drawing.Size(222, 151);
			this.pnlSimple.TabIndex = 42;
			this.ttpRowPop.SetToolTip(this.pnlSimple, "add, remove unbroken lines");
			// 
			// dgrSimple
			// 
			this.dgrSimple.AllowUserToAddRows = false;
			this.dgrSimple.AllowUserToDeleteRows = false;
			this.dgrSimple.BackgroundColor = System.Drawing.Color.Cornsilk;
			this.dgrSimple.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.dgrSimple.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
			dataGridViewCellStyle25.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle25.BackColor = System.Drawing.Color.Gold;
			dataGridViewCellStyle25.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle25.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle25.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle25.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle25.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dgrSimple.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle25;
			this.dgrSimple.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgrSimple.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Angle,
            this.OriginX,
            this.OriginY,
            this.Spacing});
			dataGridViewCellStyle26.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopRight;
			dataGridViewCellStyle26.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle26.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle26.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle26.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle26.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle26.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.dgrSimple.DefaultCellStyle = dataGridViewCellStyle26;
			this.dgrSimple.Dock = System.Windows.Forms.DockStyle.Right;
			this.dgrSimple.Location = new System.Drawing.Point(22, 0);
			this.dgrSimple.MultiSelect = false;
			this.dgrSimple.Name = "dgrSimple";
			this.dgrSimple.ReadOnly = true;
			this.dgrSimple.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
			dataGridViewCellStyle27.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle27.BackColor = System.Drawing.Color.Gold;
			dataGridViewCellStyle27.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle27.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle27.Format = "g5";
			dataGridViewCellStyle27.NullValue = null;
			dataGridViewCellStyle27.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle27.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle27.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dgrSimple.RowHeadersDefaultCellStyle = dataGridViewCellStyle27;
			this.dgrSimple.RowHeadersVisible = false;
			this.dgrSimple.RowHeadersWidth = 20;
			this.dgrSimple.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			dataGridViewCellStyle28.Format = "G6";
			dataGridViewCellStyle28.NullValue = null;
			this.dgrSimple.RowsDefaultCellStyle = dataGridViewCellStyle28;
			this.dgrSimple.RowTemplate.Height = 20;
			this.dgrSimple.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.dgrSimple.ShowCellToolTips = false;
			this.dgrSimple.Size = new System.Drawing.Size(200, 151);
			this.dgrSimple.TabIndex = 13;
			this.ttpRowPop.SetToolTip(this.dgrSimple, "click to edit as point");
			this.dgrSimple.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgrSimple_CellMouseClick);
			this.dgrSimple.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgrSimple_CellValidated);
			this.dgrSimple.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgrSimple_CellValidating);
			this.dgrSimple.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgrSimple_CellValueChanged);
			this.dgrSimple.DefaultValuesNeeded += new System.Windows.Forms.DataGridViewRowEventHandler(this.dgrSimple_DefaultValuesNeeded);
			this.dgrSimple.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.dgrSimple_RowsAdded);
			this.dgrSimple.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.dgrSimple_RowsRemoved);
			// 
			// Angle
			// 
			this.Angle.DataPropertyName = "Angle";
			this.Angle.HeaderText = "Angle";
			this.Angle.MinimumWidth = 10;
			this.Angle.Name = "Angle";
			this.Angle.ReadOnly = true;
			this.Angle.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.Angle.ToolTipText = "line angle to horizontal (degrees)";
			this.Angle.Width = 45;
			// 
			// OriginX
			// 
			this.OriginX.DataPropertyName = "OriginX";
			this.OriginX.HeaderText = "Origin.X";
			this.OriginX.MinimumWidth = 10;
			this.OriginX.Name = "OriginX";
			this.OriginX.ReadOnly = true;
			this.OriginX.ToolTipText = "origin X co-ordinate ";
			this.OriginX.Width = 45;
			// 
			// OriginY
			// 
			this.OriginY.DataPropertyName = "OriginY";
			this.OriginY.HeaderText = "Origin.Y";
			this.OriginY.MinimumWidth = 10;
			this.OriginY.Name = "OriginY";
			this.OriginY.ReadOnly = true;
			this.OriginY.ToolTipText = "origin Y co-ordinate ";
			this.OriginY.Width = 45;
			// 
			// Spacing
			// 
			this.Spacing.DataPropertyName = "Spacing";
			this.Spacing.HeaderText = "Spacing";
			this.Spacing.MinimumWidth = 10;
			this.Spacing.Name = "Spacing";
			this.Spacing.ReadOnly = true;
			this.Spacing.ToolTipText = "line spacing";
			this.Spacing.Width = 45;
			// 
			// lblDelLine
			// 
			this.lblDelLine.BackColor = System.Drawing.Color.Gold;
			this.lblDelLine.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblDelLine.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.lblDelLine.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblDelLine.Location = new System.Drawing.Point(0, 20);
			this.lblDelLine.Name = "lblDelLine";
			this.lblDelLine.Size = new System.Drawing.Size(15, 30);
			this.lblDelLine.TabIndex = 0;
			this.lblDelLine.Text = "-";
			this.lblDelLine.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.ttpRowPop.SetToolTip(this.lblDelLine, "delete current line (if linecount > 1)");
			this.lblDelLine.Click += new System.EventHandler(this.lblDelLine_Click);
			this.lblDelLine.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblDelLine_MouseDown);
			this.lblDelLine.MouseEnter += new System.EventHandler(this.lblDelLine_MouseEnter);
			this.lblDelLine.MouseLeave += new System.EventHandler(this.lblDelLine_MouseLeave);
			this.lblDelLine.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lblDelLine_MouseUp);
			// 
			// lblAddLine
			// 
			this.lblAddLine.BackColor = System.Drawing.Color.Gold;
			this.lblAddLine.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblAddLine.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.lblAddLine.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblAddLine.Location = new System.Drawing.Point(0, 52);
			this.lblAddLine.Name = "lblAddLine";
			this.lblAddLine.Size = new System.Drawing.Size(15, 30);
			this.lblAddLine.TabIndex = 1;
			this.lblAddLine.Text = "+";
			this.lblAddLine.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.ttpRowPop.SetToolTip(this.lblAddLine, "add unbroken line to fill pattern");
			this.lblAddLine.Click += new System.EventHandler(this.lblAddLine_Click);
			this.lblAddLine.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblAddLine_MouseDown);
			this.lblAddLine.MouseEnter += new System.EventHandler(this.lblAddLine_MouseEnter);
			this.lblAddLine.MouseLeave += new System.EventHandler(this.lblAddLine_MouseLeave);
			this.lblAddLine.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lblAddLine_MouseUp);
			// 
			// cmbType
			// 
			this.cmbType.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cmbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cmbType.FormattingEnabled = true;
			this.cmbType.Items.AddRange(new object[] {
            "Drafting",
            "Model"});
			this.cmbType.Location = new System.Drawing.Point(60, 0);
			this.cmbType.Name = "cmbType";
			this.cmbType.Size = new System.Drawing.Size(170, 21);
			this.cmbType.TabIndex = 1;
			this.cmbType.Tag = "3110";
			this.ttpRowPop.SetToolTip(this.cmbType, "change fill pattern type here");
			this.cmbType.SelectedIndexChanged += new System.EventHandler(this.cmbType_TextChanged);
			this.cmbType.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.RowPopupForm_HelpRequested);
			// 
			// cmbOrient
			// 
			this.cmbOrient.BackColor = System.Drawing.SystemColors.Window;
			this.cmbOrient.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cmbOrient.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbOrient.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cmbOrient.FormattingEnabled = true;
			this.cmbOrient.Items.AddRange(new object[] {
            "Orient To View",
            "Keep Readable",
            "Align with element"});
			this.cmbOrient.Location = new System.Drawing.Point(60, 0);
			this.cmbOrient.Name = "cmbOrient";
			this.cmbOrient.Size = new System.Drawing.Size(170, 21);
			this.cmbOrient.TabIndex = 2;
			this.cmbOrient.Tag = "3120";
			this.ttpRowPop.SetToolTip(this.cmbOrient, "change fill pattern orientation here");
			this.cmbOrient.SelectedIndexChanged += new System.EventHandler(this.cmbOrient_TextChanged);
			this.cmbOrient.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.RowPopupForm_HelpRequested);
			// 
			// txtPatName
			// 
			this.txtPatName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtPatName.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtPatName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtPatName.Location = new System.Drawing.Point(60, 0);
			this.txtPatName.Name = "txtPatName";
			this.txtPatName.ReadOnly = true;
			this.txtPatName.Size = new System.Drawing.Size(170, 21);
			this.txtPatName.TabIndex = 0;
			this.txtPatName.Tag = "3100";
			this.ttpRowPop.SetToolTip(this.txtPatName, "specify fill pattern name ");
			this.txtPatName.Click += new System.EventHandler(this.txt_Click);
			this.txtPatName.TextChanged += new System.EventHandler(this.txtPatName_TextChanged_1);
			this.txtPatName.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.RowPopupForm_HelpRequested);
			// 
			// txtWhereUsed
			// 
			this.txtWhereUsed.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtWhereUsed.Location = new System.Drawing.Point(60, 0);
			this.txtWhereUsed.Multiline = true;
			this.txtWhereUsed.Name = "txtWhereUsed";
			this.txtWhereUsed.ReadOnly = true;
			this.txtWhereUsed.Size = new System.Drawing.Size(170, 110);
			this.txtWhereUsed.TabIndex = 0;
			this.txtWhereUsed.TabStop = false;
			this.txtWhereUsed.Tag = "3130";
			this.ttpRowPop.SetToolTip(this.txtWhereUsed, "Key: \n\nf:  filled region type  \ncf: cut forepattern \ncb: cut backpattern \nsf: sur" +
        "face forepattern \nsb: surface backpattern");
			this.txtWhereUsed.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.RowPopupForm_HelpRequested);
			// 
			// rdbInch
			// 
			this.rdbInch.AutoSize = true;
			this.rdbInch.FlatAppearance.CheckedBackColor = System.Drawing.Color.Gold;
			this.rdbInch.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
			this.rdbInch.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
			this.rdbInch.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.rdbInch.Location = new System.Drawing.Point(50, 13);
			this.rdbInch.Margin = new System.Windows.Forms.Padding(0);
			this.rdbInch.Name = "rdbInch";
			this.rdbInch.Size = new System.Drawing.Size(44, 17);
			this.rdbInch.TabIndex = 1;
			this.rdbInch.Tag = "3010";
			this.rdbInch.Text = "inch";
			this.ttpRowPop.SetToolTip(this.rdbInch, "view/edit in inches");
			this.rdbInch.UseVisualStyleBackColor = true;
			this.rdbInch.CheckedChanged += new System.EventHandler(this.rdb_CheckedChanged);
			this.rdbInch.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.RowPopupForm_HelpRequested);
			this.rdbInch.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn_MouseDown);
			this.rdbInch.MouseEnter += new System.EventHandler(this.btn_MouseEnter);
			this.rdbInch.MouseLeave += new System.EventHandler(this.btn_MouseLeave);
			this.rdbInch.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btn_MouseUp);
			// 
			// rdbMm
			// 
			this.rdbMm.AutoSize = true;
			this.rdbMm.FlatAppearance.CheckedBackColor = System.Drawing.Color.Gold;
			this.rdbMm.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
			this.rdbMm.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
			this.rdbMm.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.rdbMm.Location = new System.Drawing.Point(100, 13);
			this.rdbMm.Name = "rdbMm";
			this.rdbMm.Size = new System.Drawing.Size(40, 17);
			this.rdbMm.TabIndex = 2;
			this.rdbMm.Tag = "3010";
			this.rdbMm.Text = "mm";
			this.ttpRowPop.SetToolTip(this.rdbMm, "view/edit in MM");
			this.rdbMm.UseVisualStyleBackColor = true;
			this.rdbMm.CheckedChanged += new System.EventHandler(this.rdb_CheckedChanged);
			this.rdbMm.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.RowPopupForm_HelpRequested);
			this.rdbMm.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn_MouseDown);
			this.rdbMm.MouseEnter += new System.EventHandler(this.btn_MouseEnter);
			this.rdbMm.MouseLeave += new System.EventHandler(this.btn_MouseLeave);
			this.rdbMm.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btn_MouseUp);
			// 
			// trkHatchPop
			// 
			this.trkHatchPop.AutoSize = false;
			this.trkHatchPop.BackColor = System.Drawing.Color.Gold;
			this.trkHatchPop.Dock = System.Windows.Forms.DockStyle.Fill;
			this.trkHatchPop.Location = new System.Drawing.Point(0, 0);
			this.trkHatchPop.Maximum = 80;
			this.trkHatchPop.Name = "trkHatchPop";
			this.trkHatchPop.Size = new System.Drawing.Size(200, 35);
			this.trkHatchPop.TabIndex = 0;
			this.trkHatchPop.Tag = "3010";
			this.trkHatchPop.TickFrequency = 10;
			this.trkHatchPop.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
			this.ttpRowPop.SetToolTip(this.trkHatchPop, "slide to left to shrink, to right to inflate");
			this.trkHatchPop.Value = 40;
			this.trkHatchPop.ValueChanged += new System.EventHandler(this.trkHatchPop_ValueChanged);
			this.trkHatchPop.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.RowPopupForm_HelpRequested);
			// 
			// pbxRowPopup
			// 
			this.pbxRowPopup.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pbxRowPopup.Location = new System.Drawing.Point(0, 0);
			this.pbxRowPopup.Name = "pbxRowPopup";
			this.pbxRowPopup.Size = new System.Drawing.Size(340, 393);
			this.pbxRowPopup.TabIndex = 1;
			this.pbxRowPopup.TabStop = false;
			this.pbxRowPopup.Tag = "3010";
			this.ttpRowPop.SetToolTip(this.pbxRowPopup, "Resize or zoom fill\r\nred is fill template\r\ndotted blue is origin and grid");
			this.pbxRowPopup.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.RowPopupForm_HelpRequested);
			// 
			// tpgEdit
			// 
			this.tpgEdit.BackColor = System.Drawing.Color.Gold;
			this.tpgEdit.Controls.Add(this.pnlSimple);
			this.tpgEdit.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tpgEdit.ImageIndex = 2;
			this.tpgEdit.Location = new System.Drawing.Point(4, 39);
			this.tpgEdit.Margin = new System.Windows.Forms.Padding(0);
			this.tpgEdit.Name = "tpgEdit";
			this.tpgEdit.Size = new System.Drawing.Size(222, 151);
			this.tpgEdit.TabIndex = 0;
			this.tpgEdit.Tag = "3300";
			this.tpgEdit.Text = "Basic\n  Edit";
			this.ttpRowPop.SetToolTip(this.tpgEdit, "add/delete infinite lines");
			this.tpgEdit.ToolTipText = "edit unbroken grids within Basic fill";
			// 
			// tpgTransform
			// 
			this.tpgTransform.BackColor = System.Drawing.Color.Gold;
			this.tpgTransform.Controls.Add(this.pnlTransform);
			this.tpgTransform.ImageIndex = 0;
			this.tpgTransform.Location = new System.Drawing.Point(4, 39);
			this.tpgTransform.Margin = new System.Windows.Forms.Padding(0);
			this.tpgTransform.Name = "tpgTransform";
			this.tpgTransform.Size = new System.Drawing.Size(222, 151);
			this.tpgTransform.TabIndex = 1;
			this.tpgTransform.Tag = "3200";
			this.tpgTransform.Text = "Scale\n    Rotate\n        Move";
			this.ttpRowPop.SetToolTip(this.tpgTransform, "scale, rotate, move ");
			this.tpgTransform.ToolTipText = "scale, rotate, move ";
			// 
			// tabStyle
			// 
			this.tabStyle.Controls.Add(this.tpgTransform);
			this.tabStyle.Controls.Add(this.tpgEdit);
			this.tabStyle.Controls.Add(this.tpgDesign);
			this.tabStyle.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabStyle.ImageList = this.ImageList;
			this.tabStyle.ItemSize = new System.Drawing.Size(75, 35);
			this.tabStyle.Location = new System.Drawing.Point(0, 0);
			this.tabStyle.Margin = new System.Windows.Forms.Padding(0);
			this.tabStyle.Name = "tabStyle";
			this.tabStyle.Padding = new System.Drawing.Point(0, 0);
			this.tabStyle.SelectedIndex = 0;
			this.tabStyle.ShowToolTips = true;
			this.tabStyle.Size = new System.Drawing.Size(230, 194);
			this.tabStyle.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
			this.tabStyle.TabIndex = 1;
			this.tabStyle.TabStop = false;
			this.tabStyle.Tag = "3400";
			this.ttpRowPop.SetToolTip(this.tabStyle, "Transform or select Basic or Custom editor");
			this.tabStyle.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabStyle_Selected);
			this.tabStyle.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn_MouseDown);
			this.tabStyle.MouseEnter += new System.EventHandler(this.btn_MouseEnter);
			this.tabStyle.MouseLeave += new System.EventHandler(this.btn_MouseLeave);
			this.tabStyle.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btn_MouseUp);
			// 
			// tpgDesign
			// 
			this.tpgDesign.BackColor = System.Drawing.Color.Gold;
			this.tpgDesign.ImageIndex = 3;
			this.tpgDesign.Location = new System.Drawing.Point(4, 39);
			this.tpgDesign.Margin = new System.Windows.Forms.Padding(0);
			this.tpgDesign.Name = "tpgDesign";
			this.tpgDesign.Size = new System.Drawing.Size(222, 151);
			this.tpgDesign.TabIndex = 2;
			this.tpgDesign.Tag = "3500";
			this.tpgDesign.Text = "Custom\n   Edit";
			this.ttpRowPop.SetToolTip(this.tpgDesign, "open VelvaNex custom fill design");
			this.tpgDesign.ToolTipText = "open VelvaNex custom fill design";
			this.tpgDesign.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.RowPopupForm_HelpRequested);
			// 
			// ImageList
			// 
			this.ImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ImageList.ImageStream")));
			this.ImageList.TransparentColor = System.Drawing.Color.Transparent;
			this.ImageList.Images.SetKeyName(0, "Transformer.bmp");
			this.ImageList.Images.SetKeyName(1, "plain161.png");
			this.ImageList.Images.SetKeyName(2, "Edit-enabled16.png");
			this.ImageList.Images.SetKeyName(3, "VelvaNex16.png");
			this.ImageList.Images.SetKeyName(4, "Edit-disabled16-2.png");
			this.ImageList.Images.SetKeyName(5, "VelvaNex16-disabled.png");
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.tabStyle);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel3.Location = new System.Drawing.Point(0, 0);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(230, 194);
			this.panel3.TabIndex = 3;
			// 
			// panel8
			// 
			this.panel8.Controls.Add(this.lblCount);
			this.panel8.Controls.Add(this.label12);
			this.panel8.Controls.Add(this.panel1);
			this.panel8.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel8.Location = new System.Drawing.Point(0, 171);
			this.panel8.Name = "panel8";
			this.panel8.Size = new System.Drawing.Size(230, 25);
			this.panel8.TabIndex = 47;
			// 
			// lblCount
			// 
			this.lblCount.BackColor = System.Drawing.SystemColors.Control;
			this.lblCount.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblCount.Location = new System.Drawing.Point(190, 0);
			this.lblCount.Name = "lblCount";
			this.lblCount.Size = new System.Drawing.Size(40, 25);
			this.lblCount.TabIndex = 0;
			this.lblCount.Tag = "3150";
			this.lblCount.Text = "0";
			this.lblCount.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblCount.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.RowPopupForm_HelpRequested);
			// 
			// label12
			// 
			this.label12.Dock = System.Windows.Forms.DockStyle.Left;
			this.label12.Location = new System.Drawing.Point(130, 0);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(60, 25);
			this.label12.TabIndex = 0;
			this.label12.Tag = "3150";
			this.label12.Text = "Gridcount=";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.label12.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.RowPopupForm_HelpRequested);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.lblStyle);
			this.panel1.Controls.Add(this.label13);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(130, 25);
			this.panel1.TabIndex = 1;
			// 
			// lblStyle
			// 
			this.lblStyle.BackColor = System.Drawing.SystemColors.Control;
			this.lblStyle.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblStyle.Location = new System.Drawing.Point(60, 0);
			this.lblStyle.Name = "lblStyle";
			this.lblStyle.Size = new System.Drawing.Size(70, 25);
			this.lblStyle.TabIndex = 1;
			this.lblStyle.Tag = "3140";
			this.lblStyle.Text = "??";
			this.lblStyle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblStyle.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.RowPopupForm_HelpRequested);
			// 
			// label13
			// 
			this.label13.Dock = System.Windows.Forms.DockStyle.Left;
			this.label13.Location = new System.Drawing.Point(0, 0);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(60, 25);
			this.label13.TabIndex = 0;
			this.label13.Tag = "3140";
			this.label13.Text = "Style is ";
			this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.label13.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.RowPopupForm_HelpRequested);
			// 
			// lblOrient
			// 
			this.lblOrient.Dock = System.Windows.Forms.DockStyle.Left;
			this.lblOrient.Location = new System.Drawing.Point(0, 0);
			this.lblOrient.Name = "lblOrient";
			this.lblOrient.Size = new System.Drawing.Size(60, 21);
			this.lblOrient.TabIndex = 44;
			this.lblOrient.Tag = "3120";
			this.lblOrient.Text = "Orientation";
			this.lblOrient.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblOrient.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.RowPopupForm_HelpRequested);
			// 
			// lblType
			// 
			this.lblType.Dock = System.Windows.Forms.DockStyle.Left;
			this.lblType.Location = new System.Drawing.Point(0, 0);
			this.lblType.Name = "lblType";
			this.lblType.Size = new System.Drawing.Size(60, 20);
			this.lblType.TabIndex = 43;
			this.lblType.Tag = "3110";
			this.lblType.Text = "Type";
			this.lblType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblType.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.RowPopupForm_HelpRequested);
			// 
			// lblName
			// 
			this.lblName.Dock = System.Windows.Forms.DockStyle.Left;
			this.lblName.Location = new System.Drawing.Point(0, 0);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(60, 20);
			this.lblName.TabIndex = 44;
			this.lblName.Tag = "3100";
			this.lblName.Text = "Name";
			this.lblName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblName.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.RowPopupForm_HelpRequested);
			// 
			// pnlRight
			// 
			this.pnlRight.Controls.Add(this.splitContainer1);
			this.pnlRight.Dock = System.Windows.Forms.DockStyle.Right;
			this.pnlRight.Location = new System.Drawing.Point(340, 0);
			this.pnlRight.Name = "pnlRight";
			this.pnlRight.Size = new System.Drawing.Size(230, 428);
			this.pnlRight.TabIndex = 15;
			// 
			// splitContainer1
			// 
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.Location = new System.Drawing.Point(0, 0);
			this.splitContainer1.Name = "splitContainer1";
			this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.panel6);
			this.splitContainer1.Panel1.Controls.Add(this.panel8);
			this.splitContainer1.Panel1.Controls.Add(this.pnlAttributes);
			this.splitContainer1.Panel1MinSize = 100;
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.panel3);
			this.splitContainer1.Panel2.Controls.Add(this.stsButtons);
			this.splitContainer1.Panel2MinSize = 150;
			this.splitContainer1.Size = new System.Drawing.Size(230, 428);
			this.splitContainer1.SplitterDistance = 196;
			this.splitContainer1.SplitterWidth = 3;
			this.splitContainer1.TabIndex = 29;
			// 
			// panel6
			// 
			this.panel6.Controls.Add(this.txtWhereUsed);
			this.panel6.Controls.Add(this.label2);
			this.panel6.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel6.Location = new System.Drawing.Point(0, 61);
			this.panel6.Name = "panel6";
			this.panel6.Size = new System.Drawing.Size(230, 110);
			this.panel6.TabIndex = 3;
			// 
			// label2
			// 
			this.label2.Dock = System.Windows.Forms.DockStyle.Left;
			this.label2.Location = new System.Drawing.Point(0, 0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(60, 110);
			this.label2.TabIndex = 0;
			this.label2.Tag = "3130";
			this.label2.Text = "Where used";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.label2.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.RowPopupForm_HelpRequested);
			// 
			// pnlAttributes
			// 
			this.pnlAttributes.Controls.Add(this.panel7);
			this.pnlAttributes.Controls.Add(this.panel4);
			this.pnlAttributes.Controls.Add(this.panel2);
			this.pnlAttributes.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlAttributes.Location = new System.Drawing.Point(0, 0);
			this.pnlAttributes.Name = "pnlAttributes";
			this.pnlAttributes.Size = new System.Drawing.Size(230, 61);
			this.pnlAttributes.TabIndex = 0;
			// 
			// panel7
			// 
			this.panel7.Controls.Add(this.cmbOrient);
			this.panel7.Controls.Add(this.lblOrient);
			this.panel7.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel7.Location = new System.Drawing.Point(0, 40);
			this.panel7.Name = "panel7";
			this.panel7.Size = new System.Drawing.Size(230, 21);
			this.panel7.TabIndex = 2;
			// 
			// panel4
			// 
			this.panel4.Controls.Add(this.cmbType);
			this.panel4.Controls.Add(this.lblType);
			this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel4.Location = new System.Drawing.Point(0, 20);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(230, 20);
			this.panel4.TabIndex = 1;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.txtPatName);
			this.panel2.Controls.Add(this.lblName);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(230, 20);
			this.panel2.TabIndex = 0;
			this.panel2.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.RowPopupForm_HelpRequested);
			// 
			// stsButtons
			// 
			this.stsButtons.BackColor = System.Drawing.Color.Gold;
			this.stsButtons.ImageScalingSize = new System.Drawing.Size(32, 32);
			this.stsButtons.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbPadding,
            this.tsbCancel,
            this.tsbOk});
			this.stsButtons.Location = new System.Drawing.Point(0, 194);
			this.stsButtons.Name = "stsButtons";
			this.stsButtons.ShowItemToolTips = true;
			this.stsButtons.Size = new System.Drawing.Size(230, 35);
			this.stsButtons.TabIndex = 4;
			this.stsButtons.Tag = "3000";
			this.stsButtons.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.RowPopupForm_HelpRequested);
			// 
			// tsbPadding
			// 
			this.tsbPadding.AutoSize = false;
			this.tsbPadding.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.tsbPadding.DropDownButtonWidth = 0;
			this.tsbPadding.Enabled = false;
			this.tsbPadding.Image = ((System.Drawing.Image)(resources.GetObject("tsbPadding.Image")));
			this.tsbPadding.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbPadding.Name = "tsbPadding";
			this.tsbPadding.Size = new System.Drawing.Size(20, 33);
			// 
			// tsbCancel
			// 
			this.tsbCancel.AutoSize = false;
			this.tsbCancel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.tsbCancel.Image = ((System.Drawing.Image)(resources.GetObject("tsbCancel.Image")));
			this.tsbCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.tsbCancel.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbCancel.Name = "tsbCancel";
			this.tsbCancel.ShowDropDownArrow = false;
			this.tsbCancel.Size = new System.Drawing.Size(100, 33);
			this.tsbCancel.Tag = "3900";
			this.tsbCancel.Text = "Cancel";
			this.tsbCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
			this.tsbCancel.ToolTipText = "Cancel, do not add or replace in project";
			this.tsbCancel.Click += new System.EventHandler(this.btnCancel_Click);
			this.tsbCancel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tsb_MouseDown);
			this.tsbCancel.MouseEnter += new System.EventHandler(this.tsb_MouseEnter);
			this.tsbCancel.MouseLeave += new System.EventHandler(this.tsb_MouseLeave);
			this.tsbCancel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.tsb_MouseUp);
			// 
			// tsbOk
			// 
			this.tsbOk.AutoSize = false;
			this.tsbOk.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.tsbOk.Image = ((System.Drawing.Image)(resources.GetObject("tsbOk.Image")));
			this.tsbOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.tsbOk.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbOk.Name = "tsbOk";
			this.tsbOk.ShowDropDownArrow = false;
			this.tsbOk.Size = new System.Drawing.Size(84, 33);
			this.tsbOk.Tag = "3900";
			this.tsbOk.Text = "Ok";
			this.tsbOk.ToolTipText = "Confirm, add or replace fill in project";
			this.tsbOk.Click += new System.EventHandler(this.btnOk_Click);
			this.tsbOk.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tsb_MouseDown);
			this.tsbOk.MouseEnter += new System.EventHandler(this.tsb_MouseEnter);
			this.tsbOk.MouseLeave += new System.EventHandler(this.tsb_MouseLeave);
			this.tsbOk.MouseUp += new System.Windows.Forms.MouseEventHandler(this.tsb_MouseUp);
			// 
			// pnlLeft
			// 
			this.pnlLeft.Controls.Add(this.pnlSwatch);
			this.pnlLeft.Controls.Add(this.pnlSwatchControl);
			this.pnlLeft.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlLeft.Location = new System.Drawing.Point(0, 0);
			this.pnlLeft.Name = "pnlLeft";
			this.pnlLeft.Size = new System.Drawing.Size(340, 428);
			this.pnlLeft.TabIndex = 2;
			// 
			// pnlSwatch
			// 
			this.pnlSwatch.Controls.Add(this.pbxRowPopup);
			this.pnlSwatch.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlSwatch.Location = new System.Drawing.Point(0, 0);
			this.pnlSwatch.Name = "pnlSwatch";
			this.pnlSwatch.Size = new System.Drawing.Size(340, 393);
			this.pnlSwatch.TabIndex = 18;
			// 
			// pnlSwatchControl
			// 
			this.pnlSwatchControl.Controls.Add(this.trkHatchPop);
			this.pnlSwatchControl.Controls.Add(this.grpGrid);
			this.pnlSwatchControl.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlSwatchControl.Location = new System.Drawing.Point(0, 393);
			this.pnlSwatchControl.Name = "pnlSwatchControl";
			this.pnlSwatchControl.Size = new System.Drawing.Size(340, 35);
			this.pnlSwatchControl.TabIndex = 1;
			// 
			// grpGrid
			// 
			this.grpGrid.Controls.Add(this.rdbOff);
			this.grpGrid.Controls.Add(this.rdbMm);
			this.grpGrid.Controls.Add(this.rdbInch);
			this.grpGrid.Dock = System.Windows.Forms.DockStyle.Right;
			this.grpGrid.Location = new System.Drawing.Point(200, 0);
			this.grpGrid.Name = "grpGrid";
			this.grpGrid.Size = new System.Drawing.Size(140, 35);
			this.grpGrid.TabIndex = 2;
			this.grpGrid.TabStop = false;
			this.grpGrid.Tag = "3012";
			this.grpGrid.Text = "grid";
			this.grpGrid.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.RowPopupForm_HelpRequested);
			// 
			// rdbOff
			// 
			this.rdbOff.AutoSize = true;
			this.rdbOff.Checked = true;
			this.rdbOff.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.rdbOff.Location = new System.Drawing.Point(10, 13);
			this.rdbOff.Name = "rdbOff";
			this.rdbOff.Size = new System.Drawing.Size(36, 17);
			this.rdbOff.TabIndex = 0;
			this.rdbOff.TabStop = true;
			this.rdbOff.Tag = "3010";
			this.rdbOff.Text = "off";
			this.rdbOff.UseVisualStyleBackColor = true;
			this.rdbOff.CheckedChanged += new System.EventHandler(this.rdb_CheckedChanged);
			this.rdbOff.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.RowPopupForm_HelpRequested);
			this.rdbOff.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn_MouseDown);
			this.rdbOff.MouseEnter += new System.EventHandler(this.btn_MouseEnter);
			this.rdbOff.MouseLeave += new System.EventHandler(this.btn_MouseLeave);
			this.rdbOff.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btn_MouseUp);
			// 
			// pnlMiddle
			// 
			this.pnlMiddle.Controls.Add(this.pnlLeft);
			this.pnlMiddle.Controls.Add(this.pnlRight);
			this.pnlMiddle.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlMiddle.Location = new System.Drawing.Point(0, 0);
			this.pnlMiddle.Name = "pnlMiddle";
			this.pnlMiddle.Size = new System.Drawing.Size(570, 428);
			this.pnlMiddle.TabIndex = 506;
			// 
			// RowPopupForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.Gold;
			this.ClientSize = new System.Drawing.Size(570, 428);
			this.Controls.Add(this.pnlMiddle);
			this.HelpButton = true;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(400, 400);
			this.Name = "RowPopupForm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Tag = "3000";
			this.Text = " ";
			this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.RowPopupForm_HelpButtonClicked);
			this.Activated += new System.EventHandler(this.RowPopupForm_Activated);
			this.Deactivate += new System.EventHandler(this.RowPopupForm_Deactivate);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RowPopupForm_FormClosing);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.RowPopupForm_FormClosed);
			this.Load += new System.EventHandler(this.RowPopupForm_Load);
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.RowPopupForm_HelpRequested);
			this.DoubleClick += new System.EventHandler(this.RowPopupForm_DoubleClick);
			this.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.RowPopupForm_PreviewKeyDown);
			this.Resize += new System.EventHandler(this.RowPopupForm_Resize);
			this.pnlTransform.ResumeLayout(false);
			this.pnlTransform.PerformLayout();
			this.pnlSimple.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dgrSimple)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.trkHatchPop)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbxRowPopup)).EndInit();
			this.tpgEdit.ResumeLayout(false);
			this.tpgTransform.ResumeLayout(false);
			this.tabStyle.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.panel8.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.pnlRight.ResumeLayout(false);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.Panel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
			this.splitContainer1.ResumeLayout(false);
			this.panel6.ResumeLayout(false);
			this.panel6.PerformLayout();
			this.pnlAttributes.ResumeLayout(false);
			this.panel7.ResumeLayout(false);
			this.panel4.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.stsButtons.ResumeLayout(false);
			this.stsButtons.PerformLayout();
			this.pnlLeft.ResumeLayout(false);
			this.pnlSwatch.ResumeLayout(false);
			this.pnlSwatchControl.ResumeLayout(false);
			this.grpGrid.ResumeLayout(false);
			this.grpGrid.PerformLayout();
			this.pnlMiddle.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

	}
}
