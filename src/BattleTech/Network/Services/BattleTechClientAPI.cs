/*
 * Client for the game's online services. It maps debug net-mode names to server entries, and
 * through the base class's Request it sends login, registration-confirmation and
 * compatible-version requests on the BattleTech channel. Each compatible-versions response
 * replaces the list kept by GameServerConfigurationFactory. Every request runs through a pipeline
 * configured with authentication, SHA-256 HMAC validation and error escalation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BattleTech.Common.Events;
using BattleTech.Common.Models;
using BattleTech.Network.Services.Pipeline;
using BattleTech.Network.Services.Types;
using BattleTech.Network.Server;

namespace BattleTech.Network.Services
{
    public class BattleTechClientAPI : BaseServiceAPI
    {
        /// <summary>
        /// Static readonly, so the Override host is read from DebugBridge.ComStarOverride once,
        /// when the type is first initialized. Every entry uses port 11001, and only Local and
        /// Override are not secure.
        /// </summary>
        public static readonly Dictionary<string, ServicesServerInfo> _servicesInfo = new Dictionary<string, ServicesServerInfo>()
        {
            {"Dev", new ServicesServerInfo(){ Hostname = "game.dev.example", Port = 11001, IsSecure = true}},
            {"QA", new ServicesServerInfo(){ Hostname = "game.qa.example", Port = 11001, IsSecure = true}},
            {"Release", new ServicesServerInfo(){ Hostname = "game.example", Port = 11001, IsSecure = true}},
            {"Local", new ServicesServerInfo(){ Hostname = "localhost", Port = 11001, IsSecure = false}},
            {"Override", new ServicesServerInfo(){ Hostname = DebugBridge.ComStarOverride, Port = 11001, IsSecure = false}}
        };

        public BattleTechClientAPI(ServicesServerPool serverPool) : base(serverPool)
        {
            // Registers the handler once per instance, so every compatible-versions response
            // refills the version list.
            Callback<GetCompatibleVersionsResponse>.Create(OnGetCompatibleVersions);
        }

        /// <summary>
        /// An outside address that a client names, as the debug setting netMode "Override" points the services: at the
        /// comStarOverride host and the Override entry's port, with its path kept. Other net modes keep the address.
        /// </summary>
        public static Uri Overridden(string address)
        {
            if (!"Override".Equals(DebugBridge.NetMode, StringComparison.CurrentCultureIgnoreCase))
                return new Uri(address);
            // The scheme is forced to http even when the given address used https.
            return new UriBuilder(address) { Scheme = "http", Host = DebugBridge.ComStarOverride, Port = _servicesInfo["Override"].Port }.Uri;
        }

        public void Login(string userId, string email, string callsign, string sessionToken)
        {
            LoginAsync loginMessage = new LoginAsync
            {
                Email = email, Callsign = callsign, SessionToken = sessionToken, PlayerId = userId
            };

            if (DebugBridge.TestToolsEnabled)
            {
                // The timeout is overridden only when test tools are on and a value is configured;
                // otherwise the message keeps its default.
                if(DebugBridge.PlayByPostTimeoutSeconds.HasValue) {  loginMessage.ConnectionTimeout = DebugBridge.PlayByPostTimeoutSeconds.Value; }
            }

            Request<LoginAsync, LoginResponse>(loginMessage, pipelineChannel: ChannelEnum.BattleTechChannel);
        }

        public void GetBattleTechServers()
        {
            GetBattleTechServersResult result = new GetBattleTechServersResult
            {
                Servers = new List<ServicesServerInfo>()
            };
            // The debug setting netMode picks the entry (Release when unset). QA is used only if no entry matches.
            string netMode = DebugBridge.NetMode ?? "Release";
            // The match ignores case, so a netMode of "release" selects the "Release" entry.
            ServicesServerInfo servicesServerInfo = _servicesInfo.Where(kvp => kvp.Key.Equals(netMode, StringComparison.CurrentCultureIgnoreCase)).Select((kvp) => kvp.Value).FirstOrDefault();
            result.Servers.Add(servicesServerInfo ?? _servicesInfo["QA"]);
            // The result is published through the dispatcher rather than returned, always holding
            // exactly one server.
            CallbackDispatcher.Publish(result);
        }

        public void ConfirmRegistration(bool confirmNewsletter, string playerId, string email, string paradoxTicket)
        {
            RegistrationConfirmAsync confirmRequest = new RegistrationConfirmAsync
            {
                ConfirmNewsletter = confirmNewsletter,
                Email = email,
                PlayerId = playerId,
                SessionToken = paradoxTicket
            };

            Request<RegistrationConfirmAsync, RegistrationConfirmResponse>(confirmRequest, pipelineChannel: ChannelEnum.BattleTechChannel);
        }

        public void GetCompatibleMultiplayerVersions()
        {
            var request = new GetCompatibleVersionsAsync();
            Request<GetCompatibleVersionsAsync, GetCompatibleVersionsResponse>(request, pipelineChannel: ChannelEnum.BattleTechChannel);
        }

        protected void OnGetCompatibleVersions(GetCompatibleVersionsResponse response)
        {
            // Clear followed by AddRange replaces the list instead of adding to it.
            GameServerConfigurationFactory.CompatibleVersionList.Clear();
            GameServerConfigurationFactory.CompatibleVersionList.AddRange(response.CompatibilitySets);
        }

        protected override void ConfigurePipeline(IPipeline pipeline)
        {
            // Enables authentication, HMAC-SHA256 validation and error escalation on the pipeline,
            // in that order.
            BattleTechAuth.Enable(pipeline);
            SHA256HMACValidation.Enable(pipeline);
            BattleTechErrorEscalation.Enable(pipeline);
        }
    }
}
