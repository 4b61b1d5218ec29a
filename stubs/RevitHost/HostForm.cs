// The window of the stand-in Revit 2016 (the host program): the ribbon that the add-in built, a Document
// menu and the manifest's External Tools, plus the host's answers to task dialogs, picks and external
// events. Usage: RevitHost.exe <path to .addin manifest>.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using RibbonComboBox = Autodesk.Revit.UI.ComboBox;
using RibbonTextBox = Autodesk.Revit.UI.TextBox;

namespace RevitHost
{
    public class HostForm : Form
    {
        private readonly Host host;
        private readonly FlowLayoutPanel ribbon = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
        private readonly ToolStripMenuItem documentMenu = new ToolStripMenuItem("Document");
        private readonly ToolStripStatusLabel status = new ToolStripStatusLabel();
        private readonly ToolTip toolTip = new ToolTip();
        private int newDocuments;

        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("Usage: RevitHost.exe <path to .addin manifest>");
                return 2;
            }
            System.Windows.Forms.Application.EnableVisualStyles();
            TaskDialog.Responder = AskUser;
            Selection.Picker = PickElements;
            Host host = Host.Start(args[0]);
            host.OpenNewDocument("Project1");
            System.Windows.Forms.Application.Run(new HostForm(host));
            host.Shutdown();
            return 0;
        }

        public HostForm(Host host)
        {
            this.host = host;
            newDocuments = host.Documents.Count;
            Text = host.Application.VersionName + " (stand-in)";
            Size = new System.Drawing.Size(1000, 360);
            var menu = new MenuStrip();
            var tools = new ToolStripMenuItem("External Tools");
            foreach (ManifestCommand command in host.Commands)
                tools.DropDownItems.Add(command.Text, null, (s, e) => Run(command.FullClassName, command.AssemblyPath));
            documentMenu.DropDownOpening += (s, e) => BuildDocumentMenu();
            BuildDocumentMenu();
            menu.Items.Add(documentMenu);
            menu.Items.Add(tools);
            var statusStrip = new StatusStrip();
            statusStrip.Items.Add(status);
            Controls.Add(ribbon);
            Controls.Add(statusStrip);
            Controls.Add(menu);
            MainMenuStrip = menu;
            BuildRibbon();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            ExternalEvent.Dispatcher = action => BeginInvoke(action);
            BeginInvoke((Action)(() => ExternalEvent.RunPending()));
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            ExternalEvent.Dispatcher = null;
            base.OnFormClosed(e);
        }

        /// <summary>Shows a task dialog as a message box with the same buttons.</summary>
        public static TaskDialogResult AskUser(string title, string instruction, TaskDialogCommonButtons buttons)
        {
            bool ok = (buttons & TaskDialogCommonButtons.Ok) != 0, cancel = (buttons & TaskDialogCommonButtons.Cancel) != 0;
            bool yes = (buttons & TaskDialogCommonButtons.Yes) != 0, no = (buttons & TaskDialogCommonButtons.No) != 0;
            // Only a request that has both Yes and No gets Yes/No buttons. Any other set shows OK
            // or OK/Cancel, and OK then reports the first of Ok, Yes or No that was asked for:
            // Yes|Cancel shows OK/Cancel, and OK returns Yes. Revit's own task dialog shows the
            // requested buttons under their own names.
            MessageBoxButtons shown = yes && no ? (cancel ? MessageBoxButtons.YesNoCancel : MessageBoxButtons.YesNo)
                : cancel ? MessageBoxButtons.OKCancel : MessageBoxButtons.OK;
            switch (MessageBox.Show(instruction, title, shown))
            {
                case DialogResult.Yes: return TaskDialogResult.Yes;
                case DialogResult.No: return TaskDialogResult.No;
                case DialogResult.Cancel: return TaskDialogResult.Cancel;
                default: return ok ? TaskDialogResult.Ok : yes ? TaskDialogResult.Yes : no ? TaskDialogResult.No : TaskDialogResult.Cancel;
            }
        }

        /// <summary>PickObjects: the user ticks curve elements of the document; Cancel throws OperationCanceledException.</summary>
        public static IList<Reference> PickElements(Document document, ObjectType objectType, string prompt)
        {
            using (var dialog = new Form { Text = prompt, Size = new System.Drawing.Size(420, 320), StartPosition = FormStartPosition.CenterScreen })
            {
                var list = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
                // objectType is ignored here and only curve elements are offered as a list,
                // whereas Revit's PickObjects lets the user pick elements of the requested kind in
                // the view.
                foreach (CurveElement curve in new FilteredElementCollector(document).OfClass(typeof(CurveElement)))
                    list.Items.Add(new Entry(curve, curve.Id + "   " + curve.GetType().Name + "   " + (curve.LineStyle == null ? "" : curve.LineStyle.Name)));
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
                var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
                var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
                buttons.Controls.Add(cancel);
                buttons.Controls.Add(ok);
                dialog.Controls.Add(list);
                dialog.Controls.Add(buttons);
                dialog.AcceptButton = ok;
                dialog.CancelButton = cancel;
                if (dialog.ShowDialog() != DialogResult.OK) throw new Autodesk.Revit.Exceptions.OperationCanceledException();
                return list.CheckedItems.Cast<Entry>().Select(entry => new Reference((Element)entry.Item)).ToList();
            }
        }

        /// <summary>Runs a command; a failed one's message (or its exception) is shown, as Revit does. Then the ribbon is redrawn.</summary>
        private void Run(string className, string assemblyPath)
        {
            string message;
            Result result;
            try
            {
                result = host.RunCommand(className, out message, assemblyPath);
            }
            catch (Exception ex)
            {
                result = Result.Failed;
                message = ex.ToString();
            }
            if (result == Result.Failed) MessageBox.Show(this, message, "External command failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
            RefreshLater();
        }

        // Redraws after the event that asked for it is over, since that may dispose the control it came from.
        private void RefreshLater()
        {
            BeginInvoke((Action)BuildRibbon);
        }

        private void BuildDocumentMenu()
        {
            documentMenu.DropDownItems.Clear();
            documentMenu.DropDownItems.Add("New document", null, (s, e) => { host.OpenNewDocument("Project" + ++newDocuments); RefreshLater(); });
            // A project opened from a file has a path; the add-in tells documents apart by their paths.
            documentMenu.DropDownItems.Add("Open project", null, (s, e) =>
            {
                string name = "Project" + ++newDocuments;
                Document document = Host.NewDocument(host.Application, name);
                document.PathName = System.IO.Path.Combine(System.IO.Path.GetTempPath(), name + ".rvt");
                host.Open(document);
                RefreshLater();
            });
            documentMenu.DropDownItems.Add(new ToolStripSeparator());
            foreach (Document document in host.Documents)
            {
                var item = new ToolStripMenuItem(Title(document)) { Checked = document == host.ActiveDocument };
                item.Click += (s, e) => { host.Activate(document); RefreshLater(); };
                documentMenu.DropDownItems.Add(item);
            }
            documentMenu.DropDownItems.Add(new ToolStripSeparator());
            ToolStripItem close = documentMenu.DropDownItems.Add("Close active document", null, (s, e) => { host.Close(host.ActiveDocument); RefreshLater(); });
            close.Enabled = host.ActiveDocument != null;
        }

        private static string Title(Document document)
        {
            return document.ProjectInformation == null ? "(untitled)" : document.ProjectInformation.Name;
        }

        /// <summary>Each visible panel as a group box of its visible items; a stack as a column; the slide-out after a "▾".</summary>
        private void BuildRibbon()
        {
            ribbon.SuspendLayout();
            foreach (Control control in ribbon.Controls.Cast<Control>().ToList()) control.Dispose();
            ribbon.Controls.Clear();
            bool hasDocument = host.ActiveDocument != null;
            foreach (RibbonPanel panel in host.UIControlledApplication.RibbonPanels.Where(p => p.Visible))
            {
                var items = new FlowLayoutPanel { AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, WrapContents = false, Location = new System.Drawing.Point(6, 20) };
                IList<RibbonItem> all = panel.GetItems();
                for (int i = 0; i < all.Count; i++)
                {
                    // Slide-out items are drawn in line after this marker, where Revit hides them
                    // in an expansion below the panel. All panels also share one strip, with their
                    // tab only named in the title rather than shown as a separate tab.
                    if (i == panel.SlideOutIndex) items.Controls.Add(new Label { Text = "▾", AutoSize = true });
                    RibbonItem item = all[i];
                    if (item.Stack == null)
                    {
                        if (item.Visible) items.Controls.Add(ItemControl(item, hasDocument));
                    }
                    else if (item == item.Stack[0])
                    {
                        var stack = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, WrapContents = false };
                        foreach (RibbonItem stacked in item.Stack.Where(s => s.Visible)) stack.Controls.Add(ItemControl(stacked, hasDocument));
                        if (stack.Controls.Count > 0) items.Controls.Add(stack);
                    }
                }
                var box = new GroupBox { Text = panel.Title + "   [" + panel.TabName + "]", AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink };
                box.MinimumSize = new System.Drawing.Size(TextRenderer.MeasureText(box.Text, box.Font).Width + 20, 0);
                box.Controls.Add(items);
                ribbon.Controls.Add(box);
            }
            ribbon.ResumeLayout();
            Document active = host.ActiveDocument;
            status.Text = active == null ? "No document open" : Title(active) + " - " + active.ActiveView.Name + " (" + active.ActiveView.ViewType + ")";
        }

        private Control ItemControl(RibbonItem item, bool hasDocument)
        {
            Control control;
            if (item is PushButton)
            {
                var push = (PushButton)item;
                control = new Button { Text = push.ItemText, AutoSize = true };
                control.Click += (s, e) => Run(push.ClassName, push.AssemblyName);
            }
            else if (item is PulldownButton)
            {
                var menu = new ContextMenuStrip();
                foreach (PushButton push in ((PulldownButton)item).GetItems().Where(b => b.Visible))
                    menu.Items.Add(push.ItemText, null, (s, e) => Run(push.ClassName, push.AssemblyName)).Enabled = push.Enabled;
                control = new Button { Text = item.ItemText + " ▾", AutoSize = true };
                control.Click += (s, e) => menu.Show(control, 0, control.Height);
            }
            else if (item is RibbonComboBox)
            {
                var combo = (RibbonComboBox)item;
                var box = new System.Windows.Forms.ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 180 };
                FillComboBox(box, combo);
                box.DropDown += (s, e) => { combo.RaiseDropDownOpened(host.UIApplication); FillComboBox(box, combo); };
                box.SelectionChangeCommitted += (s, e) => SetCurrent(box, combo);
                box.DropDownClosed += (s, e) => { SetCurrent(box, combo); combo.RaiseDropDownClosed(); RefreshLater(); };
                control = box;
            }
            else if (item is RibbonTextBox)
            {
                var text = (RibbonTextBox)item;
                var box = new System.Windows.Forms.TextBox { Text = Convert.ToString(text.Value), Width = text.Width > 0 ? (int)text.Width : 180 };
                box.KeyDown += (s, e) =>
                {
                    if (e.KeyCode != Keys.Enter) return;
                    e.SuppressKeyPress = true;
                    text.Value = box.Text;
                    text.RaiseEnterPressed();
                    RefreshLater();
                };
                control = box;
            }
            else
            {
                control = new Label { Text = item.ItemText, AutoSize = true };
            }
            control.Enabled = item.Enabled && hasDocument;
            toolTip.SetToolTip(control, item.ToolTip);
            return control;
        }

        private static void FillComboBox(System.Windows.Forms.ComboBox box, RibbonComboBox combo)
        {
            box.Items.Clear();
            foreach (ComboBoxMember member in combo.GetItems().Where(m => m.Visible))
            {
                var entry = new Entry(member, member.ItemText);
                box.Items.Add(entry);
                if (member == combo.Current) box.SelectedItem = entry;
            }
        }

        private static void SetCurrent(System.Windows.Forms.ComboBox box, RibbonComboBox combo)
        {
            var entry = box.SelectedItem as Entry;
            if (entry != null) combo.Current = (ComboBoxMember)entry.Item;
        }

        /// <summary>A list entry: an object shown by a text.</summary>
        private class Entry
        {
            public Entry(object item, string text)
            {
                Item = item;
                Text = text;
            }

            public object Item { get; private set; }

            public string Text { get; private set; }

            public override string ToString() { return Text; }
        }
    }
}
