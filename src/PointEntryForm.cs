using System;
using System.Drawing;
using System.Windows.Forms;

namespace SOLLELIX
{
	/// <summary>
	/// Edits a Basic fill line by a point, in mm or inches:
	/// mode 1, the line origin: v1, v2 = X, Y; RV1, RV2 = the new X, Y.
	/// mode 2, a point on this line relative to its origin: v1 = angle (degrees), v2 = distance
	/// along the line; RV1 = the new angle, RV2 = the point's distance.
	/// mode 3, a point on the adjacent line relative to the origin: v1 = angle, v2 = spacing;
	/// RV1 = the new spacing (the point's distance across the line), RV2 = its distance along.
	/// </summary>
	internal class PointEntryForm : Form
	{
		private int iMode;
		private bool bIsMetric;
		private double dV1, dV2;          //values given
		private string sX0, sY0;          //point shown at the start
		private double rv1, rv2;

		internal double RV1 { get { return rv1; } }
		internal double RV2 { get { return rv2; } }

		internal PointEntryForm(int mode, bool isMetric, string v1, string v2)
		{
			InitializeComponent();
			if (App.fDisplayScale > 0) this.Scale(new SizeF(App.fDisplayScale, App.fDisplayScale)); // DPI scaling
			iMode = mode;
			bIsMetric = isMetric;
			// Cell values arrive as text in the current culture, as the popup writes them.
			if (!double.TryParse(v1, out dV1)) dV1 = 0d;
			if (!double.TryParse(v2, out dV2)) dV2 = (mode == 1) ? 0d : 1d;
			double a = RequestHandler.FDegRad(dV1);
			double x, y;
			switch (mode)
			{
				case 2:
					lblHint.Text = "Point on this line, relative to the line origin:";
					x = dV2 * Math.Cos(a);
					y = dV2 * Math.Sin(a);
					break;
				case 3:
					lblHint.Text = "Point on the adjacent line, relative to the line origin:";
					x = -dV2 * Math.Sin(a);
					y = dV2 * Math.Cos(a);
					break;
				default:
					lblHint.Text = "Line origin, relative to the global origin:";
					x = dV1;
					y = dV2;
					break;
			}
			sX0 = x.ToString("0.########");
			sY0 = y.ToString("0.########");
			txtX.Text = sX0;
			txtY.Text = sY0;
			lblUnitX.Text = lblUnitY.Text = isMetric ? "mm" : "in";
			ShowResult();
		}

		/// <summary>
		/// Works out RV1 and RV2 from the point typed; false if they are not usable.
		/// </summary>
		private bool Evaluate()
		{
			double x, y;
			if (!double.TryParse(txtX.Text, out x) || !double.TryParse(txtY.Text, out y)) return false;
			if (double.IsNaN(x) || double.IsInfinity(x) || double.IsNaN(y) || double.IsInfinity(y)) return false;
			// An untouched point gives back the values given, free of rounding.
			bool unchanged = (txtX.Text == sX0 && txtY.Text == sY0);
			double a = RequestHandler.FDegRad(dV1);
			switch (iMode)
			{
				case 2:
					if (x == 0d && y == 0d) return false;   //no direction
					if (unchanged)
					{
						rv1 = dV1;
						rv2 = dV2;
					}
					else
					{
						rv1 = Math.Round(RequestHandler.FRadDeg(Math.Atan2(y, x)), 6);
						if (rv1 < 0d) rv1 += 360d;
						rv2 = Math.Round(Math.Sqrt(x * x + y * y), 6);
					}
					return true;
				case 3:
					if (unchanged)
					{
						rv1 = dV2;
						rv2 = 0d;
					}
					else
					{
						// Basic lines have no shift, so the sign of the spacing does not matter.
						rv1 = Math.Round(Math.Abs(-x * Math.Sin(a) + y * Math.Cos(a)), 6);
						rv2 = Math.Round(x * Math.Cos(a) + y * Math.Sin(a), 6);
					}
					// The same limit as the popup's cell check (0.00328084 ft, about 1 mm), which
					// would otherwise refuse the value when the cell is left.
					return Math.Abs(rv1) / (bIsMetric ? 304.8 : 12d) >= 0.00328084;
				default:
					rv1 = x;
					rv2 = y;
					return true;
			}
		}

