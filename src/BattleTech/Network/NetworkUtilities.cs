/*
 * Resolves network addresses: a host name to an endpoint that prefers IPv4, the machine's local
 * IPv4 addresses, and its public address as reported by external lookup services. The public
 * address can be fetched with a blocking HttpWebRequest or with a Unity coroutine built on
 * UnityWebRequestRoutine; both try each lookup URL in turn and take the first dotted IPv4 pattern
 * found in the response text. The TEST_ methods log what an interface-based lookup returns, and
 * one of them also serves as the fallback when the DNS-based local lookup finds nothing.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;
using System.Net.Sockets;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ZENVORIA.Logging;
using ZENVORIA.Scripting.Attributes;
using UnityEngine.Networking;

namespace BattleTech.Network
{
	[ScriptBinding("Net")]
	public static class NetworkUtilities
	{
		/// <summary>
		/// Tried in order; the first response containing a parsable address wins.
		/// </summary>
		private static readonly string[] externalIPAddressUrls = new string[]
		{
			"http://checkip.dyndns.org/",
			"http://icanhazip.com/",
		};

		/// <summary>
		/// The debug settings' ipResolutionUrls when they name any, else the known lookup services.
		/// </summary>
		private static string[] IPAddressUrls
		{
			get { return DebugBridge.IPResolutionUrls != null && DebugBridge.IPResolutionUrls.Length > 0 ? DebugBridge.IPResolutionUrls : externalIPAddressUrls; }
		}

		private const string ipParsingRegexString = @"\b(\d{1,3}\.\d{1,3}\.\d{1,3}\.\d{1,3})\b";
		private static readonly ILog logger = ZENVORIA.Logging.Logger.GetLogger( "Network.Core" );

		public static IPEndPoint GetHostAddress( string host, ushort port )
		{
			if ( port > 65535 || port < 1 )
			{
				throw new Exception( "Port value exceeds range." );
			}

			IPAddress address = IPAddress.Loopback;
			// Literal addresses skip the DNS lookup.
			if ( IPAddress.TryParse( host, out address ) )
			{
				return new IPEndPoint( address, port );
			}

			// Dns.GetHostEntry blocks, and throws if the name cannot be resolved; that exception
			// reaches the caller.
			IPHostEntry hostEntry = Dns.GetHostEntry( host );
			// IPv4 is preferred; otherwise the first address of any family is used.
			IPAddress hostIPv4 = hostEntry.AddressList.FirstOrDefault( a => a.AddressFamily == AddressFamily.InterNetwork );
			if ( hostIPv4 != null )
			{
				return new IPEndPoint( hostIPv4, port );
			}		

			return new IPEndPoint( hostEntry.AddressList.FirstOrDefault(), port );
		}

		public static IPAddress GetExternalAddress()
		{
			IPAddress address;

			// Blocking: each URL is a synchronous request. Returns null when no URL yields an
			// address.
			foreach(string url in IPAddressUrls)
			{
				string result;
				if(TryQueryForAddress(url, out result))
				{
					address = ParseIPAddressFromWebResponse(result);
					if (address != null)
					{
						return address;
					}
				}
			}

			return null;
		}

		private static IPAddress ParseIPAddressFromWebResponse(string text)
		{
			IPAddress address = null;

			if(string.IsNullOrEmpty(text))
			{
				return address;
			}

			Regex regex = new Regex( ipParsingRegexString );
			Match match = regex.Match( text );
			// Groups[0] is the whole match; Groups[1] is the captured dotted quad.
			if (!match.Success || match.Groups.Count < 1)
			{
				return address;
			}

			// TryParse leaves address null when parsing fails.
			IPAddress.TryParse( match.Groups[ 1 ].Value, out address );
			return address;
		}

		private static bool TryQueryForAddress(string url, out string result)
		{
			// Any failure, including an HTTP error status, which makes GetResponse throw, returns
			// false with an empty result.
			result = string.Empty;

			try
			{
				HttpWebRequest request = (HttpWebRequest)WebRequest.Create( url );
				request.UserAgent = "curl"; // this simulate query curl
				request.Method = "GET";

				// wait for response
				using ( WebResponse response = request.GetResponse() )
				{
					// read response from server
					using ( StreamReader sr = new StreamReader( response.GetResponseStream() ) )
					{
						result = sr.ReadToEnd();
						return true;
					}
				}
			}
			catch(Exception)
			{
				return false;
			}
		}

		public static string[] GetLocalAddresses()
		{
			List<string> results = new List<string>();
			try
			{
				string hostName = Dns.GetHostName();
				IPHostEntry host = Dns.GetHostEntry(hostName);

				if(host == null)
				{
					throw new InvalidOperationException(string.Format("Dns.GetHostEntry failed with host name: {0}", hostName));
				}

				foreach(IPAddress ip in host.AddressList)
				{
					// Only IPv4 addresses are kept; loopback addresses are not filtered out here.
					if(ip.AddressFamily == AddressFamily.InterNetwork)
					{
						string address = ip.ToString();
						results.Add(address);
					}
				}
			}
			catch(Exception e)
			{
				logger.LogError("Failed getting local addresses!");
				logger.LogError(e.ToString());
			}

			// Also reached after an exception, because errors above are only logged.
			if(results.Count == 0)
			{
				logger.LogWarning("No results. Attempting to try test function to see what it would provide.");
				results = new List<string>(TEST_NewGetLocalAddresses());
			}

			return results.ToArray();
		}

		public static IEnumerator GetExternalIPAddressRoutine(Action<bool, IPAddress> callback)
		{
			IPAddress ipAddress = null;

			// Runs once per attempted URL; a failed request or parse leaves ipAddress null, so the
			// loop goes on to the next URL.
			Action<UnityWebRequest, bool> requestCallback = (originalRequest, success) =>
			{
				if(success)
				{
					try
					{
						ipAddress = ParseIPAddressFromWebResponse(originalRequest.downloadHandler.text);
					}
					catch(Exception e)
					{
						Debug.Log(e);
					}
				}
			};

			foreach(string url in IPAddressUrls)
			{
				// A timeout of 0 means these requests wait indefinitely.
				yield return UnityWebRequestRoutine(UnityWebRequest.Get(url), 0, requestCallback);

				if(ipAddress != null)
				{
					break;
				}
			}

			// Exceptions from the callback are logged, not propagated into the coroutine.
			if(callback != null)
			{
				try
				{
					callback(ipAddress != null, ipAddress);
				}
				catch(Exception e)
				{
					Debug.LogError(e);
				}
			}
		}

		/// <summary>
		/// Coroutine that sends the request and yields once per frame until it finishes. A
		/// timeoutValue above 0 is the number of seconds before Abort; 0 or less waits
		/// indefinitely. Success means no network error, so HTTP error statuses still count as
		/// success.
		/// </summary>
		public static IEnumerator UnityWebRequestRoutine(UnityWebRequest unityWebRequest, int timeoutValue, Action<UnityWebRequest, bool> onComplete = null)
		{
			DateTime startTime = DateTime.Now;
			unityWebRequest.Send();
			while(!unityWebRequest.isDone && !unityWebRequest.isNetworkError)
			{
				yield return null;

				if(timeoutValue > 0)
				{
					TimeSpan timeSpan = DateTime.Now - startTime;
					if(timeSpan.TotalSeconds >= timeoutValue)
					{
						// Zeroed so that Abort runs only once while the loop waits for the request
						// to finish.
						timeoutValue = 0;
						unityWebRequest.Abort();
					}
				}
			}

			bool success = !unityWebRequest.isNetworkError;

			if(onComplete != null)
			{
				try
				{
					onComplete(unityWebRequest, success);
				}
				catch(Exception e)
				{
					Debug.LogError(e);
				}
			}
		}

		/// <summary>
		/// Logs the result of GetLocalAddresses, which may itself fall back to
		/// TEST_NewGetLocalAddresses.
		/// </summary>
		public static void TEST_OldGetLocalAddresses()
		{
			logger.LogDebug("[TEST_OldGetLocalAddresses]");
			string[] addresses = NetworkUtilities.GetLocalAddresses();
			logger.Log("Results:");
			for(int i = 0; i < addresses.Length; i++)
			{
				string address = addresses[i];
				logger.Log(address);
			}
		}

		public static string[] TEST_NewGetLocalAddresses()
		{
			logger.Log("[TEST_NewGetLocalAddresses]");
			List<string> results = new List<string>();
			try
			{
				// Walks the unicast addresses of every interface and keeps the non-loopback IPv4
				// ones; interface state is not checked.
				NetworkInterface[] interfaces = NetworkInterface.GetAllNetworkInterfaces();
				foreach(NetworkInterface iface in interfaces)
				{
					UnicastIPAddressInformationCollection ipInfoCollection = iface.GetIPProperties().UnicastAddresses;
					for(int k = 0; k < ipInfoCollection.Count; k++)
					{
						IPAddress ip = ipInfoCollection[k].Address;
						if(ip.AddressFamily == AddressFamily.InterNetwork)
						{
							if(!IPAddress.IsLoopback(ip))
							{
								string address = ip.ToString();
								results.Add(address);
							}
						}
					}
				}
			}
			catch(Exception e)
			{
				logger.LogError("!TEST! Failed getting local addresses!");
				logger.LogError(e.ToString());
			}

			if(results.Count == 0)
			{
				logger.Log("No results");
			}
			else
			{
				logger.Log("Results:");
				for(int i = 0; i < results.Count; i++)
				{
					string address = results[i];
					logger.Log(address);
				}
			}

			return results.ToArray();
		}
	}
}
