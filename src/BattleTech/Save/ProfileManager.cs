/*
 * Holds the single active player profile, persists it to profiles.dat under Unity's persistent
 * data path, and registers its heraldry with the data manager's resource locator. ImportProfile
 * and LoadSaveData create the active session, then ApplyProfileManifest builds an in-memory
 * manifest whose heraldry is served by LoadPlayerHeraldry. UnloadProfile removes that manifest,
 * clears the session and saves an empty file. Login is delegated to the owned LoginManager, and a
 * successful login update triggers Save. The first instance constructed becomes Instance, which
 * the static ClearProfiles uses.
 */
using BattleTech.Data;
using BattleTech.Save.Profiles;
using BattleTech.Serialization;
using ZENVORIA;
using ZENVORIA.Logging;
using ZENVORIA.Scripting.Attributes;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.NetworkInformation;
using UnityEngine;

namespace BattleTech.Save
{
    [ScriptBinding("Profiles")]
    public class ProfileManager : IDisposable
    {
        // Mark all saves with a special "1.2" version identifier.
        private const string Version = "1.2";

        private static readonly ILog logger = ZENVORIA.Logging.Logger.GetLogger("PROFILES");

        /// <summary>
        /// Set only by the first constructor call; later instances never replace it.
        /// </summary>
        private static ProfileManager _instance;
        public static ProfileManager Instance
        {
            get
            {
                return _instance;
            }
        }

        public LoginManager LoginManager { get; private set; }

        private PlayerProfile activeSession;
        public PlayerProfile ActiveSession
        {
            get
            {
                return activeSession;
            }
        }

        /// <summary>
        /// Used for this class's own subscriptions and publishing; the MessageCenter property
        /// instead reads the game instance's center, which is a separate reference.
        /// </summary>
        private readonly MessageCenter _messageCenter;
        internal MessageCenter MessageCenter
        {
            get
            {
                if(this._gameInstance == null)
                {
                    return null;
                }

                return this._gameInstance.MessageCenter;
            }
        }
        internal DataManager DataManager
        {
            get
            {
                if (this._gameInstance == null)
                {
                    return null;
                }

                return this._gameInstance.DataManager;
            }
        }
        private GameInstance _gameInstance;

        // The profile manager is single, for now.
        public ProfileManager(MessageCenter messageCenter, GameInstance gameInstance)
        {
            this._messageCenter = messageCenter;
            this._gameInstance = gameInstance;


            //// Initialize each of the individual managers
            this.LoginManager = new LoginManager(this, messageCenter);
            // The login manager is created and initialized here, before any profile can be
            // authenticated.
            this.LoginManager.Initialize();

            //// Now setup the system.
            if (_instance == null)
            {
                _instance = this;
            }

            // Only successful login updates are acted on, by saving the now-authenticated profile.
            this._messageCenter.AddSubscriber(MessageCenterMessageType.OnProfileLoginUpdate, OnProfileLoginUpdate);
        }

        private void OnNetworkAvailabilityChanged(object sender, NetworkAvailabilityEventArgs e)
        {
            if (this.ActiveSession == null)
            {
                return;
            }

            else if (!e.IsAvailable)
            {
                this.ActiveSession.Status = ProfileStatus.Offline;

                this._messageCenter.PublishMessage(new ProfileOnlineStatusChangedMessage(ActiveSession, this.ActiveSession.Status));
            }
        }

        private void OnProfileLoginUpdate(MessageCenterMessage message)
        {
            // The cast requires every message of this type to be a ProfileLoginUpdateMessage.
            ProfileLoginUpdateMessage loginUpdateMessage = (ProfileLoginUpdateMessage)message;
            if(!loginUpdateMessage.LoginSuccessful)
            {
                return;
            }

            this.Save();
        }

        /// <summary>
        /// Adds a profile and starts authenticating it.
        /// </summary>
        public void ImportProfile(string email, string password)
        {
            //// 1) If we have an existing profile, unload it.
            this.UnloadProfile();

            //// 2) Create the new profile.
            //// Use the utc time so the creation date will be valid globally.
            DateTime creationDate = DateTime.UtcNow;
            // Pepper is built from the creation date and the hashed password, and the same date is
            // stored as CreationDate because LoginCrypto needs it later to derive the password;
            // the password itself is not kept on the profile.
            activeSession = new PlayerProfile()
            {
                Email               = email,
                Pepper              = LoginCrypto.ObfuscateString(creationDate, LoginCrypto.ParadoxSHA256(password)),
                CreationDate        = creationDate,
                SaveFileVersion     = Version,
                ProfileType         = ProfileType.Online
            };

            this.activeSession.SetProfileManager(this);
            this.LoginManager.AuthenticateCurrentProfile();

            // Runs after authentication is started, and builds the manifest for the new session.
            this.ApplyProfileManifest();
        }

