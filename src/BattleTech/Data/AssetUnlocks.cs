/*
 * Works out which heraldry sprites and alternate mech prefabs are unlocked, and adds extra
 * skirmish mech definitions for them. Unlocks come from three sources: the profile session's own
 * unlock, JSON sent by each remote multiplayer player, and one unlock granted by an installed
 * Steam DLC or an owned content pack. The ActiveUnlock property merges these into one cached
 * definition whenever the number of sources changes. Redeeming a code uses an S3 bucket: the key
 * is listed, the stored definition is read, marked consumed, written back and saved into the
 * profile. Each merge or profile change rebuilds the custom units from unlockMap and adds them to
 * the cloud settings.
 */
using BattleTech.UI;
using Steamworks;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using Newtonsoft.Json;
using BattleTech.Save;
using System;
using BattleTech.Network.Client;

namespace BattleTech.Data
{

    public class AssetUnlocks
    {
        /// <summary>
        /// Prefix of the ids given to generated mech defs in GenerateVariantId, for example
        /// "UNLOCKED_chrPrfMech_atlasBacker-VALHA-AS7-D".
        /// </summary>
        public const string UnlockedIdPrefix = "UNLOCKED_";

        /// <summary>
        /// Used only to build the legacy ids that ClearCustomUnits puts on the disallowed list,
        /// such as "CUSTOM_chrPrfMech_atlasBacker-VALHA".
        /// </summary>
        public const string LEGACY_UnlockedIdPrefix = "CUSTOM_"; // Do not use this, here to track legacy settings

        private const string PLEASE_WAIT = "Please wait, checking code";
        private const string SUCCESS = "Success";
        private const string ERROR = "Error";
        private const string INVALID_CODE = "This code is invalid";
        private const string CODE_USED = "This code is already in use";
        private const string CODE_USED_BYYOU = "You have already used this code";
        private const string THANK_YOU = @"Thank you for supporting BATTLETECH!";

