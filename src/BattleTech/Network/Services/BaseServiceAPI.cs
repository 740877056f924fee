/*
 * Base for service clients that send typed request objects through an HTTP pipeline built per
 * instance over a shared server pool. The constructor creates the pipeline, lets the subclass
 * configure it, and creates error and warning callbacks that only log. The first Request overload
 * builds the options itself and resolves the URL with GetRoute, which fills route placeholders
 * from the request's string properties and prefixes a base URI taken from the pool. Dispose
 * destroys both callbacks once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using BattleTech.Common.Json;
using BattleTech.Common.Models;
using BattleTech.Network.Services.Pipeline;
using BattleTech.Network.Services.Types;
using ZENVORIA.Logging;
using Newtonsoft.Json;
using ServiceStack;

namespace BattleTech.Network.Services
{
    public abstract class BaseServiceAPI : IDisposable
    {
        private static readonly ILog logger = Logger.GetLogger("BattleTech.Services");

        private readonly JsonSerializerSettings _jsonSettings;
        private readonly ServicesServerPool _serverPool;
        private readonly IPipeline _pipeline;
        private Callback<ErrorResponse> m_ErrorResponse;
        private Callback<WarningResponse> m_WarningResponse;

        public IPipeline Pipeline { get { return _pipeline; } }
        protected bool HasServers { get { return _serverPool.HasServers(); } }

        protected BaseServiceAPI(ServicesServerPool serverPool)
        {
            _serverPool = serverPool;
            _jsonSettings = new JsonSerializerSettings();
            _jsonSettings.Converters.Add(new IPAddressConverter());
            _jsonSettings.Converters.Add(new IPEndPointConverter());
            _pipeline = new HTTPPipeline(
                                String.Format("[{0}] HTTP Pipeline", GetType().Name),
                                serverPool);
            // This virtual call runs inside the base constructor, so an override executes before
            // the derived constructor body and sees only field initializers.
            ConfigurePipeline(_pipeline);
            m_ErrorResponse = Callback<ErrorResponse>.Create(OnErrorResponse);
            m_WarningResponse = Callback<WarningResponse>.Create(OnWarningResponse);
        }

        private void OnWarningResponse(WarningResponse warning)
        {
            logger.LogWarning(warning.Message);
        }

        private void OnErrorResponse(ErrorResponse error)
        {
            logger.LogError(error.RequestType + ": " + error.Message);
        }

        protected abstract void ConfigurePipeline(IPipeline pipeline);

        protected virtual HTTPOperationHandle Request<TRequest, TResponse>(
            TRequest request, bool reliable = true,
            string pathOverride = null, ChannelEnum? pipelineChannel = null,
            Dictionary<String, String> metadata = null)
            where TRequest : class, new()
            where TResponse : class, new()
        {
            // reliable maps to IsOrdered, a null or empty pathOverride falls back to GetRoute, and
            // the channel defaults to Channel0. The returned handle lets callers track the
            // operation.
            return _pipeline.Send<TRequest, TResponse>(request, new HTTPRequestOptions
            {
                IsOrdered = reliable,
                PathOverride = string.IsNullOrEmpty(pathOverride) ? GetRoute(request) : pathOverride,
                Channel = pipelineChannel ?? ChannelEnum.Channel0,
                Metadata = metadata
            });
        }

        protected virtual void Request<TRequest, TResponse>(
            TRequest request, HTTPRequestOptions options)
            where TRequest : class, new()
            where TResponse : class, new()
        {
            _pipeline.Send<TRequest, TResponse>(request, options);
        }

        protected virtual void Request<TRequest, TResponse>(Stream streamingData, HTTPRequestOptions options)
            where TRequest : class, new()
            where TResponse : class, new()
        {
            // Streaming works only when the pipeline also implements IStreamingPipeline; otherwise
            // nothing is sent and the caller gets no result or exception.
            var streamingPipeline = _pipeline as IStreamingPipeline;
            if (streamingPipeline == null)
            {
                logger.LogError("Streaming is not supported on the current HTTP pipeline.");
                return;
            }
            streamingPipeline.Send<TRequest, TResponse>(streamingData, options);
        }

        public virtual void Dispose()
        {
            // Both fields are nulled after the first call, so a second Dispose returns here.
            if (m_ErrorResponse == null || m_WarningResponse == null)
            {
                return;
            }

            m_ErrorResponse.Destroy();
            m_WarningResponse.Destroy();
            m_ErrorResponse = null;
            m_WarningResponse = null;
        }

        protected virtual string GetRoute<TRequest>(
            TRequest request)
        {
            // The route comes from the compile-time type TRequest, not the runtime type, and
            // inherited RouteAttributes are ignored. With no route, null is returned and becomes
            // the PathOverride.
            var requestType = typeof(TRequest);
            var route = requestType.GetCustomAttributes(typeof(RouteAttribute), false).FirstOrDefault() as RouteAttribute;
            var requestProperties = requestType.GetProperties();
            if (route == null)
            {
                logger.LogError(requestType.Name + " does not have a defined route.");
                return null;
            }
            string path = route.Path;
            // Each {Name} token is replaced by the request property of that exact, case-sensitive
            // name. For example, "/players/{PlayerId}" with PlayerId "42" gives "/players/42". A
            // missing or non-string property leaves its token in the path.
            var r = new Regex("(\\{[^\\}]+\\})");
            var matches = r.Matches(path);
            foreach (Match match in matches)
            {
                string rawParameter = match.Value;
                string parameterName = rawParameter.Trim('{', '}');
                var property = requestProperties.FirstOrDefault(p => p.Name.Equals(parameterName));
                if (property == null)
                {
                    logger.LogError(string.Format("Tried to find property {0} on request {1} but could not locate.", parameterName, requestType.Name));
                    continue;
                }
                if (property.PropertyType != typeof(string))
                {
                    logger.LogError(string.Format("Property {0} on request {1} is a non-string type.", parameterName, requestType.Name));
                    continue;
                }

                var replacementValue = property.GetValue(request, new object[] { }) as string;
                // A null property value makes Replace remove the token entirely.
                path = path.Replace(rawParameter, replacementValue);
            }
            return CombineUris(GetBaseRouteUri(), path).AbsoluteUri;
        }

        static private Uri CombineUris(Uri url, string path)
        {
            string absolutePath = url.AbsolutePath;
            if (!absolutePath.Equals("/", StringComparison.InvariantCultureIgnoreCase))
            {
                absolutePath += path;
            }
            else
            {
                absolutePath = path;
            }
            return new Uri(url, absolutePath);
        }

        protected virtual Uri GetBaseRouteUri()
        {
            // The server is fetched again for every route built, and no fallback exists when the
            // pool returns none.
            var server = _serverPool.GetServer();
            if (server == null)
            {
                throw new Exception("No servers available for request.");
            }
            // Format argument {2} supplies the "s" of https, so the scheme follows
            // server.IsSecure.
            return new Uri(String.Format("http{2}://{0}:{1}/", 
                                server.Hostname, server.Port,
                                server.IsSecure ? "s" : String.Empty));
        }
    }
}
