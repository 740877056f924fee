/*
 * HTTP pipeline contract: it raises before and after events around requests and responses, sends
 * typed requests and returns an HTTPOperationHandle, and closes handles by a ulong id.
 */
namespace BattleTech.Network.Services.Pipeline
{
    public interface IPipeline
    {
        event HTTPEventHandler<HTTPRequestEventArgs> BeforeRequest;

        event HTTPEventHandler<HTTPRequestEventArgs> AfterRequest;

        event HTTPEventHandler<HTTPResponseEventArgs> BeforeResponse;

        event HTTPEventHandler<HTTPResponseEventArgs> AfterResponse;

        /// <summary>
        /// Both type parameters must be reference types with public parameterless constructors.
        /// </summary>
        HTTPOperationHandle
            Send<TRequest, TResponse>(TRequest request, HTTPRequestOptions options)
            where TRequest : class, new()
            where TResponse : class, new();

        bool CloseHandle(ulong id);
    }
}