        /// <summary>
        /// One entry per base mech def, not per prefab, so a base prefab shared by several variants
        /// appears several times. UpdateCustomUnits then creates one custom mech for each variant.
        /// Every entry has a non-null unlockedPrefabs list, which ContainsPrefabId and
        /// ClearCustomUnits rely on.
        /// </summary>
        private List<MechUnlockMap> unlockMap = new List<MechUnlockMap>
        {
            new MechUnlockMap {
                basePrefabId = "chrPrfMech_atlasBase-001",
                baseMechDefId = "mechdef_atlas_AS7-D",
                unlockedPrefabs = new List<string>{ "chrPrfMech_atlasBacker-SBA", "chrPrfMech_atlasBacker-VALHA" }
            },
            new MechUnlockMap {
                basePrefabId = "chrPrfMech_atlasBase-001",
                baseMechDefId = "mechdef_atlas_AS7-D-HT",
                unlockedPrefabs = new List<string>{ "chrPrfMech_atlasBacker-SBA", "chrPrfMech_atlasBacker-VALHA" }
            },
            new MechUnlockMap {
                basePrefabId = "chrPrfMech_battlemasterBase-001",
                baseMechDefId = "mechdef_battlemaster_BLR-1G",
                unlockedPrefabs = new List<string>{ "chrPrfMech_battlemasterBacker-VALHA"}
            },
            new MechUnlockMap {
                basePrefabId = "chrPrfMech_commandoBase-001",
                baseMechDefId = "mechdef_commando_COM-1B",
                unlockedPrefabs = new List<string>{ "chrPrfMech_commandoBacker-VALHA"}
            },
            new MechUnlockMap {
                basePrefabId = "chrPrfMech_commandoBase-001",
                baseMechDefId = "mechdef_commando_COM-2D",
                unlockedPrefabs = new List<string>{ "chrPrfMech_commandoBacker-VALHA"}
            },
            new MechUnlockMap {
                basePrefabId = "chrPrfMech_firestarterBase-001",
                baseMechDefId = "mechdef_firestarter_FS9-H",
                unlockedPrefabs = new List<string>{ "chrPrfMech_firestarterBacker-VNGRD"}
            },
            new MechUnlockMap {
                basePrefabId = "chrPrfMech_griffinBase-001",
                baseMechDefId = "mechdef_griffin_GRF-1N",
                unlockedPrefabs = new List<string>{ "chrPrfMech_griffinBacker-VALHA"}
            },
            new MechUnlockMap {
                basePrefabId = "chrPrfMech_griffinBase-001",
                baseMechDefId = "mechdef_griffin_GRF-1S",
                unlockedPrefabs = new List<string>{ "chrPrfMech_griffinBacker-VALHA"}
            },
            new MechUnlockMap {
                basePrefabId = "chrPrfMech_locustBase-001",
                baseMechDefId = "mechdef_locust_LCT-1M",
                unlockedPrefabs = new List<string>{ "chrPrfMech_locustBacker-VALHA"}
            },
            new MechUnlockMap {
                basePrefabId = "chrPrfMech_locustBase-001",
                baseMechDefId = "mechdef_locust_LCT-1S",
                unlockedPrefabs = new List<string>{ "chrPrfMech_locustBacker-VALHA"}
            },
            new MechUnlockMap {
                basePrefabId = "chrPrfMech_locustBase-001",
                baseMechDefId = "mechdef_locust_LCT-1V",
                unlockedPrefabs = new List<string>{ "chrPrfMech_locustBacker-VALHA"}
            },
            new MechUnlockMap {
                basePrefabId = "chrPrfMech_orionBase-001",
                baseMechDefId = "mechdef_orion_ON1-K",
                unlockedPrefabs = new List<string>{ "chrPrfMech_orionBacker-VALHA"}
            },
            new MechUnlockMap {
                basePrefabId = "chrPrfMech_orionBase-001",
                baseMechDefId = "mechdef_orion_ON1-V",
                unlockedPrefabs = new List<string>{ "chrPrfMech_orionBacker-VALHA"}
            },
            new MechUnlockMap {
                basePrefabId = "chrPrfMech_shadowhawkBase-001",
                baseMechDefId = "mechdef_shadowhawk_SHD-2D",
                unlockedPrefabs = new List<string>{ "chrPrfMech_shadowhawkBacker-VALHA", "chrPrfMech_shadowhawkBacker-UMBRA" }
            },
            new MechUnlockMap {
                basePrefabId = "chrPrfMech_shadowhawkBase-001",
                baseMechDefId = "mechdef_shadowhawk_SHD-2H",
                unlockedPrefabs = new List<string>{ "chrPrfMech_shadowhawkBacker-VALHA", "chrPrfMech_shadowhawkBacker-UMBRA" }
            },
            new MechUnlockMap {
                basePrefabId = "chrPrfMech_thunderboltBase-001",
                baseMechDefId = "mechdef_thunderbolt_TDR-5S",
                unlockedPrefabs = new List<string>{ "chrPrfMech_thunderboltBacker-VALHA"}
            },
            new MechUnlockMap {
                basePrefabId = "chrPrfMech_thunderboltBase-001",
                baseMechDefId = "mechdef_thunderbolt_TDR-5SE",
                unlockedPrefabs = new List<string>{ "chrPrfMech_thunderboltBacker-VALHA"}
            },
            new MechUnlockMap {
                basePrefabId = "chrPrfMech_thunderboltBase-001",
                baseMechDefId = "mechdef_thunderbolt_TDR-5SS",
                unlockedPrefabs = new List<string>{ "chrPrfMech_thunderboltBacker-VALHA"}
            }
        };

        /// <summary>
        /// Steam app ids checked in order by TrySteamUnlock; the first installed one grants the
        /// unlock.
        /// </summary>
        private readonly uint[] SteamDLCUnlocks = new uint[]
        {
            0 // Shadowhawk Backer Skin DLC app id placeholder
        };

        public const string LOCKED_ASSETS_RESOURCES_DIR = "UnlockedAssets";

        private const string CODE_S3_BUCKET = "example-codes-bucket";
        private const string CODE_S3_REGION = null;

        /// <summary>
        /// Collaborators injected by the constructor; the network instance supplies the remote
        /// players' unlock JSON.
        /// </summary>
        private S3Manager s3Manager;
        private DataManager dataManager;
        private ProfileManager profileManager;
        private NetworkGameInstance networkInstance;
        /// <summary>
        /// One source shared by the Steam DLC check and the content-pack check. It counts as one
        /// unlock however it was granted.
        /// </summary>
        private BackerUnlockDef steamUnlock = null;

