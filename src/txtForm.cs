using System;
using System.Drawing;
using System.Windows.Forms;

namespace SOLLELIX
{
	/// <summary>
	/// A borderless one-field editor laid exactly over a cell or read-only box. Enter accepts the
	/// text (DialogResult.OK) only when it suits the FieldType; Escape cancels. The caller reads tbx.
	/// </summary>
	internal class txtForm : Form
	{
		private FieldType fieldType;
		private Color okColor;

		/// <param name="owner">form the overlay belongs to</param>
		/// <param name="text">starting text</param>
		/// <param name="screenLocation">screen position of the box being covered</param>
		/// <param name="size">width (X) and height (Y) of the box being covered</param>
		/// <param name="font">font of the box being covered</param>
		/// <param name="n">maximum text length, 0 for no limit</param>
		/// <param name="type">what the field accepts</param>
		/// <param name="align">text alignment of the box being covered</param>
		internal txtForm(Form owner, string text, Point screenLocation, Point size, Font font, int n, FieldType type, HorizontalAlignment align)
		{
			InitializeComponent();
			// No DPI scaling: position and size are the covered box's own screen pixels.
			if (owner != null) this.Owner = owner;
			fieldType = type;
			this.Location = screenLocation;
			this.ClientSize = new Size(Math.Max(size.X, 1), Math.Max(size.Y, 1));
			if (font != null) this.Font = font;
			tbx.Font = this.Font;
			tbx.TextAlign = align;
			if (n > 0) tbx.MaxLength = n;
			tbx.Text = text ?? "";
			tbx.Width = this.ClientSize.Width;
			okColor = tbx.BackColor;
		}

		/// <summary>
		/// Numbers are parsed as the callers parse them, with the current culture.
		/// </summary>
		private bool isValid(string s)
		{
			double d;
			int i;
			switch (fieldType)
			{
				case FieldType.Text:
					// Names may not contain commas: name lists and masks are comma-separated.
					return s.Trim() != "" && !s.Contains(",");
				case FieldType.Bounded:
					// The swatch grid limit, "between 10 and 10000".
					return int.TryParse(s, out i) && i >= HatchSettings.SwatchGridsMin && i <= HatchSettings.SwatchGridsMax;
				case FieldType.Float:
					return isReal(s, out d);
				case FieldType.NonZero:
					return isReal(s, out d) && d != 0d;
				case FieldType.Adequate:
					// A line spacing in display units: the popup's own cell check (0.00328084 ft,
					// about 1 mm), so that the grid does not refuse the value afterwards.
					return isReal(s, out d) && Math.Abs(d) / (App.isMetric ? 304.8 : 12d) >= 0.00328084;
			}
			return false;
		}

		private static bool isReal(string s, out double d)
		{
			return double.TryParse(s, out d) && !double.IsNaN(d) && !double.IsInfinity(d);
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (keyData == Keys.Enter)
			{
				if (isValid(tbx.Text))
				{
					this.DialogResult = DialogResult.OK;
				}
				else
				{
					// Refused: flagged in coral and left open for correction or Escape.
					tbx.BackColor = Color.Coral;
					tbx.Focus();
				}
				return true;
			}
			if (keyData == Keys.Escape)
			{
				this.DialogResult = DialogResult.Cancel;
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		private void tbx_TextChanged(object sender, EventArgs e)
		{
			tbx.BackColor = okColor;
		}

		private void txtForm_Shown(object sender, EventArgs e)
		{
			tbx.Focus();
			tbx.SelectAll();
		}

		#region Designer
		private void InitializeComponent()
		{
			this.tbx = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// tbx
			// 
			this.tbx.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tbx.Location = new System.Drawing.Point(0, 0);
			this.tbx.Name = "tbx";
			this.tbx.TabIndex = 0;
			this.tbx.TextChanged += new System.EventHandler(this.tbx_TextChanged);
			// 
			// txtForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.tbx);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "txtForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Shown += new System.EventHandler(this.txtForm_Shown);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		internal System.Windows.Forms.TextBox tbx;
		#endregion
	}
}
