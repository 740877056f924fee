using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BattleTech.Common.Events;
using BattleTech.Network.Services.Pipeline;
using ZENVORIA.Logging;
using ZENVORIA.Scripting.Attributes;

namespace BattleTech.Network.Services
{
	/// <summary>
	/// Provides access to the eternity calls that are pass-throughs to the HAWK paradox API
	/// </summary>
	[ScriptBinding("paradox")]
	public class BattleTechParadoxAPI : BaseServiceAPI
	{
		/// <summary>
		/// Namespace is public and static. Changing it changes the namespace of every profile and
		/// blob call made afterwards.
		/// </summary>
		static readonly ILog logger = Logger.GetLogger("Network.Core");
		public static string Namespace = "battletech";
		public static string UserAgent = "battletech/1.0";

		/// <summary>
		///  Create a new BattleTechParadoxAPI instance.
		/// </summary>
		/// <param name="serverPool">An instance of a ServicesServerPool that will provide server locations to connect to for
		/// each request that is sent from within this service</param>
		public BattleTechParadoxAPI(ServicesServerPool serverPool) 
			: base(serverPool)
		{
		}

		/// <summary>
		/// Email and pepper travel as request metadata, not in the request body.
		/// </summary>
		public void CreateHAWKSession(string email, string pepper)
		{
			var request = new CreateParadoxSessionAsync();
			string route = GetRoute(request);
			Dictionary<string, string> metadata = new Dictionary<string, string>()
			{
				{"Email", email},
				{"Pepper", pepper},
			};

			// The null argument leaves the channel unset. The same call shape is used by the other
			// metadata calls below.
			Request<CreateParadoxSessionAsync,CreateParadoxSessionResponse>(request, reliable: false, route, null, metadata);
		}

		public void QueryHAWKSession(string email, string pepper)
		{
			var request = new QueryParadoxSessionAsync();
			string route = GetRoute(request);
			Dictionary<string, string> metadata = new Dictionary<string, string>()
			{
				{"Email", email},
				{"Pepper", pepper},
			};

			Request<QueryParadoxSessionAsync,QueryParadoxSessionResponse>(request, reliable: false, route, null, metadata);
		}
		
		/// <summary>
		/// Gets the users account details from paradox
		/// </summary>
		public void GetAccountDetails()
		{
			var request = new GetParadoxAccountDetailsAsync();
			string route = GetRoute(request);
			Request<GetParadoxAccountDetailsAsync,GetParadoxAccountDetailsResult>(request, reliable: false, route);
		}


		public void CreateAccount(string email, string password, string country, DateTime dateOfBirth, bool newsletterSubscription = false)
		{
			// Month and day are not zero-padded, so month 3 and day 7 come out as "-3-7", not
			// "-03-07".
			var request = new CreateParadoxAccountAsync()
			{
				Email = email,
				Password = password,
				Details = new ParadoxUserDetails
				{
					Country = country,
					DateOfBirth = $"{dateOfBirth.Year}-{dateOfBirth.Month}-{dateOfBirth.Day}"
				},
				Options = new ParadoxUserOptions
				{
					MarketingPermission = newsletterSubscription
				}
			};
			string route = GetRoute(request);
			Request<CreateParadoxAccountAsync,CreateParadoxAccountResponse>(request, reliable: false, route);
		}

		/// <summary>
		/// Authenticate against Paradox using paradox session token
		/// </summary>
		/// <param name="sessionToken">Session token obtained from paradox</param>
		public void AuthenticateSession(string sessionToken)
		{
			var request = new AuthenticateParadoxSessionAsync();
			string route = GetRoute(request);
			Dictionary<string, string> metadata = new Dictionary<string, string>()
			{
				{"Session", sessionToken}
			};
			Request<AuthenticateParadoxSessionAsync,AuthenticateParadoxSessionResponse>(request, reliable: false, route, null, metadata);
		}
		
		/// <summary>
		/// Gets the users game profile for the namespace
		/// </summary>
		public void GetGameProfile(string accountId)
		{
			// accountId is not placed on the request; only Namespace is sent.
			var request = new GetParadoxGameProfileAsync()
			{
				Namespace = Namespace
			};
			string route = GetRoute(request);
			Request<GetParadoxGameProfileAsync,GetParadoxGameProfileResponse>(request, reliable: false, route);
		}
		
		public void UpdateGameProfile(string newCallsign)
		{
			var request = new UpdateParadoxGameProfileAsync()
			{
				Namespace = Namespace,
				Username = newCallsign
			};
			string route = GetRoute(request);
			Request<UpdateParadoxGameProfileAsync,UpdateParadoxGameProfileResponse>(request, reliable: false, route);
		}
		
		public void CreateGameProfile(string callsign)
		{
			var request = new CreateParadoxGameProfileAsync()
			{
				Namespace = Namespace,
				Username = callsign
			};
			string route = GetRoute(request);
			Request<CreateParadoxGameProfileAsync,CreateParadoxGameProfileResponse>(request, reliable: false, route);
		}
		