        /// <summary>
        /// Merged result returned by ActiveUnlock. It stays valid until the number of unlock
        /// sources differs from activeUnlocks.Count.
        /// </summary>
        private BackerUnlockDef cachedUnlock = null;

        /// <summary>
        /// Sources merged in the last calculation: the profile unlock (when present) first, then
        /// the remote player unlocks, then steamUnlock. Its Count is what
        /// IsRecaluclateActiveRequired compares against.
        /// </summary>
        private List<BackerUnlockDef> activeUnlocks = new List<BackerUnlockDef>();
        /// <summary>
        /// Maps a base mech def id to the unlocked prefab ids to build from it. Filled by
        /// UpdateCustomUnits and drained one key at a time by the load callbacks.
        /// </summary>
        private Dictionary<string, List<string>> customMechCreationQueue = new Dictionary<string, List<string>>();

        /// <summary>
        /// Accepted code characters: lowercase hex digits and '-', so a code with uppercase letters
        /// or spaces inside it is rejected before any bucket access.
        /// </summary>
        private readonly char[] VALID_CODE_CHARACTERS = new char[]
        {
            '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'a', 'b', 'c', 'd', 'e', 'f', '-'
        };

        /// <summary>
        /// Reading this can trigger a recalculation and a custom-unit rebuild through ActiveUnlock.
        /// </summary>
        public bool HasCustomCommanderDeco
        {
            get
            {
                return ActiveUnlock != null && ActiveUnlock.HasCustomCommanderDeco;
            }
        }

        /// <summary>
        /// Lazily recalculates. When it does, UpdateCustomUnits reads this property again, but by
        /// then CalculateActiveUnlock has made the source count match, so the nested read returns
        /// the cache and the recursion stops after one level.
        /// </summary>
        private BackerUnlockDef ActiveUnlock
        {
            get
            {
                if (IsRecaluclateActiveRequired())
                {
                    cachedUnlock = CalculateActiveUnlock();
                    UpdateCustomUnits();
                }

                return cachedUnlock;
            }
        }

        /// <summary>
        /// All three profile messages go to the same handler, so a profile update, a profile switch
        /// or a login change each rebuild the custom units.
        /// </summary>
        public AssetUnlocks(DataManager dataManager, S3Manager s3Manager, ProfileManager profileManager, NetworkGameInstance networkInstance)
        {
            this.s3Manager = s3Manager;
            this.dataManager = dataManager;
            this.profileManager = profileManager;
            this.networkInstance = networkInstance;
            this.dataManager.MessageCenter.AddSubscriber(MessageCenterMessageType.OnProfileUpdated, new ReceiveMessageCenterMessage(this.OnProfileUpdated));
            this.dataManager.MessageCenter.AddSubscriber(MessageCenterMessageType.OnProfileSwitched, new ReceiveMessageCenterMessage(this.OnProfileUpdated));
            this.dataManager.MessageCenter.AddSubscriber(MessageCenterMessageType.OnProfileLoginUpdate, new ReceiveMessageCenterMessage(this.OnProfileUpdated));
        }

        /// <summary>
        /// The Steam check must run before TrySHDUnlock, which returns early once steamUnlock is
        /// set. The content-pack callback repeats the ownership check for packs that finish loading
        /// later.
        /// </summary>
        public void Init()
        {
            dataManager.ContentPackIndex.contentPackLoadedCallback += TrySHDUnlockAndRefresh;
            TrySteamUnlock();
            TrySHDUnlock();
            UpdateCustomUnits();
        }

        /// <summary>
        /// Removes the three subscriptions added in the constructor. New delegates with the same
        /// target and method compare equal, so they match the registered ones.
        /// </summary>
        ~AssetUnlocks()
        {
            this.dataManager.MessageCenter.RemoveSubscriber(MessageCenterMessageType.OnProfileUpdated, new ReceiveMessageCenterMessage(this.OnProfileUpdated));
            this.dataManager.MessageCenter.RemoveSubscriber(MessageCenterMessageType.OnProfileSwitched, new ReceiveMessageCenterMessage(this.OnProfileUpdated));
            this.dataManager.MessageCenter.RemoveSubscriber(MessageCenterMessageType.OnProfileLoginUpdate, new ReceiveMessageCenterMessage(this.OnProfileUpdated));
        }

