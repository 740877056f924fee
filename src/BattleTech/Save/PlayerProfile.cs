/*
 * Holds a player's profile, marks which properties the save-game serializer writes, and mirrors
 * three remote blobs named "unlock", "heraldry" and "bans". LoadFromParadoxData requests all three
 * reads. The responses reach OnReadFileParadox through the callback that SetProfileManager
 * registers, and they are routed by FilePath. SetHeraldry, SetUnlock and the ban-list methods
 * change local state first and write the blob back only when ParadoxTicket is non-empty. Heraldry
 * handling uses Manager's DataManager and MessageCenter, so SetProfileManager must have run with a
 * non-null manager before any heraldry response or change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BattleTech.Data;
using BattleTech.Network.Services;
using BattleTech.Network.Services.Types;
using BattleTech.Save.Profiles;
using BattleTech.Serialization;
using BattleTech.Common.Events;
using BattleTech.Common.Messages.Validation;
using ZENVORIA.Util;
using Newtonsoft.Json;

namespace BattleTech.Save
{
    [Serializable]
    [SerializableContract("PlayerProfile")]
    public class PlayerProfile
    {
        public const int MIN_CALLSIGN_LENGTH = 1;
        public const int MAX_CALLSIGN_LENGTH = 20;

        [RequiredField]
        [SerializableMember(SerializationTarget.SaveGame)]
        public string ID { get; set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        public string SaveFileVersion { get; set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        [RequiredField]
        public string Callsign { get; set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        public string Email { get; set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        public string Pepper { get; set; }

        /// <summary>
        /// Unlike its neighbours, this carries no SerializableMember attribute. An empty value
        /// makes every remote read and write in this class return without doing anything.
        /// </summary>
        public string ParadoxTicket { get; set; }

        public string BattleTechSessionTicket { get; set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        public DateTime LastLogin { get; set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        public DateTime CreationDate { get; set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        public DateTime DateOfBirth { get; set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        public string Country { get; set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        public HeraldryDef MultiplayerHeraldry { get; protected set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        public BackerUnlockDef BackerUnlock { get; protected set; }

        private ProfileManager Manager { get; set; }

        /// <summary>
        /// Returns a copy, so callers cannot change the list. Changes go through AddBannedPlayer
        /// and RemoveBannedPlayer, which also save it.
        /// </summary>
        public PlayerBlockModel[] BanList
        {
            get { return banList.ToArray(); }
        }

        public ProfileStatus Status
        {
            get;
            set;
        }

        [SerializableMember(SerializationTarget.SaveGame)]
        public ProfileType ProfileType
        {
            get;
            set;
        }

        /// <summary>
        /// A Local profile is never online. Any other profile counts as online only while its
        /// session ticket is non-empty.
        /// </summary>
        public bool IsOnline()
        {
            if (ProfileType == ProfileType.Local)
                return false;
            return IsBattleTechAuthenticated();
        }

        public bool IsBattleTechAuthenticated()
        {
            return !string.IsNullOrEmpty(BattleTechSessionTicket);
        }

        [SerializableMember(SerializationTarget.SaveGame)]
        private List<PlayerBlockModel> banList = new List<PlayerBlockModel>();

        public PlayerProfile()
        {
            // A new profile starts as Local and Offline, with its creation time in UTC.
            this.CreationDate = DateTime.UtcNow;
            this.ProfileType = ProfileType.Local;
            this.Status = ProfileStatus.Offline;
        }

        private Callback<ReadFileParadoxResponse> readFileCallback;

        public void SetProfileManager(ProfileManager manager)
        {
            // Passing null clears Manager but leaves an already registered callback in place; only
            // ReleaseReadFileCallback removes it.
            Manager = manager;

            // An instance registers for blob-read responses once it has a manager, until the manager
            // unloads it. Responses are routed by FilePath, matching the blob names "unlock",
            // "heraldry" and "bans".
            if (manager != null && readFileCallback == null)
            {
                readFileCallback = Callback<ReadFileParadoxResponse>.Create(OnReadFileParadox);
            }
        }

        public void ReleaseReadFileCallback()
        {
            if (readFileCallback != null)
            {
                readFileCallback.Destroy();
                readFileCallback = null;
            }
        }

        private void OnReadFileParadox(ReadFileParadoxResponse response)
        {
            // An error or an empty payload changes state only for "heraldry", which falls back to
            // the default def. "unlock" and "bans" keep their current values.
            if (response.IsError || response.Data.Length == 0)
            {
                if (response.FilePath == "heraldry")
                {
                    SetHeraldryToDefault();
                }
            }
            else
            {
                string str;
                switch (response.FilePath)
                {
                    case "heraldry":
                        str = System.Text.Encoding.UTF8.GetString(response.Data);
                        // A payload that decodes to an empty string also falls through to the
                        // default heraldry.
                        if (!string.IsNullOrEmpty(str))
                        {
                            var heraldry = new HeraldryDef();
                            JSONSerializationUtility.FromJSON(heraldry, str);
                            MultiplayerHeraldry = heraldry;
                            LoadHeraldryAndBroadcastChange();
                            break;
                        }
                        SetHeraldryToDefault();
                        break;
                    case "bans":
                        str = System.Text.Encoding.UTF8.GetString(response.Data);
                        // The downloaded list replaces the local one without merging.
                        this.banList = JsonConvert.DeserializeObject<List<PlayerBlockModel>>(str);
                        break;
                    case "unlock":
                        str = System.Text.Encoding.UTF8.GetString(response.Data);
                        this.BackerUnlock = new BackerUnlockDef();
                        this.BackerUnlock.FromJSON(str);
                        break;
                }
            }
        }

        private void SetHeraldryToDefault()
        {
            // The default def is applied inside the load callback, without the change broadcast
            // that LoadHeraldryAndBroadcastChange sends.
            LoadRequest loadRequest = this.Manager.DataManager.CreateLoadRequest(null, false);
            loadRequest.AddLoadRequest<HeraldryDef>(BattleTechResourceType.HeraldryDef, HeraldryDef.heraldrydef_default, (id, def) => MultiplayerHeraldry = def, false);
            loadRequest.ProcessRequests(10U);
        }

        private void LoadHeraldryAndBroadcastChange()
        {
            // The heraldry is registered with the manager first. ProfileUpdatedMessage is
            // published only after the def with that Id finishes loading.
            this.Manager.AddOrUpdateMPHeraldry(MultiplayerHeraldry, "");

            LoadRequest loadRequest = this.Manager.DataManager.CreateLoadRequest(null, false);
            loadRequest.AddLoadRequest<HeraldryDef>(BattleTechResourceType.HeraldryDef, MultiplayerHeraldry.Description.Id, (id, def) => this.Manager.MessageCenter.PublishMessage(new ProfileUpdatedMessage(this)), false);
            loadRequest.ProcessRequests(10U);
        }

        public void LoadFromParadoxData(MessageCenter messageCenter)
        {
            // No ticket means no reads, so there are no responses and the current values stay.
            if (string.IsNullOrEmpty(ParadoxTicket))
                return;
            BattleTechAPI.Paradox.ReadBlob("unlock");
            BattleTechAPI.Paradox.ReadBlob("heraldry");
            BattleTechAPI.Paradox.ReadBlob("bans");
        }

        public void SetHeraldry(HeraldryDef newHeraldryDef, bool saveToParadox)
        {
            // A null def or the same object is ignored, with no broadcast and no write.
            if (newHeraldryDef == null || ReferenceEquals(newHeraldryDef, MultiplayerHeraldry))
                return;
            MultiplayerHeraldry = newHeraldryDef;
            LoadHeraldryAndBroadcastChange();
            // The local change and broadcast happen even when nothing is written remotely.
            if (!saveToParadox || string.IsNullOrEmpty(ParadoxTicket))
                return;
            var str = JSONSerializationUtility.ToJSON(newHeraldryDef);
            var bytes = System.Text.Encoding.UTF8.GetBytes(str);
            BattleTechAPI.Paradox.WriteBlob("heraldry", bytes);
        }

        public void SetUnlock(BackerUnlockDef unlockDef)
        {
            // Applied locally even without a ticket; only the blob write depends on it.
            this.BackerUnlock = unlockDef;

            if (string.IsNullOrEmpty(ParadoxTicket))
            {
                return;
            }

            string data = unlockDef.ToJSON();
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(data);
            BattleTechAPI.Paradox.WriteBlob("unlock", bytes);
        }

        public void AddBannedPlayer(string playerId, string playerCallsign)
        {
            // A duplicate PlayerId is ignored and nothing is saved. With [A] already listed,
            // adding A leaves the list and the blob as they were.
            if (banList.Any(b => b.PlayerId == playerId))
                return;
            var blockedPlayer = new PlayerBlockModel
            {
                PlayerId = playerId,
                PlayerCallsign = playerCallsign
            };
            banList.Add(blockedPlayer);
            SaveBanList();
        }

        public void RemoveBannedPlayer(string playerId)
        {
            // Only the first entry with a matching PlayerId is removed. An unknown ID saves
            // nothing.
            var player = banList.FirstOrDefault(b => b.PlayerId == playerId);
            if (player == null)
                return;
            banList.Remove(player);
            SaveBanList();
        }

        private void SaveBanList()
        {
            if (string.IsNullOrEmpty(ParadoxTicket))
                return;
            // The whole list is written, overwriting the "bans" blob in the JSON form that
            // OnReadFileParadox reads back.
            var data = JsonConvert.SerializeObject(banList);
            var bytes = System.Text.Encoding.UTF8.GetBytes(data);
            BattleTechAPI.Paradox.WriteBlob("bans", bytes);
        }
    }
}
