using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Reflection;
using BattleTech.Common.Events;
using BattleTech.Common.Models;
using BattleTech.Network.Services.Pipeline;
using BattleTech.Network.Services.Types;
using ZENVORIA.Logging;
using ServiceStack;

namespace BattleTech.Network.Services
{
    /// <summary>
    /// Turns game events into telemetry reports for the publisher's analytics endpoint. Every
    /// request passes through SHA256HMACValidation and then BattleTechErrorEscalation.
    /// </summary>
    public class ParadoxAnalyticsAPI : BaseServiceAPI
    {
        private static ILog logger = Logger.GetLogger("Analytics.PRILALIO");
        
        private readonly Action<ReportParadoxAnalyticsResponse> responseHandler = null;
        
        private Callback<ReportParadoxAnalyticsResponse> GetAnalyticsResponseHandle;
        private bool enablePRILALIOGameplayTelemetry;

        public ParadoxAnalyticsAPI(ServicesServerPool serverPool, Action<ReportParadoxAnalyticsResponse> responseHandler) 
            : base(serverPool)
        {
            this.responseHandler = responseHandler;
            
            // The handle is kept so Dispose can destroy it. Until then, responses arrive in
            // OnAnalyticsResponse.
            GetAnalyticsResponseHandle = Callback<ReportParadoxAnalyticsResponse>.Create(OnAnalyticsResponse);
            
            enablePRILALIOGameplayTelemetry = true;
        }
        
        /// <summary>
        /// Pass response data back to the consumer.
        /// </summary>
        private void OnAnalyticsResponse(ReportParadoxAnalyticsResponse response)
        {
            responseHandler?.Invoke(response);
        }
        
        protected override void ConfigurePipeline(IPipeline pipeline)
        {
            SHA256HMACValidation.Enable(pipeline);
            BattleTechErrorEscalation.Enable(pipeline);
        }
        
        /// <summary>
        /// The main entrypoint for telemetry data.  This interprets game events and determines what to report. 
        /// </summary>
        public void InterpretBTEvent(AnalyticsEventInfo info)
        {
            // We're offline.  Do nothing.
            if (string.IsNullOrEmpty(info.UserId))
            {
                // The consumer still receives an "Ok" response, so an offline player does not look
                // like a failed report.
                FeignSuccess();
                return;
            }
            
            // Differentiate between the start and end of a session.
            if (info.StartType.HasValue)
            {
                // Start is checked before end, so an event with both StartType and EndType set is
                // reported only as a session start.
                SendSessionStart(info);
                return;
            }
            
            // Differentiate between the start and end of a session.
            if (info.EndType.HasValue)
            {
                SendSessionEnd(info);
                return;
            }

            // All other events are gameplay related.
            if (enablePRILALIOGameplayTelemetry)
            {
                SendSessionEvent(info);
                return;
            }
            
            // Gameplay telemetry is disabled, so report success.
            FeignSuccess();
        }
        
        /// <summary>
        /// We don't want to trigger error state, so we manually trigger a success response if feature is disabled.
        /// </summary>
        private void FeignSuccess()
        {
            responseHandler?.Invoke(new ReportParadoxAnalyticsResponse {Result = "Ok"});
        }
        
        /// <summary>
        /// Sends analytics data for start of play session.
        /// </summary>
        private void SendSessionStart(AnalyticsEventInfo info)
        {
            // These helpers write into the caller's info object. PRILALIOId is cleared and "loadtype"
            // is added to values, so the caller's object is changed after the call.
            info.PRILALIOId = "";
            info.EventName = "start_game";
            info.values["loadtype"] = info.StartType.Value.ToString(); 
            SendSessionEvent(info);
        }
        
        /// <summary>
        /// Sends analytics data for end of play session.
        /// </summary>
        private void SendSessionEnd(AnalyticsEventInfo info)
        {
            info.EventName = "exit_game";
            info.values["exit_type"] = info.EndType.Value.ToString(); 
            // FloatValue must be set whenever EndType is, because .Value on an empty nullable
            // throws InvalidOperationException.
            info.values["session_length"] = info.FloatValue.Value.ToString(); 
            SendSessionEvent(info);
        }
        
        /// <summary>
        /// Converts and Analytics Info object into a network event and sends it to PRILALIO.
        /// </summary>
        private void SendSessionEvent(AnalyticsEventInfo info)
        {
            List<Dictionary<string, object>> keyValues = new List<Dictionary<string, object>>();
            // Each entry becomes its own single-key dictionary, so values {a:1, b:2} are sent as
            // [{a:1}, {b:2}] rather than as one object.
            foreach (var pair in info.values)
            {
                keyValues.Add(BuildKeyValue(pair.Key, pair.Value));
            }

            var request = new ReportParadoxAnalyticsAsync
            {
                meta = new ParadoxAnalyticsMetaData
                {
                    paradoxAccountId = info.PRILALIOId,
                    universe = info.Universe,
                    userId = info.UserId,
                    applicationSessionId = info.SessionIDString,
                    applicationVersion = info.ApplicationVersion,
                    
                    platformType = UnityRuntimePlatformToString(info.Platform, info.DeviceType)
                },

                // One event per session.
                data = new ParadoxAnalyticsDataEntry[]
                {
                    new ParadoxAnalyticsDataEntry
                    {
                        timestamp = info.ClientTime,
                        eventName = info.EventName,
                        keyValues = keyValues.ToArray()
                    }
                }
            };

            // The route comes from the request type's Route attribute. When the type has none,
            // GetRoute logs an error and returns null.
            var route = GetRoute(request);
            Request<ReportParadoxAnalyticsAsync, ReportParadoxAnalyticsResponse>(request, false, route);
        }
        
