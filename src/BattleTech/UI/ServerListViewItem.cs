/*
 * Fills one lobby row from a network game listing: name, map, host, lance budget, phase-time and
 * round limits mapped to their menu labels, a lock icon, read-only stock-mech and full-lance
 * toggles, and the lobby's age. The creation time is normalized to UTC so the age can be
 * recomputed against the current UTC clock. The row is marked unavailable when the lobby is full
 * or not joinable, and enabled otherwise.
 */
using System;
using UnityEngine;
using BattleTech.Common.Events;
using BattleTech.Network;
using System.Linq;
using ZENVORIA;
using BattleTech;
using BattleTech.UI;
using BattleTech.UI.TMProWrapper;

using TMPro;
using UnityEngine.UI;
using ZENVORIA.Logging;

namespace BattleTech.UI
{
    public class ServerListViewItem : ZENVORIAAlphaListViewItem
    {
        [SerializeField]
        private LocalizableText lobbyNameField;

        [SerializeField]
        private LocalizableText lanceBudgetField;

        [SerializeField]
        private LocalizableText lobbyAgeField;

        [SerializeField]
        private LocalizableText roundLimitField;

        [SerializeField]
        private LocalizableText mapNameField;

        [SerializeField]
        private LocalizableText phaseLimitField;

        [SerializeField]
        private LocalizableText hostNameField;

        [SerializeField]
        private GameObject lockIcon;

        [SerializeField]
        private Toggle stockMechToggle;

        [SerializeField]
        private Toggle fullLanceToggle;

        /// <summary>
        /// Each text property's setter writes only when its field is assigned, so SetData can run
        /// on a row where some fields are unset.
        /// </summary>
        public string LobbyName
        {
            get
            {
                return lobbyNameField.text;
            }
            set
            {
                if(lobbyNameField != null)
                    lobbyNameField.SetText(value);
            }
        }

        public string LobbyAge
        {
            get
            {
                return lobbyAgeField.text;
            }
            set
            {
                if (lobbyAgeField != null)
                    lobbyAgeField.SetText(value);
            }
        }

        public string LanceBudget
        {
            get
            {
                return lanceBudgetField.text;
            }
            set
            {
                if (lanceBudgetField != null)
                    lanceBudgetField.SetText(value);
            }
        }

        public string MapName
        {
            get
            {
                return mapNameField.text;
            }
            set
            {
                if (mapNameField != null)
                    mapNameField.SetText(value);
            }
        }

        public string HostName
        {
            get
            {
                return hostNameField.text;
            }
            set
            {
                if (hostNameField != null)
                    hostNameField.SetText(value);
            }
        }

        public string RoundLimit
        {
            get
            {
                return roundLimitField.text;
            }
            set
            {
                if (roundLimitField != null)
                    roundLimitField.SetText(value);
            }
        }

        public string PhaseTimeLimit
        {
            get
            {
                return phaseLimitField.text;
            }
            set
            {
                if (phaseLimitField != null)
                    phaseLimitField.SetText(value);
            }
        }

        public BattleTech.Common.Events.Types.BTLobbyID LobbyID { get; set; }

        public bool IsPasswordProtected { get; set; }
        /// <summary>
        /// Holds a UTC value after SetData, which RefreshLobbyAge subtracts from DateTime.UtcNow.
        /// </summary>
        private DateTime CreationTime { get; set; }

        public void SetData(EnhancedNetworkGameInfo message)
        {
            // Finds the menu option whose data, cast to int, equals the listing's value; when none
            // matches, the label falls back to "Unassigned".
            ZENVORIA_Dropdown.OptionData phaseTimeLimitOption = MultiplayerMenuOptions.PhaseTimeLimits.FirstOrDefault(o => (int)o.data == message.PhaseTimeLimit);
            ZENVORIA_Dropdown.OptionData roundLimitOption = MultiplayerMenuOptions.RoundLimits.FirstOrDefault(o => (int)o.data == message.RoundLimit);

            LobbyName = message.Name;
            MapName = message.MapName;
            LobbyID = message.LobbyId;
            LanceBudget = message.LanceBudget;
            HostName = message.HostPlayerName;
            PhaseTimeLimit = phaseTimeLimitOption == null ? "Unassigned" : phaseTimeLimitOption.text;
            RoundLimit = roundLimitOption == null ? "Unassigned" : roundLimitOption.text;

            // ToUniversalTime treats Local and Unspecified values as local time, so both are
            // converted; a value already in UTC is kept as is.
            if (message.CreationTime.Kind != DateTimeKind.Utc)
            {
                CreationTime = message.CreationTime.ToUniversalTime();
            }
            else
            {
                CreationTime = message.CreationTime;
            }

            IsPasswordProtected = message.PasswordLocked;
            if (lockIcon != null)
            {
                lockIcon.SetActive(message.PasswordLocked);
            }

            // The toggles are made non-interactable so they only display the lobby's settings.
            if (stockMechToggle != null)
            {
                stockMechToggle.interactable = false;
                stockMechToggle.isOn = message.StockMechsOnly;
            }

            if (fullLanceToggle != null)
            {
                fullLanceToggle.interactable = false;
                fullLanceToggle.isOn = message.RequiresFullLance;
            }

            // Runs after CreationTime is set, since the age is computed from it.
            RefreshLobbyAge();

            // A lobby at or over capacity, e.g. 4 of 4 players, or one flagged not joinable, shows
            // as unavailable.
            if (message.PlayerCount >= message.MaxPlayerCount || !message.IsJoinable)
            {
                SetState(ButtonState.Unavailable, false);
                return;
            }
            SetState(ButtonState.Enabled, false);
        }

        /// <summary>
        /// Picks the shortest format whose leading unit is non-zero, padding each part to two
        /// digits: 1h 5m 3s gives "01h 05m 03s", 2m 7s gives "02m 07s", and 45s gives "45s". It
        /// uses the Hours, Minutes and Seconds components of the span, so days are not shown.
        /// </summary>
        public void RefreshLobbyAge()
        {
            TimeSpan age = DateTime.UtcNow - CreationTime;
            if (age.Hours > 0)
            {
                LobbyAge = string.Format("{0:00}h {1:00}m {2:00}s", age.Hours, age.Minutes, age.Seconds);
                return;
            }
            if (age.Minutes > 0)
            {
                LobbyAge = string.Format("{0:00}m {1:00}s", age.Minutes, age.Seconds);
                return;
            }
            LobbyAge = string.Format("{0:00}s", age.Seconds);
        }
    }
}
