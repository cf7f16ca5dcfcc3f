// Stand-in for the ServiceStack.Model namespace (ServiceStack.Interfaces is not served here): the
// console imports it and uses none of its types, so one internal marker keeps the import valid.
namespace ServiceStack.Model
{
    internal static class NamespaceMarker { }
}
