// Stand-in for the game's online services (login, compatible versions, matchmaking, play-by-post, analytics, the text
// filter) and for the account sign-in service that they pass through to. It is a plain HTTP server on this machine that
// answers the routes that the game's clients call, reading and writing the game's own request and response types, with
// answers worked out from the requests: the sign-in sessions, the services tickets, the games that hosts registered, the
// play-by-post mailboxes and the analytics events are kept in memory for as long as it runs. It owns nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using BattleTech;
using BattleTech.Common.Events;
using BattleTech.Common.Events.Types;
using BattleTech.Common.Json;
using BattleTech.Common.Messages;
using BattleTech.Common.Models;
using BattleTech.Network.Services;
using Newtonsoft.Json;
using ServiceStack;
using UnityEngine;

namespace Services
{
    public static class Program
    {
        /// <summary>mono Services.exe: answers at the address that the debug settings beside it point the services at, until stopped.</summary>
        public static void Main()
        {
            using (Server server = Server.StartFromSettings())
            {
                Console.WriteLine("[Services] answering at " + server.Address);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }

    public class Server : IDisposable
    {
        /// <summary>The one channel: every game that a host registered is on it.</summary>
        private const uint AllChannel = 0;
        /// <summary>How long a play-by-post read waits for a message before it answers with none.</summary>
        private const int ReadWaitMilliseconds = 1000;

        private class Account
        {
            public string Password, UserId, Username;
            public readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();
        }

        /// <summary>One request: the raw request, its body, the caller that its headers name, and the status to answer with.</summary>
        private class Call
        {
            public HttpListenerRequest Request;
            public byte[] Body;
            public Account Account;
            public string Player;
            public int Status = 200;
        }

        private class Route
        {
            public string Verb;
            public Regex Path;
            public Func<Call, Match, object> Answer;
        }

        private readonly object _lock = new object();
        private readonly HttpListener _listener = new HttpListener();
        private readonly List<Route> _routes = new List<Route>();
        private readonly JsonSerializerSettings _json = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore };

        private readonly Dictionary<string, Account> _accounts = new Dictionary<string, Account>();
        private readonly Dictionary<string, Account> _sessions = new Dictionary<string, Account>();
        private readonly Dictionary<string, string> _tickets = new Dictionary<string, string>();
        private readonly Dictionary<string, NetworkGameInfo> _games = new Dictionary<string, NetworkGameInfo>();
        private readonly Dictionary<string, SortedDictionary<long, PBPPacket>> _mailboxes = new Dictionary<string, SortedDictionary<long, PBPPacket>>();
        private long _lastMessageId;

        public string Address { get; private set; }

        /// <summary>Each request answered, as "VERB /path", in order (locked while it is added to).</summary>
        public List<string> Answered { get; } = new List<string>();

        /// <summary>The analytics events received (locked while they are added to).</summary>
        public List<ParadoxAnalyticsDataEntry> AnalyticsEvents { get; } = new List<ParadoxAnalyticsDataEntry>();

        /// <summary>Starts at the host that the debug settings' comstarOverride names and the port of the services' Override entry.</summary>
        public static Server StartFromSettings()
        {
            DebugSettings settings = new DebugSettings();
            string errors;
            settings.Load(Path.Combine(Application.streamingAssetsPath, "data/debug/settings.json"), out errors);
            return new Server(settings.comstarOverride, BattleTechClientAPI._servicesInfo["Override"].Port);
        }

        public Server(string host, int port)
        {
            Address = string.Format("http://{0}:{1}/", host, port);
            _json.Converters.Add(new IPAddressConverter());
            _json.Converters.Add(new IPEndPointConverter());

            // What the connectivity check and the address lookup read.
            Add("GET", "/network_reachable.txt", (call, match) => "OK");
            Add("GET", "/", (call, match) => "Current IP Address: " + call.Request.RemoteEndPoint.Address);

            // The account sign-in service. An email's first sign-in makes its account, with that password and a game
            // profile named after the email; later sign-ins must give the same password.
            On<CreateParadoxSessionAsync>((request, call) =>
            {
                string[] basic = Credentials(call.Request, "Basic ");
                if (basic == null || basic.Length != 2 || basic[0] == "" || basic[1] == "")
                    return Refuse(call, 401, new CreateParadoxSessionResponse(), "not-authorized", "An email and a password are required.");
                Account account;
                if (!_accounts.TryGetValue(basic[0], out account))
                    _accounts[basic[0]] = account = new Account { Password = basic[1], UserId = Guid.NewGuid().ToString(), Username = basic[0].Split('@')[0] };
                else if (account.Password != basic[1])
                    return Refuse(call, 401, new CreateParadoxSessionResponse(), "not-authorized", "The password does not match.");
                string token = Guid.NewGuid().ToString("N");
                _sessions[token] = account;
                return new CreateParadoxSessionResponse { Session = new ParadoxSession { UserId = account.UserId, Token = token, Timestamp = DateTime.UtcNow } };
            });
            SignedIn<GetParadoxGameProfileAsync>((request, call) => new GetParadoxGameProfileResponse { Username = call.Account.Username });
            SignedIn<UpdateParadoxGameProfileAsync>((request, call) => new UpdateParadoxGameProfileResponse { Username = call.Account.Username = request.Username });
            SignedIn<CreateParadoxGameProfileAsync>((request, call) =>
                _accounts.Values.Any(a => a != call.Account && a.Username == request.Username)
                    ? Refuse(call, 409, new CreateParadoxGameProfileResponse(), "username-exists", "The callsign is taken.")
                    : new CreateParadoxGameProfileResponse { Username = call.Account.Username = request.Username });
            SignedIn<WriteFileParadoxAsync>((request, call) =>
            {
                call.Account.Files[request.FilePath] = call.Body;
                return new WriteFileParadoxResponse();
            });
            SignedIn<ReadFileParadoxAsync>((request, call) =>
            {
                byte[] data;
                return call.Account.Files.TryGetValue(request.FilePath, out data) ? data : Refuse(call, 404, new ReadFileParadoxResponse(), "not-found", request.FilePath);
            });

            // The game's services. Logging in turns a sign-in session into a services ticket, which every other call carries.
            On<LoginAsync>((request, call) =>
            {
                Account account;
                if (request.SessionToken == null || !_sessions.TryGetValue(request.SessionToken, out account) || account.UserId != request.PlayerId)
                    return Refuse(call, 401, new LoginResponse(), "The sign-in session is not valid.");
                string ticket = Guid.NewGuid().ToString("N");
                _tickets[ticket] = request.PlayerId;
                return new LoginResponse { ResponseCode = ResponseCode.Success, BattleTechSessionTicket = ticket };
            });
            LoggedIn<GetCompatibleVersionsAsync>((request, call) =>
            {
                // The versions that hosts registered games with can play together.
                GetCompatibleVersionsResponse response = new GetCompatibleVersionsResponse { ResponseCode = ResponseCode.Success };
                List<string> versions = _games.Values.Select(g => g.ServerVersion).Where(v => !string.IsNullOrEmpty(v)).Distinct().ToList();
                if (versions.Count > 0)
                    response.CompatibilitySets.Add(new CompatibleVersionSet { Versions = versions });
                return response;
            });
            LoggedIn<GetLobbyChannelsAsync>((request, call) => new GetLobbyChannelsResponse
            {
                ResponseCode = ResponseCode.Success,
                Channels = { new LobbyChannelInfo(AllChannel) { Name = "All", Lobbies = OpenGames(null) } }
            });
            LoggedIn<GetGamesAsync>((request, call) => new GetGamesResponse { ResponseCode = ResponseCode.Success, Games = OpenGames(request.BanList) });
            LoggedIn<CreateLobbyAsync>((request, call) =>
            {
                NetworkGameInfo game = request.GameInfo;
                game.LobbyId = new BTLobbyID { Id = Guid.NewGuid().ToString("N"), ServerToken = game.LobbyId == null ? null : game.LobbyId.ServerToken, OwnerId = call.Player };
                game.RemoteAddress = call.Request.RemoteEndPoint.Address.ToString();
                game.Channels = new List<uint> { AllChannel };
                game.IsOnline = true;
                game.CreationTime = DateTime.UtcNow;
                _games[game.LobbyId.Id] = game;
                return new CreateLobbyResponse { ResponseCode = ResponseCode.Success, LobbyId = game.LobbyId };
            });
            LoggedIn<UpdateLobbyInfoAsync>((request, call) =>
            {
                NetworkGameInfo game = OwnGame(request.LobbyId, call);
                if (game == null)
                    return Refuse(call, 404, new UpdateLobbyInfoResponse(), "No such lobby of yours.");
                NetworkGameInfo update = request.GameInfo;
                update.LobbyId = game.LobbyId;
                update.RemoteAddress = game.RemoteAddress;
                update.Channels = game.Channels;
                update.IsOnline = true;
                update.CreationTime = game.CreationTime;
                update.LobbyType = game.LobbyType;
                _games[game.LobbyId.Id] = update;
                return new UpdateLobbyInfoResponse { ResponseCode = ResponseCode.Success };
            });
            LoggedIn<HostGameKeepaliveAsync>((request, call) => OwnGame(request.LobbyId, call) == null
                ? Refuse(call, 404, new HostGameKeepaliveResponse(), "No such lobby of yours.")
                : new HostGameKeepaliveResponse { ResponseCode = ResponseCode.Success });
            LoggedIn<SetLobbyTypeAsync>((request, call) =>
            {
                NetworkGameInfo game = OwnGame(request.LobbyId, call);
                if (game == null)
                    return Refuse(call, 404, new SetLobbyTypeResponse(), "No such lobby of yours.");
                game.LobbyType = request.LobbyType;
                return new SetLobbyTypeResponse { ResponseCode = ResponseCode.Success };
            });
            LoggedIn<PlayByPostSendAsync>((request, call) =>
            {
                // A packet to no socket (a join's CONNECT) waits for the lobby's owner; a socket that stops listening
                // (REMOVE_LISTENER) has its mailbox dropped.
                foreach (PBPPacket packet in request.Messages)
                    if (packet.MessageType == PBPMessageType.REMOVE_LISTENER)
                        _mailboxes.Remove(MailboxKey(request.LobbyId, request.SenderSocketToken));
                    else
                        Mailbox(request.LobbyId, request.DestinationSocketToken)[++_lastMessageId] = packet;
                Monitor.PulseAll(_lock);
                return new PlayByPostSendResponse { ResponseCode = ResponseCode.Success };
            });
            LoggedIn<PlayByPostReadAsync>((request, call) =>
            {
                // A long poll: the read waits a little for a message when there is none yet. Only the sockets that have new
                // messages are answered (a socket with none gets no cache).
                Func<List<PlayByPostReadResponse.SocketMessageCache>> read = () => request.Requests.Select(r => new PlayByPostReadResponse.SocketMessageCache
                {
                    LobbyId = r.LobbyId,
                    SocketToken = r.SocketToken,
                    Messages = Mailbox(r.LobbyId, r.SocketToken).Concat(OwnGame(r.LobbyId, call) == null ? Enumerable.Empty<KeyValuePair<long, PBPPacket>>() : Mailbox(r.LobbyId, null))
                        .Where(m => m.Key > r.LastMessageID).ToDictionary(m => m.Key, m => m.Value)
                }).Where(m => m.Messages.Count > 0).ToList();
                List<PlayByPostReadResponse.SocketMessageCache> messages = read();
                if (messages.Count == 0 && Monitor.Wait(_lock, ReadWaitMilliseconds))
                    messages = read();
                return new PlayByPostReadResponse { ResponseCode = ResponseCode.Success, Messages = messages };
            });

            // The analytics service keeps each event that it is sent.
            On<ReportParadoxAnalyticsAsync>((request, call) =>
            {
                lock (AnalyticsEvents)
                    AnalyticsEvents.AddRange(request.data ?? new ParadoxAnalyticsDataEntry[0]);
                return new ReportParadoxAnalyticsResponse { Result = "Ok" };
            }, "/v2/battletech");

            // The text filter has no word list: any text that has words passes.
            On<BattleTechSiftAPI.SiftRequestAsync>((request, call) => new BattleTechSiftAPI.SiftResponse { Response = !string.IsNullOrWhiteSpace(request.Text) });

            _listener.Prefixes.Add(Address);
            _listener.Start();
            _listener.BeginGetContext(OnContext, null);
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private List<NetworkGameInfo> OpenGames(List<string> banList)
        {
            return _games.Values.Where(g => g.LobbyType != GameLobbyType.Closed && (banList == null || !banList.Contains(g.LobbyId.OwnerId))).ToList();
        }

        private NetworkGameInfo OwnGame(BTLobbyID lobbyId, Call call)
        {
            NetworkGameInfo game;
            return lobbyId != null && lobbyId.Id != null && _games.TryGetValue(lobbyId.Id, out game) && game.LobbyId.OwnerId == call.Player ? game : null;
        }

        private static string MailboxKey(BTLobbyID lobbyId, string socketToken)
        {
            return (lobbyId == null ? "" : lobbyId.Id) + "/" + socketToken;
        }

        private SortedDictionary<long, PBPPacket> Mailbox(BTLobbyID lobbyId, string socketToken)
        {
            string key = MailboxKey(lobbyId, socketToken);
            SortedDictionary<long, PBPPacket> mailbox;
            if (!_mailboxes.TryGetValue(key, out mailbox))
                _mailboxes[key] = mailbox = new SortedDictionary<long, PBPPacket>();
            return mailbox;
        }

        private static object Refuse(Call call, int status, BaseResponse response, string error)
        {
            call.Status = status;
            response.ResponseCode = ResponseCode.Failure;
            response.Errors.Add(error);
            return response;
        }

        private static object Refuse(Call call, int status, ParadoxResponseBase response, string code, string message)
        {
            call.Status = status;
            response.ErrorCode = code;
            response.ErrorMessage = message;
            return response;
        }

        /// <summary>The two parts of an Authorization header of the given scheme ("Basic " user:password, or "Session " token).</summary>
        private static string[] Credentials(HttpListenerRequest request, string scheme)
        {
            string header = request.Headers["Authorization"];
            if (header == null || !header.StartsWith(scheme))
                return null;
            string value = header.Substring(scheme.Length);
            return scheme == "Basic " ? Encoding.UTF8.GetString(Convert.FromBase64String(value)).Split(new[] { ':' }, 2) : new[] { value };
        }

        /// <summary>A route of the account service that needs a sign-in session ("Session" authorization).</summary>
        private void SignedIn<TRequest>(Func<TRequest, Call, object> answer) where TRequest : new()
        {
            On<TRequest>((request, call) =>
            {
                string[] session = Credentials(call.Request, "Session ");
                if (session == null || !_sessions.TryGetValue(session[0], out call.Account))
                    return Refuse(call, 401, new ParadoxResponseBase(), "not-authorized", "Not signed in.");
                return answer(request, call);
            });
        }

        /// <summary>A route of the game's services that needs a services ticket.</summary>
        private void LoggedIn<TRequest>(Func<TRequest, Call, object> answer) where TRequest : new()
        {
            On<TRequest>((request, call) =>
            {
                string ticket = call.Request.Headers["X-Authentication"];
                if (ticket == null || !_tickets.TryGetValue(ticket, out call.Player))
                    return Refuse(call, 401, new BaseResponse(), "Not logged in.");
                return answer(request, call);
            });
        }

        /// <summary>
        /// The route that the request type's [Route] names (its first verb, POST when it names none), under a prefix. The
        /// body is the request in JSON; the path's {Name} parts fill the request's properties of those names.
        /// </summary>
        private void On<TRequest>(Func<TRequest, Call, object> answer, string prefix = "") where TRequest : new()
        {
            RouteAttribute route = (RouteAttribute)typeof(TRequest).GetCustomAttributes(typeof(RouteAttribute), false)[0];
            string verb = string.IsNullOrEmpty(route.Verbs) ? "POST" : route.Verbs.Split(',')[0].Trim().ToUpperInvariant();
            Add(verb, prefix + Regex.Replace(route.Path, @"\{(\w+)\}", "(?<$1>[^/]+)"), (call, match) =>
            {
                TRequest request = new TRequest();
                if (call.Request.ContentType == "application/json" && call.Body.Length > 0)
                    request = JsonConvert.DeserializeObject<TRequest>(Encoding.UTF8.GetString(call.Body), _json);
                foreach (Group group in match.Groups)
                {
                    var property = typeof(TRequest).GetProperty(group.Name);
                    if (property != null && property.PropertyType == typeof(string))
                        property.SetValue(request, Uri.UnescapeDataString(group.Value), null);
                }
                return answer(request, call);
            });
        }

        private void Add(string verb, string path, Func<Call, Match, object> answer)
        {
            _routes.Add(new Route { Verb = verb, Path = new Regex("^" + path + "$"), Answer = answer });
        }

        private void OnContext(IAsyncResult result)
        {
            HttpListenerContext context;
            try
            {
                context = _listener.EndGetContext(result);
                _listener.BeginGetContext(OnContext, null);
            }
            catch (Exception)
            {
                return; // stopped
            }
            using (HttpListenerResponse response = context.Response)
            {
                Call call = new Call { Request = context.Request };
                using (MemoryStream body = new MemoryStream())
                {
                    context.Request.InputStream.CopyTo(body);
                    call.Body = body.ToArray();
                }
                string path = context.Request.Url.AbsolutePath;
                object answer;
                lock (_lock)
                {
                    lock (Answered)
                        Answered.Add(context.Request.HttpMethod + " " + path);
                    Match match = null;
                    Route route = _routes.FirstOrDefault(r => r.Verb == context.Request.HttpMethod && (match = r.Path.Match(path)).Success);
                    try
                    {
                        answer = route == null ? Refuse(call, 404, new BaseResponse(), "No route " + path) : route.Answer(call, match);
                    }
                    catch (Exception e)
                    {
                        answer = Refuse(call, 500, new BaseResponse(), e.Message);
                    }
                }
                byte[] bytes = answer as byte[] ?? Encoding.UTF8.GetBytes(answer as string ?? JsonConvert.SerializeObject(answer, _json));
                response.StatusCode = call.Status;
                response.ContentType = answer is string ? "text/plain" : answer is byte[] ? "application/octet-stream" : "application/json";
                response.OutputStream.Write(bytes, 0, bytes.Length);
            }
        }
    }
}