        /// <summary>
        /// Counts the sources the same way CalculateActiveUnlock fills activeUnlocks. Example:
        /// profile unlock, two remote players with JSON and a Steam unlock give 4, and the last
        /// calculation also stored 4, so no recalculation. Only the count is compared, so replacing
        /// one source with another keeps the cache. This is why CheckUnlockCode recalculates
        /// explicitly.
        /// </summary>
        private bool IsRecaluclateActiveRequired()
        {
            int numActiveUnlock = 0;
            if (profileManager != null && profileManager.ActiveSession != null && profileManager.ActiveSession.BackerUnlock != null)
            {
                numActiveUnlock++;
            }

            if (networkInstance != null && networkInstance.ActiveSession != null && networkInstance.ActiveSession.RemotePlayers != null)
            {
                for (int i = 0; i < networkInstance.ActiveSession.RemotePlayers.Count; i++)
                {
                    if (!string.IsNullOrEmpty(networkInstance.ActiveSession.RemotePlayers[i].MPUnlockJson))
                    {
                        numActiveUnlock++;
                    }
                }
            }

            if (this.steamUnlock != null)
            {
                numActiveUnlock++;
            }

            return this.activeUnlocks.Count != numActiveUnlock;
        }

        /// <summary>
        /// The profile's own unlock is the merge target when it exists; otherwise a placeholder
        /// from the factory is used. Remote and Steam unlocks are concatenated into it in list
        /// order. The target is inserted at index 0 only when it came from the profile, so the
        /// placeholder is never counted and the totals agree with IsRecaluclateActiveRequired.
        /// </summary>
        private BackerUnlockDef CalculateActiveUnlock()
        {
            BackerUnlockDef activeUnlock = null;

            activeUnlocks.Clear();

            if (profileManager != null && profileManager.ActiveSession != null && profileManager.ActiveSession.BackerUnlock != null)
            {
                activeUnlock = profileManager.ActiveSession.BackerUnlock;
            }

            if (networkInstance != null && networkInstance.ActiveSession != null && networkInstance.ActiveSession.RemotePlayers != null)
            {
                for (int i = 0; i < networkInstance.ActiveSession.RemotePlayers.Count; i++)
                {
                    string mpUnlockJson = networkInstance.ActiveSession.RemotePlayers[i].MPUnlockJson;
                    if (!string.IsNullOrEmpty(mpUnlockJson))
                    {
                        // Each remote player's JSON is parsed again on every recalculation, giving
                        // a fresh definition.
                        BackerUnlockDef def = new BackerUnlockDef();
                        def.FromJSON(mpUnlockJson);
                        activeUnlocks.Add(def);
                    }
                }
            }

            if (this.steamUnlock != null)
            {
                activeUnlocks.Add(this.steamUnlock);
            }

            bool hasMergableUnlocks = activeUnlock != null;
            if (!hasMergableUnlocks)
            {
                activeUnlock = BackerUnlockDef.BackerUnlockFactory.GetPlaceholderUnlock();
            }

            for (int i = 0; i < activeUnlocks.Count; i++)
            {
                // ConcatenateData is called on the profile session's BackerUnlock object itself,
                // not on a separate merged object.
                activeUnlock.ConcatenateData(activeUnlocks[i]);
            }

            // Add active unlock to the front of active unlks so the ordering is "correct"
            if (hasMergableUnlocks)
            {
                activeUnlocks.Insert(0, activeUnlock);
            }

            return activeUnlock;
        }

        /// <summary>
        /// Without Steam the unlock is cleared. With Steam but no listed DLC installed, steamUnlock
        /// keeps whatever value it already had.
        /// </summary>
        private void TrySteamUnlock()
        {
            if (!SteamManager.Initialized)
            {
                this.steamUnlock = null;
                return;
            }

            for (int i = 0; i < SteamDLCUnlocks.Length; i++)
            {
                if (SteamApps.BIsDlcInstalled(new AppId_t(SteamDLCUnlocks[i])))
                {
                    this.steamUnlock = BackerUnlockDef.BackerUnlockFactory.GetSteamSHDUnlock();
                    break;
                }
            }
        }

