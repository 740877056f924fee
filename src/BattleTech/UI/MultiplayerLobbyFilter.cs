/*
 * Filters for the multiplayer lobby game list. Each one takes a sequence of
 * EnhancedNetworkGameInfo rows and yields the rows that pass. Execute uses yield, so a filter does
 * no work until its output is enumerated, and filters chain by passing one output to the next.
 * Constructors copy their collections to arrays, so later additions or removals in the source do
 * not reach the filter.
 */
using BattleTech.Common.Models;
using BattleTech.Data;
using BattleTech.Network;
using System.Collections.Generic;
using System.Linq;

namespace BattleTech.UI {
    public class GameChannelFilter : IFilter<EnhancedNetworkGameInfo> {
        private readonly uint[] _showChannelIds;
        
        /// <summary>
        /// With no channels passed no row can intersect, so every row is dropped.
        /// </summary>
        public GameChannelFilter(params LobbyChannelInfo[] showChannels) {
            _showChannelIds = showChannels.Select(c => c.Id).ToArray();
        }

        public IEnumerable<EnhancedNetworkGameInfo> Execute(IEnumerable<EnhancedNetworkGameInfo> rows) {
            foreach (EnhancedNetworkGameInfo row in rows) {
                // Only show games in current channel selection
                if (row.Channels.Intersect(_showChannelIds).Any())
                    yield return row;
            }
        }
    }

    public class GameLanceBudgetFilter : IFilter<EnhancedNetworkGameInfo> {
        private readonly LanceSizeDef[] lanceSizeDefs;
        
        public GameLanceBudgetFilter(IEnumerable<LanceSizeDef> enumerable) {
            lanceSizeDefs = enumerable.ToArray();
        }

        /// <summary>
        /// With no lance size defs nothing passes: Contains finds no name, and All over an empty
        /// array is true. A row with a def is kept when any def has the same MaxCBills.
        /// </summary>
        public IEnumerable<EnhancedNetworkGameInfo> Execute(IEnumerable<EnhancedNetworkGameInfo> rows) {
            // The display names are rebuilt on each Execute call.
            string[] displayTextDefs = lanceSizeDefs.Select(e => e.DisplayName).ToArray();
            foreach (EnhancedNetworkGameInfo row in rows) {
                // Games without a lance budget def are matched by display name, the others by their budget
                if (row.LanceBudgetDef == null) {
                    if (!displayTextDefs.Contains(row.LanceBudget))
                        continue;
                } else if (lanceSizeDefs.All(l => l.MaxCBills != row.LanceBudgetDef.MaxCBills))
                    continue;

                yield return row;
            }
        }
    }

    public class GameMapFilter : IFilter<EnhancedNetworkGameInfo> {
        private MapAndEncounters[] _maps;
        
        public GameMapFilter(IEnumerable<MapAndEncounters> enumerable) {
            _maps = enumerable.ToArray();            
        }

        public IEnumerable<EnhancedNetworkGameInfo> Execute(IEnumerable<EnhancedNetworkGameInfo> rows) {
            // Rows with a resolved map are matched by MapID and the others by MapName against
            // FriendlyName. An empty map list passes no row.
            string[] mapNames = _maps.Select(m => m.Map.FriendlyName).ToArray();

            foreach (EnhancedNetworkGameInfo row in rows) {
                if (row.Map == null) {
                    if (!mapNames.Contains(row.MapName))
                        continue;
                } else if (_maps.All(m => m.Map.MapID != row.Map.Map.MapID))
                    continue;
                
                yield return row;
            }
        }
    }

    public class GamePartialLanceFilter : IFilter<EnhancedNetworkGameInfo> {
        private readonly bool _allowPartialLances;
        
        public GamePartialLanceFilter(bool allowPartialLances) {
            _allowPartialLances = allowPartialLances;
        }
        
        public IEnumerable<EnhancedNetworkGameInfo> Execute(IEnumerable<EnhancedNetworkGameInfo> rows) {
            foreach (EnhancedNetworkGameInfo row in rows) {
                // Rows that require a full lance always pass. The others pass only when partial
                // lances are allowed.
                if (!row.RequiresFullLance && !_allowPartialLances)
                    continue;

                yield return row;
            }
        }
    }

    public class GamePasswordFilter : IFilter<EnhancedNetworkGameInfo> {
        private readonly bool _showPrivateGames;
        
        public GamePasswordFilter(bool showPrivateGames) {
            _showPrivateGames = showPrivateGames;
        }

        public IEnumerable<EnhancedNetworkGameInfo> Execute(IEnumerable<EnhancedNetworkGameInfo> rows) {
            foreach (EnhancedNetworkGameInfo row in rows) {
                // Locked games are kept only when private games are shown, and unlocked games
                // always pass.
                if (row.PasswordLocked && !_showPrivateGames)
                    continue;

                yield return row;
            }
        }
    }

    public class GameStockMechFilter : IFilter<EnhancedNetworkGameInfo> {
        private readonly bool _showCustomMechGames;
        
        public GameStockMechFilter(bool showCustomMechGames) {
            _showCustomMechGames = showCustomMechGames;
        }

        public IEnumerable<EnhancedNetworkGameInfo> Execute(IEnumerable<EnhancedNetworkGameInfo> rows) {
            foreach (EnhancedNetworkGameInfo row in rows) {
                // Stock-only games always pass. Games that allow custom mechs are kept only when
                // those are shown.
                if (!row.StockMechsOnly && !_showCustomMechGames)
                    continue;
                    
                yield return row;
            }
        }
    }

    public class OpenGameFilter : IFilter<EnhancedNetworkGameInfo> {
        public IEnumerable<EnhancedNetworkGameInfo> Execute(IEnumerable<EnhancedNetworkGameInfo> rows) {
            foreach (EnhancedNetworkGameInfo row in rows) {
                // Example: a joinable game with 3 of 4 players passes, but at 4 of 4 it is
                // dropped. A game that is not joinable is dropped whatever its player count.
                if (row.IsJoinable && row.PlayerCount < row.MaxPlayerCount) {
                    yield return row;
                }
            }
        }
    }
}
