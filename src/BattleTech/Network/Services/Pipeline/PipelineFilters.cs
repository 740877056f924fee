using System;
using System.Security.Cryptography;
using System.Text;
using BattleTech.Network.Services.Types;
using BattleTech.Save;

namespace BattleTech.Network.Services.Pipeline
{
    /// <summary>
    /// Sends the active profile's services session ticket with each request.
    /// </summary>
    public static class BattleTechAuth
    {
        public const string HeaderName = "X-Authentication";

        public static void Enable(IPipeline pipeline)
        {
            pipeline.BeforeRequest += AddTicket;
        }

        private static bool AddTicket(IPipeline pipeline, HTTPRequestEventArgs e)
        {
            PlayerProfile profile = ProfileManager.Instance == null ? null : ProfileManager.Instance.ActiveSession;
            if (profile != null && !string.IsNullOrEmpty(profile.BattleTechSessionTicket))
                e.Request.SetHeader(HeaderName, profile.BattleTechSessionTicket);
            return true;
        }
    }

    /// <summary>
    /// Checks the HMAC-SHA256 signature a reply carries against its body. The key comes from the
    /// services; without one nothing is checked.
    /// </summary>
    public static class SHA256HMACValidation
    {
        public const string HeaderName = "X-Signature";

        public static byte[] Key { get; set; }

        public static void Enable(IPipeline pipeline)
        {
            pipeline.BeforeResponse += Validate;
        }

        private static bool Validate(IPipeline pipeline, HTTPResponseEventArgs e)
        {
            if (Key == null || Key.Length == 0 || e.Response == null)
                return true;
            string signature = e.Response.GetFirstHeaderValue(HeaderName);
            using (HMACSHA256 hmac = new HMACSHA256(Key))
            {
                string expected = Convert.ToBase64String(hmac.ComputeHash(e.Response.Data));
                if (signature == expected)
                    return true;
            }
            CallbackDispatcher.Publish(new ErrorResponse
            {
                Message = "Reply signature does not match.",
                HttpStatusCode = e.Response.StatusCode,
                RequestType = e.RequestType,
                ResponseType = e.ResponseType
            });
            return false;
        }
    }

    /// <summary>
    /// Publishes an ErrorResponse for a reply with an error status and a WarningResponse for a
    /// redirect, then lets the reply through so its own error fields reach the caller.
    /// </summary>
    public static class BattleTechErrorEscalation
    {
        public static void Enable(IPipeline pipeline)
        {
            pipeline.BeforeResponse += Escalate;
        }

        private static bool Escalate(IPipeline pipeline, HTTPResponseEventArgs e)
        {
            int status = e.Response == null ? 0 : e.Response.StatusCode;
            string message = string.Format("{0} {1}: {2}", status, e.Response == null ? "" : e.Response.Message, e.Response == null ? "" : e.Response.DataAsText);
            if (status >= 400)
                CallbackDispatcher.Publish(new ErrorResponse { Message = message, HttpStatusCode = status, RequestType = e.RequestType, ResponseType = e.ResponseType });
            else if (status >= 300)
                CallbackDispatcher.Publish(new WarningResponse { Message = message, HttpStatusCode = status, RequestType = e.RequestType, ResponseType = e.ResponseType });
            return true;
        }
    }

    /// <summary>
    /// Sends the account credentials or session named in a request's metadata, or else the active
    /// profile's account ticket.
    /// </summary>
    public static class ParadoxAuth
    {
        public static void Enable(IPipeline pipeline)
        {
            pipeline.BeforeRequest += AddCredentials;
        }

        private static bool AddCredentials(IPipeline pipeline, HTTPRequestEventArgs e)
        {
            e.Request.SetHeader("User-Agent", BattleTechParadoxAPI.UserAgent);
            string email, pepper, session;
            if (e.Metadata.TryGetValue("Email", out email) && e.Metadata.TryGetValue("Pepper", out pepper))
            {
                e.Request.SetHeader("Authorization", "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(email + ":" + pepper)));
                return true;
            }
            if (!e.Metadata.TryGetValue("Session", out session))
            {
                PlayerProfile profile = ProfileManager.Instance == null ? null : ProfileManager.Instance.ActiveSession;
                session = profile == null ? null : profile.ParadoxTicket;
            }
            if (!string.IsNullOrEmpty(session))
                e.Request.SetHeader("Authorization", "Session " + session);
            return true;
        }
    }

    /// <summary>
    /// Sends the text-filter service's key. The key is not part of the game; without one no
    /// header is added.
    /// </summary>
    public static class SiftAuth
    {
        public static string ApiKey { get; set; }

        public static void Enable(IPipeline pipeline)
        {
            pipeline.BeforeRequest += AddKey;
        }

        private static bool AddKey(IPipeline pipeline, HTTPRequestEventArgs e)
        {
            if (!string.IsNullOrEmpty(ApiKey))
                e.Request.SetHeader("Authorization", "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(ApiKey + ":")));
            return true;
        }
    }
}
