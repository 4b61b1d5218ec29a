// Stand-in for Revit 2016's API (RevitAPI.dll): the exceptions the add-in catches.
// Each derives straight from System.Exception, so none is caught by an earlier catch of another.

namespace Autodesk.Revit.Exceptions
{
    public class OperationCanceledException : System.Exception
    {
        public OperationCanceledException() : base("The user cancelled the operation.") { }

        public OperationCanceledException(string message) : base(message) { }
    }

    public class ArgumentNullException : System.Exception
    {
        public ArgumentNullException() { }

        public ArgumentNullException(string message) : base(message) { }
    }

    public class ArgumentOutOfRangeException : System.Exception
    {
        public ArgumentOutOfRangeException() { }

        public ArgumentOutOfRangeException(string message) : base(message) { }
    }

    public class ForbiddenForDynamicUpdateException : System.Exception
    {
        public ForbiddenForDynamicUpdateException() { }

        public ForbiddenForDynamicUpdateException(string message) : base(message) { }
    }
}
