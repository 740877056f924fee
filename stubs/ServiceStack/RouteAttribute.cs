// Stand-in for the web-services library's ServiceStack.RouteAttribute: only the members that src calls.
using System;

namespace ServiceStack
{
    /// <summary>
    /// Names the path (with {Property} placeholders) that a request type is sent to.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class RouteAttribute : Attribute
    {
        public string Path { get; set; }
        public string Verbs { get; set; }

        public RouteAttribute(string path)
        {
            Path = path;
        }

        public RouteAttribute(string path, string verbs)
        {
            Path = path;
            Verbs = verbs;
        }
    }
}
