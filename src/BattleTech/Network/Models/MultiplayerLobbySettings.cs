/*
 * Lobby options exchanged over the network: phase and turn limits, lance rules, lobby name,
 * password hash, map and mood. PhaseLengthText and TurnLimitText are not serialized. They map the
 * stored numbers back to the display text of the matching menu dropdown option.
 */
using System.Linq;
using BattleTech.Data;
using BattleTech.Rendering.Mood;
using BattleTech.Serialization;
using BattleTech.UI.TMProWrapper;

namespace BattleTech.Network.Models
{
	[SerializableContract("Lobby Settings")]
	public class MultiplayerLobbySettings
	{
		[SerializableMember(SerializationTarget.Networking, 0)]
		public int PhaseLength { get; set; }

		public string PhaseLengthText
		{
			get
			{
				// Picks the phase time option whose data, read as an int, equals PhaseLength. With
				// PhaseLength 60 it returns the text of the option whose data is 60, and an empty
				// string if no option matches.
				ZENVORIA_Dropdown.OptionData optionData = (from ptl in MultiplayerMenuOptions.PhaseTimeLimits
				where (int)ptl.data == this.PhaseLength
				select ptl).FirstOrDefault<ZENVORIA_Dropdown.OptionData>();
				if (optionData == null)
				{
					return string.Empty;
				}
				return optionData.text;
			}
		}

		[SerializableMember(SerializationTarget.Networking, 0)]
		public LanceSizeDef MaxLanceSize { get; set; }

		[SerializableMember(SerializationTarget.Networking, 0)]
		public string LobbyName { get; set; }

		[SerializableMember(SerializationTarget.Networking, 0)]
		public string LobbyPasswordHash { get; set; }

		[SerializableMember(SerializationTarget.Networking, 0)]
		public int TurnLimit { get; set; }

		public string TurnLimitText
		{
			get
			{
				// Same lookup as PhaseLengthText, but against the round limit options and
				// TurnLimit.
				ZENVORIA_Dropdown.OptionData optionData = (from ptl in MultiplayerMenuOptions.RoundLimits
				where (int)ptl.data == this.TurnLimit
				select ptl).FirstOrDefault<ZENVORIA_Dropdown.OptionData>();
				if (optionData == null)
				{
					return string.Empty;
				}
				return optionData.text;
			}
		}

		[SerializableMember(SerializationTarget.Networking, 0)]
		public bool RequireFullLance { get; set; }

		[SerializableMember(SerializationTarget.Networking, 0)]
		public bool StockMechsOnly { get; set; }

		[SerializableMember(SerializationTarget.Networking, 0)]
		public MapAndEncounters Map { get; set; }

		[SerializableMember(SerializationTarget.Networking, 0)]
		public BattleMood Mood { get; set; }

		public MultiplayerLobbySettings()
		{
			// Map and Mood start as fresh objects, so neither is null right after construction.
			this.Map = new MapAndEncounters();
			this.Mood = new BattleMood();
		}
	}
}
