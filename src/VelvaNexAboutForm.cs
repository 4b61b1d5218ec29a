/*
 * Shows a fixed About box whose labels are filled once, in the constructor, from App statics, each
 * with a fallback for a missing value.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SOLLELIX
{
	/// <summary>
	/// About box: add-in version, the Revit it runs in, and the VelvaNex product detected beside it.
	/// </summary>
	internal class VelvaNexAboutForm : Form
	{
		internal VelvaNexAboutForm()
		{
			InitializeComponent();
			if (App.fDisplayScale > 0) this.Scale(new SizeF(App.fDisplayScale, App.fDisplayScale)); // DPI scaling
			// VelvaNexForm.AddinVersion() is called only when App.addinVersion is null.
			lblVersion.Text = "Add-in version " + (App.addinVersion ?? VelvaNexForm.AddinVersion());
			lblRevit.Text = "Revit: " + (string.IsNullOrEmpty(App.VersionName) ? "(not yet initialised)"
				: App.VersionName + " (" + App.VersionNumber + ", build " + App.VersionBuild + ")");
			// Trim drops the trailing space when DisplayVersion is null. With both values null the
			// text is "VelvaNex: Not Available".
			lblProduct.Text = "VelvaNex: " + ((App.SHK.DisplayName ?? "Not Available") + " " + (App.SHK.DisplayVersion ?? "")).Trim();
			lblTrial.Text = "Trial edition: " + (App.isTrial ? "yes" : "no");
		}

		private void VelvaNexAboutForm_HelpRequested(object sender, HelpEventArgs hlpevent)
		{
			string s = (string)((Control)sender).Tag;
			if (!string.IsNullOrEmpty(App.HelpLocation) && !string.IsNullOrEmpty(s))
				Help.ShowHelp(this, App.HelpLocation, HelpNavigator.TopicId, s);
			// Marking the request handled stops it from passing on to the parent control.
			hlpevent.Handled = true;
		}

		#region Designer
		private void InitializeComponent()
		{
			this.lblTitle = new System.Windows.Forms.Label();
			this.lblVersion = new System.Windows.Forms.Label();
			this.lblRevit = new System.Windows.Forms.Label();
			this.lblProduct = new System.Windows.Forms.Label();
			this.lblTrial = new System.Windows.Forms.Label();
			this.btnOk = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblTitle
			// 
			this.lblTitle.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily, 12F, System.Drawing.FontStyle.Bold);
			this.lblTitle.Location = new System.Drawing.Point(12, 9);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(336, 26);
			this.lblTitle.Tag = "9300";
			this.lblTitle.Text = "VelvaNex Trial Fill Manager";
			this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblVersion
			// 
			this.lblVersion.AutoEllipsis = true;
			this.lblVersion.Location = new System.Drawing.Point(12, 40);
			this.lblVersion.Name = "lblVersion";
			this.lblVersion.Size = new System.Drawing.Size(336, 20);
			this.lblVersion.Tag = "9300";
			this.lblVersion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblRevit
			// 
			this.lblRevit.AutoEllipsis = true;
			this.lblRevit.Location = new System.Drawing.Point(12, 62);
			this.lblRevit.Name = "lblRevit";
			this.lblRevit.Size = new System.Drawing.Size(336, 20);
			this.lblRevit.Tag = "9300";
			this.lblRevit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblProduct
			// 
			this.lblProduct.AutoEllipsis = true;
			this.lblProduct.Location = new System.Drawing.Point(12, 84);
			this.lblProduct.Name = "lblProduct";
			this.lblProduct.Size = new System.Drawing.Size(336, 20);
			this.lblProduct.Tag = "9300";
			this.lblProduct.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblTrial
			// 
			this.lblTrial.Location = new System.Drawing.Point(12, 106);
			this.lblTrial.Name = "lblTrial";
			this.lblTrial.Size = new System.Drawing.Size(336, 20);
			this.lblTrial.Tag = "9300";
			this.lblTrial.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnOk
			// 
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(273, 136);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 25);
			this.btnOk.TabIndex = 0;
			this.btnOk.Tag = "9300";
			this.btnOk.Text = "OK";
			this.btnOk.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.VelvaNexAboutForm_HelpRequested);
			// 
			// VelvaNexAboutForm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.CancelButton = this.btnOk;
			this.ClientSize = new System.Drawing.Size(360, 173);
			this.Controls.Add(this.lblTitle);
			this.Controls.Add(this.lblVersion);
			this.Controls.Add(this.lblRevit);
			this.Controls.Add(this.lblProduct);
			this.Controls.Add(this.lblTrial);
			this.Controls.Add(this.btnOk);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "VelvaNexAboutForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Tag = "9300";
			this.Text = "About VelvaNex Trial";
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.VelvaNexAboutForm_HelpRequested);
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.Label lblVersion;
		private System.Windows.Forms.Label lblRevit;
		private System.Windows.Forms.Label lblProduct;
		private System.Windows.Forms.Label lblTrial;
		private System.Windows.Forms.Button btnOk;
		#endregion
	}
}
