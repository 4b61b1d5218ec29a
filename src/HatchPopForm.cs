/*
 * Shows a resizable tool window holding a fill pattern swatch, redrawn in a picture box at a zoom
 * set by a slider. The constructor keeps the given pattern and background colour and draws once.
 * Load, resize and slider changes all redraw through HatchPopRepaint, which sizes a bitmap to the
 * picture box, has RequestHandler.Swatch render it and swaps it in. Double-clicking the picture
 * closes the window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Color = System.Drawing.Color;
namespace SOLLELIX {
    /// <summary>
    /// this HatchPop form shows a zoomable swatch of a fill pattern
    /// </summary>
    internal class HatchPopForm : Form {
        #region FormCode
        /// <summary>
        /// Swatch scale factor, 1.0 when the slider sits at its middle value of 40.
        /// </summary>
        private double zoom;
        private Color popColor;
        private FillPattern FP;
        /// <summary>
        /// constructor for form without a fill pattern
        /// </summary>
        internal HatchPopForm() : base() {
            InitializeComponent();
            // Scaling is done by hand here because the designer sets AutoScaleMode to None.
            this.Scale(new SizeF(App.fDisplayScale, App.fDisplayScale)); // DPI scaling
        }
        internal HatchPopForm(int h, Color colorBack, FillPattern FPin) {
            // constructor - fill
            try {
                InitializeComponent();
                this.Scale(new SizeF(App.fDisplayScale, App.fDisplayScale)); // DPI scaling
                FP = new FillPattern(FPin); // copy input to private fill pattern
                zoom = 1.0;
                popColor = colorBack;
                // This first draw uses the designer size, and Load and Resize draw again once the
                // real size is known.
                HatchPopRepaint();
            } catch {
            }
        }
        private void HatchPopRepaint() {
            // draw fill in HatchPopForm
            if (pbxHatchPop.Width > 0 && pbxHatchPop.Height > 0) {
                try {
                    Bitmap bm;
                    // Swatch fills this through ref, and the text becomes the window caption.
                    string s = "";
                    bm = new Bitmap(pbxHatchPop.Width, pbxHatchPop.Height);
                    // The first bitmap only supplies the target size, and this reference keeps it
                    // so it can be disposed after Swatch returns.
                    Bitmap sized = bm;
                    bm = RequestHandler.Swatch(FP, bm.Width, bm.Height, zoom, App.MaxSwatchGrids, true, App.isMetric, popColor, ref s, false);
                    sized.Dispose();
                    this.Text = s;
                    // The previous image is disposed only after the new one is assigned, so the
                    // picture box never shows a disposed image.
                    Image old = pbxHatchPop.Image;
                    pbxHatchPop.Image = bm;
                    if (old != null) old.Dispose();
                } catch {
                }
            }
        }
        private void HatchPopForm_Resize(object sender, EventArgs e) {
            // refit swatch onto resized PictureBox
            HatchPopRepaint();
        }
        private void HatchPopForm_Load(object sender, EventArgs e) {
            // form is loaded; draw it
            HatchPopRepaint();
        }
        private void trkHatchPop_ValueChanged(object sender, EventArgs e) {
            // zoom slider moved
            zoom = RequestHandler.FPow(2, -0.1 * (trkHatchPop.Value - 40));
            HatchPopRepaint();
        }
        private void pbxHatchPop_DoubleClick(object sender, EventArgs e) {
            // double click picture to close form
            this.Close();
        }
        #region Help
        /// <summary>
        /// when HatchPopForm_HelpRequested, tag of involved control is passed to help engine as topic id
        /// </summary>
        private void HatchPopForm_HelpRequested(object sender, HelpEventArgs hlpevent) {
            // Every control's Tag holds the same topic id, so each control opens one help topic.
            string s = (string)((Control)sender).Tag;
            Help.ShowHelp(this, App.HelpLocation, HelpNavigator.TopicId, s);
            hlpevent.Handled = true;
        }
        #endregion
        #region Designer
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Designer code
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HatchPopForm));
            this.ttpHatchPop = new System.Windows.Forms.ToolTip(this.components);
            this.trkHatchPop = new System.Windows.Forms.TrackBar();
            this.panel3 = new System.Windows.Forms.Panel();
            this.pbxHatchPop = new System.Windows.Forms.PictureBox();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            ((System.ComponentModel.ISupportInitialize)(this.trkHatchPop)).BeginInit();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxHatchPop)).BeginInit();
            this.SuspendLayout();
            // 
            // ttpHatchPop
            // 
            this.ttpHatchPop.Tag = "8200";
            this.ttpHatchPop.ToolTipTitle = "Fill viewer popup";
            // 
            // trkHatchPop
            // 
            this.trkHatchPop.AutoSize = false;
            this.trkHatchPop.BackColor = System.Drawing.Color.Gold;
            this.trkHatchPop.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.trkHatchPop.Location = new System.Drawing.Point(0, 390);
            this.trkHatchPop.Maximum = 80;
            this.trkHatchPop.Name = "trkHatchPop";
            this.trkHatchPop.Size = new System.Drawing.Size(594, 34);
            this.trkHatchPop.TabIndex = 0;
            this.trkHatchPop.Tag = "8200";
            this.trkHatchPop.TickFrequency = 10;
            this.ttpHatchPop.SetToolTip(this.trkHatchPop, "zoom slider");
            this.trkHatchPop.Value = 40;
            this.trkHatchPop.ValueChanged += new System.EventHandler(this.trkHatchPop_ValueChanged);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.pbxHatchPop);
            this.panel3.Controls.Add(this.trkHatchPop);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(594, 424);
            this.panel3.TabIndex = 6;
            this.panel3.Tag = "8200";
            // 
            // pbxHatchPop
            // 
            this.pbxHatchPop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbxHatchPop.Location = new System.Drawing.Point(0, 0);
            this.pbxHatchPop.Name = "pbxHatchPop";
            this.pbxHatchPop.Size = new System.Drawing.Size(594, 390);
            this.pbxHatchPop.TabIndex = 5;
            this.pbxHatchPop.TabStop = false;
            this.pbxHatchPop.Tag = "8200";
            this.pbxHatchPop.DoubleClick += new System.EventHandler(this.pbxHatchPop_DoubleClick);
            // 
            // HatchPopForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(594, 424);
            this.Controls.Add(this.panel3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "HatchPopForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Tag = "8200";
            this.Text = "HatchPop";
            this.Load += new System.EventHandler(this.HatchPopForm_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.HatchPopForm_HelpRequested);
            this.Resize += new System.EventHandler(this.HatchPopForm_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.trkHatchPop)).EndInit();
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbxHatchPop)).EndInit();
            this.ResumeLayout(false);

        }
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolTip ttpHatchPop;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.PictureBox pbxHatchPop;
        private System.Windows.Forms.TrackBar trkHatchPop;
        private HelpProvider helpProvider1;
        #endregion
        #endregion
    }
}