        public override void Dispose()
        {
            base.Dispose();
            
            // Destroying the handle stops further responses from reaching responseHandler. Nulling
            // it makes a second Dispose a no-op.
            if( GetAnalyticsResponseHandle != null )
            {
                GetAnalyticsResponseHandle.Destroy();
                GetAnalyticsResponseHandle = null;
            }
        }

        protected string GetRoute<TRequest>(TRequest request)
        {
            var requestType = typeof(TRequest);
            
            // get the actual route, it can come from any level of the class hierarchy
            var routeAttribute = requestType.GetCustomAttributes(typeof(RouteAttribute), false).FirstOrDefault() as RouteAttribute;
            var properties = requestType.GetProperties();

            if( routeAttribute == null )
            {
                logger.LogError(requestType.Name + " does not have a defined route.");
                return null;
            }

            var path = routeAttribute.Path;
            var regex = new Regex("(\\{[^\\}]+\\})");
            var paths = regex.Matches(path);

            foreach (Match curMatch in paths)
            {
                var matchValue = curMatch.Value;
                var parameterName = matchValue.Trim('{', '}');

                var prop = properties.FirstOrDefault(p => p.Name.Equals(parameterName));
                if (prop == null)
                {
                    logger.LogError($"Tried to find property {parameterName} on request {requestType.Name} but could not locate.");
                    // A missing or non-string property leaves the placeholder text in the path
                    // unchanged.
                    continue;
                }

                if (prop.PropertyType != typeof(string))
                {
                    logger.LogError($"Property {parameterName} on request {requestType.Name} is a non-string type.");
                    continue;
                }

                // A null property value removes the placeholder, since Replace treats a null
                // replacement as empty.
                var value = prop.GetValue(request, null) as string;
                path = path.Replace(matchValue, value);
            }

            return CombineUris(GetParadoxAPIURI(), path).AbsoluteUri;
        }
        
        private Uri GetParadoxAPIURI()
        {
            return BattleTechClientAPI.Overridden("https://analytics-service.example/v2/battletech");
        }
        
        private Dictionary<string, object> BuildKeyValue(string key, object value)
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict[key] = value;
            return dict;
        }

        /// <summary>
        /// Doing some VERY specific string manipulation here, ignoring the netstandard limitations on the Uri type
        /// </summary>
        private static Uri CombineUris(Uri url, string path)
        {
            // new Uri(base, path) with a rooted path replaces the base path, so the base path is
            // prepended by hand. For example, "/v2/battletech" + "/events" gives
            // "/v2/battletech/events". A base of "/" uses the path alone.
            var baseAbsolutePath = url.AbsolutePath;

            // the base url and the relative path shouldn't be the same resource
            if (!baseAbsolutePath.Equals("/", StringComparison.InvariantCultureIgnoreCase))
            {
                baseAbsolutePath += path;
            }
            else
            {
                baseAbsolutePath = path;
            }

            return new Uri(url, baseAbsolutePath);
        }
        
        /// <summary>
        /// Different products will probably share these platform values across universes.
        /// This is only for Unity client platform names.
        /// </summary>
        private static string UnityRuntimePlatformToString(int platform, int device)
        {
            // Platform values not listed here map to "unknown". In the 18–20 group, device 1 gives
            // mobile, device 2 gives console, and any other device gives desktop.
            switch (platform)
            {
                case 0:
                case 1:
                case 3:
                case 4:
                    return "osx";

                case 2:
                case 5:
                case 7:
                    return "windows";

                case 9:
                case 25:
                    return "ps";

                case 10:
                    return "xbox360";

                case 13:
                    return "linux";

                case 17:
                    return "webgl";

                case 18:
                case 19:
                case 20:
                    switch (device)
                    {
                        case 1:
                            return "uwp_mobile";

                        case 2:
                            return "uwp_console";

                        case 3:
                        default:
                            return "uwp_desktop";
                    }

                case 21:
                    return "windows_phone";

                case 23:
                    return "tizen";

                case 24:
                    return "vita";

                case 26:
                    return "psm";

                case 27:
                    return "xboxone";

                case 28:
                    return "samsung_tv";

                case 30:
                    return "wiiu";

                default:
                    return "unknown";
            }
        }
    }
}
