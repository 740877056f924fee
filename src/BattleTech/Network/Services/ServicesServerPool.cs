/*
 * Holds the list of service servers that other APIs draw from. The constructor registers
 * OnGetBattleTechServers as the handler for GetBattleTechServersResult, and Init asks the client
 * for the list. When the handler runs, it replaces the list and lets analytics try its next
 * request. GetServer returns the first entry, so it returns null until servers arrive or AddServer
 * adds one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BattleTech.Common.Events;
using BattleTech.Common.Models;
using BattleTech.Network.Services.Types;

namespace BattleTech.Network.Services
{
    public class ServicesServerPool : IDisposable
    {
        private readonly List<ServicesServerInfo> _servers = new List<ServicesServerInfo>();
        
        private Callback<GetBattleTechServersResult> m_GetBattleTechServersResult;
        
        public ServicesServerPool()
        {
            m_GetBattleTechServersResult = Callback<GetBattleTechServersResult>.Create(OnGetBattleTechServers);
        }

        public int HACK_ServerCount => _servers != null ? _servers.Count : 0;

        public void Init()
        {
            BattleTechAPI.Client.GetBattleTechServers();
        }

        public bool HasServers()
        {
            return _servers != null && _servers.Count > 0;
        }

        private void OnGetBattleTechServers(GetBattleTechServersResult result)
        {
            // Clearing first makes each result replace the list, which also drops servers added
            // earlier through AddServer.
            ClearServers();
            _servers.AddRange(result.Servers);
            
            // Server info is now loaded, so we can send the analytics event.
            BattleTechAPI.Analytics.TryRequestNext();
        }

        /// <summary>
        /// Returns a server off of the master list for use.
        /// </summary>
        public virtual ServicesServerInfo GetServer()
        {
            // With several servers, the first always wins.
            return _servers.FirstOrDefault();
        }

        /// <summary>
        /// Checks if the server port is open for the given host.
        /// </summary>
        public bool IsPortOpen(string hostname, int port, int timeout = 2000)
        {
            try
            {
                using (var client = new System.Net.Sockets.TcpClient())
                {
                    var result = client.BeginConnect(hostname, port, null, null);
                    // Waits at most timeout milliseconds, 2000 by default. On timeout it returns
                    // false without calling EndConnect.
                    var success = result.AsyncWaitHandle.WaitOne(timeout);
                    
                    if (!success)
                        return false;

                    // A refused connection throws here, and the catch turns that into false.
                    client.EndConnect(result);
                }
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        public void ClearServers()
        {
            _servers.Clear();
        }

        public void AddServer(string host, ushort port)
        {
            ServicesServerInfo server = new ServicesServerInfo
            {
                Hostname = host,
                Port = port
            };
            
            _servers.Add(server);
        }

        public void Dispose()
        {
            // Nulling the field after Destroy makes a second Dispose do nothing.
            if( m_GetBattleTechServersResult != null)
            {
                m_GetBattleTechServersResult.Destroy();
                m_GetBattleTechServersResult = null;
            }
        }
    }
}
