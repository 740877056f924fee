// Stand-in for the vendored HTTP library's BestHTTP.ConnectionBase: plain, requests here run over .NET's own connections.
namespace BestHTTP
{
    public class ConnectionBase
    {
    }
}
