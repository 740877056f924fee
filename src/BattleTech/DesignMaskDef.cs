/*
 * Describes one terrain design mask: movement costs per unit type and weight class, visibility,
 * heat and damage multipliers, flags, an optional sticky effect, and audio and VFX settings.
 * Values come in through the long constructor, through JSON via FromJSON, or through the binary
 * stream via Load. Save and Size walk the same field sequence that Load reads back. Icon handling
 * depends on a DataManager: GatherDependencies stores it and queues the SVG icons,
 * DependenciesLoaded checks for them, and DesignMaskIcon returns an asset only once that check
 * passes.
 */
using System;
using System.Linq;
using UnityEngine;
using fastJSON;
using ZENVORIA.Util;
using BattleTech.Data;
using SVGImporter;

namespace BattleTech
{
	public class DesignMaskDef : IJsonTemplated, ISaveable, DataManager.ILoadDependencies
	{
		/// <summary>
		/// Description supplies Id and Icon; both constructors give it a value, and Save and Load
		/// delegate to it before touching any field, so it must be non-null before either is
		/// called.
		/// </summary>
		public BaseDescriptionDef Description { get; private set; }

		[JsonIgnore]
		public const string DesignMaskString_Support = "Support";
		[JsonIgnore]
		public const string DesignMaskString_Ballistic = "Ballistic";
		[JsonIgnore]
		public const string DesignMaskString_Energy = "Energy";
		[JsonIgnore]
		public const string DesignMaskString_Melee = "Melee";
		[JsonIgnore]
		public const string DesignMaskString_Missile = "Missile";

		/// <summary>
		/// Fields left unset keep these initial values: 9999.9 for every move cost, 1 for each
		/// multiplier, and 0 or false for the modifiers, heat, leg damage values and flags.
		/// </summary>
		public bool hideInUI = false;
		public float moveCostMechLight = 9999.9f;
		public float moveCostMechMedium = 9999.9f;
		public float moveCostMechHeavy = 9999.9f;
		public float moveCostMechAssault = 9999.9f;
		public float moveCostTrackedLight = 9999.9f;
		public float moveCostTrackedMedium = 9999.9f;
		public float moveCostTrackedHeavy = 9999.9f;
		public float moveCostTrackedAssault = 9999.9f;
		public float moveCostWheeledLight = 9999.9f;
		public float moveCostWheeledMedium = 9999.9f;
		public float moveCostWheeledHeavy = 9999.9f;
		public float moveCostWheeledAssault = 9999.9f;
		public float moveCostSprintMultiplier = 1f;
		public float stabilityDamageMultiplier = 1f;
		public float visibilityMultiplier = 1f;
		public float visibilityHeight = 0f;
		public float signatureMultiplier = 1f;
		public float sensorRangeMultiplier = 1f;
		public float targetabilityModifier = 0f;
		public float meleeTargetabilityModifier = 0f;
		public bool grantsGuarded = false;
		public bool grantsEvasive = false;
		public float toHitFromModifier = 0;
		public float heatSinkMultiplier = 1f;
		public int heatPerTurn = 0;
		public int legStructureDamageMin = 0;
		public int legStructureDamageMax = 0;
		public bool canBurn = false;
		public bool canExplode = false;
		public float allDamageDealtMultiplier = 1f;
		public float allDamageTakenMultiplier = 1f;
		public float antipersonnelDamageDealtMultiplier = 1f;
		public float antipersonnelDamageTakenMultiplier = 1f;
		public float energyDamageDealtMultiplier = 1f;
		public float energyDamageTakenMultiplier = 1f;
		public float ballisticDamageDealtMultiplier = 1f;
		public float ballisticDamageTakenMultiplier = 1f;
		public float missileDamageDealtMultiplier = 1f;
		public float missileDamageTakenMultiplier = 1f;

		/// <summary>
		/// Save and Load skip stickyEffect, so after a binary round trip it keeps whatever value
		/// the instance already had; its icon, when present, is gathered and checked alongside the
		/// mask's own icon.
		/// </summary>
		public EffectData stickyEffect;

