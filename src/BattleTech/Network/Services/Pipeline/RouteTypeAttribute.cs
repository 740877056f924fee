using System;

namespace BattleTech.Network.Services.Pipeline
{
    public enum HTTPRouteType
    {
        Internal,
        External
    }

    /// <summary>
    /// Marks a request type as sent to the game's own services or to an outside service.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class RouteTypeAttribute : Attribute
    {
        public HTTPRouteType RouteType { get; private set; }

        public RouteTypeAttribute(HTTPRouteType routeType)
        {
            RouteType = routeType;
        }
    }
}
