/*
 * Shop definition with an ID, requirement and exclusion tags and two item arrays. FromJSON fills
 * this instance in place, and GenerateJSONTemplate serializes the current instance exactly as
 * ToJSON does.
 */
using ZENVORIA.Util;
using System.Runtime.CompilerServices;

namespace BattleTech
{
	public class ShopDef : IJsonTemplated
	{
		public string ID { get; set; }

		public ZENVORIA.Collections.TagSet RequirementTags { get; set; }

		public ZENVORIA.Collections.TagSet ExclusionTags { get; set; }

		public ShopDefItem[] Inventory { get; set; }

		public ShopDefItem[] Specials { get; set; }

		public void FromJSON(string json)
		{
			JSONSerializationUtility.FromJSON<ShopDef>(this, json);
		}

		public string GenerateJSONTemplate()
		{
			return JSONSerializationUtility.ToJSON<ShopDef>(this);
		}

		public string ToJSON()
		{
			return JSONSerializationUtility.ToJSON<ShopDef>(this);
		}
	}
}
