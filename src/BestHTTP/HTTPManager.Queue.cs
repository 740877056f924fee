// Stand-in for the vendored HTTP library's BestHTTP.HTTPManager: hands finished requests back to the main thread.
using System.Collections.Generic;

namespace BestHTTP
{
    public static class HTTPManager
    {
        private static readonly Queue<HTTPRequest> _finished = new Queue<HTTPRequest>();

        internal static void EnsureDelegator()
        {
            HTTPUpdateDelegator.CheckInstance();
        }

        internal static void EnqueueFinished(HTTPRequest request)
        {
            lock (_finished)
                _finished.Enqueue(request);
        }

        /// <summary>
        /// Runs the callbacks of the requests that finished since the last call.
        /// </summary>
        public static void OnUpdate()
        {
            while (true)
            {
                HTTPRequest request;
                lock (_finished)
                {
                    if (_finished.Count == 0)
                        return;
                    request = _finished.Dequeue();
                }
                request.CallCallback();
            }
        }
    }
}
