// Stand-in for Revit 2016's API (RevitAPIUI.dll): ribbon panels, the data the add-in describes items
// with, and the items made from it. A host reads the ribbon back from these objects.
using System;
using System.Collections.Generic;
using System.Windows.Media;
using Autodesk.Revit.UI.Events;

namespace Autodesk.Revit.UI
{
    /// <summary>
    /// Models a ribbon in memory. Data objects describe items, and RibbonPanel turns each one into
    /// an item through the data's CreateItem, which copies the data's values at that moment. The
    /// panel keeps its items in order and marks stacks and where the slide-out starts, for a host
    /// to read back. Pulldown buttons and combo boxes hold their own members. The combo box and
    /// text box raise their events only when a host calls their Raise methods. Only the ChmFile
    /// help type exists here, while Revit's enum also has others, such as Url.
    /// </summary>
    public enum ContextualHelpType { ChmFile }

    /// <summary>F1 help: a help file and, optionally, a topic in it.</summary>
    public class ContextualHelp
    {
        public ContextualHelp(ContextualHelpType helpType, string helpPath)
        {
            HelpType = helpType;
            HelpPath = helpPath;
        }

        public ContextualHelpType HelpType { get; private set; }

        public string HelpPath { get; private set; }

        public string HelpTopicUrl { get; set; }
    }

    /// <summary>The description of a ribbon item; adding it to a panel makes the item from a copy of its values.</summary>
    public abstract class RibbonItemData
    {
        protected RibbonItemData(string name) { Name = name; }

        public string Name { get; set; }

        public string ToolTip { get; set; }

        public ImageSource ToolTipImage { get; set; }

        public string LongDescription { get; set; }

        internal ContextualHelp ContextualHelp { get; private set; }

        public void SetContextualHelp(ContextualHelp contextualHelp) { ContextualHelp = contextualHelp; }

        internal abstract RibbonItem CreateItem();
    }

    public abstract class ButtonData : RibbonItemData
    {
        protected ButtonData(string name, string text) : base(name) { Text = text; }

        public string Text { get; set; }

        public ImageSource Image { get; set; }

        public ImageSource LargeImage { get; set; }
    }

    public class PushButtonData : ButtonData
    {
        public PushButtonData(string name, string text, string assemblyName, string className) : base(name, text)
        {
            AssemblyName = assemblyName;
            ClassName = className;
        }

        public string AssemblyName { get; set; }

        /// <summary>Full name of the IExternalCommand class the button runs.</summary>
        public string ClassName { get; set; }

        internal override RibbonItem CreateItem() { return new PushButton(this); }
    }

    public class PulldownButtonData : ButtonData
    {
        public PulldownButtonData(string name, string text) : base(name, text) { }

        internal override RibbonItem CreateItem() { return new PulldownButton(this); }
    }

    public class ComboBoxMemberData : ButtonData
    {
        public ComboBoxMemberData(string name, string text) : base(name, text) { }

        public string GroupName { get; set; }

        internal override RibbonItem CreateItem() { return new ComboBoxMember(this); }
    }

    public class ComboBoxData : RibbonItemData
    {
        public ComboBoxData(string name) : base(name) { }

        internal override RibbonItem CreateItem() { return new ComboBox(this); }
    }

    public class TextBoxData : RibbonItemData
    {
        public TextBoxData(string name) : base(name) { }

        public ImageSource Image { get; set; }

        internal override RibbonItem CreateItem() { return new TextBox(this); }
    }

    /// <summary>
    /// A panel on a ribbon tab. GetItems lists its items in the order added; stacked items sit next to
    /// each other and share their Stack; items from SlideOutIndex on are on the slide-out.
    /// </summary>
    public class RibbonPanel
    {
        private readonly List<RibbonItem> items = new List<RibbonItem>();

        internal RibbonPanel(string tabName, string name)
        {
            TabName = tabName;
            Name = name;
            Title = name;
            Visible = true;
            SlideOutIndex = -1;
        }

        public string Name { get; private set; }

        public string Title { get; set; }

        public bool Visible { get; set; }

        /// <summary>Host: the tab the panel was created on ("Add-Ins" when none was named).</summary>
        public string TabName { get; private set; }

        /// <summary>Host: index in GetItems() of the first item on the slide-out, or -1 when there is none.</summary>
        public int SlideOutIndex { get; private set; }

        public IList<RibbonItem> GetItems() { return items.AsReadOnly(); }

        /// <summary>
        /// Unlike Revit, which throws an ArgumentException when the data's name is already used on
        /// the panel, this stub adds an item with a duplicate name without any check.
        /// </summary>
        public RibbonItem AddItem(RibbonItemData itemData)
        {
            RibbonItem item = itemData.CreateItem();
            items.Add(item);
            return item;
        }

        public IList<RibbonItem> AddStackedItems(RibbonItemData itemData1, RibbonItemData itemData2)
        {
            return AddStack(itemData1, itemData2);
        }

        public IList<RibbonItem> AddStackedItems(RibbonItemData itemData1, RibbonItemData itemData2, RibbonItemData itemData3)
        {
            return AddStack(itemData1, itemData2, itemData3);
        }

        /// <summary>Changes only the look, so nothing is recorded.</summary>
        public void AddSeparator() { }