        public void UnloadProfile()
        {
            if(this.ActiveSession == null)
            {
                return;
            }

            // The manifest is removed while the session still exists, so the profile's resources
            // are unregistered before it goes away.
            this.RemoveProfileManifest();

            this.activeSession.ReleaseReadFileCallback();
            // Published before the field is cleared, so subscribers receive the profile that is
            // logging out.
            this._messageCenter.PublishMessage(ProfileSwitchedMessage.CreateLogoutMessage(ActiveSession));
            this.activeSession = null;

            // With no session this writes a zero-byte file, which LoadSaveData treats as having no
            // profile.
            this.Save();
        }

        /// <summary>
        /// Persists the current state of profiles.
        /// </summary>
        public void Save()
        {
            // An empty array stands for no profile and keeps the file present but empty.
            byte[] targetBytes =
                (this.activeSession == null) ?
                new byte[0] :
                Serializer.Serialize(activeSession, SerializationTarget.SaveGame, TargetMaskOperation.HAS_ANY);

            string saveFilePath = Path.Combine(Application.persistentDataPath, "profiles.dat");
            // FileMode.Create replaces any earlier content, so the file holds only the latest
            // profile.
            using (var stream = File.Open(saveFilePath, FileMode.Create))
            {
                stream.Write(targetBytes, 0, targetBytes.Length);
            }
        }

        public bool IsLoggingIn()
        {
            return LoginManager.IsLoggingIn();
        }

        public void LoadSaveData()
        {
            // With test tools and a LAN display name, a local online profile is built in memory
            // instead of reading the file, and the same login messages a real login would produce
            // are published.
            if (DebugBridge.TestToolsEnabled && !string.IsNullOrEmpty(DebugBridge.LANDisplayName))
            {
                this.activeSession = new PlayerProfile()
                {
                    ID = DebugBridge.LANDisplayName,
                    Callsign = DebugBridge.LANDisplayName,
                    Status = ProfileStatus.Online,
                    ProfileType = ProfileType.Local
                };

                this.activeSession.SetProfileManager(this);

                // Needed for resource locations & remote saves.
                this.ApplyProfileManifest();

                this._messageCenter.PublishMessage(ProfileSwitchedMessage.CreateLoginMessage(ActiveSession));
                this._messageCenter.PublishMessage(ProfileLoginUpdateMessage.CreateAuthSuccessMessage(ActiveSession));
                this._messageCenter.PublishMessage(new ProfileOnlineStatusChangedMessage(ActiveSession, ProfileStatus.Online));

                // That's all we need.
                return;
            }


            string saveFilePath = Path.Combine(Application.persistentDataPath, "profiles.dat");
            if (!File.Exists(saveFilePath))
            {
                return;
            }

            var data = File.ReadAllBytes(saveFilePath);
            // An empty file is what UnloadProfile leaves behind, so there is no profile to load.
            if (data.Length == 0)
            {
                return;
            }

            PlayerProfile loadedSave = Serializer.Deserialize<PlayerProfile>(data, SerializationTarget.SaveGame);
            this.activeSession = loadedSave;
            this.activeSession.SetProfileManager(this);

            // Wipe everything if the save files are incorrect
            if (this.ActiveSession != null && this.ActiveSession.SaveFileVersion != ProfileManager.Version)
            {
                logger.Log("Save file version is not correct. Wiping.");
                this.UnloadProfile();
                this.Save();

                return;
            }

            this.ApplyProfileManifest();
        }

        public bool IsOnline()
        {
            if (this.ActiveSession == null)
            {
                return false;
            }

            return this.ActiveSession.IsOnline();
        }

        public bool IsLoggedIn()
        {
            return this.ActiveSession != null;
        }

        /// <summary>
        /// Deletes the file, then unloading and saving through Instance write it again as an empty
        /// file.
        /// </summary>
        [ScriptBinding("clear")]
        public static void ClearProfiles()
        {
            string saveFilePath = Path.Combine(Application.persistentDataPath, "profiles.dat");
            if(!File.Exists(saveFilePath))
            {
                return;
            }

            File.Delete(saveFilePath);

            // Unload the current profile
            Instance.UnloadProfile();
            Instance.Save();
        }

        public void Dispose()
        {
            RemoveProfileManifest();
        }

        public void FinalizeAccountCreation(string callsign, HeraldryDef heraldry)
        {
            if (this.activeSession != null)
            {
                this.activeSession.Callsign = callsign;
                this.activeSession.SetHeraldry(heraldry, true);
            }
        }