        /// <summary>
        /// Falls back to content-pack ownership when the Steam check granted nothing. Both routes
        /// produce the same factory unlock.
        /// </summary>
        private void TrySHDUnlock()
        {
            if (this.steamUnlock != null) // don't bother checking, no reason to re-unlock
                return;

            if (dataManager != null && dataManager.ContentPackIndex.IsContentPackOwned("shadowhawkdlc", true))
            {
                this.steamUnlock = BackerUnlockDef.BackerUnlockFactory.GetSteamSHDUnlock();
            }
        }

        /// <summary>
        /// Runs as the content-pack loaded callback, so the custom units are rebuilt once the
        /// pack's ownership is known.
        /// </summary>
        private void TrySHDUnlockAndRefresh()
        {
            TrySHDUnlock();
            UpdateCustomUnits();
        }

        /// <summary>
        /// Returns every sprite entry whose Id is in the merged heraldry list, or an empty array
        /// when nothing is unlocked.
        /// </summary>
        public VersionManifestEntry[] GetHeraldryEntries()
        {
            if (ActiveUnlock == null || (ActiveUnlock.HeraldryUnlocks == null || ActiveUnlock.HeraldryUnlocks.Length == 0))
            {
                return new VersionManifestEntry[0];
            }

            return dataManager.ResourceLocator.AllEntriesOfResource(BattleTechResourceType.Sprite).Where(x => ActiveUnlock.HeraldryUnlocks.Contains(x.Id)).ToArray();
        }

        /// <summary>
        /// A null or empty id is always allowed; any other id must be in the merged heraldry list.
        /// </summary>
        public bool IsAllowedTextureId(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                return true;
            }

            if (ActiveUnlock == null || ((ActiveUnlock.HeraldryUnlocks == null || ActiveUnlock.HeraldryUnlocks.Length == 0)))
            {
                return false;
            }

            return ActiveUnlock.HeraldryUnlocks.Contains(id);
        }

        /// <summary>
        /// Find on a list of structs returns default(MechUnlockMap) when nothing matches. Its
        /// fields are all null, so it equals a freshly built empty map, and an unmapped id is
        /// returned unchanged. A mapped id that is not in PrefabUnlocks falls back to its base:
        /// "chrPrfMech_atlasBacker-SBA" becomes "chrPrfMech_atlasBase-001". A base id maps to
        /// itself either way.
        /// </summary>
        public string GetAllowedPrefabIdFromPrefabId(string id)
        { 
            // If it doesn't have an unlocked mech connected to it, we don't care.  
            MechUnlockMap unlockMech = unlockMap.Find(x => x.ContainsPrefabId(id));
            MechUnlockMap emptyMech = new MechUnlockMap();
            if (emptyMech.Equals(unlockMech))
                return id;
            // Since we're a base id, we should confirm with the backer def if the unlock exists, returning the base if it does not
            if (ActiveUnlock == null || ActiveUnlock.PrefabUnlocks == null || ActiveUnlock.PrefabUnlocks.Length == 0 || !ActiveUnlock.PrefabUnlocks.Contains(id))
            {
                return unlockMech.basePrefabId;
            }

            // We're a provided id and we are unlocked.
            return id;
        }

        /// <summary>
        /// Collects the unlocked prefabs from every map entry that matches the id. Example:
        /// "chrPrfMech_atlasBase-001" matches both atlas entries; with only VALHA unlocked, the
        /// first adds "chrPrfMech_atlasBacker-VALHA" and the second skips it as already present.
        /// The result is empty when nothing is unlocked or the id is unmapped.
        /// </summary>
        public List<string> GetMechAlternatesForPrefabId(string id)
        {
            List<string> alternates = new List<string>();
            // If it doesn't have an unlocked mech connected to it, we don't care.  
            List<MechUnlockMap> unlockMechs = unlockMap.FindAll(x => x.ContainsPrefabId(id));

            // Since we're a base id, we should confirm with the backer def if the unlock exists, returning the base if it does not
            if (ActiveUnlock != null && ActiveUnlock.PrefabUnlocks != null && ActiveUnlock.PrefabUnlocks.Length != 0 && unlockMechs.Count > 0)
            {
                for (int i = 0; i < unlockMechs.Count; i++)
                {
                    if (unlockMechs[i].unlockedPrefabs != null)
                    {
                        alternates.AddRange(unlockMechs[i].unlockedPrefabs.FindAll(x => ActiveUnlock.PrefabUnlocks.Contains(x) && !alternates.Contains(x)));
                    }
                }
            }

            return alternates;
        }

