/*
 * Describes one dropship module upgrade: where it goes, its category, tech and money costs,
 * requirements, tags and stat changes, plus cast and illustration text. Most properties carry the
 * SaveGame SerializableMember mark under the ShipModuleUpgrade contract, while JSON reading and
 * writing go through JSONSerializationUtility. The constructor fills only some of the properties.
 * Category, Actions and the cast and illustration fields keep their defaults unless FromJSON sets
 * them.
 */
using BattleTech.Serialization;
using ZENVORIA.Collections;
using ZENVORIA.Util;

namespace BattleTech
{
	[SerializableContract("ShipModuleUpgrade")]
	public class ShipModuleUpgrade : IJsonTemplated
	{
		[SerializableMember(SerializationTarget.SaveGame)]
		public DescriptionDef Description { get; private set; }

		[SerializableMember(SerializationTarget.SaveGame)]
		public DropshipLocation Location { get; private set; }

		[SerializableMember(SerializationTarget.SaveGame)]
		public ShipUpgradeCategory Category { get; private set; }

		/// <summary>
		/// Unlike most neighbouring properties, this one and Actions carry no SaveGame mark.
		/// </summary>
		public TagSet RequiredModules { get; private set; }

		[SerializableMember(SerializationTarget.SaveGame)]
		public RequirementDef[] Requirements { get; private set; }

		[SerializableMember(SerializationTarget.SaveGame)]
		public int TechCost { get; private set; }

		[SerializableMember(SerializationTarget.SaveGame)]
		public int PurchaseCost { get; private set; }

		[SerializableMember(SerializationTarget.SaveGame)]
		public int AdditionalCost { get; private set; }

		[SerializableMember(SerializationTarget.SaveGame)]
		public TagSet Tags { get; private set; }

		[SerializableMember(SerializationTarget.SaveGame)]
		public SimGameStat[] Stats { get; private set; }
		public SimGameResultAction[] Actions { get; private set; }

		[SerializableMember(SerializationTarget.SaveGame)]
		public string AssignedCastDefId { get; private set; }

		[SerializableMember(SerializationTarget.SaveGame)]
		public string AssignedCastDescription { get; private set; }

		[SerializableMember(SerializationTarget.SaveGame)]
		public string Illustration { get; private set; }

		public ShipModuleUpgrade()
		{
		}

		/// <summary>
		/// techPoints becomes TechCost and addCost becomes AdditionalCost.
		/// </summary>
		public ShipModuleUpgrade(DescriptionDef desc, DropshipLocation loc, TagSet reqModules, RequirementDef[] reqs, int techPoints, int purchaseCost, int addCost, TagSet tags, SimGameStat[] stats)
		{
			this.Description = desc;
			this.Location = loc;
			this.Requirements = reqs;
			this.TechCost = techPoints;
			this.PurchaseCost = purchaseCost;
			this.AdditionalCost = addCost;
			this.Tags = tags;
			this.Stats = stats;
			this.RequiredModules = reqModules;
		}

		public void FromJSON(string json)
		{
			JSONSerializationUtility.FromJSON<ShipModuleUpgrade>(this, json);
		}

		public string GenerateJSONTemplate()
		{
			// Serializes this instance, so it yields the same text as ToJSON, current values
			// included, rather than a default template.
			return JSONSerializationUtility.ToJSON<ShipModuleUpgrade>(this);
		}

		public string ToJSON()
		{
			return JSONSerializationUtility.ToJSON<ShipModuleUpgrade>(this);
		}
	}
}