		private void ShowResult()
		{
			bool ok = Evaluate();
			btnOk.Enabled = ok;
			string sUnit = bIsMetric ? " mm" : " in";
			switch (iMode)
			{
				case 2:
					lblResult.Text = ok ? "Angle: " + rv1.ToString("0.######") + "\u00b0" : "Angle: (point must differ from origin)";
					break;
				case 3:
					lblResult.Text = ok ? "Spacing: " + rv1.ToString("0.######") + sUnit : "Spacing: (too small)";
					break;
				default:
					lblResult.Text = ok ? "" : "(X and Y must be numbers)";
					break;
			}
		}

		private void txt_TextChanged(object sender, EventArgs e)
		{
			ShowResult();
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			if (Evaluate()) this.DialogResult = DialogResult.OK;
		}

		#region Designer
		private void InitializeComponent()
		{
			this.lblHint = new System.Windows.Forms.Label();
			this.lblX = new System.Windows.Forms.Label();
			this.txtX = new System.Windows.Forms.TextBox();
			this.lblUnitX = new System.Windows.Forms.Label();
			this.lblY = new System.Windows.Forms.Label();
			this.txtY = new System.Windows.Forms.TextBox();
			this.lblUnitY = new System.Windows.Forms.Label();
			this.lblResult = new System.Windows.Forms.Label();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblHint
			// 
			this.lblHint.Location = new System.Drawing.Point(12, 9);
			this.lblHint.Name = "lblHint";
			this.lblHint.Size = new System.Drawing.Size(296, 20);
			this.lblHint.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblX
			// 
			this.lblX.Location = new System.Drawing.Point(12, 36);
			this.lblX.Name = "lblX";
			this.lblX.Size = new System.Drawing.Size(24, 20);
			this.lblX.Text = "X";
			this.lblX.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtX
			// 
			this.txtX.Location = new System.Drawing.Point(40, 36);
			this.txtX.Name = "txtX";
			this.txtX.Size = new System.Drawing.Size(120, 20);
			this.txtX.TabIndex = 0;
			this.txtX.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.txtX.TextChanged += new System.EventHandler(this.txt_TextChanged);
			// 
			// lblUnitX
			// 
			this.lblUnitX.Location = new System.Drawing.Point(166, 36);
			this.lblUnitX.Name = "lblUnitX";
			this.lblUnitX.Size = new System.Drawing.Size(40, 20);
			this.lblUnitX.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblY
			// 
			this.lblY.Location = new System.Drawing.Point(12, 62);
			this.lblY.Name = "lblY";
			this.lblY.Size = new System.Drawing.Size(24, 20);
			this.lblY.Text = "Y";
			this.lblY.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtY
			// 
			this.txtY.Location = new System.Drawing.Point(40, 62);
			this.txtY.Name = "txtY";
			this.txtY.Size = new System.Drawing.Size(120, 20);
			this.txtY.TabIndex = 1;
			this.txtY.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.txtY.TextChanged += new System.EventHandler(this.txt_TextChanged);
			// 
			// lblUnitY
			// 
			this.lblUnitY.Location = new System.Drawing.Point(166, 62);
			this.lblUnitY.Name = "lblUnitY";
			this.lblUnitY.Size = new System.Drawing.Size(40, 20);
			this.lblUnitY.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblResult
			// 
			this.lblResult.Location = new System.Drawing.Point(12, 90);
			this.lblResult.Name = "lblResult";
			this.lblResult.Size = new System.Drawing.Size(296, 20);
			this.lblResult.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(152, 118);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 25);
			this.btnOk.TabIndex = 2;
			this.btnOk.Text = "OK";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(233, 118);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 25);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			// 
			// PointEntryForm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(320, 155);
			this.Controls.Add(this.lblHint);
			this.Controls.Add(this.lblX);
			this.Controls.Add(this.txtX);
			this.Controls.Add(this.lblUnitX);
			this.Controls.Add(this.lblY);
			this.Controls.Add(this.txtY);
			this.Controls.Add(this.lblUnitY);
			this.Controls.Add(this.lblResult);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PointEntryForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Point entry";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Label lblHint;
		private System.Windows.Forms.Label lblX;
		private System.Windows.Forms.TextBox txtX;
		private System.Windows.Forms.Label lblUnitX;
		private System.Windows.Forms.Label lblY;
		private System.Windows.Forms.TextBox txtY;
		private System.Windows.Forms.Label lblUnitY;
		private System.Windows.Forms.Label lblResult;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		#endregion
	}
}
