/*
 * Fills in the skirmish after-action header for both sides. Init stores the contract and data
 * manager, and FillInData then sets each side's name, heraldry image and lance value. Names and
 * heraldry come from the network session in multiplayer and from the profile session in
 * single-player skirmish. Otherwise they fall back to fixed text and default heraldry ids. Each
 * lance value is the sum of the unit BattleValues in the contract's unit results, shown as a
 * C-Bill string.
 */
using BattleTech.Data;
using BattleTech.UI;
using BattleTech.UI.TMProWrapper;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI
{
    public class AAR_SkirmishPlayerVsPlayer_Widget : MonoBehaviour
    {
        // -- hookups
        private Contract theContract;
        private DataManager _dataManager;
        private MessageCenter _messageCenter;

        private string _defaultHeraldryDef = "heraldrydef_default";

        [SerializeField]
        Image PlayerIcon;

        [SerializeField]
        LocalizableText PlayerNameText;

        [SerializeField]
        LocalizableText PlayerTeamValueText;

        [SerializeField]
        Image OpponentIcon;

        [SerializeField]
        LocalizableText OpponentNameText;

        [SerializeField]
        LocalizableText OpponentTeamValueText;

        HeraldryDef _opponentHeraldryDef = null;
        HeraldryDef _playerHeraldryDef = null;

        /// <summary>
        /// Must run before FillInData, which reads theContract and _dataManager.
        /// </summary>
        public void Init(Contract contract, DataManager dataMan, MessageCenter messageCenter)
        {
            theContract = contract;
            _dataManager = dataMan;
            _messageCenter = messageCenter;
        }

        public void FillInData()
        {
            SetupPlayer();
            SetupOpponent();
        }

        /// <summary>
        /// Multiplayer uses the session player's handle and heraldry for their slot. Single-player
        /// uses the profile callsign and its multiplayer heraldry when one is set, otherwise the
        /// first skirmish default. With no profile session, the text is "Player".
        /// </summary>
        public void SetupPlayer()
        {
            if (UnityGameInstance.BattleTechGame.IsMultiplayer)
            {
                // multiplayer, get our local info from the active session
                BattleTech.Common.Models.NetworkPlayerInfo player = UnityGameInstance.BattleTechGame.NetworkGameInstance.ActiveSession.Player;
                PlayerNameText.SetText(player.Handle);

                HeraldryDef.SetHeraldryImage(_dataManager, HeraldryDef.HeraldryDefIdForPlayerSlot(player.PlayerSlot), PlayerIcon);
            }
            else
            {
                // SP skirmish, use the profile instead
                if (UnityGameInstance.BattleTechGame.ProfileManager.ActiveSession != null)
                {
                    PlayerNameText.SetText(UnityGameInstance.BattleTechGame.ProfileManager.ActiveSession.Callsign);

                    // MULTIPLAYER heraldry from the dropdown selector in profile. Make sure we are using the unified heraldry
                    string heraldryID = HeraldryDef.HeraldyrDef_SinglePlayerSkirmishPlayer1;
                    if (UnityGameInstance.BattleTechGame.ProfileManager.ActiveSession.MultiplayerHeraldry != null)
                    {
                        heraldryID = UnityGameInstance.BattleTechGame.ProfileManager.ActiveSession.MultiplayerHeraldry.Description.Id;
                    }
                    HeraldryDef.SetHeraldryImage(_dataManager, heraldryID, PlayerIcon);
                }
                else
                {
                    PlayerNameText.SetText("Player");

                    HeraldryDef.SetHeraldryImage(_dataManager, HeraldryDef.HeraldyrDef_SinglePlayerSkirmishPlayer1, PlayerIcon);
                }
            }

            PlayerTeamValueText.SetText(SimGameState.GetCBillString(CalculateTotalCostOfLance(theContract.PlayerUnitResults)));
        }

        /// <summary>
        /// Takes the first remote player, or failing that the last entry in DisconnectedPlayers.
        /// For example, an opponent who dropped out still shows by handle. With neither, or outside
        /// multiplayer, the side shows "Opposing Force" and the second skirmish heraldry.
        /// </summary>
        public void SetupOpponent()
        {
            // opponent side
            if (UnityGameInstance.BattleTechGame.IsMultiplayer)
            {
                BattleTech.Network.Models.NetworkGameSession session = UnityGameInstance.BattleTechGame.NetworkGameInstance.ActiveSession;

                BattleTech.Common.Models.NetworkPlayerInfo otherPlayer = null;

                if(session.RemotePlayers.Count > 0)
                {
                    otherPlayer = session.RemotePlayers[0];
                }
                else if(session.DisconnectedPlayers.Count > 0)
                {
                    otherPlayer = session.DisconnectedPlayers[session.DisconnectedPlayers.Count -1];
                }

                if(otherPlayer != null)
                {
                    OpponentNameText.SetText(otherPlayer.Handle);

                    HeraldryDef.SetHeraldryImage(_dataManager, HeraldryDef.HeraldryDefIdForPlayerSlot(otherPlayer.PlayerSlot), OpponentIcon);
                }
                else
                {
                    OpponentNameText.SetText("Opposing Force");

                    HeraldryDef.SetHeraldryImage(_dataManager, HeraldryDef.HeraldyrDef_SinglePlayerSkirmishPlayer2, OpponentIcon);
                }
            }
            else
            {
                OpponentNameText.SetText("Opposing Force");

                HeraldryDef.SetHeraldryImage(_dataManager, HeraldryDef.HeraldyrDef_SinglePlayerSkirmishPlayer2, OpponentIcon);
            }

            OpponentTeamValueText.SetText(SimGameState.GetCBillString(CalculateTotalCostOfLance(theContract.OpponentUnitResults)));
        }

        /// <summary>
        /// Sums each unit's mech BattleValue; for example, units worth 100, 150 and 200 give 450,
        /// and an empty list gives 0.
        /// </summary>
        public int CalculateTotalCostOfLance(List<UnitResult> theUnits)
        {
            int totalBattleValue = 0;
            
            foreach (UnitResult result in theUnits)
            {
                totalBattleValue += result.mech.BattleValue;
            }

            return totalBattleValue;
        }

        /// <summary>
        /// Clears both sprite references when the widget is destroyed.
        /// </summary>
        private void OnDestroy()
        {
            PlayerIcon.sprite = null;
            OpponentIcon.sprite = null;
        }
    }
}