        /// <summary>
        /// Uses the same default-struct test as GetAllowedPrefabIdFromPrefabId. It returns null,
        /// not the input, for an id that is not in unlockMap.
        /// </summary>
        public string GetBasePrefabIdForPrefabId(string id)
        {
            MechUnlockMap unlockMech = unlockMap.Find(x => x.ContainsPrefabId(id));
            MechUnlockMap emptyMech = new MechUnlockMap();
            if (!emptyMech.Equals(unlockMech))
            {
                return unlockMech.basePrefabId;
            }
            return null;
        }

        /// <summary>
        /// Surrounding whitespace is trimmed before validation. An empty code, or one with any
        /// character outside VALID_CODE_CHARACTERS, gets the invalid-code popup without contacting
        /// S3.
        /// </summary>
        public void CheckUnlockCode(string code)
        {
            code = code.Trim();
            if (string.IsNullOrEmpty(code))
            {
                InvalidCodePopup();
                return;
            }

            for (int i = 0; i < code.Length; i++)
            {
                char codeChar = code[i];
                if (!VALID_CODE_CHARACTERS.Contains(codeChar))
                {
                    InvalidCodePopup();
                    return;
                }
            }

            LoadingCurtain.ShowPopup(PLEASE_WAIT);
            // The active bucket is switched for this lookup; the failure and already-used branches
            // reset it after their popups.
            s3Manager.SetActiveBucket(CODE_S3_BUCKET, CODE_S3_REGION);
            // The listing is requested by the code as a prefix, so the result must contain the
            // code as an exact key before the object is fetched.
            s3Manager.ListActiveBucket(code, (items) =>
            {
                if (!items.Contains(code))
                {
                    s3Manager.ResetActiveBucket();
                    LoadingCurtain.Hide(true);
                    InvalidCodePopup();
                    return;
                }

                s3Manager.GetObject(code, (unlockBytes) =>
                {
                    if (unlockBytes != null && unlockBytes.Length > 0)
                    {
                        BackerUnlockDef def = BackerUnlockDef.FromBytes(unlockBytes);
                        // A definition that already carries a consumer email has been redeemed;
                        // otherwise this session redeems it.
                        bool isConsumed = !string.IsNullOrEmpty(def.ConsumedEmail);
                        if (!isConsumed)
                        {
                            // The consumed definition is written back under the same key, so a
                            // later attempt sees it as used. That attempt is told it was used by
                            // this player when its email matches, ignoring case.
                            def.Consume(profileManager.ActiveSession.Email);
                            s3Manager.PostBytes(Encoding.UTF8.GetBytes(def.ToJSON()), code, null);
                            if (ActiveUnlock != null)
                            {
                                // The previously merged unlocks are combined into the redeemed
                                // definition before it replaces the profile's unlock, so earlier
                                // unlocks are kept.
                                def.ConcatenateDefs(ActiveUnlock);
                            }

                            // Persist so it gets cached at least once
                            profileManager.ActiveSession.SetUnlock(def);
                            // Recalculates explicitly because replacing an existing profile unlock
                            // does not change the source count that ActiveUnlock checks.
                            this.cachedUnlock = CalculateActiveUnlock();
                            // Passing null runs the profile-updated handler directly, which
                            // rebuilds the custom units now or once saving becomes available.
                            OnProfileUpdated(null);

                            LoadingCurtain.Hide(true);
                            GenericPopupBuilder.Create(SUCCESS, THANK_YOU)
                                .AddFader(UIManager.Instance.UILookAndColorConstants.PopupBackfill, 0f, true)
                                .AddButton("OK", null, true, null)
                                .Render();
                            return;
                        }

                        if (def.ConsumedEmail.Equals(profileManager.ActiveSession.Email, StringComparison.OrdinalIgnoreCase))
                        {
                            GenericPopupBuilder.Create(ERROR, CODE_USED_BYYOU)
                                .AddFader(UIManager.Instance.UILookAndColorConstants.PopupBackfill, 0f, true)
                                .AddButton("OK", null, true, null)
                                .Render();
                        }
                        else
                        {
                            GenericPopupBuilder.Create(ERROR, CODE_USED)
                                .AddFader(UIManager.Instance.UILookAndColorConstants.PopupBackfill, 0f, true)
                                .AddButton("OK", null, true, null)
                                .Render();
                        }

                        s3Manager.ResetActiveBucket();
                        LoadingCurtain.Hide(true);
                        return;
                    }

                    // An object that is missing or empty is treated the same as an unknown code.
                    s3Manager.ResetActiveBucket();
                    LoadingCurtain.Hide(true);
                    InvalidCodePopup();
                });
            });
        }

