/*
 * Owns the list of socket connections and hands out their numeric IDs. An ID comes either from the
 * caller or from a counter. Every nonzero caller-chosen ID is held in a reserved list, so the
 * counter skips it and a second request for it throws; removing the connection releases it. Every
 * connection starts Disconnected, and lookups are linear scans of the list. Reset drops all
 * connections and restarts numbering so the next counter ID is 1.
 */
using ZENVORIA.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace BattleTech.Network
{
    public class ConnectionPool
    {
        private static readonly ILog logger = Logger.GetLogger("Network.Core");

        private long _lastConnectionID;

        private readonly List<SocketConnection> _connections = new List<SocketConnection>();
        private readonly List<long> _blacklistedIDs = new List<long>();

        public SocketConnection[] GetConnections()
        {
            // Returns a copy, so callers can remove connections while iterating the result.
            return _connections.ToArray();
        }

        public SocketConnection[] GetConnections(ISocketEndpoint socket)
        {
            return _connections.Where(c => c.Socket == socket).ToArray();
        }

        public void Reset()
        {
            _lastConnectionID = 0;
            _connections.Clear();
            _blacklistedIDs.Clear();
        }

        public SocketConnection GetConnection(long id)
        {
            return _connections.FirstOrDefault(c => c.ID == id);
        }

        public SocketConnection CreateConnection(ISocketEndpoint parent, string endpoint, long? id = null)
        {
            // Zero is treated like null, so both fall through to a counter-issued ID.
            if (id.HasValue && id.Value != 0L)
            {
                if (_blacklistedIDs.Contains(id.Value))
                {
                    throw new Exception("A connection already exists with ID " + id.Value);
                }

                _blacklistedIDs.Add(id.Value);
            }

            SocketConnection newConnection = new SocketConnection()
            {
                EndPoint = endpoint,
                ID = id.HasValue && id.Value != 0L ? id.Value : GetNextID(),
                Socket = parent,
                Status = SocketConnectionStatus.Disconnected,
            };

            logger.LogDebug($"Connection pool created new connection, endpoint: {endpoint}, ID: {newConnection.ID}");

            _connections.Add(newConnection);

            return newConnection;
        }

        public SocketConnection CreateConnection(ISocketEndpoint parent, IPEndPoint endpoint, long? id = null)
        {
            SocketConnection newConnection = CreateConnection(parent, endpoint.ToString(), id);
            // The string form was already stored as EndPoint by the overload above; this adds the
            // parsed endpoint alongside it.
            newConnection.IPEndPoint = endpoint;

            return newConnection;
        }

        public void RemoveConnections(ISocketEndpoint socket)
        {
            logger.LogDebug("Connection pool blowing away all connections!!");

            // ToArray snapshots the matches first, because RemoveConnection changes the list being
            // filtered.
            foreach (SocketConnection conn in _connections.Where(c => c.Socket == socket).ToArray())
            {
                RemoveConnection(conn);
            }
        }

        public void RemoveConnection(SocketConnection connection)
        {
            if (connection != null)
            {
                // Releasing the ID lets a caller request it explicitly again; counter-issued IDs
                // are never in this list, so this check passes over them.
                if (_blacklistedIDs.Contains(connection.ID))
                {
                    _blacklistedIDs.Remove(connection.ID);
                }

                logger.LogDebug($"Connection Pool: removed connection {connection.ID}");

                // A connection that is not in the pool is ignored here, since List.Remove just
                // returns false.
                _connections.Remove(connection);
            }
        }

        public void RemoveConnection(long id)
        {
            var connection = _connections.FirstOrDefault(c => c.ID == id);
            if (connection == null)
            {
                return;
            }

            RemoveConnection(connection);
        }

        public bool ConnectionExists(long id)
        {
            return _connections.Any(c => c.ID == id);
        }

        private long GetNextID()
        {
            // The counter only rises until Reset, so IDs freed by removal are never reissued by
            // it.
            _lastConnectionID++;

            if (_blacklistedIDs.Contains(_lastConnectionID))
            {
                // Recurses once per consecutive reserved ID, so a long run of reserved IDs means a
                // deep call chain.
                return GetNextID();
            }

            return _lastConnectionID;
        }
    }
}
