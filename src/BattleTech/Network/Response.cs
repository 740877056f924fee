using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BattleTech.Common.Messages;
using BattleTech.Common.Models;
using BattleTech.Data;
using Newtonsoft.Json;

namespace BattleTech.Network
{
    public class GetEnhancedGamesResponse : BaseResponse
    {
        public List<EnhancedNetworkGameInfo> Games { get; set; }

        public GetEnhancedGamesResponse()
        {
            Games = new List<EnhancedNetworkGameInfo>();
        }

        /// <summary>
        /// Only this constructor sets the success code; the empty one leaves the default.
        /// </summary>
        public GetEnhancedGamesResponse(IEnumerable<EnhancedNetworkGameInfo> games)
        {
            Games = games.ToList();
            ResponseCode = ResponseCode.SuccessGetGames;
        }
    }

    //the data from the network is cloned into a new data structure because there are two
    //different type definitions of lance size
    public class EnhancedNetworkGameInfo : NetworkGameInfo
    {
        public LanceSizeDef LanceBudgetDef { get; set; }

        public MapAndEncounters Map { get; set; }

        public EnhancedNetworkGameInfo()
        {

        }

        /// <summary>
        /// Fills Map and LanceBudgetDef by matching on their names; a name with no match leaves that field null.
        /// </summary>
        public void MatchNames(List<MapAndEncounters> maps)
        {
            Map = maps.FirstOrDefault(m => m.Map.FriendlyName == MapName);
            LanceBudgetDef = MultiplayerMenuOptions.LanceSizeDefDefaultDefinitions.FirstOrDefault(l => l.DisplayName == LanceBudget);
        }

        /// <summary>
        /// Both the source and the copy are normalized, because the JSON round trip may hand back a
        /// time in a different kind than the one written.
        /// </summary>
        public EnhancedNetworkGameInfo(NetworkGameInfo adaptee)
        {
            //need to convert all times to UTC
            adaptee.CreationTime = CloneDateTimeKind(adaptee.CreationTime);
            // Copies every shared field by serializing the base object and populating this one
            // from the JSON.
            JsonConvert.PopulateObject(JsonConvert.SerializeObject(adaptee), this);
            CreationTime = CloneDateTimeKind(CreationTime);
        }
        /// <summary>
        /// Returns a UTC-kind time; local times are converted first, any other kind keeps its clock
        /// values. Ticks below one millisecond are dropped.
        /// </summary>
        private DateTime CloneDateTimeKind(DateTime start)
        {
            if (start.Kind == DateTimeKind.Local)
            {
                start = start.ToUniversalTime();
            }

            return new DateTime(start.Year, start.Month, start.Day, start.Hour, start.Minute, start.Second, start.Millisecond, DateTimeKind.Utc);
        }
    }
}
