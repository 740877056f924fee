// Stand-in for the vendored HTTP library's SignalR client types that its delegates name: plain, nothing in src opens a SignalR connection.
using System;
using BestHTTP.SignalR.Hubs;
using BestHTTP.SignalR.Messages;

namespace BestHTTP.SignalR
{
    public class Connection
    {
        public Uri Uri { get; private set; }
        public ConnectionStates State { get; private set; }
        public Hub[] Hubs { get; private set; }

        public Connection(Uri uri, params Hub[] hubs)
        {
            Uri = uri;
            // A null hub array becomes an empty one, so neither the loop nor later readers of Hubs
            // see null.
            Hubs = hubs ?? new Hub[0];
            // Each hub gets a back-reference to this connection. A hub passed to two connections
            // keeps only the last one.
            foreach (Hub hub in Hubs)
                hub.Connection = this;
        }

        public void Open()
        {
        }

        public void Close()
        {
            // Close is the only place in this class that changes State. Before it runs, State
            // keeps its default value.
            State = ConnectionStates.Closed;
        }
    }
}

namespace BestHTTP.SignalR.Hubs
{
    /// <summary>
    /// Answers every Call and HasSentMessageId with false and ignores incoming messages. Its data
    /// is only its name and its connection link.
    /// </summary>
    public class Hub : IHub
    {
        public string Name { get; private set; }
        public Connection Connection { get; set; }

        public Hub(string name)
        {
            Name = name;
        }

        public bool Call(ClientMessage msg) { return false; }
        public bool HasSentMessageId(ulong id) { return false; }
        public void Close() { }
        public void OnMethod(MethodCallMessage msg) { }
        public void OnMessage(IServerMessage msg) { }
    }
}

namespace BestHTTP.SignalR.Messages
{
    /// <summary>
    /// A struct, so each assignment copies it: changing CallIdx on a copy leaves the original
    /// unchanged.
    /// </summary>
    public struct ClientMessage
    {
        public Hub Hub;
        public string Method;
        public object[] Args;
        public ulong CallIdx;
    }

    public class MethodCallMessage
    {
        public string Hub { get; set; }
        public string Method { get; set; }
        public object[] Arguments { get; set; }
    }

    /// <summary>
    /// Result, failure and progress messages carry an InvocationId that ties them to a client call
    /// index.
    /// </summary>
    public class ResultMessage
    {
        public ulong InvocationId { get; set; }
        public object ReturnValue { get; set; }
    }

    public class FailureMessage
    {
        public ulong InvocationId { get; set; }
        public string ErrorMessage { get; set; }
    }

    public class ProgressMessage
    {
        public ulong InvocationId { get; set; }
        public double Progress { get; set; }
    }
}

namespace BestHTTP.SignalR.Transports
{
    /// <summary>
    /// In declaration order, Initial is 0 and Closed is 6, which matters for any numeric comparison
    /// of states.
    /// </summary>
    public enum TransportStates
    {
        Initial,
        Connecting,
        Reconnecting,
        Starting,
        Started,
        Closing,
        Closed
    }

    /// <summary>
    /// The setters are protected, so only derived classes change Name and State.
    /// </summary>
    public class TransportBase
    {
        public string Name { get; protected set; }
        public TransportStates State { get; protected set; }
    }
}

namespace BestHTTP.SignalR.Authentication
{
    public interface IAuthenticationProvider
    {
        bool IsPreAuthRequired { get; }
        void StartAuthentication();
        /// <summary>
        /// Receives each request along with its RequestTypes value, so that one provider can
        /// prepare different kinds of requests differently.
        /// </summary>
        void PrepareRequest(HTTPRequest request, RequestTypes type);
    }
}