		/// <summary>
		/// The three audio fields and vfxNameModifier are also left out of Save and Load, and the
		/// full constructor does not set them, so they keep their initializers there.
		/// </summary>
		public AudioSwitch_surface_type audioSwitchSurfaceType;
		public AudioSwitch_surface_type customBiomeAudioSurfaceType;
		public AudioSwitch_surface_type audioSwitchRainingSurfaceType = AudioSwitch_surface_type.mud;
		
		public string vfxNameModifier = string.Empty;
		
		private const BattleTechResourceType iconResourceType = BattleTechResourceType.SVGAsset;

		/// <summary>
		/// Kept out of JSON; it is filled by GatherDependencies or the DataManager setter, and
		/// while it is null any non-empty icon counts as not loaded.
		/// </summary>
		[JsonIgnore]
		private DataManager dataManager;

		/// <summary>
		/// Reads straight from Description, so it reflects whatever the constructor, Load or
		/// FromJSON put there.
		/// </summary>
		public string Id { get { return Description.Id; } }

		/// <summary>
		/// Copies each argument into the field of the same name; stickyEffect, the audio fields and
		/// vfxNameModifier keep their initializers, and dataManager stays null until dependencies
		/// are gathered or the setter is used.
		/// </summary>
		public DesignMaskDef(BaseDescriptionDef description, bool hideInUI, float moveCostMechLight, float moveCostMechMedium, float moveCostMechHeavy, float moveCostMechAssault, float moveCostTrackedLight, float moveCostTrackedMedium, float moveCostTrackedHeavy, float moveCostTrackedAssault, float moveCostWheeledLight, float moveCostWheeledMedium, float moveCostWheeledHeavy, float moveCostWheeledAssault, float moveCostSprintMultiplier, float stabilityDamageMultiplier, float visibilityMultiplier, float visibilityHeight, float signatureMultiplier, float sensorRangeMultiplier, float targetabilityModifier, float meleeTargetabilityModifier, bool grantsGuarded, bool grantsEvasive, float toHitFromModifier, float heatSinkMultiplier, int heatPerTurn, int legStructureDamageMin, int legStructureDamageMax, bool canBurn, bool canExplode, float allDamageDealtMultiplier, float allDamageTakenMultiplier, float antipersonnelDamageDealtMultiplier, float antipersonnelDamageTakenMultiplier, float energyDamageDealtMultiplier, float energyDamageTakenMultiplier, float ballisticDamageDealtMultiplier, float ballisticDamageTakenMultiplier, float missileDamageDealtMultiplier, float missileDamageTakenMultiplier)
		{
			this.Description = description;
			this.hideInUI = hideInUI;
			this.moveCostMechLight = moveCostMechLight;
			this.moveCostMechMedium = moveCostMechMedium;
			this.moveCostMechHeavy = moveCostMechHeavy;
			this.moveCostMechAssault = moveCostMechAssault;
			this.moveCostTrackedLight = moveCostTrackedLight;
			this.moveCostTrackedMedium = moveCostTrackedMedium;
			this.moveCostTrackedHeavy = moveCostTrackedHeavy;
			this.moveCostTrackedAssault = moveCostTrackedAssault;
			this.moveCostWheeledLight = moveCostWheeledLight;
			this.moveCostWheeledMedium = moveCostWheeledMedium;
			this.moveCostWheeledHeavy = moveCostWheeledHeavy;
			this.moveCostWheeledAssault = moveCostWheeledAssault;
			this.moveCostSprintMultiplier = moveCostSprintMultiplier;
			this.stabilityDamageMultiplier = stabilityDamageMultiplier;
			this.visibilityMultiplier = visibilityMultiplier;
			this.visibilityHeight = visibilityHeight;
			this.signatureMultiplier = signatureMultiplier;
			this.sensorRangeMultiplier = sensorRangeMultiplier;
			this.targetabilityModifier = targetabilityModifier;
			this.meleeTargetabilityModifier = meleeTargetabilityModifier;
			this.grantsGuarded = grantsGuarded;
			this.grantsEvasive = grantsEvasive;
			this.toHitFromModifier = toHitFromModifier;
			this.heatSinkMultiplier = heatSinkMultiplier;
			this.heatPerTurn = heatPerTurn;
			this.legStructureDamageMin = legStructureDamageMin;
			this.legStructureDamageMax = legStructureDamageMax;
			this.canBurn = canBurn;
			this.canExplode = canExplode;
			this.allDamageDealtMultiplier = allDamageDealtMultiplier;
			this.allDamageTakenMultiplier = allDamageTakenMultiplier;
			this.antipersonnelDamageDealtMultiplier = antipersonnelDamageDealtMultiplier;
			this.antipersonnelDamageTakenMultiplier = antipersonnelDamageTakenMultiplier;
			this.energyDamageDealtMultiplier = energyDamageDealtMultiplier;
			this.energyDamageTakenMultiplier = energyDamageTakenMultiplier;
			this.ballisticDamageDealtMultiplier = ballisticDamageDealtMultiplier;
			this.ballisticDamageTakenMultiplier = ballisticDamageTakenMultiplier;
			this.missileDamageDealtMultiplier = missileDamageDealtMultiplier;
			this.missileDamageTakenMultiplier = missileDamageTakenMultiplier;
		}

