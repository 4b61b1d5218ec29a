// Stand-in for Revit 2016's API (RevitAPI.dll): namespaces the add-in imports but takes no type from.
// A namespace with no type does not exist in the assembly's metadata, so each holds one internal type.

namespace Autodesk.Revit.DB.Structure
{
    internal static class Placeholder { }
}

namespace Autodesk.Revit.DB.ExtensibleStorage
{
    internal static class Placeholder { }
}