        private void InvalidCodePopup()
        {
                GenericPopupBuilder.Create(ERROR, INVALID_CODE)
                    .AddFader(UIManager.Instance.UILookAndColorConstants.PopupBackfill, 0f, true)
                    .AddButton("OK", null, true, null)
                    .Render();
        }

        /// <summary>
        /// Units are rebuilt at once when the save manager is available. Otherwise a finite
        /// subscriber waits: it returns false for an unavailable notice and only rebuilds and
        /// returns true once an available notice arrives.
        /// </summary>
        private void OnProfileUpdated(MessageCenterMessage message)
        {
            if (dataManager.SaveManager.Available)
            {
                UpdateCustomUnits();
                return;
            }

            dataManager.MessageCenter.AddFiniteSubscriber(MessageCenterMessageType.SaveManagerAvailable, new ReceiveMessageCenterMessageAutoDelete(available =>
            {
                if (!((SaveManagerAvailable)available).Available)
                {
                    return false;
                }

                UpdateCustomUnits();
                return true;
            }));
        }

        /// <summary>
        /// Builds the legacy id for every unlockable prefab, skipping duplicates shared by several
        /// entries, and disallows those ids plus every unit tagged "unit_unlocked". This is the
        /// locked state that UpdateCustomUnits starts from.
        /// </summary>
        private void ClearCustomUnits()
        {
            List<string> saveSafeIds = new List<string>();
            foreach (var map in unlockMap)
            {
                foreach (var id in map.unlockedPrefabs)
                {
                    // Create a LEGACY prefab-like id
                    string saveId = $"{LEGACY_UnlockedIdPrefix}{id}";
                    if (!saveSafeIds.Contains(saveId))
                    {
                        saveSafeIds.Add(saveId);
                    }
                }
            }

            SkirmishUnitsAndLances.LEGACY_SetDisallowedUnitIds(saveSafeIds);
            SkirmishUnitsAndLances.SetDisallowedUnitTags(new string[] { "unit_unlocked" });
        }

        /// <summary>
        /// Create the potentially unlocked units based on the current available unlocks
        /// </summary>
        private void UpdateCustomUnits()
        {
            ClearCustomUnits();
            this.customMechCreationQueue.Clear();

            if (ActiveUnlock != null && ActiveUnlock.PrefabUnlocks != null && ActiveUnlock.PrefabUnlocks.Length > 0)
            {
                // With at least one unlocked prefab the disallowed lists set just above are
                // cleared again, so they remain only when nothing is unlocked.
                SkirmishUnitsAndLances.ClearDisallowedUnitData();

                for (int i = 0; i < ActiveUnlock.PrefabUnlocks.Length; i++)
                {
                    var unlockId = ActiveUnlock.PrefabUnlocks[i];
                    // Groups the unlocks by base mech def. Example: with only
                    // "chrPrfMech_atlasBacker-VALHA" unlocked, the queue becomes
                    // "mechdef_atlas_AS7-D" and "mechdef_atlas_AS7-D-HT", each holding that one
                    // prefab. A prefab listed twice in PrefabUnlocks is queued twice.
                    List<MechUnlockMap> found = unlockMap.FindAll(x => x.unlockedPrefabs.Contains(unlockId));
                    for (int f = 0; f < found.Count; f++)
                    {
                        if (!this.customMechCreationQueue.ContainsKey(found[f].baseMechDefId))
                        {
                            this.customMechCreationQueue.Add(found[f].baseMechDefId, new List<string>());
                        }

                        this.customMechCreationQueue[found[f].baseMechDefId].Add(unlockId);
                    }
                }

                // One load request per queued base def; each loaded def is handed to
                // CreateCustomMechsForBase with its id.
                LoadRequest request = dataManager.CreateLoadRequest(null);
                foreach (var key in this.customMechCreationQueue.Keys)
                {
                    request.AddLoadRequest<MechDef>(BattleTechResourceType.MechDef, key, CreateCustomMechsForBase);
                }

                request.ProcessRequests(10);
            }
        }