		/// <summary>
		/// Gets all subrepositories of the application for the given platform
		/// </summary>
		public void GetAllAppSubrepositories(string os = "windows", string arch = "x86_64")
		{
			// With no arguments this asks for the windows/x86_64 subrepositories.
			var request = new GetAllParadoxSubrepositoriesForAppAsync()
			{
				Application = "battletech",
				OperatingSystem = os,
				Arch = arch
			};
			string route = GetRoute(request);
			Request<GetAllParadoxSubrepositoriesForAppAsync,GetAllParadoxSubrepositoriesForAppResponse>(request, reliable: false, route);
		}

		/// <summary>
		/// Gets the repositories for which the user has an ownership right
		/// </summary>
		public void GetAllOwnedRepositories()
		{
			var request = new GetAllOwnedParadoxSubrepositoriesForAppAsync()
			{
				Application = "battletech"
			};
			string route = GetRoute(request);
			Request<GetAllOwnedParadoxSubrepositoriesForAppAsync,GetAllOwnedParadoxSubrepositoriesForAppResponse>(request, reliable: false, route);
		}

		/// <summary>
		/// Gets the games owned by the users account
		/// </summary>
		public void GetOwnedGames()
		{
			var request = new GetOwnedGamesForParadoxAccountAsync();
			string route = GetRoute(request);
			Request<GetOwnedGamesForParadoxAccountAsync,GetOwnedGamesForParadoxAccountResponse>(request, false, route);
		}

		/// <summary>
		/// Writes a blob to the HAWK cloud server
		/// </summary>
		/// <param name="key">The key to write the blob to</param>
		/// <param name="data">The data to write</param>
		public void WriteBlob(string key, Stream data)
		{
			var request = new WriteFileParadoxAsync()
			{
				Namespace = Namespace,
				FilePath = key,
			};
			
			string route = GetRoute(request);
			
			// The stream is sent as the body. The request object is used only to build the route,
			// so Namespace and FilePath reach the server only through that route.
			Request<WriteFileParadoxAsync, WriteFileParadoxResponse>(data, new HTTPRequestOptions()
			{
				PathOverride = route
			});
		}
		
		/// <summary>
		/// Writes a blob to the HAWK cloud server
		/// </summary>
		/// <param name="key">The key to write the blob to</param>
		/// <param name="data">The data to write</param>
		public void WriteBlob(string key, byte[] data)
		{
			// The byte array overload wraps the whole array and passes it on to the stream
			// overload.
			MemoryStream stream = new MemoryStream(data);
			
			WriteBlob(key, stream);
		}

		/// <summary>
		/// Reads a blob from the HAWK cloud server
		/// </summary>
		/// <param name="key">The key to read the blob from</param>
		public void ReadBlob(string key)
		{
			var request = new ReadFileParadoxAsync()
			{
				Namespace = Namespace,
				FilePath = key,
			};
			
			string route = GetRoute(request);
			
			// HTTPRequestOptions.IsStreamed MUST be set to TRUE on download requests
			Request<ReadFileParadoxAsync, ReadFileParadoxResponse>(request, new HTTPRequestOptions()
			{
				PathOverride = route,
				IsStreamed = true,
				Metadata = new Dictionary<string, string>()
				{
					{"FilePath", key}
				}
			});
		}

		/// <summary>
		/// Requests for HAWK to resend the account verification email.
		/// </summary>
		public void ResendAccountVerification(string email, string passwordHash)
		{
			var request = new ResendParadoxAccountVerificationAsync();
			string route = GetRoute(request);
			Dictionary<string, string> metadata = new Dictionary<string, string>()
			{
				{"Email", email},
				{"Pepper", passwordHash}
			};

			// The password hash is sent under the same "Pepper" key as the session calls.
			Request<ResendParadoxAccountVerificationAsync,ParadoxResponseBase>(request, reliable: false, route, null, metadata);
		}

		/// <summary>
		/// Requests send of basic account information
		/// </summary>
		public void GetBasicAccountInfo(string email = null, string pepper = null)
		{
			var request = new GetBasicAccountInformationAsync();
			string route = GetRoute(request);
			
			// Metadata is sent only when both values are given. If only one is non-null, neither
			// is sent.
			if(email != null && pepper != null)
			{
				Dictionary<string, string> metadata = new Dictionary<string, string>()
				{
					{"Email", email},
					{"Pepper", pepper}
				};

				Request<GetBasicAccountInformationAsync, GetBasicAccountInformationResponse>(request, reliable: false, route, null, metadata);
			}
			else
			{
				Request<GetBasicAccountInformationAsync,GetBasicAccountInformationResponse>(request, reliable: false, route, null, null);
			}
		}

		/// <summary>
		/// Override the pipeline for paradox server calls
		/// </summary>
		protected override void ConfigurePipeline(IPipeline pipeline)
		{
			// Only ParadoxAuth is added here. The signing, HMAC validation and error escalation
			// stages used by the other APIs are not.
			ParadoxAuth.Enable(pipeline);
		}

		/// <summary>
		/// We override the standard base route for the paradox API so release builds use the production environment
		/// and other builds use the sandbox environment.
		/// </summary>
		protected override Uri GetBaseRouteUri()
		{
			string buildConfiguration = "Release";
			if (buildConfiguration == "Release")
			{
				return BattleTechClientAPI.Overridden("https://api.paradoxplaza.com/");
			}
			return new Uri("https://api.paradoxplaza.com/sandbox");
		}
	}
}