		/// <summary>
		/// Gives Description a fresh BaseDescriptionDef so that Load, Id and the icon checks can
		/// dereference it; GenerateJSONTemplate builds its template from this constructor.
		/// </summary>
		public DesignMaskDef()
		{
			Description = new BaseDescriptionDef();
		}

		/// <summary>
		/// Returns null when the mask has no icon or the icon is not yet known to the DataManager.
		/// The loaded check runs first, which also guarantees DataManager is non-null before
		/// SVGCache is read. The weight 10 has no effect on DependenciesLoaded's result.
		/// </summary>
		public SVGAsset DesignMaskIcon
		{
			get
			{
				if (string.IsNullOrEmpty(this.Description.Icon) || !DependenciesLoaded(10u))
				{
					return null;
				}
				return DataManager.SVGCache.GetAsset(this.Description.Icon);
			}
		}

		/// <summary>
		/// Sums the byte space of Description plus one storage size per saved field, in the order
		/// Save writes them; a field added to Save and Load needs a matching term here.
		/// </summary>
		public Int32 Size() {
			return Description.Size() 
            	+ ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL
				+ ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT // moveCostMech light
				+ ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT // moveCostMech medium
				+ ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT // moveCostMech heavy
				+ ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT // moveCostMech assault
				+ ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT // moveCostTracked light
				+ ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT // moveCostTracked medium
				+ ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT // moveCostTracked heavy
				+ ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT // moveCostTracked assault
				+ ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT // moveCostWheeled light
				+ ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT // moveCostWheeled medium
				+ ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT // moveCostWheeled heavy
				+ ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT // moveCostWheeled assault
				+ ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT // moveCostSprintMult
				+ ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT // stabilityDamage
				+ ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT // visibilityMultiplier
				+ ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT // visibilityHeight
				+ ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT // signatureMultiplier
				+ ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT // sensorRangeMultiplier
            	+ ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT // targetabilityModifier
            	+ ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT // meleeTargetabilityModifier
            	+ ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT // grants guarded
            	+ ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT // grants evasive
            	+ ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT // to hit from modifier
            	+ ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT // heatSink multiplier
            	+ ZENVORIA.Util.Serialization.STORAGE_SPACE_INT // heat per turn
            	+ ZENVORIA.Util.Serialization.STORAGE_SPACE_INT // leg damage min
            	+ ZENVORIA.Util.Serialization.STORAGE_SPACE_INT // leg damage max
            	+ ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL // can burn
            	+ ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL // can explode
            	+ ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT // all damage dealt multiplier
            	+ ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT // all damage taken multiplier
            	+ ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT // antipersonnel damage dealt multiplier
            	+ ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT // antipersonnel damage taken multiplier
            	+ ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT // energy damage dealt multiplier
            	+ ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT // energy damage taken multiplier
            	+ ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT // ballistic damage dealt multiplier
            	+ ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT // ballistic damage taken multiplier
            	+ ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT // missile damage dealt multiplier
            	+ ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT; // missile damage taken multiplier
        }

        /// <summary>
        /// Always returns true; no condition causes the mask to be skipped.
        /// </summary>
        public bool ShouldSave()
		{
			return true;
		}
        
