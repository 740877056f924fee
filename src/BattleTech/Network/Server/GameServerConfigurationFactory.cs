/*
 * Builds a GameServerConfiguration. Create fills in the name, a local lobby ID from the server
 * token and profile ID, the multiplayer data hash, the fixed server port, the profile's banned
 * player IDs and the compatible versions. The Set methods change single fields and return the same
 * factory for chaining, and ToConfiguration returns the configuration object.
 */
using BattleTech.Common.Events;
using BattleTech.Common.Events.Types;
using BattleTech.Common.Models;
using BattleTech.Data;
using BattleTech.Save;
using System.Collections.Generic;
using System.Linq;

namespace BattleTech.Network.Server
{
    public class GameServerConfigurationFactory
    {
        /// <summary>
        /// Only sets that contain the running version contribute, and their versions are merged
        /// without duplicates: with sets {A,B} and {B,C} and running version B the list is A, B, C,
        /// while running A gives A, B.
        /// </summary>
        public static readonly List<CompatibleVersionSet> CompatibleVersionList = new List<CompatibleVersionSet>();

        private GameServerConfiguration _configuration;

        protected GameServerConfigurationFactory(string lobbyName, string serverToken, PlayerProfile playerProfile)
        {
            _configuration = new GameServerConfiguration(VersionInfo.ProductVersion)
            {
                Name = lobbyName,
                LobbyId = BTLobbyID.CreateLocal(serverToken, playerProfile.ID),
                CRC = DataManager.GetMPDefHash(),
                Port = NetworkConstants.SERVER_PORT,
                BanList = playerProfile.BanList.Select(bl => bl.PlayerId).ToList(),
                CompatibleVersions = CompatibleVersionList.Where(c => c.Versions.Contains(VersionInfo.ProductVersion))
                    .SelectMany(c => c.Versions).Distinct().ToList()
            };

            if (_configuration.CompatibleVersions.Any(c => c != VersionInfo.ProductVersion))
                _configuration.CompatibleVersions.Add(VersionInfo.ProductVersion);
        }

        public static GameServerConfigurationFactory Create(string lobbyName, string serverToken, PlayerProfile playerProfile = null)
        {
            // Without a profile, the active session's profile is used, and it supplies both the
            // lobby ID owner and the ban list.
            if (playerProfile == null)
            {
                playerProfile = ProfileManager.Instance.ActiveSession;
            }
            return new GameServerConfigurationFactory(lobbyName, serverToken, playerProfile);
        }

        public GameServerConfigurationFactory SetLocalOnly(bool isLocalOnly)
        {
            _configuration.LocalOnly = isLocalOnly;
            return this;
        }

        public GameServerConfigurationFactory SetPasswordHash(string passwordHash)
        {
            _configuration.PasswordHash = passwordHash;
            return this;
        }

        public GameServerConfiguration ToConfiguration()
        {
            // Appends the configuration's own version when no entry matches it, so an empty list
            // becomes just that version. The same object is returned each time, so later setter
            // calls still change it.
            if (_configuration.CompatibleVersions.All(v => v != _configuration.Version))
                _configuration.CompatibleVersions.Add(_configuration.Version);

            return _configuration;
        }
    }
}
