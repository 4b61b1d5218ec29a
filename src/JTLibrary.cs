// HatchInputForm.cs imports JTLibrary but uses nothing from it. Declaring the namespace is enough
// for the using directive to resolve.
namespace JTLibrary
{
}
