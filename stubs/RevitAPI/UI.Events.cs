// Stand-in for Revit 2016's API (RevitAPIUI.dll): the arguments of the UI's events.
using System;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI.Events
{
    public class ViewActivatedEventArgs : EventArgs
    {
        public ViewActivatedEventArgs(View previousActiveView, View currentActiveView)
        {
            PreviousActiveView = previousActiveView;
            CurrentActiveView = currentActiveView;
        }

        public View PreviousActiveView { get; private set; }

        public View CurrentActiveView { get; private set; }
    }

    /// <summary>A ribbon item's event: the application whose ribbon raised it.</summary>
    public class RibbonItemEventArgs : EventArgs
    {
        public UIApplication Application { get; internal set; }
    }

    public class ComboBoxDropDownOpenedEventArgs : RibbonItemEventArgs
    {
    }

    public class ComboBoxDropDownClosedEventArgs : EventArgs
    {
    }

    public class ComboBoxCurrentChangedEventArgs : EventArgs
    {
    }

    public class TextBoxEnterPressedEventArgs : EventArgs
    {
    }
}
