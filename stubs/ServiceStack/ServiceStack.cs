// Stand-in for the ServiceStack service interfaces (ServiceStack.Interfaces is not served here):
// only the members the project's DTOs and console call.
using System;

namespace ServiceStack
{
    /// <summary>Marks a request DTO with the path (and verbs) it is sent to.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class RouteAttribute : Attribute
    {
        public RouteAttribute(string path) : this(path, null) { }

        public RouteAttribute(string path, string verbs)
        {
            Path = path;
            Verbs = verbs;
        }

        public string Path { get; set; }
        public string Verbs { get; set; }
        public int Priority { get; set; }
    }

    public interface IReturn { }

    /// <summary>Marks a request DTO with the response type it returns.</summary>
    public interface IReturn<T> : IReturn { }

    public interface IHasResponseStatus
    {
        ResponseStatus ResponseStatus { get; set; }
    }

    public class ResponseStatus { }
}