        /// <summary>
        /// Applies the manifest and re-sets the stored heraldry, without saving it again.
        /// </summary>
        public void SetLoggedIn(string btSessionTicket)
        {
            if (this.activeSession != null)
            {
                this.activeSession.BattleTechSessionTicket = btSessionTicket;
                this.activeSession.Status = ProfileStatus.Online;

                this.ApplyProfileManifest();
                if (this.activeSession.MultiplayerHeraldry != null)
                {
                    this.activeSession.SetHeraldry(this.activeSession.MultiplayerHeraldry, false);
                }
            }
        }

        /// <summary>
        /// Heraldry definitions keyed by id, returned by LoadPlayerHeraldry when the resource
        /// locator asks for one.
        /// </summary>
        private Dictionary<string, HeraldryDef> _heraldryResources = new Dictionary<string, HeraldryDef>();

        /// <summary>
        /// Null means no manifest is built; ApplyProfileManifest builds it once, and
        /// RemoveProfileManifest clears it.
        /// </summary>
        private VersionManifestMemoryStore profileManifest;

        private void ApplyProfileManifest()
        {
            if (this.profileManifest == null)
            {
                // Assigned before any heraldry is added, so the nested ApplyProfileManifest call
                // inside AddOrUpdateMPHeraldry finds it and skips rebuilding.
                this.profileManifest = new VersionManifestMemoryStore("PlayerProfile");

                this.profileManifest.SetLoadingMethod(BattleTechResourceType.HeraldryDef, LoadPlayerHeraldry);

                //if MultiplayerHeraldry is missing, load the default one and add it to the profile's resources
                if (this.activeSession.MultiplayerHeraldry == null)
                {
                    // Without stored heraldry the default definition is loaded, set on the profile
                    // and registered through the load request callback.
                    LoadRequest loadRequest = this.DataManager.CreateLoadRequest(null, false);
                    loadRequest.AddLoadRequest<HeraldryDef>(BattleTechResourceType.HeraldryDef, HeraldryDef.heraldrydef_default, (string id, HeraldryDef defaultDef) =>
                    {
                        this.activeSession.SetHeraldry(defaultDef, false);
                        this.AddOrUpdateMPHeraldry(this.activeSession.MultiplayerHeraldry);
                    }, false);

                    loadRequest.ProcessRequests(max_process_time: 10);
                }
                //normal path
                else
                {
                    this.AddOrUpdateMPHeraldry(this.activeSession.MultiplayerHeraldry);
                }
            }

            // Runs on every call, even when the manifest already existed, so the store is applied
            // again each time.
            this._gameInstance.DataManager.ResourceLocator.ApplyMemoryStore(this.profileManifest);
        }

        private void RemoveProfileManifest()
        {
            if (this.profileManifest != null)
            {
                this._gameInstance.DataManager.ResourceLocator.RemoveMemoryStore(this.profileManifest);
                this.profileManifest.Clear();
                this._heraldryResources.Clear();
                this.profileManifest = null;
            }
        }

        public void AddOrUpdateMPHeraldry(HeraldryDef def, string idOverride = "")
        {
            // Makes sure the manifest exists before heraldry is added to it.
            this.ApplyProfileManifest();

            if (def != null)
            {
                if (!string.IsNullOrEmpty(idOverride))
                {
                    // With an override id a copy is built that keeps every other description field
                    // and all colour and logo ids, leaving the original definition unchanged.
                    def = new HeraldryDef(new DescriptionDef(
                        idOverride, 
                        def.Description.Name, 
                        def.Description.Details,
                        def.Description.Icon, 
                        def.Description.Cost, 
                        def.Description.Rarity, 
                        def.Description.Purchasable, 
                        def.Description.Manufacturer, 
                        def.Description.Model,
                        def.Description.UIName),
                        def.textureLogoID,
                        def.primaryMechColorID,
                        def.secondaryMechColorID,
                        def.tertiaryMechColorID);
                }

                // A definition with the same id replaces the earlier one, while the manifest entry
                // below is added only once.
                this._heraldryResources[def.Description.Id] = def;

                string resourceType = BattleTechResourceType.HeraldryDef.ToString();
                // Avoids duplicate manifest entries; the timestamp is the one from the first time
                // the id was added.
                if (!this.profileManifest.Contains(def.Description.Id, resourceType))
                {
                    this.profileManifest.Add(VersionManifestEntry.CreateMemoryEntry(def.Description.Id, resourceType, DateTime.UtcNow));
                }
            }
        }

        private void LoadPlayerHeraldry(string id, Action<object> callback)
        {
            if (callback == null)
            {
                return;
            }

            HeraldryDef heraldryToImport;
            if(this._heraldryResources.TryGetValue(id, out heraldryToImport))
            {
                callback(heraldryToImport);
                return;
            }

            // Unknown ids are answered with null rather than leaving the callback uncalled.
            callback(null);
        }
    }
}
