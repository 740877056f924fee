/*
 * Defines a heraldry, meaning a logo texture id plus primary, secondary and tertiary mech colour
 * swatch ids, and turns those ids into loaded Texture2D and ColorSwatch objects through a
 * DataManager. The ids come from the constructor, from Copy or from FromJSON. The DataManager
 * comes from FromJSON, RequestResources or GatherDependencies, and the resolving itself is done
 * only by Refresh. Both the load request and the dependency load call Refresh when loading
 * completes, so the resolved properties fill in once assets exist, and a missing colour becomes
 * the shared magenta ErrorSwatch. Static helpers map player slots and factions to heraldry ids,
 * adding a numbered suffix for the random and pirate variants.
 */
using System;
using BattleTech.Data;
using BattleTech.Rendering.MechCustomization;
using BattleTech.Serialization;
using fastJSON;
using ZENVORIA;
using ZENVORIA.Util;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace BattleTech
{
    /// <summary>
    /// Implements DataManager.ILoadDependencies so the data manager can ask this def which assets
    /// to load (GatherDependencies) and whether they are present yet (DependenciesLoaded).
    /// </summary>
    [SerializableContract("HeraldryDef")]
    public class HeraldryDef : IJsonTemplated, DataManager.ILoadDependencies, IDisposable
    {
        [JsonIgnore]
        public const int HERALDRY_VERSION = 1;

        /// <summary>
        /// Id of the empty heraldry: IsHeraldryDefBlank compares against it ignoring case, and
        /// GetHeraldryDefForFactionDef returns it when a faction has no heraldry id.
        /// </summary>
        [JsonIgnore]
        public static readonly string heraldrydef_blank = "heraldrydef_none";

        [JsonIgnore]
        public static readonly string heraldrydef_default = "heraldrydef_default";

        [JsonIgnore]
        public static readonly string HeraldyrDef_Company = "heraldryDef_company";

        [JsonIgnore]
        public static readonly string HeraldryDef_MultiplayerPlayer1 = "heraldryDef_mpPlayer1";

        [JsonIgnore]
        public static readonly string HeraldryDef_MultiplayerPlayer2 = "heraldryDef_mpPlayer2";

        [JsonIgnore]
        public static readonly string HeraldyrDef_SinglePlayerSkirmishPlayer1 = "heraldrydef_player";

        [JsonIgnore]
        public static readonly string HeraldyrDef_SinglePlayerSkirmishPlayer2 = "heraldrydef_enemy";

        /// <summary>
        /// The random and pirate ids act as base ids: GetHeraldryDefForFactionDef appends a
        /// two-digit number to them, IsRandomHeraldryDef matches them as prefixes, and
        /// IsSpecialHeraldryDefId matches them exactly.
        /// </summary>
        [JsonIgnore]
        public static readonly string heraldrydef_random = "heraldrydef_random";

        [JsonIgnore]
        public static readonly string heraldrydef_pirate = "heraldrydef_pirate";

        /// <summary>
        /// Only the description and the four id strings are serialized; the resolved texture and
        /// swatch properties below are JsonIgnore and are rebuilt by Refresh after each load.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGameAndMetaData)]
        public DescriptionDef Description { get; private set; }

        [SerializableMember(SerializationTarget.SaveGameAndMetaData)]
        public string textureLogoID;

        [SerializableMember(SerializationTarget.SaveGameAndMetaData)]
        public string primaryMechColorID;

        [SerializableMember(SerializationTarget.SaveGameAndMetaData)]
        public string secondaryMechColorID;

        [SerializableMember(SerializationTarget.SaveGameAndMetaData)]
        public string tertiaryMechColorID;

        /// <summary>
        /// Set only when Refresh finds textureLogoID in the texture manager; unlike the colours it
        /// has no fallback, so when the logo is missing it keeps whatever value it held before.
        /// </summary>
        [JsonIgnore]
        public Texture2D TextureLogo { get; private set; }

        [JsonIgnore]
        public ColorSwatch PrimaryMechColor { get; private set; }

        [JsonIgnore]
        public ColorSwatch SecondaryMechColor { get; private set; }

        [JsonIgnore]
        public ColorSwatch TertiaryMechColor { get; private set; }

        [JsonIgnore]
        private static ColorSwatch _errorSwatch;
        /// <summary>
        /// Lazily built on first access and shared by every HeraldryDef, so the same magenta swatch
        /// instance marks any colour id that could not be resolved.
        /// </summary>
        [JsonIgnore]
        public static ColorSwatch ErrorSwatch
        {
            get
            {
                if (_errorSwatch == null)
                {
                    _errorSwatch = new ColorSwatch();
                    _errorSwatch.paintLayer = new PaintLayer(Color.magenta, 0.0f, 0.0f);
                }

                return _errorSwatch;

            }
        }

        /// <summary>
        /// Nullable so the comparison runs once on first read; UpdateName keeps the same Id, so the
        /// cached answer stays valid across renames.
        /// </summary>
        private bool? isHeraldryDefBlank = null;
        public bool IsHeraldryDefBlank
        {
            get
            {
                // Reads Description.Id, so the first access needs a non-null Description.
                if (isHeraldryDefBlank == null)
                {
                    isHeraldryDefBlank = HeraldryDef.heraldrydef_blank.Equals(Description.Id, StringComparison.OrdinalIgnoreCase);
                }
                return (bool)isHeraldryDefBlank;
            }
        }

        /// <summary>
        /// Slot 1 gives the player-one id and every other value, including 0 or negative slots,
        /// gives the player-two id.
        /// </summary>
        public static string HeraldryDefIdForPlayerSlot(int playerSlot)
        {
            switch (playerSlot)
            {
                case 1:
                    return HeraldryDef.HeraldryDef_MultiplayerPlayer1;
                case 2:
                    return HeraldryDef.HeraldryDef_MultiplayerPlayer2;
                default:
                    return HeraldryDef.HeraldryDef_MultiplayerPlayer2;
            }
        }

        private const BattleTechResourceType iconResourceType = BattleTechResourceType.Sprite;
        private const BattleTechResourceType emblemResourceType = BattleTechResourceType.Texture2D;
        private const BattleTechResourceType colorResourceType = BattleTechResourceType.ColorSwatch;

        [JsonIgnore]
        protected DataManager dataManager;

        /// <summary>
        /// Leaves every field null; GenerateJSONTemplate and Copy use it before filling fields
        /// themselves or through FromJSON.
        /// </summary>
        public HeraldryDef()
        {

        }

        /// <summary>
        /// Stores ids only; the texture and swatch properties stay null until a DataManager is
        /// assigned and Refresh runs.
        /// </summary>
        public HeraldryDef(DescriptionDef description, string textureLogoID, string primaryMechColorID, string secondaryMechColorID, string tertiaryMechColorID)
        {
            this.Description = description;
            this.textureLogoID = textureLogoID;
            this.primaryMechColorID = primaryMechColorID;
            this.secondaryMechColorID = secondaryMechColorID;
            this.tertiaryMechColorID = tertiaryMechColorID;
        }

        /// <summary>
        /// Drops this def's references to the resolved texture and swatches while keeping the ids,
        /// so a later Refresh can resolve them again.
        /// </summary>
        public void Dispose()
        {
            TextureLogo = null;
            PrimaryMechColor = null;
            SecondaryMechColor = null;
            TertiaryMechColor = null;
        }


        /// <summary>
        /// Resolves ids into loaded assets using whatever is in the data manager at call time, and
        /// does nothing while no DataManager has been assigned. It is safe to call repeatedly, and
        /// DependenciesLoaded and the load callbacks do call it more than once.
        /// </summary>
        public void Refresh()
        {

            if (dataManager != null)
            {

                // Contains is checked first so GetLoadedTexture is only asked for a texture that
                // is already present.
                if (!string.IsNullOrEmpty(textureLogoID) && dataManager.TextureManager.Contains(textureLogoID))
                {
                    TextureLogo = dataManager.TextureManager.GetLoadedTexture(textureLogoID);
                }

                BattleTechResourceType resourceType = BattleTechResourceType.ColorSwatch;

                // Each colour is resolved on its own; an empty id or a swatch not yet in the data
                // manager falls back to ErrorSwatch, so these properties are non-null after any
                // Refresh that had a DataManager.
                if (!string.IsNullOrEmpty(primaryMechColorID) && dataManager.Exists(resourceType, primaryMechColorID))
                {
                    PrimaryMechColor = dataManager.ColorSwatches.Get(primaryMechColorID);
                }
                else
                {
                    PrimaryMechColor = HeraldryDef.ErrorSwatch;
                }

                if (!string.IsNullOrEmpty(secondaryMechColorID) && dataManager.Exists(resourceType, secondaryMechColorID))
                {
                    SecondaryMechColor = dataManager.ColorSwatches.Get(secondaryMechColorID);
                }
                else
                {
                    SecondaryMechColor = HeraldryDef.ErrorSwatch;
                }

                if (!string.IsNullOrEmpty(tertiaryMechColorID) && dataManager.Exists(resourceType, tertiaryMechColorID))
                {
                    TertiaryMechColor = dataManager.ColorSwatches.Get(tertiaryMechColorID);
                }
                else
                {
                    TertiaryMechColor = HeraldryDef.ErrorSwatch;
                }

            }

        }


        /// <summary>
        /// Builds an independent def with a fresh DescriptionDef and the same ids. It shares the
        /// DataManager so that the final Refresh can resolve the copy's assets at once.
        /// </summary>
        public HeraldryDef Copy()
        {
            HeraldryDef heraldryDef = new HeraldryDef();
            // A null Description is replaced on this instance itself with an all-empty
            // DescriptionDef, after logging, so that the copy constructor below has something to
            // copy.
            if (Description == null)
            {
                Debug.LogError("HeraldryDef had a null DescriptionDef when trying to call Copy()");
                Description = new DescriptionDef("", "", "", "", 0, 0f, false, "", "", "");
            }
            heraldryDef.Description = new DescriptionDef(Description);
            heraldryDef.textureLogoID = textureLogoID;
            heraldryDef.primaryMechColorID = primaryMechColorID;
            heraldryDef.secondaryMechColorID = secondaryMechColorID;
            heraldryDef.tertiaryMechColorID = tertiaryMechColorID;
            heraldryDef.dataManager = dataManager;
            heraldryDef.Refresh();
            return heraldryDef;
        }

        /// <summary>
        /// Exact match only; suffixed ids such as the random id plus "03" return false here, while
        /// IsRandomHeraldryDef accepts them.
        /// </summary>
        public static bool IsSpecialHeraldryDefId(string heraldryDefId)
        {
            return (heraldryDefId == heraldrydef_pirate || heraldryDefId == HeraldryDef.heraldrydef_random);
        }

        /// <summary>
        /// Returns true only for a def whose Id starts with the random or pirate id and is also
        /// registered in the data manager's heraldries; a null def or description gives false.
        /// </summary>
        public static bool IsRandomHeraldryDef(DataManager dataManager, HeraldryDef heraldryDef)
        {
            if (heraldryDef == null || heraldryDef.Description == null)
            {
                return false;
            }
            string heraldryDefId = heraldryDef.Description.Id;
            // Prefix test, so both the base id and numbered variants such as the pirate id plus
            // "05" pass this check.
            if (!heraldryDefId.StartsWith(heraldrydef_random) && !heraldryDefId.StartsWith(heraldrydef_pirate))
            {
                return false;
            }
            if (!dataManager.Heraldries.Exists(heraldryDefId))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Chooses a faction's heraldry: no faction or an empty heraldryDefId gives the blank
        /// heraldry, and a random or pirate id becomes one of five numbered variants. Any other id
        /// is looked up unchanged.
        /// </summary>
        public static HeraldryDef GetHeraldryDefForFactionDef(DataManager dataManager, FactionDef factionDef)
        {
            if (factionDef == null || string.IsNullOrEmpty(factionDef.heraldryDefId))
            {
                return dataManager.Heraldries.Get(heraldrydef_blank);
            }
            string factionHeraldry = factionDef.heraldryDefId;
            if (factionHeraldry == heraldrydef_random)
            {
                // Unity's integer Random.Range excludes the upper bound, so this yields 1 to 5;
                // "D2" pads to two digits, so 3 gives the random id followed by "03".
                int heaId = UnityEngine.Random.Range(1, 6);
                factionHeraldry = factionHeraldry + heaId.ToString("D2");
            }
            // Tested after the random case, but a suffixed random id no longer equals the pirate
            // id, so at most one suffix is ever appended.
            if (factionHeraldry == heraldrydef_pirate)
            {
                int heaId = UnityEngine.Random.Range(1, 6);
                factionHeraldry = factionHeraldry + heaId.ToString("D2");
            }
            return GetHeraldryDef(dataManager, factionHeraldry);
        }

        public static HeraldryDef GetHeraldryDef(DataManager dataManager, string defID)
        {
            return dataManager.Heraldries.Get(defID);
        }

        /// <summary>
        /// Replaces Description with a copy that differs only in Name; the Id and other fields are
        /// carried over unchanged.
        /// </summary>
        public void UpdateName(string newName)
        {
            this.Description = new DescriptionDef(this.Description.Id,
                                                   newName,
                                                   this.Description.Details,
                                                   this.Description.Icon,
                                                   this.Description.Cost,
                                                   this.Description.Rarity,
                                                   this.Description.Purchasable,
                                                   this.Description.Manufacturer,
                                                   this.Description.Model,
                                                   this.Description.UIName);
        }

#region IJsonIO

        public string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<HeraldryDef>(this);
        }

        /// <summary>
        /// After deserializing, takes the running game's DataManager when one exists and then calls
        /// Refresh, so a def loaded in-game has its assets resolved as far as they are already
        /// loaded.
        /// </summary>
        public void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<HeraldryDef>(this, json);

            // Outside a running game the existing DataManager is kept, which may be null, in which
            // case the Refresh below does nothing.
            if (LazySingletonBehavior<UnityGameInstance>.HasInstance && UnityGameInstance.BattleTechGame != null)
            {
                DataManager = UnityGameInstance.BattleTechGame.DataManager;
            }

            Refresh();
        }

    public string GenerateJSONTemplate()
    {
      HeraldryDef def = new HeraldryDef();
      return JSONSerializationUtility.ToJSON<HeraldryDef>(def);
    }

#endregion

        #region Requests
        /// <summary>
        /// Assigns the DataManager and queues loads for the logo and the three swatches. When the
        /// request completes it calls Refresh and then the optional callback, so the callback sees
        /// resolved properties.
        /// </summary>
        internal void RequestResources(DataManager dataManager, Action loadCompleteCallback = null)
        {
            this.DataManager = dataManager;
            LoadRequest loadRequest = dataManager.CreateLoadRequest((request) =>
            {
                this.Refresh();
                if (loadCompleteCallback != null)
                    loadCompleteCallback();
            });

            // The logo id is requested both as a Texture2D, which Refresh reads, and as a Sprite,
            // which SetHeraldryImage reads.
            loadRequest.AddBlindLoadRequest(BattleTechResourceType.Texture2D, this.textureLogoID, false);
            loadRequest.AddBlindLoadRequest(BattleTechResourceType.Sprite, this.textureLogoID, false);

            loadRequest.AddBlindLoadRequest(BattleTechResourceType.ColorSwatch, this.primaryMechColorID, false);
            loadRequest.AddBlindLoadRequest(BattleTechResourceType.ColorSwatch, this.secondaryMechColorID, false);
            loadRequest.AddBlindLoadRequest(BattleTechResourceType.ColorSwatch, this.tertiaryMechColorID, false);

            loadRequest.ProcessRequests(10u);
        }
        [JsonIgnore]
        public DataManager DataManager { get => dataManager; set => dataManager = value; }
        #endregion

        /// <summary>
        /// Requests the description icon, the logo as texture and sprite, and the three swatches,
        /// then registers Refresh to run when the dependency load completes.
        /// </summary>
        public void GatherDependencies(DataManager dataManager, DataManager.DependencyLoadRequest dependencyLoad, uint activeRequestWeight)
        {
            // With no DataManager nothing is requested and no callback is registered.
            if (dataManager != null)
                this.DataManager = dataManager;
            else
                return;

            dependencyLoad.RequestResource(BattleTechResourceType.Sprite, Description.Icon);
            dependencyLoad.RequestResource(BattleTechResourceType.Texture2D, textureLogoID);
            dependencyLoad.RequestResource(BattleTechResourceType.Sprite, textureLogoID);

            string[] colorIDs = new string[] { primaryMechColorID, secondaryMechColorID, tertiaryMechColorID };
            foreach (var colId in colorIDs)
            {
                dependencyLoad.RequestResource(BattleTechResourceType.ColorSwatch, colId);
            }
            dependencyLoad.RegisterLoadCompleteCallback(Refresh);
        }

        /// <summary>
        /// Returns true only once every non-empty id is present in the data manager: the icon as a
        /// Sprite, the logo as a Texture2D, and each swatch. An empty id counts as satisfied.
        /// </summary>
        public bool DependenciesLoaded(uint loadWeight)
        {
            if (dataManager == null)
            {
                return false;
            }
            // Refreshes before checking, so resolved properties pick up assets that arrived since
            // the last call even while this still returns false.
            Refresh();

            if(Description == null)
            {
                return false;
            }
            if (!string.IsNullOrEmpty(Description.Icon) && !dataManager.Exists(BattleTechResourceType.Sprite, Description.Icon))
            {
                return false;
            }

            // Only the Texture2D form of the logo is checked; the Sprite form requested in
            // GatherDependencies does not affect the result.
            if (!string.IsNullOrEmpty(textureLogoID) && !dataManager.Exists(BattleTechResourceType.Texture2D, textureLogoID))
            {
                return false;
            }

            if (!string.IsNullOrEmpty(primaryMechColorID) && !dataManager.Exists(BattleTechResourceType.ColorSwatch, primaryMechColorID))
            {
                return false;
            }
            if (!string.IsNullOrEmpty(secondaryMechColorID) && !dataManager.Exists(BattleTechResourceType.ColorSwatch, secondaryMechColorID))
            {
                return false;
            }
            if (!string.IsNullOrEmpty(tertiaryMechColorID) && !dataManager.Exists(BattleTechResourceType.ColorSwatch, tertiaryMechColorID))
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// Loads the heraldry def by id and then, in its callback, the sprite under its logo id.
        /// Only when that sprite arrives is it assigned to target and the Image enabled.
        /// </summary>
        public static void SetHeraldryImage(DataManager dataManager, string id, Image target)
        {
            LoadRequest loadRequest = dataManager.CreateLoadRequest();
            loadRequest.AddLoadRequest<HeraldryDef>(BattleTechResourceType.HeraldryDef, id, (string loadedId, HeraldryDef def) =>
            {
                // When no Sprite entry exists for the logo id, no second load is made and target
                // is left as it was.
                if (dataManager.ResourceEntryExists(BattleTechResourceType.Sprite, def.textureLogoID))
                {
                    LoadRequest loadIcon = dataManager.CreateLoadRequest();
                    loadIcon.AddLoadRequest<Sprite>(BattleTechResourceType.Sprite, def.textureLogoID, (string spriteID, Sprite sprite) =>
                    {
                        target.sprite = sprite;
                        target.enabled = true;
                    });
                    loadIcon.ProcessRequests(10u);
                }
            });
            loadRequest.ProcessRequests(10u);
        }
    }
}