        /// <summary>
        /// Writes Description first, then each field in a fixed order. Load reads the same
        /// sequence, so any reordering, insertion or type change must be made identically in Save,
        /// Load and Size. Otherwise every later value is read from the wrong bytes.
        /// </summary>
        public void Save(SerializationStream stream)
		{
			this.Description.Save(stream);
			stream.PutBool(this.hideInUI);
			stream.PutFloat(this.moveCostMechLight);
			stream.PutFloat(this.moveCostMechMedium);
			stream.PutFloat(this.moveCostMechHeavy);
			stream.PutFloat(this.moveCostMechAssault);
			stream.PutFloat(this.moveCostTrackedLight);
			stream.PutFloat(this.moveCostTrackedMedium);
			stream.PutFloat(this.moveCostTrackedHeavy);
			stream.PutFloat(this.moveCostTrackedAssault);
			stream.PutFloat(this.moveCostWheeledLight);
			stream.PutFloat(this.moveCostWheeledMedium);
			stream.PutFloat(this.moveCostWheeledHeavy);
			stream.PutFloat(this.moveCostWheeledAssault);
			stream.PutFloat(this.moveCostSprintMultiplier);
			stream.PutFloat(this.stabilityDamageMultiplier);
			stream.PutFloat(this.visibilityMultiplier);
			stream.PutFloat(this.visibilityHeight);
			stream.PutFloat(this.signatureMultiplier);
			stream.PutFloat(this.sensorRangeMultiplier);
			stream.PutFloat(this.targetabilityModifier);
			stream.PutFloat(this.meleeTargetabilityModifier);
			stream.PutBool(this.grantsGuarded);
			stream.PutBool(this.grantsEvasive);
			stream.PutFloat(this.toHitFromModifier);
			stream.PutFloat(this.heatSinkMultiplier);
			stream.PutInt(this.heatPerTurn);
			stream.PutInt(this.legStructureDamageMin);
			stream.PutInt(this.legStructureDamageMax);
			stream.PutBool(this.canBurn);
			stream.PutBool(this.canExplode);
			stream.PutFloat(this.allDamageDealtMultiplier);
			stream.PutFloat(this.allDamageTakenMultiplier);
			stream.PutFloat(this.antipersonnelDamageDealtMultiplier);
			stream.PutFloat(this.antipersonnelDamageTakenMultiplier);
			stream.PutFloat(this.energyDamageDealtMultiplier);
			stream.PutFloat(this.energyDamageTakenMultiplier);
			stream.PutFloat(this.ballisticDamageDealtMultiplier);
			stream.PutFloat(this.ballisticDamageTakenMultiplier);
			stream.PutFloat(this.missileDamageDealtMultiplier);
			stream.PutFloat(this.missileDamageTakenMultiplier);
		}

		/// <summary>
		/// Reads fields back in exactly the order Save wrote them, loading into the existing
		/// Description, which both constructors make non-null.
		/// </summary>
		public void Load(SerializationStream stream)
		{
			this.Description.Load(stream);
			this.hideInUI = stream.GetBool();
			this.moveCostMechLight = stream.GetFloat();
			this.moveCostMechMedium = stream.GetFloat();
			this.moveCostMechHeavy = stream.GetFloat();
			this.moveCostMechAssault = stream.GetFloat();
			this.moveCostTrackedLight = stream.GetFloat();
			this.moveCostTrackedMedium = stream.GetFloat();
			this.moveCostTrackedHeavy = stream.GetFloat();
			this.moveCostTrackedAssault = stream.GetFloat();
			this.moveCostWheeledLight = stream.GetFloat();
			this.moveCostWheeledMedium = stream.GetFloat();
			this.moveCostWheeledHeavy = stream.GetFloat();
			this.moveCostWheeledAssault = stream.GetFloat();
			this.moveCostSprintMultiplier = stream.GetFloat();
			this.stabilityDamageMultiplier = stream.GetFloat();
			this.visibilityMultiplier = stream.GetFloat();
			this.visibilityHeight = stream.GetFloat();
			this.signatureMultiplier = stream.GetFloat();
			this.sensorRangeMultiplier = stream.GetFloat();
			this.targetabilityModifier = stream.GetFloat();
			this.meleeTargetabilityModifier = stream.GetFloat();
			this.grantsGuarded = stream.GetBool();
			this.grantsEvasive = stream.GetBool();
			this.toHitFromModifier = stream.GetFloat();
			this.heatSinkMultiplier = stream.GetFloat();
			this.heatPerTurn = stream.GetInt();
			this.legStructureDamageMin = stream.GetInt();
			this.legStructureDamageMax = stream.GetInt();
			this.canBurn = stream.GetBool();
			this.canExplode = stream.GetBool();
			this.allDamageDealtMultiplier = stream.GetFloat();
			this.allDamageTakenMultiplier = stream.GetFloat();
			this.antipersonnelDamageDealtMultiplier = stream.GetFloat();
			this.antipersonnelDamageTakenMultiplier = stream.GetFloat();
			this.energyDamageDealtMultiplier = stream.GetFloat();
			this.energyDamageTakenMultiplier = stream.GetFloat();
			this.ballisticDamageDealtMultiplier = stream.GetFloat();
			this.ballisticDamageTakenMultiplier = stream.GetFloat();
			this.missileDamageDealtMultiplier = stream.GetFloat();
			this.missileDamageTakenMultiplier = stream.GetFloat();
		}