        public void AddSlideOut() { SlideOutIndex = items.Count; }

        private IList<RibbonItem> AddStack(params RibbonItemData[] itemData)
        {
            var stack = new List<RibbonItem>();
            foreach (RibbonItemData data in itemData) stack.Add(data.CreateItem());
            foreach (RibbonItem item in stack) item.Stack = stack.AsReadOnly();
            items.AddRange(stack);
            return stack;
        }
    }

    public abstract class RibbonItem
    {
        private ContextualHelp contextualHelp;

        internal RibbonItem(RibbonItemData data, string itemText)
        {
            Name = data.Name;
            ItemText = itemText;
            ToolTip = data.ToolTip;
            ToolTipImage = data.ToolTipImage;
            LongDescription = data.LongDescription;
            contextualHelp = data.ContextualHelp;
            Visible = true;
            Enabled = true;
        }

        public string Name { get; private set; }

        public string ItemText { get; set; }

        public bool Visible { get; set; }

        public bool Enabled { get; set; }

        public string ToolTip { get; set; }

        public ImageSource ToolTipImage { get; set; }

        public string LongDescription { get; set; }

        /// <summary>Host: the items stacked with this one, itself included; null when it is not stacked.</summary>
        public IList<RibbonItem> Stack { get; internal set; }

        public void SetContextualHelp(ContextualHelp contextualHelp) { this.contextualHelp = contextualHelp; }

        public ContextualHelp GetContextualHelp() { return contextualHelp; }
    }

    public abstract class RibbonButton : RibbonItem
    {
        internal RibbonButton(ButtonData data) : base(data, data.Text)
        {
            Image = data.Image;
            LargeImage = data.LargeImage;
        }

        public ImageSource Image { get; set; }

        public ImageSource LargeImage { get; set; }
    }

    public class PushButton : RibbonButton
    {
        internal PushButton(PushButtonData data) : base(data)
        {
            AssemblyName = data.AssemblyName;
            ClassName = data.ClassName;
        }

        public string AssemblyName { get; private set; }

        public string ClassName { get; private set; }
    }

    public class PulldownButton : RibbonButton
    {
        private readonly List<PushButton> buttons = new List<PushButton>();

        internal PulldownButton(PulldownButtonData data) : base(data) { }

        public PushButton AddPushButton(PushButtonData buttonData)
        {
            var button = new PushButton(buttonData);
            buttons.Add(button);
            return button;
        }

        public IList<PushButton> GetItems() { return buttons.AsReadOnly(); }
    }

    public class ComboBoxMember : RibbonButton
    {
        internal ComboBoxMember(ComboBoxMemberData data) : base(data) { GroupName = data.GroupName; }

        public string GroupName { get; private set; }
    }

    /// <summary>A ribbon drop-down. The first member added becomes Current. A host raises the drop-down events.</summary>
    public class ComboBox : RibbonItem
    {
        private readonly List<ComboBoxMember> members = new List<ComboBoxMember>();
        private ComboBoxMember current;

        internal ComboBox(ComboBoxData data) : base(data, data.Name) { }

        public ImageSource Image { get; set; }

        public event EventHandler<ComboBoxDropDownOpenedEventArgs> DropDownOpened;

        public event EventHandler<ComboBoxDropDownClosedEventArgs> DropDownClosed;

        public event EventHandler<ComboBoxCurrentChangedEventArgs> CurrentChanged;

        /// <summary>Setting it to another member raises CurrentChanged.</summary>
        public ComboBoxMember Current
        {
            get { return current; }
            set
            {
                if (value == current) return;
                current = value;
                var handler = CurrentChanged;
                if (handler != null) handler(this, new ComboBoxCurrentChangedEventArgs());
            }
        }

        public ComboBoxMember AddItem(ComboBoxMemberData memberData)
        {
            var member = new ComboBoxMember(memberData);
            members.Add(member);
            if (current == null) current = member;
            return member;
        }

        public IList<ComboBoxMember> GetItems() { return members.AsReadOnly(); }

        /// <summary>
        /// Revit's ComboBox has no such method, because Revit raises DropDownOpened itself when the
        /// user opens the list; here the event fires only when a host calls this method.
        /// </summary>
        public void RaiseDropDownOpened(UIApplication application)
        {
            var handler = DropDownOpened;
            if (handler != null) handler(this, new ComboBoxDropDownOpenedEventArgs { Application = application });
        }

        public void RaiseDropDownClosed()
        {
            var handler = DropDownClosed;
            if (handler != null) handler(this, new ComboBoxDropDownClosedEventArgs());
        }
    }

    /// <summary>A ribbon text box. A host sets Value and raises EnterPressed.</summary>
    public class TextBox : RibbonItem
    {
        internal TextBox(TextBoxData data) : base(data, data.Name) { Image = data.Image; }

        public object Value { get; set; }

        public string PromptText { get; set; }

        public bool SelectTextOnFocus { get; set; }

        public bool ShowImageAsButton { get; set; }

        public double Width { get; set; }

        public ImageSource Image { get; set; }

        public event EventHandler<TextBoxEnterPressedEventArgs> EnterPressed;

        public void RaiseEnterPressed()
        {
            var handler = EnterPressed;
            if (handler != null) handler(this, new TextBoxEnterPressedEventArgs());
        }
    }
}
