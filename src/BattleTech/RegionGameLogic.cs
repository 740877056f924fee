/*
 * Models a map region whose outline comes from its direct child RegionPointGameLogic objects, and
 * decides whether and how the region is drawn during combat. Preview state, active status, the
 * alwaysShowRegionWhenActive flag and the attached objectives decide which RegionDef id goes into
 * drawRegionDefIdDisplay. UpdateRegionDefDisplayIfNecessary resolves that id to a RegionDef and
 * publishes RegionUpdated when the id or the resolved def changes. The region also re-registers
 * with RegionRenderer, toggles the DangerousLocation terrain mask on cells it has been given, and
 * drives a HUD flag from the camera position. Legacy enum-based display settings are turned into
 * RegionDef ids once, in AfterLoad, before the display is resolved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BattleTech.Data;
using BattleTech.Framework;
using BattleTech.Rendering;
using BattleTech.Serialization;
using BattleTech.UI;
using ZENVORIA;
using ZENVORIA.Util;
using UnityEngine;

namespace BattleTech
{
    [ExecuteInEditMode]
    [SerializableContract("RegionGameLogic")]
    public class RegionGameLogic : EncounterPhysicalObjectGameLogic
    {
        public static readonly string BasePrefabPath = "Assets/Level Design/Prefabs/Utility/Region.prefab";

        /// <summary>
        /// Holds building guids with no duplicates; AddBuildingGuidToRegion appends to it and
        /// InitRegionForRayCasting replaces it with an empty list.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        [ArraySerializationOptions(ArraySerializationOptions.None)]
        public List<string> buildingGuidsInRegion = new List<string>();

        /// <summary>
        /// Objectives that control visibility: in OnObjectiveUpdated the region is shown if any of
        /// them reports ShouldDisplayMapElements. Validate checks each entry under the path
        /// "Objective.&lt;index&gt;".
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        [ArraySerializationOptions(ArraySerializationOptions.None)]
        public List<ObjectiveRef> objectiveRefList = new List<ObjectiveRef>();

        public bool autoRevertPrefabValues = true;

        // serialized members
        [SerializableMember(SerializationTarget.All)]
        [ArraySerializationOptions(
            ArraySerializationOptions.DoNotInstantiate
            | ArraySerializationOptions.MatchElements)]
        public RegionPointGameLogic[] regionPointList
        {
            get
            {
                // No array is kept in a field: every read fetches the direct children again.
                // Callers that need the points several times copy them to a local first.
                return GetDirectChildArray<RegionPointGameLogic>(
                    this,
                    false);
            }
        }
        /// <summary>
        /// Read by UpgradeRegionIfNecessary to decide which upgrade steps still have to run on
        /// loaded data.
        /// </summary>
        [HideInInspector]
        [SerializableMember(SerializationTarget.All)]
        public RegionVersion regionVersion;

        [SerializableMember(SerializationTarget.All)] public float radius;

        /// <summary>
        /// Legacy setting, read only by UpgradeRegionToVersionTwo, which converts it into
        /// regionDefId.
        /// </summary>
        [HideInInspector]
        [SerializableMember(SerializationTarget.All)]
        [Tooltip(
            "Player visible regions are required to be regular hexagons. You can change " + 
            "their position and radius, but that's it.")]
        [SerializeField]
        private RegionDisplayType regionDisplayType;

        [HideInInspector]
        public int regionDefIndex;
        
        /// <summary>
        /// The def id shown whenever the region is visible. OnObjectiveUpdated copies it into
        /// drawRegionDefIdDisplay or replaces it with RegionDef_Hidden.
        /// </summary>
        [ReadOnly]
        [SerializableMember(SerializationTarget.All)]
        public string regionDefId;
        
        /// <summary>
        /// Legacy counterpart of drawRegionDefIdDisplay, converted once during the version two
        /// upgrade.
        /// </summary>
        [HideInInspector]
        [SerializableMember(SerializationTarget.All)]
        [SerializeField]
        private RegionDisplayType drawRegionDisplayType;
        
        /// <summary>
        /// The id currently chosen for drawing. After the upgrade it changes only through
        /// SetDrawRegionDefIdDisplay, so every change also runs UpdateRegionDefDisplayIfNecessary.
        /// </summary>
        [HideInInspector]
        [SerializableMember(SerializationTarget.All)]
        [SerializeField]
        private string drawRegionDefIdDisplay;

        /// <summary>
        /// The RegionDef resolved from drawRegionDefIdDisplay. It is null while the display is
        /// hidden or the status is inactive, unless a preview is showing, and also before any
        /// Combat exists.
        /// </summary>
        public RegionDef drawRegionDefDisplay;
        
        [SerializableMember(SerializationTarget.All)]
        [Tooltip(
            "When checked, this region will show so long as the region is active. Useful for " + 
            "manually controlling regions via custom map logic.")]
        public bool alwaysShowRegionWhenActive;

        /// <summary>
        /// Saved so that EncounterResume can re-apply the DangerousLocation mask after a save is
        /// loaded.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        bool appliedTerrainMask;

        /// <summary>
        /// A preview only counts while the object's status is inactive. Once it becomes active,
        /// labels switch from FutureLabel to ActiveLabel even if the preview flag is still set.
        /// </summary>
        public bool IsShowingPreviewOfRegion
        {
            get
            {
                return showPreviewOfRegion && !IsStatusActive;
            }
        }

        /// <summary>
        /// An empty result also makes ActivateRegionFlagIfNecessary hide the HUD flag, so a def
        /// with UseRegionLabels off never shows a flag.
        /// </summary>
        public string GetRegionLabel()
        {
            string regionLabel;
            
            if ( IsRegionDisplayHidden || drawRegionDefDisplay == null || !drawRegionDefDisplay.UseRegionLabels )
            {
                regionLabel = string.Empty;
            }
            else if ( IsShowingPreviewOfRegion )
            {
                regionLabel = drawRegionDefDisplay.FutureLabel;
            }
            else
            {
                regionLabel = drawRegionDefDisplay.ActiveLabel;
            }

            return regionLabel;
        }

        /// <summary>
        /// Falls back to the friendly UI colour when no def is resolved, for example while the
        /// region is hidden.
        /// </summary>
        public Color GetRegionColor()
        {
            if ( drawRegionDefDisplay != null )
            {
                return drawRegionDefDisplay.GetActiveColor( false );
            }

            return LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FriendlyUI.color;
        }

        /// <summary>
        /// Set by OnEnterActive and OnExitActive. EncounterResume uses it to decide whether to
        /// re-register with the renderer. It is separate from IsStatusActive, which the display
        /// logic reads.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        bool active;

        [SerializableMember(SerializationTarget.SaveGame)]
        [HideInInspector]
        bool showPreviewOfRegion;

        /// <summary>
        /// "Config" looks at the configured regionDefId, while the "Display" properties below look
        /// at the id chosen for drawing right now.
        /// </summary>
        public bool IsRegionConfigHidden
        {
            get
            {
                return this.regionDefId == RegionDef.RegionDef_Hidden;
            }
        }

        public bool IsRegionConfigVisible
        {
            get
            {
                return !this.IsRegionConfigHidden;
            }
        }

        public bool IsRegionDisplayHidden
        {
            get
            {
                return this.drawRegionDefIdDisplay == RegionDef.RegionDef_Hidden;
            }
        }

        public bool IsRegionDisplayVisible
        {
            get
            {
                return !this.IsRegionDisplayHidden;
            }
        }

        /// <summary>
        /// Removing and then adding re-registers the region with the renderer so it picks up the
        /// new state. The forced update publishes RegionUpdated even if nothing changed.
        /// OnObjectiveUpdated then chooses the new draw id, and its non-forced update publishes
        /// again only if that id or def differs.
        /// </summary>
        public void ShowPreviewOfRegion( bool showPreviewOfRegion )
        {
            this.showPreviewOfRegion = showPreviewOfRegion;

            RegionRenderer.Instance.Remove( this );
            RegionRenderer.Instance.Add( this );

            this.UpdateRegionDefDisplayIfNecessary( true );

            this.OnObjectiveUpdated( null );
        }
        /// <summary>
        /// The component also runs in the editor, so outside play mode nothing is removed. The
        /// hasInstance check means removal happens only when a renderer already exists.
        /// </summary>
        void OnDisable()
        {
            if( !Application.isPlaying )
            {
                return;
            }

            if( RegionRenderer.hasInstance )
            {
                RegionRenderer.Instance.Remove(this);
            }
        }

        /// <summary>
        /// Re-adds the terrain mask from the saved flag. A region that was active or previewing is
        /// registered with the renderer again, but only if its own GameObject is active.
        /// </summary>
        public override void EncounterResume( LoadRequest loadRequest )
        {
            base.EncounterResume(loadRequest);

            if (this.appliedTerrainMask)
            {
                MarkAssociatedCellsAsDangerous( true );
            }

            if ( this.active || this.showPreviewOfRegion )
            {
                if( this.gameObject.activeSelf )
                {
                    RegionRenderer.Instance.Remove( this );
                    RegionRenderer.Instance.Add( this );
                }
            }
        }

        /// <summary>
        /// Runtime-only list of cells, with no duplicate check. It feeds the height average and the
        /// terrain-mask toggling.
        /// </summary>
        private List<MapEncounterLayerDataCell> mapEncounterLayerDataCellList = new List<MapEncounterLayerDataCell>();

        public void AddMapEncounterLayerDataCell( MapEncounterLayerDataCell mapEncounterLayerDataCell )
        {
            this.mapEncounterLayerDataCellList.Add(mapEncounterLayerDataCell);
        }

        /// <summary>
        /// Returns 0 when no cells are registered. Example: cached heights 10, 20 and 30 sum to 60,
        /// and 60 / 3 = 20.
        /// </summary>
        public float GetAverageTerrainHeightForOccupiedCells()
        {
            float height = 0;

            for( var index = 0; index < this.mapEncounterLayerDataCellList.Count; index++ )
            {
                height += this.mapEncounterLayerDataCellList[ index ].relatedTerrainCell.cachedHeight;
            }

            if( this.mapEncounterLayerDataCellList.Count > 0 )
            {
                height = height / this.mapEncounterLayerDataCellList.Count;
            }
            
            return height;
        }

        /// <summary>
        /// Records the flag before touching the cells so a save taken afterwards restores the same
        /// mask. Only cells already added through AddMapEncounterLayerDataCell are affected.
        /// </summary>
        public void MarkAssociatedCellsAsDangerous( bool markRegionAsDangerous)
        {
            appliedTerrainMask = markRegionAsDangerous;
            
            for (var index = 0; index < this.mapEncounterLayerDataCellList.Count; index++)
            {
                if( markRegionAsDangerous )
                {
                    this.mapEncounterLayerDataCellList[index].relatedTerrainCell.AddTerrainMask(TerrainMaskFlags.DangerousLocation);
                }
                else
                {
                    this.mapEncounterLayerDataCellList[index].relatedTerrainCell.RemoveTerrainMask(TerrainMaskFlags.DangerousLocation);
                }
            }
        }

        /// <summary>
        /// Entering the active state cancels any preview, re-registers with the renderer and
        /// recomputes the draw id from the objectives.
        /// </summary>
        public override void OnEnterActive()
        {
            base.OnEnterActive();

            this.active = true;
            this.showPreviewOfRegion = false;
            
            RegionRenderer.Instance.Remove( this );
            RegionRenderer.Instance.Add( this );
            
            OnObjectiveUpdated(null);
        }

        /// <summary>
        /// Hides the region directly without consulting objectives. The region is not removed from
        /// RegionRenderer here.
        /// </summary>
        public override void OnExitActive()
        {
            base.OnExitActive();

            this.active = false;

            this.showPreviewOfRegion = false;
            
            this.SetDrawRegionDefIdDisplay( RegionDef.RegionDef_Hidden );
        }

        /// <summary>
        /// Replaces the list with a new one instead of clearing it, so any other holder of the old
        /// list keeps the old entries.
        /// </summary>
        public void InitRegionForRayCasting()
        {
            buildingGuidsInRegion = new List<string>();
        }

        /// <summary>
        /// Contains is a linear scan, and it keeps each guid at most once.
        /// </summary>
        public void AddBuildingGuidToRegion(string buildingGuid)
        {
            if (!buildingGuidsInRegion.Contains(buildingGuid))
            {
                buildingGuidsInRegion.Add(buildingGuid);
            }
        }

        public void ConvertToHexagon()
        {
        }

        public void RecalculateRadius()
        {
        }

        public override EncounterPhysicalObjectType GetEncounterPhysicalObjectType()
        {
            return EncounterPhysicalObjectType.Region;
        }

        public override TaggedObjectType Type
        {
            get
            {
                return TaggedObjectType.Region;
            }
        }

        /// <summary>
        /// Runs every frame, in the editor as well. During play the MeshRenderer is kept disabled
        /// so only RegionRenderer draws the region.
        /// </summary>
        public void Update()
        {
            if (Application.isPlaying)
            {
                if (this.GetComponent<MeshRenderer>() != null)
                {
                    this.GetComponent<MeshRenderer>().enabled = false;
                }
            }

            this.UpdateRegionDefDisplayIfNecessary();

            ActivateRegionFlagIfNecessary();
        }

        /// <summary>
        /// Returns early without a Combat or DataManager, so in the editor nothing is resolved or
        /// published. The previous id and def are cached so that RegionUpdated is sent once per
        /// change rather than every frame.
        /// </summary>
        private void UpdateRegionDefDisplayIfNecessary( bool forceUpdate = false )
        {
            if( this.Combat == null || this.Combat.DataManager == null )
            {
                return;
            }

            // Example: an inactive region with a preview showing still resolves its def, because
            // the preview overrides the inactive check.
            if( ( this.IsRegionDisplayHidden || !this.IsStatusActive )
                && !this.showPreviewOfRegion )
            {
                this.drawRegionDefDisplay = null;
            }
            else
            {
                this.drawRegionDefDisplay = this.Combat.DataManager.GetObjectOfType<RegionDef>( this.drawRegionDefIdDisplay, BattleTechResourceType.RegionDef );
            }

            // A message is sent when the id changed, when the resolved def changed (for example on
            // activation with the same id), or when the caller forces it.
            if( ( this.previousRegionDefIdDisplay != this.drawRegionDefIdDisplay )
                || ( this.previousDrawRegionDefDisplay != this.drawRegionDefDisplay ) 
                || forceUpdate )
            {
                this.previousRegionDefIdDisplay = this.drawRegionDefIdDisplay;
                this.previousDrawRegionDefDisplay = this.drawRegionDefDisplay;

                this.Combat.MessageCenter.PublishMessage( new RegionUpdated( this.encounterObjectGuid ) );
            }
        }

        private RegionDef previousDrawRegionDefDisplay;

        private string previousRegionDefIdDisplay;

        /// <summary>
        /// Regions inside a chunk whose starting status is ControlledByContract never refresh their
        /// flag here.
        /// </summary>
        private void ActivateRegionFlagIfNecessary()
        {
            var chunk = GetComponentInParent<EncounterChunkGameLogic>();
            
            if ( chunk != null && chunk.startingStatus == EncounterObjectStatus.ControlledByContract )
            {
                return;
            }
            
            // A flag is shown only for a labelled region. With no label it is forced off.
            if ( regionFlag != null && !string.IsNullOrEmpty( this.GetRegionLabel() ) )
            {
                if ( CameraControl.Instance != null && IsRegionDisplayVisible)
                {
                    Vector3 cameraGroundPoint = CameraControl.Instance.ScreenToGroundPosition;
                    // Example: with radius 50, a camera ground point 30 units from Position gives
                    // true and one 60 units away gives false.
                    bool isWithinRadius = (double)Vector3.Distance( cameraGroundPoint, Position ) <= radius;
                    regionFlag.Refresh( isWithinRadius );
                }
            }
            else if( regionFlag != null )
            {
                regionFlag.Refresh( false );
            }
        }

        private UnityEngine.MeshFilter meshFilter;
        private UnityEngine.MeshCollider meshCollider;

        public bool shouldUpdateMesh;

        /// <summary>
        /// Upgrading here means every later display computation sees the converted RegionDef ids.
        /// </summary>
        public override void AfterLoad()
        {
            base.AfterLoad();

            UpgradeRegionIfNecessary();
        }

        /// <summary>
        /// Not forced, so RegionUpdated is published only if the new id or its resolved def differs
        /// from the cached values.
        /// </summary>
        private void SetDrawRegionDefIdDisplay( string regionDefId )
        {
            this.drawRegionDefIdDisplay = regionDefId;
            this.UpdateRegionDefDisplayIfNecessary();
        }

        public static Vector3 verticalOffset = Vector3.up * 2;

        /// <summary>
        /// These override labels are never read for display. Validate only logs a warning when
        /// either one is non-empty.
        /// </summary>
        [HideInInspector]
        [Tooltip("Instead of using this field, create a custom RegionDef with the data you want.")]
        [ReadOnly]
        [SerializableMember(SerializationTarget.All)]
        public string overrideFutureRegionLabel;

        [HideInInspector]
        [Tooltip("Instead of using this field, create a custom RegionDef with the data you want.")]
        [ReadOnly]
        [SerializableMember(SerializationTarget.All)]
        public string overrideActiveRegionLabel;

        /// <summary>
        /// May be null. Every use checks it before calling into it.
        /// </summary>
        public CombatHUDRegionFlag regionFlag;

        /// <summary>
        /// The two checks run in sequence, so a VersionZero region becomes VersionOne in the first
        /// step and VersionTwo in the second, all in one call.
        /// </summary>
        public void UpgradeRegionIfNecessary()
        {
            if( this.regionVersion == RegionVersion.VersionZero )
            {
                this.UpgradeRegionToVersionOne();
            }

            if( this.regionVersion == RegionVersion.VersionOne )
            {
                this.UpgradeRegionToVersionTwo();
            }

            this.UpdateRegionDefDisplayIfNecessary( true );
        }

        /// <summary>
        /// This step only advances the version number.
        /// </summary>
        private void UpgradeRegionToVersionOne()
        {
            this.regionVersion = RegionVersion.VersionOne;
        }

        /// <summary>
        /// Both legacy enums are converted before the forced update so that the published display
        /// uses the new ids. MakeComponentDirty flags the component as changed.
        /// </summary>
        private void UpgradeRegionToVersionTwo()
        {
            this.regionDefId = GetRegionDefIdFromRegionDisplayType( this.regionDisplayType );
            this.drawRegionDefIdDisplay = GetRegionDefIdFromRegionDisplayType( this.drawRegionDisplayType );

            this.UpdateRegionDefDisplayIfNecessary( true );

            this.regionVersion = RegionVersion.VersionTwo;

            EncounterObjectGameLogic.MakeComponentDirty( this );
        }

        /// <summary>
        /// Any value without a case, including Hidden, maps to RegionDef_Hidden.
        /// </summary>
        private static string GetRegionDefIdFromRegionDisplayType( RegionDisplayType regionDisplayType )
        {
            string regionDefId = RegionDef.RegionDef_Hidden;
            
            switch( regionDisplayType )
            {
                case RegionDisplayType.Hidden:
                    regionDefId = RegionDef.RegionDef_Hidden;
                    break;
                
                case RegionDisplayType.Positive:
                    regionDefId = "regionDef_Positive";
                    break;
                
                case RegionDisplayType.Negative:
                    regionDefId = "regionDef_Negative";
                    break;
                
                case RegionDisplayType.HostileDropZone:
                    regionDefId = "regionDef_HostileDropZone";
                    break;
                
                case RegionDisplayType.EvacZone:
                    regionDefId = "regionDef_EvacZone";
                    break;
                
                case RegionDisplayType.DangerZone:
                    regionDefId = "regionDef_DangerZone";
                    break;
                
                case RegionDisplayType.CaptureZone:
                    regionDefId = "regionDef_CaptureZone";
                    break;
                
                case RegionDisplayType.TargetZone:
                    regionDefId = "regionDef_TargetZone";
                    break;
                
                case RegionDisplayType.EscortZone:
                    regionDefId = "regionDef_EscortZone";
                    break;
                
                case RegionDisplayType.DenialZone:
                    regionDefId = "regionDef_DenialZone";
                    break;

                default:
                    break;
            }

            return regionDefId;
        }

        /// <summary>
        /// Each child region point registers itself as well, so the points can be found through the
        /// same registry.
        /// </summary>
        public override void BuildItemRegistry( CombatGameState combat )
        {
            base.BuildItemRegistry( combat );

            foreach( RegionPointGameLogic regionPointGameLogic in this.regionPointList )
            {
                regionPointGameLogic.BuildItemRegistry( combat );
            }
        }

        /// <summary>
        /// The forced update publishes RegionUpdated once at contract start, even when the display
        /// did not change.
        /// </summary>
        public override void ContractInitialize()
        {
            base.ContractInitialize();

            this.Combat.RegionsList.Add( this );

            this.UpdateRegionDefDisplayIfNecessary( true );
        }

        public bool IsMouseOnMe()
        {
            return false;
        }

        /// <summary>
        /// All five objective and contract messages go to OnObjectiveUpdated. SubscribeToMessages
        /// below adds or removes the same five, depending on shouldAdd.
        /// </summary>
        public override void AlwaysInit( CombatGameState combat )
        {
            base.AlwaysInit( combat );

            this.messageMemory.TrackMethod( MessageCenterMessageType.OnObjectiveActivated, new ReceiveMessageCenterMessage( this.OnObjectiveUpdated ) );
            this.messageMemory.TrackMethod( MessageCenterMessageType.OnInitializeContractComplete, new ReceiveMessageCenterMessage( this.OnObjectiveUpdated ) );

            this.messageMemory.TrackMethod( MessageCenterMessageType.OnObjectiveFailed, new ReceiveMessageCenterMessage( this.OnObjectiveUpdated ) );
            this.messageMemory.TrackMethod( MessageCenterMessageType.OnObjectiveSucceeded, new ReceiveMessageCenterMessage( this.OnObjectiveUpdated ) );
            this.messageMemory.TrackMethod( MessageCenterMessageType.OnObjectiveUpdated, new ReceiveMessageCenterMessage( this.OnObjectiveUpdated ) );
        }

        protected override void SubscribeToMessages( bool shouldAdd )
        {
            base.SubscribeToMessages( shouldAdd );

            this.messageMemory.Subscribe( MessageCenterMessageType.OnObjectiveUpdated, new ReceiveMessageCenterMessage( this.OnObjectiveUpdated ), shouldAdd );
            this.messageMemory.Subscribe( MessageCenterMessageType.OnObjectiveActivated, new ReceiveMessageCenterMessage( this.OnObjectiveUpdated ), shouldAdd );
            this.messageMemory.Subscribe( MessageCenterMessageType.OnObjectiveSucceeded, new ReceiveMessageCenterMessage( this.OnObjectiveUpdated ), shouldAdd );
            this.messageMemory.Subscribe( MessageCenterMessageType.OnObjectiveFailed, new ReceiveMessageCenterMessage( this.OnObjectiveUpdated ), shouldAdd );
            this.messageMemory.Subscribe( MessageCenterMessageType.OnInitializeContractComplete, new ReceiveMessageCenterMessage( this.OnObjectiveUpdated ), shouldAdd );
        }

        /// <summary>
        /// Priority order: a preview shows the configured def, an inactive status hides the region,
        /// alwaysShowRegionWhenActive shows it, and otherwise any objective with
        /// ShouldDisplayMapElements shows it. The message is never read, which is why internal
        /// callers pass null.
        /// </summary>
        public void OnObjectiveUpdated( MessageCenterMessage message )
        {
            if( this.showPreviewOfRegion )
            {
                this.SetDrawRegionDefIdDisplay( this.regionDefId );
            }
            else if( !this.IsStatusActive )
            {
                this.SetDrawRegionDefIdDisplay( RegionDef.RegionDef_Hidden );
            }
            else if( this.alwaysShowRegionWhenActive )
            {
                this.SetDrawRegionDefIdDisplay( this.regionDefId );
            }
            else
            {
                string regionDefId = RegionDef.RegionDef_Hidden;
                
                foreach( ObjectiveRef objectiveRef in this.objectiveRefList )
                {
                    if( objectiveRef.GetEncounterObject( this.Combat.ItemRegistry ).ShouldDisplayMapElements )
                    {
                        regionDefId = this.regionDefId;
                    }
                }
                
                this.SetDrawRegionDefIdDisplay( regionDefId );
            }
        }

        /// <summary>
        /// The list does not check for duplicates, so attaching the same objective twice adds two
        /// refs. The flag itself rejects duplicates through Contains.
        /// </summary>
        public void AttachRegionToObjective( ObjectiveGameLogic objectiveGameLogic )
        {
            this.objectiveRefList.Add( new ObjectiveRef( objectiveGameLogic ) );

            this.AddObjectiveToRegionFlag( objectiveGameLogic );

            this.OnObjectiveUpdated( null );
        }

        /// <summary>
        /// Does nothing when there is no flag or objective display, so calling it before the HUD
        /// exists is harmless.
        /// </summary>
        public void AddObjectiveToRegionFlag( ObjectiveGameLogic objectiveGameLogic )
        {
            if( this.regionFlag != null && this.regionFlag.ObjectiveDisplay != null && !this.regionFlag.ObjectiveDisplay.Contains( objectiveGameLogic ) )
            {
                this.regionFlag.ObjectiveDisplay.AddObjective( objectiveGameLogic );
            }
        }

        /// <summary>
        /// Resolves each stored reference through the combat item registry, so Combat must already
        /// be set.
        /// </summary>
        public void AddAllObjectivesToRegionFlag()
        {
            foreach( ObjectiveRef objectiveRef in this.objectiveRefList )
            {
                ObjectiveGameLogic objectiveGameLogic = objectiveRef.GetEncounterObject(
                    this.Combat.ItemRegistry );

                this.AddObjectiveToRegionFlag( objectiveGameLogic );
            }
        }

        /// <summary>
        /// Child points are added to the same dictionary so that references to them can be
        /// validated.
        /// </summary>
        public override void BuildEncounterObjectDictionary(
            Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary )
        {
            base.BuildEncounterObjectDictionary( encounterObjectDictionary );

            for( int i = 0; i < this.regionPointList.Length; i++ )
            {
                this.regionPointList[ i ].BuildEncounterObjectDictionary( encounterObjectDictionary );
            }
        }

        /// <summary>
        /// Fewer than 3 points cannot enclose an area, so that case adds an error entry. Each
        /// objective reference adds its own entries. The label-override warning is only logged, not
        /// added to the returned list.
        /// </summary>
        public override List<EncounterObjectValidationEntry> Validate(
            Dictionary<string, EncounterObjectGameLogic> encounterObjectDict )
        {
            List<EncounterObjectValidationEntry> encounterObjectValidationEntryList =
                base.Validate( encounterObjectDict );

            if( this.regionPointList.Length < 3 )
            {
                EncounterObjectValidationEntry encounterObjectValidationEntry =
                    new EncounterObjectValidationEntry();

                encounterObjectValidationEntry.encounterObject = this;
                encounterObjectValidationEntry.validationError =
                    string.Format(
                        "Region [{0}] needs at least 3 region points to define a valid region.",
                        this.name );

                encounterObjectValidationEntryList.Add( encounterObjectValidationEntry );
            }

            for( int i = 0; i < this.objectiveRefList.Count; i++ )
            {
                ObjectiveRef objectiveRef = this.objectiveRefList[ i ];

                encounterObjectValidationEntryList.AddRange( objectiveRef.Validate( encounterObjectDict, this, this.DisplayName, "Objective." + i ) );
            }

            if( !string.IsNullOrEmpty( overrideActiveRegionLabel ) 
                || !string.IsNullOrEmpty(overrideFutureRegionLabel) )
            {
                EncounterObjectValidationEntry encounterObjectValidationEntry =
                    EncounterObjectValidationEntry.GenericGameLogicError(this, this.name, 
                        "WARNING - Region Label overrides should no longer be used. Instead, create "
                        + "a custom region def, select that from the drop down, and click the Clear "
                        + "Label Overrides button on this region to stop getting this warning.");

                LogWarning(encounterObjectValidationEntry.validationError);
            }

            return encounterObjectValidationEntryList;
        }

        /// <summary>
        /// With no points, the region's transform position is used. Otherwise the point positions
        /// are averaged. Either way, y is replaced by the active terrain height. Example: corners
        /// (0,0), (10,0), (10,10) and (0,10) in x and z give (5, terrain height, 5).
        /// </summary>
        public static Vector3 GetAverageOfRegionPoints( RegionGameLogic region )
        {
            Vector3 result = Vector3.zero;
            RegionPointGameLogic[] regionPoints = region.regionPointList;

            if (regionPoints.Length == 0)
            {
                Vector3 position = region.transform.position;
                position.y = Terrain.activeTerrain.SampleHeight(position);
                return position;
            }

            for( int i = 0; i < regionPoints.Length; i++ )
            {
                result += regionPoints[ i ].Position;    
            }

            result /= regionPoints.Length;
            result.y = Terrain.activeTerrain.SampleHeight(result);

            return result;
        }

        /// <summary>
        /// Mirrors Save: the base size, one int for the point count, then each point's own size.
        /// </summary>
        public override int Size()
        {
            int result = base.Size() + ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;

            RegionPointGameLogic[] points = regionPointList;
            for( int i = 0; i < points.Length; i++ )
            {
                result += points[ i ].Size();
            }

            return result;
        }

        public override bool ShouldSave()
        {
            return true;
        }

        /// <summary>
        /// Writes the point count followed by each point, in child order.
        /// </summary>
        public override void Save( SerializationStream stream )
        {
            base.Save( stream );

            RegionPointGameLogic[] points = regionPointList;
            stream.PutInt( points.Length );
            for( int i = 0; i < points.Length; i++ )
            {
                points[ i ].Save( stream );
            }
        }

        /// <summary>
        /// No points are created here. The stored count indexes into the existing children, so the
        /// children must match the saved count and order.
        /// </summary>
        public override void Load( SerializationStream stream )
        {
            base.Load( stream );

            int size = stream.GetInt();
            RegionPointGameLogic[] points = regionPointList;

            for( int i = 0; i < size; i++ )
            {
                points[ i ].Load( stream );
            }
        }

        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON( this );
        }

        public override void FromJSON( string json )
        {
            JSONSerializationUtility.FromJSON( this, json );
        }

        /// <summary>
        /// Serializes a freshly constructed instance, so the template holds only default field
        /// values.
        /// </summary>
        public override string GenerateJSONTemplate()
        {
            return JSONSerializationUtility.ToJSON( new RegionGameLogic() );
        }

        /// <summary>
        /// Example: pointIndex 1, radius 10 and flat orientation give 60°, so x = Position.x + 5
        /// and z = Position.z + 8.66. An index of 7 wraps to the same point as 1, and pointyNorth
        /// rotates every corner by 30°. The returned y is always 0 because the initializer sets
        /// only x and z.
        /// </summary>
        public static Vector3 GetHexPoint(
            Vector3 Position,
            float radius,
            int pointIndex,
            bool pointyNorth = false )
        {
            float angle = 60 * ( pointIndex % 6 ) +
                          ( pointyNorth ? 30 : 0 );
            float radians = Mathf.PI / 180 * angle;
            return new Vector3
            {
                x = Position.x + ( radius * Mathf.Cos( radians ) ),
                z = Position.z + ( radius * Mathf.Sin( radians ) ),
            };
        }
    }
}