		public void LoadComplete()
		{
		}

		public string ToJSON()
		{
			return JSONSerializationUtility.ToJSON<DesignMaskDef>(this);
		}

		/// <summary>
		/// Fills this existing instance from the JSON text rather than returning a new one.
		/// </summary>
		public void FromJSON(string json)
		{
			JSONSerializationUtility.FromJSON<DesignMaskDef>(this, json);
		}

		/// <summary>
		/// Serializes a freshly constructed mask, so the template shows the initial field values
		/// and an empty Description.
		/// </summary>
		public string GenerateJSONTemplate()
		{
			return JSONSerializationUtility.ToJSON<DesignMaskDef>(new DesignMaskDef());
		}


		/// <summary>
		/// Exposes the same field that GatherDependencies sets; assigning it here lets
		/// DependenciesLoaded and DesignMaskIcon resolve icons without a gather pass.
		/// </summary>
		public DataManager DataManager
		{
			get
			{
				return this.dataManager;
			}
			set
			{
				this.dataManager = value;
			}
		}

		/// <summary>
		/// Returns true when every icon the mask references is either empty or present as an
		/// SVGAsset in the stored DataManager. The sticky effect's icon is checked only when the
		/// effect and its Description both exist. loadWeight is not used. Example: a mask icon of
		/// "" with a non-empty sticky icon and a null dataManager gives true for the first part and
		/// false for the second, so the result is false.
		/// </summary>
		public bool DependenciesLoaded(uint loadWeight)
		{
			if (this.stickyEffect != null && this.stickyEffect.Description != null)
			{
				return ((string.IsNullOrEmpty(this.Description.Icon) || (this.dataManager != null && this.dataManager.Exists(BattleTechResourceType.SVGAsset, this.Description.Icon))) && (string.IsNullOrEmpty(this.stickyEffect.Description.Icon) || (this.dataManager != null && this.dataManager.Exists(BattleTechResourceType.SVGAsset, this.stickyEffect.Description.Icon))));
			}
			return string.IsNullOrEmpty(this.Description.Icon) || (this.dataManager != null && this.dataManager.Exists(BattleTechResourceType.SVGAsset, this.Description.Icon));
        }

		/// <summary>
		/// Stores the DataManager for later checks, then requests the mask icon as an SVGAsset
		/// without an emptiness check; the sticky effect icon is requested only when it is
		/// non-empty.
		/// </summary>
		public void GatherDependencies(DataManager dataManager, DataManager.DependencyLoadRequest dependencyLoad, uint activeRequestWeight)
		{
			this.dataManager = dataManager;
			dependencyLoad.RequestResource(BattleTechResourceType.SVGAsset, this.Description.Icon);
			if (this.stickyEffect != null && this.stickyEffect.Description != null && !string.IsNullOrEmpty(this.stickyEffect.Description.Icon))
			{
				dependencyLoad.RequestResource(BattleTechResourceType.SVGAsset, this.stickyEffect.Description.Icon);
			}
		}
	}
}
