/*
 * Sends text to a sifting endpoint on a channel route and maps the JSON reply onto SiftResponse.
 * Sift sets Channel to "battletech" and Text to the caller's text. It then either sends the
 * request with no reply handling here or passes the reply to the caller's callback. The request
 * pipeline has SiftAuth enabled, and the base address is the fixed one passed through
 * BattleTechClientAPI.Overridden.
 */
using System;
using System.Collections.Generic;
using BattleTech.Common;
using BattleTech.Common.Events;
using BattleTech.Common.Models;
using BattleTech.Network.Services.Pipeline;
using BattleTech.Network.Services.Types;
using ServiceStack;
using Newtonsoft.Json;

namespace BattleTech.Network.Services
{
    public class BattleTechSiftAPI : BaseServiceAPI
    {
        public BattleTechSiftAPI(ServicesServerPool serverPool) : base(serverPool) {}

        /// <summary>
        /// The {Channel} placeholder matches the Channel property name, which Sift always sets to
        /// "battletech".
        /// </summary>
        [Route("/api/v1/channel/{Channel}/sifted_data")]
        [RouteType(HTTPRouteType.External)]
        public class SiftRequestAsync {
            public string Channel { get; set; }
            [JsonProperty("text")] 
            public string Text { get; set; }
		}

        public class SiftResponse
        {
            [JsonProperty("response")]
            public bool Response { get; set; } = false;
            
            [JsonProperty("tags")]
            public Dictionary<string, object> Tags { get; set; }

            [JsonProperty("hashes")]
            public List<SiftHashes> Hashes { get; set; } = new List<SiftHashes>();
            
            [JsonProperty("review")]
            public bool Review { get; set; } = false;
        }

        public class SiftHashes
        {
            [JsonProperty("start")]
            public int Start { get; set; }
            
            [JsonProperty("hashes")]
            public List<int> Hashes { get; set; }
            
            [JsonProperty("hashed")]
            public string Hashed { get; set; }
        }
        
        /// <summary>
        /// Sift given text against the Sift block word service. 
        /// </summary>
        public void Sift(string text, Action<SiftResponse> callback = null)
            {
            var request = new SiftRequestAsync {Text = text, Channel = "battletech"};

            // Without a callback, this method hands the reply to no caller.
            if (callback == null)
            {
                Request<SiftRequestAsync, SiftResponse>(request, true);
            }
            else
            {
                Request<SiftRequestAsync, SiftResponse>(request, 
                    new HTTPRequestOptions
                    {
                        Callback = (result) => { callback(result as SiftResponse); },
                        PathOverride = GetRoute(request)
                    });
            }
        }
        
        protected override void ConfigurePipeline(IPipeline pipeline)
            {
                SiftAuth.Enable(pipeline);
            }

        protected override Uri GetBaseRouteUri()
            {
                return BattleTechClientAPI.Overridden("https://sift-tenant.example");
        }
    }
}
