/*
 * Shows a topmost progress window with a label and a 0 to 100 bar, and holds no logic of its own.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SOLLELIX
{
	/// <summary>
	/// Progress window shown while fills are read or drawn. The callers set pbLoading (0..100) and
	/// txtPatName themselves, and call Refresh to show the change.
	/// </summary>
	internal class HatchWaitForm : Form
	{
		internal HatchWaitForm()
		{
			InitializeComponent();
			// Skipped while no positive scale is set, since scaling by 0 would shrink the form to
			// nothing.
			if (App.fDisplayScale > 0) this.Scale(new SizeF(App.fDisplayScale, App.fDisplayScale)); // DPI scaling
		}

		#region Designer
		private void InitializeComponent()
		{
			this.txtPatName = new System.Windows.Forms.Label();
			this.pbLoading = new System.Windows.Forms.ProgressBar();
			this.SuspendLayout();
			// 
			// txtPatName
			// 
			this.txtPatName.AutoEllipsis = true;
			this.txtPatName.Location = new System.Drawing.Point(12, 9);
			this.txtPatName.Name = "txtPatName";
			this.txtPatName.Size = new System.Drawing.Size(296, 20);
			this.txtPatName.TabIndex = 0;
			this.txtPatName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pbLoading
			// 
			this.pbLoading.Location = new System.Drawing.Point(12, 34);
			this.pbLoading.Maximum = 100;
			this.pbLoading.Minimum = 0;
			this.pbLoading.Name = "pbLoading";
			this.pbLoading.Size = new System.Drawing.Size(296, 18);
			this.pbLoading.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
			this.pbLoading.TabIndex = 1;
			// 
			// HatchWaitForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(320, 64);
			this.ControlBox = false;
			this.Controls.Add(this.txtPatName);
			this.Controls.Add(this.pbLoading);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "HatchWaitForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "VelvaNex Trial - please wait";
			this.TopMost = true;
			this.UseWaitCursor = true;
			this.ResumeLayout(false);
		}

		internal System.Windows.Forms.Label txtPatName;
		internal System.Windows.Forms.ProgressBar pbLoading;
		#endregion
	}
}
