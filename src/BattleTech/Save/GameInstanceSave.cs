/*
 * Captures a running game instance (campaign/career simulation, combat, or both) for the save
 * system and restores it afterwards. The constructor records the sim save, the combat state,
 * version info, owned content packs and save-affecting mods. Before serialization the sim and
 * combat data are dehydrated into one shared reference container, which is written to a byte array
 * unless this is a campaign-result save. After deserialization the metadata pass rebuilds the save
 * time and checks combat against metadata, and the save-game pass loads the references, restores
 * global ID counters and rebuilds sim references. RequestResourcesCustom and HydrateCombat then
 * work from those loaded references.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BattleTech.Data;
using BattleTech.Portraits;
using BattleTech.Save.SaveGameStructure;
using BattleTech.Save.Test;
using BattleTech.Serialization;
using BattleTech.Save;
using Newtonsoft.Json;
using BattleTech.ModSupport;
using DG.Tweening;
using ZENVORIA.Util;

namespace BattleTech.Save
{
	[SerializableContract("GameInstanceSave")]
	public class GameInstanceSave : ISaveData
	{
		public const int CURRENT_DATA_VERSION = 1;

		/// <summary>
		/// Every save that has combat but no sim data gets this same instance GUID.
		/// </summary>
		private const string GENERIC_SKIRMISH_SAVE_GUID = "GENERIC_SKIRMISH_SAVE_GUID!";

		[SerializableMember(SerializationTarget.SaveGameAndMetaData)]
		private string instanceGUID;

		/// <summary>
		/// Written only to metadata; PreSerialization also derives hasSerializationTargetSaveGame
		/// from it.
		/// </summary>
		[SerializableMember(SerializationTarget.MetaData)]
		private bool campaignResult;

		[SerializableMember(SerializationTarget.SaveGameAndMetaData)]
		private long timestamp;

		[SerializableMember(SerializationTarget.SaveGameAndMetaData)]
		private SimGameSave simGameSave;

		[SerializableMember(SerializationTarget.SaveGameAndMetaData)]
		private CombatGameState combatGameState;

		/// <summary>
		/// Filled by PreSerialization with the saved reference container and read back by
		/// PostDeserialization.
		/// </summary>
		[SerializableMember(SerializationTarget.SaveGame)]
		private byte[] referencesDataStream;

		[SerializableMember(SerializationTarget.SaveGameAndMetaData)]
		private SaveReason saveReason;

		/// <summary>
		/// Written only to the save-game target, so a metadata-only load leaves it false and
		/// PostDeserialization skips loading references. It is also false for campaign-result
		/// saves, which then write no reference data.
		/// </summary>
		[SerializableMember(SerializationTarget.SaveGame)]
		private bool hasSerializationTargetSaveGame;

		[SerializableMember(SerializationTarget.SaveGameAndMetaData)]
		private string saveNameOverride;

		[SerializableMember(SerializationTarget.SaveGameAndMetaData)]
		private List<string> ownedContentPacks;

		/// <summary>
		/// Captured on save and pushed back to the global counter on load, so IDs issued after
		/// loading continue from the saving session's value.
		/// </summary>
		[SerializableMember(SerializationTarget.SaveGame)]
		private uint lastKnownReferenceID { get; set; }

		[SerializableMember(SerializationTarget.SaveGame)]
		private uint lastKnownCustomPortraitID { get; set; }

		[SerializableMember(SerializationTarget.SaveGameAndMetaData)]
		private int version = 1;

		/// <summary>
		/// These guards make each serialization hook do its work once per instance even when it is
		/// invoked more than once.
		/// </summary>
		private bool didMetaDataPostDeserialization;
		private bool handledPreSerialize;
		private bool handledPostSerialize;
		/// <summary>
		/// Null means the restart check has not reached a decision yet; CheckIfCombatNeedsRestart
		/// does nothing once it holds a value.
		/// </summary>
		private bool? flaggedForRestart;



		public string FileID { get; set; }

		public string SaveNameOverride {
			get { return saveNameOverride; }
			set { saveNameOverride = value; }
		}

		[SerializableMember(SerializationTarget.SaveGameAndMetaData)]
		public string ProductVersion { get; private set; }

		[SerializableMember(SerializationTarget.SaveGameAndMetaData)]
		public string BuildNumber { get; private set; }
		[SerializableMember(SerializationTarget.SaveGameAndMetaData)]
		public List<string> RequiredModIDs { get; private set; }

		public List<string> RequiredContentPacks {
			get { return ownedContentPacks; }
		}

		public int Version {
			get { return version; }
		}

		public string InstanceGUID {
			get { return instanceGUID; }
		}

		public bool HasSimData {
			get { return (simGameSave != null); }
		}

		public bool HasCombatData {
			get { return (combatGameState != null); }
		}

		public bool IsCampaign {
			get {
				// A sim mode of NONE is counted as a campaign too.
				return HasSimData && ((simGameSave.SimGameMode == SimGameState.SimGameType.CAMPAIGN) || (simGameSave.SimGameMode == SimGameState.SimGameType.NONE) || (simGameSave.SimGameMode == SimGameState.SimGameType.KAMEA_CAMPAIGN));
			}
		}

		public bool IsCareer {
            get {
                return HasSimData && (simGameSave.SimGameMode == SimGameState.SimGameType.CAREER);
            }
        }

		public bool CampaignResult {
			get { return campaignResult; }
		}

		public bool IsIronmanCampaign {
			get { return HasSimData && SimGameSave.IsIronmanCampaign; }
		}

		public bool IsSkirmish {
			get { return HasCombatData && !HasSimData; }
		}

		public SaveReason SaveReason {
			get { return saveReason; }
		}

		public DateTime SaveTime {
			get;
			private set;
		}

		public SimGameSave SimGameSave {
			get { return simGameSave; }
		}

		public CombatGameState CombatGameState {
			get { return combatGameState; }
		}

		public SerializableReferenceContainer GlobalReferences {
			get { return references; }
		}

		public bool FlaggedForCombatRestart {
			get {
				// A null flag, meaning not yet checked, reads as false.
				if (flaggedForRestart != null && flaggedForRestart.Value == true) {
					return true;
				}

				return false;
			}
		}

		public bool InCloud {
			get { return false; }
		}

		public bool VersioningError {
			get { return false; }
		}

		public string CurrentShip {
			get { return HasSimData ? SimGameSave.CurDropship.ToString() : ""; }
		}

		public string BattleName {
			// A combat mission name takes priority over the sim's active contract name.
			get { return (HasCombatData) ? combatGameState.GetMissionName() : (HasSimData) ? SimGameSave.ActiveContractName : string.Empty; }
		}

		public bool IsStoryMission {
			get { return HasCombatData && combatGameState.IsStory; }
		}

		/// <summary>
		/// One container is shared by sim and combat dehydration; PostSerialization replaces it
		/// with a fresh one.
		/// </summary>
		private SerializableReferenceContainer references = new SerializableReferenceContainer("the one and only");

		public GameInstanceSave(GameInstance gameInstance, SaveReason saveReason)
		{
			// The sim save is built only when a simulation exists; combat is stored as-is and may
			// be null.
			if (gameInstance.Simulation != null)
			{
				this.simGameSave = new SimGameSave(gameInstance.Simulation);
			}

			this.combatGameState = gameInstance.Combat;
			this.saveReason = saveReason;
			campaignResult = saveReason == SaveReason.CAMPAIGN_RESULT;

			SaveTime = DateTime.UtcNow;

			// Stored as UTC ticks; PostDeserialization rebuilds SaveTime from this value.
			timestamp = SaveTime.Ticks;

			// The GUID comes from the sim save when there is one, otherwise the skirmish constant;
			// with neither sim nor combat the constructor throws.
			if (HasSimData)
			{
				instanceGUID = simGameSave.InstanceGUID;
			}
			else if (HasCombatData)
			{
				instanceGUID = GENERIC_SKIRMISH_SAVE_GUID;
			}
			else
			{
				throw new InvalidOperationException("unexpected save data.");
			}

			ContentPackIndex packIndex = gameInstance.DataManager.ContentPackIndex;
			this.ownedContentPacks = packIndex.GetOwnedContentPacks();

			this.BuildNumber = VersionInfo.BuildNumber;
			this.ProductVersion = VersionInfo.ProductVersion;

			// With mods disabled an empty list is stored, so such saves require no mods.
			if (ModLoader.AreModsEnabled) {
				RequiredModIDs = new List<string>(ModLoader.SaveAffectingModDefs);
			} else { 
				RequiredModIDs = new List<string>();
			}
		}

		private GameInstanceSave()
		{

		}

		public void HydrateCombat()
		{
			if (combatGameState == null)
			{
				return;
			}

			// The save's own ProductVersion is passed so hydration can account for the version
			// that wrote it.
			combatGameState.Hydrate(references, ProductVersion);
		}

		public bool WasCreatedOnNewerVersion() {
			string versionOfSave = this.ProductVersion;
			string curVersion = VersionInfo.ProductVersion;

			return !String.IsNullOrEmpty(versionOfSave) && VersionNumberComparer.IsGreaterThan(versionOfSave, curVersion);
		}

		public bool WasCreatedOnOlderVersion() {
			string versionOfSave = this.ProductVersion;
			string curVersion = VersionInfo.ProductVersion;

			// A save with no recorded version always counts as older.
			return String.IsNullOrEmpty(versionOfSave) || VersionNumberComparer.IsGreaterThan(curVersion, versionOfSave);
		}

		private const string DEBUG_ID_TO_IGNORE = "BTModSample";

		public bool AreNecessaryModsInstalled() {
			List<string> requiredMods = this.RequiredModIDs;
			if (requiredMods == null || requiredMods.Count <= 0) return true;

			// The debug mod ID is removed from the stored list itself. Example: a list holding
			// only that ID becomes empty, the next check is skipped, the loop has nothing to test,
			// and the method returns true even with mods disabled.
			if (RequiredModIDs.Contains(DEBUG_ID_TO_IGNORE)) {
				RequiredModIDs.Remove(DEBUG_ID_TO_IGNORE);
			}

			if (requiredMods.Count > 0 && !ModLoader.AreModsEnabled) return false;

			List<string> installedSaveAffectingMods = ModLoader.SaveAffectingModDefs;
			foreach (string requiredMod in requiredMods) {

				if (requiredMod == DEBUG_ID_TO_IGNORE) continue;

				if (!installedSaveAffectingMods.Contains(requiredMod))
					return false;
			}
			return true;
		}

		public List<string> GetMissingModIDs() {
			List<string> missingMods = new List<string>();
			List<string> installedSaveAffectingMods = ModLoader.SaveAffectingModDefs;
			List<string> requiredMods = this.RequiredModIDs;
			if (requiredMods == null || requiredMods.Count <= 0) return missingMods;

			// With mods disabled every required mod counts as missing, and the save's own list
			// object is returned.
			if (requiredMods.Count > 0 && !ModLoader.AreModsEnabled) return requiredMods;

			foreach (string requiredMod in requiredMods) {
				if(!installedSaveAffectingMods.Contains(requiredMod))
					missingMods.Add(requiredMod);
			}
			return missingMods;
		}

		/// <summary>
		/// Alternates between PostSerialization calls: the first call only sets it, and the second
		/// clones combat and clears it.
		/// </summary>
		private bool serializePassOne;

		private void CheckIfCombatNeedsRestart(bool checkOnlyMetaData)
		{
			// Runs at most until a decision is stored; skirmish-free saves never set the flag.
			if (HasCombatData == false || flaggedForRestart != null)
				return;

			CombatSaveVersion csv = combatGameState.GetCombatSaveVersion();

			// With a version record, the restart flag comes from comparing it to the metadata
			// database, OR-ed with the forced out-of-date setting.
			if (csv != null) {
				flaggedForRestart = csv.CheckOutOfDate(MetadataDatabase.Instance);
				flaggedForRestart = FlaggedForCombatRestart || SaveGameStructure.SaveGameStructure.ForceMetaDataCombatVersionOutOfDate;
			} else {
				// During the metadata-only pass there is no contract to check, so the flag stays
				// null and the later full pass can decide.
				if (checkOnlyMetaData)
					return;

				// Needs the reference container to be loaded, which PostDeserialization does
				// before its second call.
				Contract activeContract = references.GetItem<Contract>("CombatActiveContract");

				csv = new CombatSaveVersion();
				flaggedForRestart = csv.CompatibiltyCheckOutOfDate(MetadataDatabase.Instance, activeContract);
				flaggedForRestart = FlaggedForCombatRestart || SaveGameStructure.SaveGameStructure.ForceCompatibilityCombatVersionOutOfDate;
			}
		}

		public void RequestResourcesCustom(DataManager dataManager)
		{
			// Flashpoint dependencies are loaded first; the rest is gathered into one load request
			// across four passes over the references.
			HandleFlashpointData(dataManager);
			LoadRequest loadRequest = dataManager.CreateLoadRequest();

			GlobalReferences.OperateOnAllSourceObjects<Contract>(x => x.RequestOverrideOnLoad(loadRequest));
			GlobalReferences.OperateOnAllSourceObjects<MechComponentRef>(x => loadRequest.AddBlindLoadRequest(x.GetResourceType(), x.ComponentDefID, false));
			GlobalReferences.OperateOnAllSourceObjects<Pilot>(x => x.SaveGameRequestResource(loadRequest));
			GlobalReferences.OperateOnAllSourceObjects<PilotDef>(x => x.SaveGameRequestResource(loadRequest));
			loadRequest.ProcessRequests(10);
			// Resets the container's operate-on-all state after these passes.
			GlobalReferences.ResetOperateOnAllForAll();
		}

		private void HandleFlashpointData(DataManager dataManager)
		{
			if (SimGameSave == null)
			{
				return;
			}

			List<Flashpoint> flashpointList = SimGameSave.AvailableFlashpointList;
			if (flashpointList == null || flashpointList.Count == 0)
			{
				return;
			}

			for (int i = 0; i < flashpointList.Count; i++)
			{
				flashpointList[i].LoadDependencies(dataManager);
			}
		}

		[PreSerialization]
		private void PreSerialization()
		{
			if (handledPreSerialize)
			{
				return;
			}

			handledPreSerialize = true;

			// Campaign-result saves still dehydrate and record counters below but skip writing
			// reference data.
			hasSerializationTargetSaveGame = (campaignResult == false);

			if (simGameSave != null)
			{
				// Sim then combat dehydrate into the shared container; the source objects
				// collected there are then dehydrated in turn.
				simGameSave.Dehydrate(references);
			}

			if (combatGameState != null)
			{
				combatGameState.Dehydrate(references);
			}

			Dehydrate_OperateOnSourceObjects();

			// Recorded before the early return, so they are set for every save.
			lastKnownCustomPortraitID = PortraitManager.NextIDForCustomPortraits;
			lastKnownReferenceID = SerializableReferenceContainer.GetCurrentRefID();

			if (hasSerializationTargetSaveGame == false)
			{
				return;
			}

			if (references.ShouldSave())
			{
				// BeginSave runs before Size so the buffer is allocated at the exact size the
				// container reports.
				references.BeginSave();
				int referenceDataSize = references.Size();
				referencesDataStream = new byte[referenceDataSize];
				using (SerializationStream stream = new SerializationStream(referencesDataStream))
				{
					references.Save(stream);
				}
			}
		}

		private void Dehydrate_OperateOnSourceObjects()
		{
			// Each TurnActor source object is dehydrated as a Team.
			references.OperateOnAllSourceObjects<TurnActor>(delegate(TurnActor turnActor)
			{
				((Team)turnActor).Dehydrate(references);
			});
			references.OperateOnAllSourceObjects<AbstractActor>(delegate(AbstractActor abstractActor)
			{
				abstractActor.Dehydrate(references);
			});
			// The remaining passes skip null entries before dehydrating.
			references.OperateOnAllSourceObjects<MechComponent>(delegate(MechComponent x)
			{
				if (x != null)
				{
					x.Dehydrate(references);
				}
			});
			references.OperateOnAllSourceObjects<Weapon>(delegate(Weapon x)
			{
				if (x != null)
				{
					x.Dehydrate(references);
				}
			});
			references.OperateOnAllSourceObjects<MechDef>(delegate(MechDef x)
			{
				if (x != null)
				{
					x.Dehydrate(references);
				}
			});
			references.OperateOnAllSourceObjects<VehicleDef>(delegate(VehicleDef x)
			{
				if (x != null)
				{
					x.Dehydrate(references);
				}
			});
			references.OperateOnAllSourceObjects<TurretDef>(delegate(TurretDef x)
			{
				if (x != null)
				{
					x.Dehydrate(references);
				}
			});
			references.OperateOnAllSourceObjects<Building>(delegate(Building x)
			{
				if (x != null)
				{
					x.Dehydrate(references);
				}
			});
		}

		[PostSerialization]
		private void PostSerialization()
		{
			// Trace: call 1 sets the flag and returns; call 2, with combat present, swaps in a
			// serialization clone of combat and a fresh empty container and clears the flag; call
			// 3 behaves like call 1. Without combat, the flag stays set and later calls do
			// nothing.
			if (serializePassOne == false) {
				serializePassOne = true;
				return;
			}

			if (serializePassOne == true && combatGameState != null) {
				combatGameState = combatGameState.CloneForSerialization();
				references = new SerializableReferenceContainer("the one and only");
				serializePassOne = false;
			}
		}

		[PostDeserialization]
		private void PostDeserialization()
		{
			// The metadata part runs once: it restores SaveTime from ticks and runs the restart
			// check using metadata only.
			if (didMetaDataPostDeserialization == false)
			{
				didMetaDataPostDeserialization = true;
				SaveTime = new DateTime(timestamp);
				CheckIfCombatNeedsRestart(true);
			}

			// Skipped on repeat calls and whenever no save-game data was deserialized or written.
			if (handledPostSerialize == true || !hasSerializationTargetSaveGame) {
				return;
			}

			handledPostSerialize = true;
			// An empty or absent stream leaves the container as it is.
			if (referencesDataStream != null && referencesDataStream.Length > 0)
			{
				using (SerializationStream stream = new SerializationStream(referencesDataStream))
				{
					references.Load(stream);
				}
				references.LoadComplete();
			}

			// Restores the global reference and custom-portrait ID counters to the values captured
			// at save time.
			SerializableReferenceContainer.SetCurrentRefID(lastKnownReferenceID);
			PortraitManager.SetNextIDForCustomPortraitsFromSave(lastKnownCustomPortraitID);

			if (simGameSave != null)
			{
				// The sim side rebuilds its reference-based classes from the freshly loaded
				// container.
				simGameSave.BuildReferenceClasses(references);
			}

			// A second restart check, now with references loaded, so a save without a combat
			// version record can run the compatibility check against the active contract.
			CheckIfCombatNeedsRestart(false);
		}
	}
}
