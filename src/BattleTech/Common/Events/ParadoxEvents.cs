/*
 * Request and response messages for the account service: sessions, accounts, per-game profiles,
 * owned content and file storage. ServiceStack's Route attribute binds each request class to a
 * path and an HTTP verb. A {Name} placeholder in the path is filled from the request property of
 * the same name, so Namespace, Application and FilePath must be set before sending. Every response
 * derives from ParadoxResponseBase, so callers check IsError before trusting the payload fields.
 */
using System;
using System.Collections.Generic;
using ServiceStack;

namespace BattleTech.Common.Events
{
    /// <summary>
    /// Base of the account-service responses: an error code and message when the call failed.
    /// </summary>
    public class ParadoxResponseBase
    {
        public string ErrorCode { get; set; }
        public string ErrorMessage { get; set; }

        public bool IsError
        {
            // Only the code decides the outcome. A response with an ErrorMessage but a null or
            // empty ErrorCode counts as a success. Any non-empty code counts as an error, even one
            // that comes with no message.
            get { return !string.IsNullOrEmpty(ErrorCode); }
        }
    }

    /// <summary>
    /// The create, query and authenticate calls all return this same shape, so one handler can read
    /// the session from any of them.
    /// </summary>
    public class ParadoxSession
    {
        public string UserId { get; set; }
        public string Token { get; set; }
        public DateTime Timestamp { get; set; }
    }

    public class ParadoxUserDetails
    {
        public string Country { get; set; }
        /// <summary>
        /// Kept as a string, so no date format is checked here; the text is sent as it stands.
        /// </summary>
        public string DateOfBirth { get; set; }
    }

    public class ParadoxUserOptions
    {
        public bool MarketingPermission { get; set; }
    }

    /// <summary>
    /// Carries no fields; the route and the POST verb alone select the call.
    /// </summary>
    [Route("/accounts/sessions", "POST")]
    public class CreateParadoxSessionAsync { }

    public class CreateParadoxSessionResponse : ParadoxResponseBase
    {
        public ParadoxSession Session { get; set; }
    }

    /// <summary>
    /// Like the other field-less requests here, it is told apart from its neighbours only by its
    /// path and verb.
    /// </summary>
    [Route("/accounts/sessions/query", "GET")]
    public class QueryParadoxSessionAsync { }

    public class QueryParadoxSessionResponse : ParadoxResponseBase
    {
        public ParadoxSession Session { get; set; }
    }

    [Route("/accounts/sessions/authenticate", "GET")]
    public class AuthenticateParadoxSessionAsync { }

    public class AuthenticateParadoxSessionResponse : ParadoxResponseBase
    {
        public ParadoxSession Session { get; set; }
    }

    [Route("/accounts/details", "GET")]
    public class GetParadoxAccountDetailsAsync { }

    public class GetParadoxAccountDetailsResult : ParadoxResponseBase
    {
        public string Email { get; set; }
        public ParadoxUserDetails Details { get; set; }
    }

    [Route("/accounts/basic", "GET")]
    public class GetBasicAccountInformationAsync { }

    public class GetBasicAccountInformationResponse : ParadoxResponseBase
    {
        public string Email { get; set; }
        public bool IsEmailVerified { get; set; }
    }

    [Route("/accounts", "POST")]
    public class CreateParadoxAccountAsync
    {
        public string Email { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// Sent together with the email and password when the account is made; Options carries the
        /// marketing permission flag.
        /// </summary>
        public ParadoxUserDetails Details { get; set; }
        public ParadoxUserOptions Options { get; set; }
    }

    public class CreateParadoxAccountResponse : ParadoxResponseBase { }

    [Route("/accounts/verification/resend", "POST")]
    public class ResendParadoxAccountVerificationAsync { }

    /// <summary>
    /// The {Namespace} segment is taken from the Namespace property, so a null or empty value
    /// leaves the path incomplete.
    /// </summary>
    [Route("/profiles/{Namespace}", "GET")]
    public class GetParadoxGameProfileAsync
    {
        public string Namespace { get; set; }
    }

    public class GetParadoxGameProfileResponse : ParadoxResponseBase
    {
        public string Username { get; set; }
    }

    /// <summary>
    /// Shares its path with GetParadoxGameProfileAsync, so the PUT verb is the only thing that
    /// tells the two calls apart.
    /// </summary>
    [Route("/profiles/{Namespace}", "PUT")]
    public class UpdateParadoxGameProfileAsync
    {
        public string Namespace { get; set; }
        public string Username { get; set; }
    }

    public class UpdateParadoxGameProfileResponse : ParadoxResponseBase
    {
        public string Username { get; set; }
    }

    /// <summary>
    /// Creating a profile has its own /create path with POST. Updating uses PUT on the bare profile
    /// path.
    /// </summary>
    [Route("/profiles/{Namespace}/create", "POST")]
    public class CreateParadoxGameProfileAsync
    {
        public string Namespace { get; set; }
        public string Username { get; set; }
    }

    public class CreateParadoxGameProfileResponse : ParadoxResponseBase
    {
        public string Username { get; set; }
    }

    [Route("/apps/{Application}/subrepositories", "GET")]
    public class GetAllParadoxSubrepositoriesForAppAsync
    {
        public string Application { get; set; }
        /// <summary>
        /// OperatingSystem and Arch have no placeholder in the route, so they travel as extra
        /// request fields rather than as path segments.
        /// </summary>
        public string OperatingSystem { get; set; }
        public string Arch { get; set; }
    }

    public class GetAllParadoxSubrepositoriesForAppResponse : ParadoxResponseBase
    {
        /// <summary>
        /// Starts empty rather than null, so a reply with no subrepositories can still be iterated.
        /// </summary>
        public List<string> Subrepositories { get; set; } = new List<string>();
    }

    [Route("/apps/{Application}/subrepositories/owned", "GET")]
    public class GetAllOwnedParadoxSubrepositoriesForAppAsync
    {
        public string Application { get; set; }
    }

    public class GetAllOwnedParadoxSubrepositoriesForAppResponse : ParadoxResponseBase
    {
        /// <summary>
        /// Same empty-list default as the unowned listing, so both responses can be handled alike.
        /// </summary>
        public List<string> Subrepositories { get; set; } = new List<string>();
    }

    [Route("/accounts/games", "GET")]
    public class GetOwnedGamesForParadoxAccountAsync { }

    public class GetOwnedGamesForParadoxAccountResponse : ParadoxResponseBase
    {
        /// <summary>
        /// Empty by default, so an account owning nothing gives an empty list, not a null one.
        /// </summary>
        public List<string> Games { get; set; } = new List<string>();
    }

    /// <summary>
    /// Writing and reading share this path and differ only in verb. Namespace and FilePath each
    /// fill one placeholder.
    /// </summary>
    [Route("/files/{Namespace}/{FilePath}", "PUT")]
    public class WriteFileParadoxAsync
    {
        public string Namespace { get; set; }
        public string FilePath { get; set; }
    }

    public class WriteFileParadoxResponse : ParadoxResponseBase { }

    [Route("/files/{Namespace}/{FilePath}", "GET")]
    public class ReadFileParadoxAsync
    {
        public string Namespace { get; set; }
        public string FilePath { get; set; }
    }

    /// <summary>
    /// A downloaded file: its key and the bytes read.
    /// </summary>
    public class ReadFileParadoxResponse : ParadoxResponseBase
    {
        public string FilePath { get; set; }
        /// <summary>
        /// Starts as a zero-length array, so a response without data gives Data.Length == 0 instead
        /// of a null reference.
        /// </summary>
        public byte[] Data { get; set; } = new byte[0];
    }
}
