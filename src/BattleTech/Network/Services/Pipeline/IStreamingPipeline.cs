/*
 * Sends an upload Stream with HTTPRequestOptions; unlike IPipeline.Send it returns no handle.
 */
using System.IO;

namespace BattleTech.Network.Services.Pipeline {
    public interface IStreamingPipeline {
        void Send<TRequest, TResponse>(Stream uploadRequestStream, HTTPRequestOptions options)
                where TRequest : class, new()
                where TResponse : class, new();
    }
}
