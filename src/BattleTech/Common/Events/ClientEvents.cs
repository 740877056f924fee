/*
 * Request and response shapes for the client's service calls: login, registration confirmation,
 * compatible-version lookup, server list and lobby start. Request types carry a ServiceStack
 * route, and every response type derives from BaseResponse.
 */
using System.Collections.Generic;
using BattleTech.Common.Messages;
using BattleTech.Common.Models;
using ServiceStack;

namespace BattleTech.Common.Events
{
    /// <summary>
    /// A Route with no verbs lets ServiceStack accept this path for any HTTP method.
    /// </summary>
    [Route("/login")]
    public class LoginAsync
    {
        public string PlayerId { get; set; }
        public string Email { get; set; }
        public string Callsign { get; set; }
        public string SessionToken { get; set; }
        public int ConnectionTimeout { get; set; }
    }

    public class LoginResponse : BaseResponse
    {
        public string BattleTechSessionTicket { get; set; }
    }

    [Route("/registration/confirm")]
    public class RegistrationConfirmAsync
    {
        public bool ConfirmNewsletter { get; set; }
        public string Email { get; set; }
        public string PlayerId { get; set; }
        public string SessionToken { get; set; }
    }

    public class RegistrationConfirmResponse : BaseResponse
    {
    }

    /// <summary>
    /// Carries no fields; the route alone identifies the request.
    /// </summary>
    [Route("/versions/compatible")]
    public class GetCompatibleVersionsAsync
    {
    }

    public class GetCompatibleVersionsResponse : BaseResponse
    {
        /// <summary>
        /// Starts as an empty list rather than null, so a freshly built response can be iterated
        /// directly.
        /// </summary>
        public List<CompatibleVersionSet> CompatibilitySets { get; set; } = new List<CompatibleVersionSet>();
    }

    /// <summary>
    /// The services servers to use; published locally from the known list.
    /// </summary>
    public class GetBattleTechServersResult : BaseResponse
    {
        /// <summary>
        /// Also starts empty rather than null.
        /// </summary>
        public List<ServicesServerInfo> Servers { get; set; } = new List<ServicesServerInfo>();
    }

    [Route("/lobby/start")]
    public class StartLobbyAsync
    {
        public Types.BTLobbyID LobbyId { get; set; }
        public string FromSocketIdentifier { get; set; }
    }

    public class StartLobbyResponse : BaseResponse
    {
        /// <summary>
        /// Returns the lobby id alongside the base response fields.
        /// </summary>
        public Types.BTLobbyID LobbyId { get; set; }
    }
}