        /// <summary>
        /// A base that is no longer queued is ignored, for example when a newer rebuild cleared the
        /// queue. Example: base "mechdef_atlas_AS7-D" with prefab "chrPrfMech_atlasBacker-VALHA"
        /// gives suffix "VALHA", a name such as "AS7-D" renamed to "AS7-VALHA" and id
        /// "UNLOCKED_chrPrfMech_atlasBacker-VALHA-AS7-D". The copy is tagged "unit_unlocked" so
        /// ClearCustomUnits can disallow it later.
        /// </summary>
        private void CreateCustomMechsForBase(string baseId, MechDef baseMechDef)
        {
            if (this.customMechCreationQueue.Count > 0 && this.customMechCreationQueue.ContainsKey(baseId))
            {
                SkirmishUnitsAndLances settings = ActiveOrDefaultSettings.CloudSettings.customUnitsAndLances;
                foreach (var value in this.customMechCreationQueue[baseId])
                {
                    string suffix = AssetUnlocks.GetSuffix(value);
                    MechDef def = new MechDef(baseMechDef, AssetUnlocks.AddSuffix(baseMechDef.Description.Name, suffix), AssetUnlocks.AddSuffix(baseMechDef.Description.UIName, suffix), GenerateVariantId(UnlockedIdPrefix, baseId, value), value);
                    def.MechTags.Add("unit_unlocked");
                    settings.AddOrUpdateMechDef(def);
                }

                // The key is removed after its mechs are added, so a repeated callback for the
                // same base adds nothing.
                this.customMechCreationQueue.Remove(baseId);
            }
        }

        /// <summary>
        /// Takes the text after the last '-', or after the last '_' when there is no '-', trimming
        /// separators from both ends. Examples: "chrPrfMech_atlasBase-001" gives "001", "abc_de"
        /// gives "de", "abcdef" gives "def", and a name shorter than three characters, including an
        /// empty one, is returned whole.
        /// </summary>
        public static string GetSuffix(string name)
        {
            char separator = '-';
            int lastSlashIndex = name.LastIndexOf(separator);
            if (lastSlashIndex > -1)
            {
                return name.Substring(lastSlashIndex).Trim(new char[] { separator });
            }

            separator = '_';
            lastSlashIndex = name.LastIndexOf(separator);
            if (lastSlashIndex > -1)
            {
                return name.Substring(lastSlashIndex).Trim(new char[] { separator });
            }

            // If no separator attempt to grab the last three characters
            if (name.Length >= 3)
            {
                return name.Substring(name.Length - 3, 3);
            }

            return name;
        }

        /// <summary>
        /// Replaces everything after the last '-' with the suffix: "AS7-D" with "VALHA" gives
        /// "AS7-VALHA". If there is no '-', or it is the first character, the suffix is appended
        /// instead: "Atlas" gives "Atlas-VALHA".
        /// </summary>
        public static string AddSuffix(string name, string suffix)
        {
            int lastSlashIndex = name.LastIndexOf("-");
            if (lastSlashIndex > 0)
            {
                return $"{name.Substring(0, lastSlashIndex + 1)}{suffix}";
            }

            return $"{name}-{suffix}";
        }

        /// <summary>
        /// The variant is the part of baseId after its last '_': "mechdef_atlas_AS7-D" gives
        /// "AS7-D". Without any '_', the index becomes 0 and the whole baseId is used.
        /// </summary>
        private static string GenerateVariantId(string prefix, string baseId, string overrideId)
        {
            string variantName = baseId.Substring(baseId.LastIndexOf("_") + 1);

            string id = $"{prefix}{overrideId}-{variantName}";
            return id;
        }

        /// <summary>
        /// A value type, so a failed Find returns an all-null instance that compares equal to a new
        /// one under field-wise struct equality.
        /// </summary>
        private struct MechUnlockMap
        {
            public string basePrefabId;
            public string baseMechDefId;
            public List<string> unlockedPrefabs;

            /// <summary>
            /// Matches either the base prefab or any of its unlockable prefabs; unlockedPrefabs
            /// must not be null.
            /// </summary>
            public bool ContainsPrefabId(string id)
            {
                return basePrefabId == id || unlockedPrefabs.Contains(id);
            }
        }
    }
}
